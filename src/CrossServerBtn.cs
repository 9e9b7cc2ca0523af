/*
 * Shows the entry button that opens the cross-server window, or hides it. The check runs at start
 * and again on every cross-world activity update and main city data event. The button is hidden
 * while the league match join state is set. Otherwise it shows only when the cross-server state is
 * Start and the CVBase building level reaches the configured value.
 */
using UnityEngine;
using System;
using net_pb;

/// <summary>
/// 挂在入口按钮上，方便管理
/// </summary>
public class CrossServerBtn : MonoBehaviour
{
    //点击入口按钮进UI界面
    public void ClickCrossServerBtn()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/CrossServer/CrossServerWindow", 0);
    }

    MeleeActivityEnum CrossState;//当前跨服活动状态
    void Start()
    {
        JudgeIfShowBtn();

        Game.Instance.OnS2CCrossWorldActivityUpdateEve += JudgeIfShowBtn;
        Game.Instance.MainCityDataEvt += JudgeIfShowBtn;
    }

    void OnDestroy()
    {
        // These lines must stay in step with the two subscriptions in Start, so that neither event
        // keeps a handler on a destroyed button.
        Game.Instance.OnS2CCrossWorldActivityUpdateEve -= JudgeIfShowBtn;
        Game.Instance.MainCityDataEvt -= JudgeIfShowBtn;
    }

    void JudgeIfShowBtn()
    {
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                return;
            }
            return;
        }

        CrossState = Game.CrossServerMgr.CrossState;
        int level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        bool isShow = false;
        // Int32.Parse throws if the config argument is not a whole number.
        int CrossServerLevel = Int32.Parse(ExlField_GameConfig.GetArg1(166));
        if (CrossState == MeleeActivityEnum.Start && level >= CrossServerLevel)
            isShow = true;
        
        // The parent grid is laid out again only when visibility actually changes, so repeated
        // events with no change cost nothing.
        if (gameObject.activeSelf != isShow)
        {
            gameObject.SetActive(isShow);

            UIGrid grid = transform.parent.gameObject.GetComponent<UIGrid>();
            if (grid != null)
            {
                grid.Reposition();
            }
        }
    }
}
