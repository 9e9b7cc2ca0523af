/*
 * Lists the marches reinforcing a world wonder and keeps that list current from server events.
 * PlayerReinforcesSuccess takes a march list, stores it, updates the hero and troop header, and
 * rebuilds the rows through CreatPlayerTroops. The march-change and send-back handlers edit the
 * stored list and then call it again. A land change for another alliance closes the window, and
 * listId holds the march ids currently on screen.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class WorldWonderViewArmyUI : ComponentBase
{
    /// <summary>
    /// PlayerReinforcesSuccess stores the list it is given, so the handlers below edit that same
    /// list.
    /// </summary>
    List<PBMarchInfo> S2CMarchInfo = new List<PBMarchInfo>();
    public GameObject TabelParent;
    public UILabel HeroName;
    public UILabel TroopsNum;
    public UILabel NoTroopsLab;
    long OccupyRoleId = 0;
    List<long> listId = new List<long>();
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        Game.Instance.EmbassySendOneSuccess += SendOneSuccess;
        Game.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        Game.Instance.S2CLandResChangeEvt += Instance_S2CLandResChangeEvt;
    }

    void OnDisable()
    {
        Game.Instance.EmbassySendOneSuccess -= SendOneSuccess;
        Game.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        Game.Instance.S2CLandResChangeEvt -= Instance_S2CLandResChangeEvt;
    }

    /// <summary>
    /// Closes window 0 when the land's alliance is no longer the player's.
    /// </summary>
    void Instance_S2CLandResChangeEvt(PBRss info)
    {
        if (info.allianceId != Game.AlliancesMgr.AllianceInfo.id)
        {
            WorldUIMain.Instance.CloseUIWindow(0);
        }
    }

    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
        // Handles type 15, state 10 marches whose origin alliance tag matches the player's. Any
        // stored march of the same role is replaced, so each role appears once.
        if (info.marchType.Equals(15) && info.state.Equals(10))
        {
            if (info.originAllianceTag.Equals(Game.AlliancesMgr.AllianceInfo.tag))
            {
                foreach (var _info in S2CMarchInfo)
                {
                    if (_info.roleId.Equals(info.roleId))
                    {
                        S2CMarchInfo.Remove(_info);
                        // The break is required, since continuing a foreach after List.Remove
                        // would throw InvalidOperationException.
                        break;
                    }
                }
                S2CMarchInfo.Add(info);
                PlayerReinforcesSuccess(S2CMarchInfo);
                listId.Add(info.marchId);
            }
        }

        // State 6 removes a march, but only one whose id is in listId.
        if (info.marchType.Equals(15) && info.state.Equals(6))
        {
            if (info.originAllianceTag.Equals(Game.AlliancesMgr.AllianceInfo.tag))
            {
                if (listId.Contains(info.marchId))
                {
                    foreach (var _info in S2CMarchInfo)
                    {
                        if (_info.marchId == info.marchId)
                        {
                            S2CMarchInfo.Remove(_info);
                            break;
                        }
                    }
                    PlayerReinforcesSuccess(S2CMarchInfo);
                    if (listId.Contains(info.marchId))
                    {
                        listId.Remove(info.marchId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes the loading mask, drops the march with this id if it is listed, and redraws.
    /// </summary>
    void SendOneSuccess(int marchId)
    {
        LittleLoading.Close();
        foreach (var info in S2CMarchInfo)
        {
            if (info.marchId == marchId)
            {
                S2CMarchInfo.Remove(info);
                break;
            }
        }
        PlayerReinforcesSuccess(S2CMarchInfo);
    }
    public void PlayerReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        int HeroHave = 0;
        // The header keeps the last march whose heroLevel is not -1, and that march's role becomes
        // OccupyRoleId for every row.
        HeroName.text = ExlDataMgr.GetText(1338) + ":-";
        foreach (var info in MarchInfo)
        {
            if (info.heroLevel != -1)
            {
                HeroName.text = ExlDataMgr.GetText(1338) + ":" + GetHeroName(info.avatar) + " " + ExlDataMgr.GetText(159) + ":" + info.heroLevel;
                OccupyRoleId = info.roleId;
            }
            // Troops from every march are summed. Example: one march with troop values 100 and 50
            // and another with 30 show 180 against the cap, read as a long from game config arg
            // 56.
            foreach (var item in info.troop)
            {
                HeroHave += item.value;
            }
        }
        TroopsNum.text = ExlDataMgr.GetText(2219) + ":" + HeroHave.ToQianFenHaoString() + "/" + long.Parse(
                ExlField_GameConfig.GetArg1(56)).ToQianFenHaoString();
        NoTroopsLab.gameObject.SetActive(false);
        S2CMarchInfo = MarchInfo;
        if (S2CMarchInfo.Count <= 0)
        {
            NoTroopsLab.gameObject.SetActive(true);
        }
        CreatPlayerTroops();
    }
    void ClearTransform()
    {
        if (TabelParent.transform.childCount > 0)
        {
            NGUITools.ClearChildren(TabelParent.transform, false);
        }
    }
    /// <summary>
    /// Marches with heroLevel above 0 are added first and all named WorldWonderList00; the rest
    /// follow as 01, 02 and so on in list order. A heroLevel of 0 counts for the header but lands
    /// in the second group here. listId is refilled with every shown march id.
    /// </summary>
    void CreatPlayerTroops()
    {
        listId.Clear();
        var listPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/WorldWonderList");
        ClearTransform();
        foreach (var info in S2CMarchInfo)
        {
            if (info.heroLevel > 0)
            {
                var _Obj = NGUITools.AddChild(TabelParent, listPrefab);
                _Obj.name = "WorldWonderList00";
                var script = _Obj.GetComponent<EmbassyList>();
                script.InitWorldWonderList(info, OccupyRoleId);
                listId.Add(info.marchId);
            }
        }
        int i = 1;
        foreach (var info in S2CMarchInfo)
        {
            if (info.heroLevel <= 0)
            {
                var _Obj = NGUITools.AddChild(TabelParent, listPrefab);
                _Obj.name = "WorldWonderList" + string.Format("{0:d2}", i);
                var script = _Obj.GetComponent<EmbassyList>();
                script.InitWorldWonderList(info, OccupyRoleId);
                i++;
                listId.Add(info.marchId);
            }
        }
        TabelParent.GetComponent<UITable>().Reposition();
    }
    /// <param name="avata">头像ID</param>
    /// <returns>英雄名字</returns>
    string GetHeroName(string avata)
    {
        // Scans the hero image table row by row for a matching head resource and returns an empty
        // string when no row matches.
        for (int i = 0; i < ExlDataMgr.HeroImage.GetRowCount(); i++)
        {
            if (ExlDataMgr.HeroImage.GetRowByIndex(i) != null && ExlDataMgr.HeroImage.GetRowByIndex(i).GetRowField(ExlField_HeroImage.HeadRes).ToString().Equals(avata))
            {
                return ExlDataMgr.HeroImage.GetRowByIndex(i).GetRowField(ExlField_HeroImage.HeroName).ToString();
            }
        }
        return string.Empty;
    }
}
