/*
 * Popup describing one march. Init works out a fleet bonus line from ship ranks, troop counts and
 * config values. SetTitleInfo colors the owner's name by alliance relationship and fills in the
 * icon, power and troop count. miracleData must be set before SetTitleInfo is called with a
 * non-null argument, because both it and SetThisInfo read from it. The confirm and cancel handlers
 * pass control back to the singleton action UI.
 */
using UnityEngine;

public class MiracleActionInfoPop : MonoBehaviour
{
    public UITexture HeadIcon;
    public UILabel AcitonName;
    public UILabel AcitonNum;
    public UILabel ActionShip;
    public UILabel PlayerName;
    public GameObject allBt;
    public UITexture BuffIcon;
    public UILabel BuffInfoLab;
    net_pb.PBRss _pbRss;
    IMiracle _mriacleData;
    /// <summary>
    /// Keeps the color from the previous SetTitleInfo call whenever no branch assigns a new one.
    /// </summary>
    Color _thisColor = new Color();

    public IMiracle miracleData
    {
        get { return _mriacleData; }
        set { _mriacleData = value; }
    }

    public void Init(net_pb.PBMarchInfo marchInfo)
    {
        bool isLow = false;
        int shipTotal = 0;
        // The rank check and troop sum both run only when ships exist; with no ships, shipTotal
        // stays 0 and isLow stays false.
        if (marchInfo.ship != null && marchInfo.ship.Count > 0)
        {
            int level = MiraclePlayerInfo.getCurUnderLv(marchInfo.heroLevel);
            for (int i = 0; i < marchInfo.ship.Count; i++)
            {
                int curLevel = ExlField_Ship.GetShipRank(marchInfo.ship[i].value);
                // A single ship below the required rank marks the whole march as low.
                if (curLevel < level)
                {
                    isLow = true;
                    break;
                }
            }
            for (int i = 0; i < marchInfo.troop.Count; i++)
            {
                shipTotal += marchInfo.troop[i].value;
            }
        }
        // Capacity is six troops per command point; for example, command 50 gives 300.
        float needMax = marchInfo.command * 6;
        int arg2 = int.Parse(ExlField_GameConfig.GetArg2(151));
        int arg3 = int.Parse(ExlField_GameConfig.GetArg3(151));
        float arg4 = float.Parse(ExlField_GameConfig.GetArg4(151));
        // shipTotal is divided by a float, so the ratio keeps its fraction before being raised to
        // the config exponent. For example, 150/300 with exponent 1 gives 0.5.
        double fenzi = System.Math.Pow(shipTotal / needMax, arg4);

        if (isLow)
        {
            BuffIcon.mainTexture = GameAssetCache.LoadTexture("Textures/TitleIcons/QJ-Fleetweak", true, true, true, true);
            // arg3 / 100.0 is floating-point division, so a config value below 100 keeps its fraction.
            string str = ((fenzi) * (arg3 / 100.0)).ToString("F2") + "%";
            // The same percentage string fills both of the last two format slots.
            BuffInfoLab.text = string.Format(ExlDataMgr.GetText(2000356), shipTotal + "/" + needMax, str, str);
        }
        else
        {
            BuffIcon.mainTexture = GameAssetCache.LoadTexture("Textures/TitleIcons/QJ-Fleetcomplete", true, true, true, true);
            // Same formula as the low case, scaled by arg2 instead; a ratio of 0.5 with arg2 of 20
            // gives "10.00%".
            string str = ((fenzi) * (arg2 / 100.0)).ToString("F2") + "%";
            BuffInfoLab.text = string.Format(ExlDataMgr.GetText(2000355), shipTotal + "/" + needMax, str, str);
        }
    }






    public void Verfig()
    {
        // Asks the action UI to return this march, then closes the popup.
        MiracleActioningUI.Single.RetrunCity(miracleData);
        MiracleActioningUI.Single.SetPopActive();
    }


    public void Cancel()
    {
        MiracleActioningUI.Single.SetPopActive();
    }


    public void SetTitleInfo(net_pb.PBRss pbRss = null)
    {
        _pbRss = pbRss;
        // The button is hidden first and shown again below only for the player's own march. A null
        // argument leaves it hidden and the labels unchanged.
        if (allBt.activeSelf)
        {
            allBt.SetActive(false);
        }
        if (pbRss == null)
        {
            return;
        }

        if (Game.MiracleMgr.MriacleWorld != null)
        {
            // With Fight 1: red when the miracle's alliance is the player's own. Otherwise, for
            // marches from the player's alliance, blue for the player's own march and qingseColor
            // for another member's. White in all remaining cases.
            if (miracleData.Fight == 1)
            {
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    _thisColor = MiracleMgr.redColor;
                }
                else if (miracleData.MriacleMarch.originAllianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    if (miracleData.MriacleMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        _thisColor = MiracleMgr.blueColor;
                    }
                    else
                    {
                        _thisColor = MiracleMgr.qingseColor;
                    }
                }
                else
                {
                    _thisColor = MiracleMgr.whiteColor;
                }
            }
            else if (miracleData.Fight == 2)
            {
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    if (miracleData.MriacleMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        _thisColor = MiracleMgr.blueColor;
                    }
                    else
                    {
                        _thisColor = MiracleMgr.qingseColor;
                    }
                }
                else
                {
                    _thisColor = MiracleMgr.redColor;
                }
            }
        }
        PlayerName.text = "(" + _mriacleData.MriacleMarch.originAllianceTag + ")" + _mriacleData.MriacleMarch.heroName;
        PlayerName.color = _thisColor;
        if (_mriacleData.MriacleMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            if (!allBt.activeSelf)
            {
                allBt.SetActive(true);
            }

        }
        SetThisInfo();

    }

    void SetThisInfo()
    {
        PlayerName.text = "(" + _mriacleData.MriacleMarch.originAllianceTag + ")" + _mriacleData.MriacleMarch.heroName;
        int CVid = _mriacleData.MriacleMarch.airCraftId;
        // Config row for airCraftId; its HeadRes field names the icon texture.
        ExlRow row = ExlDataMgr.CVData.GetRowById(CVid);
        HeadIcon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_CVData.HeadRes).ToString(), true, true, true, true);
        AcitonNum.text = GameCoinUtil.ToQianFenHaoString(_mriacleData.MriacleMarch.power);
        int shipNuM = 0;
        if (_mriacleData.MriacleMarch.troop != null && _mriacleData.MriacleMarch.troop.Count > 0)
        {
            for (int i = 0; i < _mriacleData.MriacleMarch.troop.Count; i++)
            {
                shipNuM += _mriacleData.MriacleMarch.troop[i].value;
            }
        }
        // Shown as troops over capacity; for example, 120 troops with command 50 gives "120/300".
        ActionShip.text = shipNuM + "/" + _mriacleData.MriacleMarch.command * 6;
    }
}
