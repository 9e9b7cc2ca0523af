/*
 * Fills one row of the alliance tower store list with the owner's name, the help bonus percent,
 * the help progress and a help button. InitResOptList takes the row's data and sets the help cap.
 * While enabled, the row listens to the game's store-update event and redraws only for an update
 * whose marchId matches its own.
 */
using System;
using System.Collections.Generic;

using net_pb;
using UnityEngine;

public class AllianceTowerResOptList : MonoBehaviour
{
    public UILabel Name;
    public UILabel RateNumLab;
    public UISlider HelpSlider;
    public UILabel HelpSliderNum;
    public UIButton HelpBtn;

    /// <summary>
    /// Set from the store's roleId and sent by ClickHelpBtn.
    /// </summary>
    private long RoleId;
    private long UserId;
    private int QueueType;
    private int Index;

    private int curHelpCount;
    private int maxHelpCount;
    private float helpCountRate;

    private PBTowerStore _thisResOptInfo;

    private PBMarchInfo marchInfo;
    private int marchId;
    private long roldId;

    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceTowerResHelpEvent += RefreshRateNum;
        Singleton<Game>.Instance.AllianceTowerResOptEvent += RefreshResOptInfo;
    }


    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceTowerResHelpEvent -= RefreshRateNum;
        Singleton<Game>.Instance.AllianceTowerResOptEvent -= RefreshResOptInfo;
    }

    void RefreshResOptInfo(PBTowerStore info)
    {
        if (info.marchId == marchId)
        {
            _thisResOptInfo = info;
            marchId = _thisResOptInfo.marchId;
            roldId = _thisResOptInfo.roleId;
            curHelpCount = _thisResOptInfo.helpedRoles.Count;
            SetRateNum(curHelpCount);
        }
    }

    void RefreshRateNum(List<PBIntLongKeyValue> ids)
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    public void InitResOptList(PBTowerStore resOptInfo)
    {
        _thisResOptInfo = resOptInfo;
        marchId = resOptInfo.marchId;
        roldId = resOptInfo.roleId;


        // The cap is a config value plus the store's boost extra; the per-help rate is given in
        // parts per 10000.
        maxHelpCount = Int32.Parse(ExlField_GameConfig.GetArg3((int)GameConfigField.PG_AllianceCapitalMarket)) + resOptInfo.helpLimit4Boosts;
        helpCountRate = (float.Parse(ExlField_GameConfig.GetArg4((int)GameConfigField.PG_AllianceCapitalMarket))/10000f);

        curHelpCount = resOptInfo.helpedRoles.Count;
        Name.text = resOptInfo.roleName;
        HelpBtn.gameObject.SetActive(true);
        RoleId = resOptInfo.roleId;
        SetRateNum(resOptInfo.helpedRoles.Count);
    }

    /// <summary>
    /// The percent is helpCount times the per-help rate in whole percent: a rate of 500 gives 0.05,
    /// then 5, so 3 helps show 15%; the button hides once the cap is reached.
    /// </summary>
    void SetRateNum(int helpCount)
    {
        float a = helpCountRate * 100f;
        RateNumLab.text = helpCount * (int)a + "%";
        HelpSlider.value = helpCount / (float)maxHelpCount;

        if (helpCount >= maxHelpCount)
        {
            HelpSliderNum.text = "[96FF7C]" + helpCount.ToString() + "/" + maxHelpCount;
            HelpBtn.gameObject.SetActive(false);
        }
        else
        {
            // With zero helps the button is shown without calling CheckCanHelp, which returns
            // false on an empty list.
            if (helpCount == 0)
            {
                HelpBtn.gameObject.SetActive(true);
            }
            else
            {
                if (!CheckCanHelp())
                {
                    HelpBtn.gameObject.SetActive(false);
                }
                else
                {
                    HelpBtn.gameObject.SetActive(true);
                }
            }

            HelpSliderNum.text = helpCount.ToString() + "/[96FF7C]" + maxHelpCount;
        }
    }
    bool  CheckCanHelp()
    {
        // The loop body doesn't use i, so with any helpers the result is the condition itself: the
        // player is not yet a helper, the count is under the alliance cap plus boost, and the
        // store is in transport state.
        for (int i = 0; i < _thisResOptInfo.helpedRoles.Count; i++)
        {
            if (!_thisResOptInfo.helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id) && _thisResOptInfo.helpedRoles.Count<(Game.AlliancesMgr.MaxResHelpCount + _thisResOptInfo.helpLimit4Boosts) && _thisResOptInfo.state == (int)ManufactureConsts.TowerStoreState_Transport)
            {
                return true;
            }
        }
        return false;
    }

    void ClickHelpBtn()
    {
        // Sends the help request for the row owner's role id.
        GameSendMsg.AllianceTowerResHelp(RoleId);
    }
}
