/*
 * Drives one expandable row for a resource (0 electricity, 1 oil, 2 uranium) in the role attribute
 * screen. InitRecource sets labels and icons, then GetRecourceBoots reads that resource's boost
 * values and building table row. GetRecourceSpeed fills tempBuildingList with the player's
 * buildings of that type, and ShowRecource turns them into pooled stat rows. While enabled, the
 * row refreshes whenever the game raises its boosts-updated event. PlayTweenFinish asks the parent
 * to reposition its grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleRecourceList : MonoBehaviour
{
    public UISprite OpenSprite;
    public UIPlayTween OpenPlayTween;
    public UILabel RecourceName;
    public UILabel RecourcesNum;
    public UISprite RecourceSpr;
    public UILabel RecourceSpeedLab;
    public UILabel SpeedBootsLab;
    public UILabel TopLimitLab;
    public UILabel ProtectNum;
    public GameObject StatParents;
    public UISprite TypeIcon1;
    public UISprite TypeIcon2;

    /// <summary>
    /// Arrow rotations: none when expanded, 180 degrees about z when collapsed.
    /// </summary>
    private Vector3 ChangeRe = new Vector3(0, 0, 0);
    private Vector3 ChangeRe1 = new Vector3(0, 0, 180);
    /// <summary>
    /// Building table row for the current resource, set in GetRecourceBoots and read by
    /// GetRecourceSpeed.
    /// </summary>
    private ExlRow line;

    private bool isOpen;
    /// <summary>
    /// Resource index from the last InitRecource. It stays -1 until then, which matches no case, so
    /// a boosts update before init changes nothing.
    /// </summary>
    private int curIndex = -1;
    private RoleAttrbute roleAttrbuteObj;
    /// <summary>
    /// Filled by GetRecourceSpeed and read by ShowRecource, so GetRecourceBoots must run first.
    /// </summary>
    private List<net_pb.S2CBuildingInfo> tempBuildingList;
    /// <summary>
    /// Pool of stat rows. Items are hidden and reused rather than destroyed.
    /// </summary>
    private List<RoleAttrbuteList> roleAttrbuteList = new List<RoleAttrbuteList>();
    private GameObject roleAttrbutePerfab;

    void OnEnable()
    {
        // Subscribing on enable and removing on disable keeps a single handler attached and stops
        // updates while the row is inactive.
        Singleton<Game>.Instance.RoleBoostsUpdateTo += ResourceUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.RoleBoostsUpdateTo -= ResourceUpdate;
    }

    void ResourceUpdate()
    {
        GetRecourceBoots(curIndex);
    }

    public void InitRecource(string RecourceLab, string name, string recourname, ExlData exldata, string recDesc, int index, RoleAttrbute parent = null)
    {
        curIndex = index;
        RecourceName.text = recourname;
        RecourcesNum.text = RecourceLab.ToString();
        RecourceSpr.spriteName = name;
        roleAttrbuteObj = parent;
        // Runs before ShowRecource because it sets line and tempBuildingList, which ShowRecource
        // reads.
        GetRecourceBoots(index);
        if (index == 1)
        {
            TypeIcon1.spriteName = "ZY-oil";
            TypeIcon2.spriteName = "ZY-oil";
        }
        if (index == 0)
        {
            TypeIcon1.spriteName = "ZY-electric";
            TypeIcon2.spriteName = "ZY-electric";
        }
        if (index == 2)
        {
            TypeIcon1.spriteName = "ZY-uranium";
            TypeIcon2.spriteName = "ZY-uranium";
        }
        ShowRecource(exldata, recDesc);
        // An already expanded row is toggled closed when it is initialized again.
        if (isOpen)
        {
            OnClickOpenSprite();
        }
    }
    /// <summary>
    /// 获得资源投产速度的数据
    /// </summary>
    /// <param name="index">1：石油，0：电力  2：铀矿</param>
    private void GetRecourceBoots(int index)
    {
        switch (index)
        {
            case 1:
                line = ExlDataMgr.Building.GetRowById(11);
                int oilcommon = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_OIL_HOURLYINCOME);
                int BuffOilSpeedUp = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_OIL_OUTPUT);
                // Takes the share oilcommon × BuffOilSpeedUp / (10000 + BuffOilSpeedUp). With
                // 12,000 and 2,000 this gives 12,000 × 2,000 / 12,000 = 2,000. The cast to long
                // before multiplying keeps the product from overflowing int.
                long oillimit = (oilcommon * (long)BuffOilSpeedUp) / (10000 + BuffOilSpeedUp);
                RecourceSpeedLab.text = " " + GameCoinUtil.ToQianFenHaoString(oilcommon) + " " + ExlDataMgr.GetText(2000198);
                long oilspeed = GetRecourceSpeed(BuildingType.OilRig);
                SpeedBootsLab.text = "+" + GameCoinUtil.ToQianFenHaoString(oillimit) + ExlDataMgr.GetText(2000198);
                TopLimitLab.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_OIL_CAPACITY));
                ProtectNum.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_STORAGE));
                break;
            case 0:
                line = ExlDataMgr.Building.GetRowById(12);
                int eleCommon = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME);
                int BuffEleSpeedUp = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_ENGRY_OUTPUT);
                // Same split as for oil, using the electricity values.
                long eleBootsSpeed = (eleCommon * (long)BuffEleSpeedUp) / (10000 + BuffEleSpeedUp);
                RecourceSpeedLab.text = " " + GameCoinUtil.ToQianFenHaoString(eleCommon) + " " + ExlDataMgr.GetText(2000198);
                long eSpeed = GetRecourceSpeed(BuildingType.PowerPlant);
                SpeedBootsLab.text = "+" + GameCoinUtil.ToQianFenHaoString(eleBootsSpeed) + ExlDataMgr.GetText(2000198);
                TopLimitLab.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_ENGRY_CAPACITY));
                ProtectNum.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_STORAGE));
                break;
            case 2:
                line = ExlDataMgr.Building.GetRowById(10);
                int uraniumCommon = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME);
                int BuffuraniumSPeedUp = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_URANIUM_OUTPUT);
                // Same split as for oil, using the uranium values.
                long uraniumLimt = (uraniumCommon * (long)BuffuraniumSPeedUp) / (10000 + BuffuraniumSPeedUp);
                RecourceSpeedLab.text = " " + GameCoinUtil.ToQianFenHaoString(uraniumCommon) + " " + ExlDataMgr.GetText(2000198);
                long uSpeed = GetRecourceSpeed(BuildingType.NuclearReactor);
                SpeedBootsLab.text = "+" + GameCoinUtil.ToQianFenHaoString(uraniumLimt) + ExlDataMgr.GetText(2000198);
                TopLimitLab.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_URANIUM_CAPACITY));
                // Uranium protection shows 0 until the storehouse reaches the level read from the
                // game config; int.Parse throws if that value is not numeric. After that, the
                // storage boost is shown divided by 1000 with integer division, so 2,500 becomes
                // 2.
                int level = Game.CityMgr.BuildLevel(BuildingType.Storehouse);
                string openlevel = ExlField_GameConfig.GetArg2(11);
                if (level < int.Parse(openlevel))  //需要开启资源保护
                {
                    ProtectNum.text = "0";
                }
                else
                {
                    int protectnum = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_STORAGE) / 1000;
                    ProtectNum.text = GameCoinUtil.ToQianFenHaoString(protectnum);
                }
                break;
        }
    }

    /// <summary>
    /// 获得资源投生的速度
    /// </summary>
    /// <param name="resourceType"></param>
    private long GetRecourceSpeed(BuildingType resourceType)
    {
        // Sums the first boost value of each unlocked building of this type with a level above
        // zero, looking each level up in the upgrade table named by the building row. Locked
        // buildings, level-0 buildings and levels with no row add nothing.
        string upgradetable = line.GetRowField(ExlField_Building.Upgrade).ToString();
        ExlData exlsell = ExlDataMgr.GetDataByName(upgradetable);
        ExlRow Line = null;
        ExlField_BuildingUpgradeCommon.Init(upgradetable);
        tempBuildingList = Game.CityMgr.BuildingInfoWithType(resourceType);
        long boosnum = 0;
        foreach (net_pb.S2CBuildingInfo build in tempBuildingList)
        {
            if (build.unlock == 1)
            {
                if (build.level > 0)
                {
                    Line = ExlField_BuildingUpgradeCommon.Getline(exlsell, build.level);
                    if (Line != null)
                        boosnum += (int)Line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
                }
            }
        }
        return boosnum;
    }


    /// <summary>
    /// 显示资源投产
    /// </summary>
    private void ShowRecource(ExlData exldata, string recDesc)
    {
        // All pooled rows are hidden first so that rows left from a longer earlier list disappear.
        // GetFreeItem then reactivates them in order.
        for (int i = 0; i < roleAttrbuteList.Count; i++)
        {
            roleAttrbuteList[i].gameObject.SetActive(false);
        }
        int index = 1;
        for (int i = 0; i < tempBuildingList.Count; i++)
        {
            // Each building's level picks a row in exldata, and buildings whose level has no row
            // are skipped. So index counts only the shown rows, while the object name uses the
            // building position (Stats00, Stats01, ...).
            ExlRow Line = exldata.GetRowById(tempBuildingList[i].level);
            if (Line != null)
            {
                RoleAttrbuteList statRow = GetFreeItem();
                statRow.gameObject.name = "Stats" + string.Format("{0:d2}", i);
                statRow.IntiRolePlayer(Line, index, recDesc);
                index++;
            }
        }
        // Asks the parent UITable to re-lay out the rows after the set of active rows changed.
        StatParents.gameObject.GetComponent<UITable>().RepositionLate();
    }

    private RoleAttrbuteList GetFreeItem()
    {
        // Returns the first inactive pooled row after activating it. Only when none is free is a
        // new row created from the prefab, which is loaded once and cached.
        for (int i = 0; i < roleAttrbuteList.Count; i++)
        {
            if (roleAttrbuteList[i] != null)
            {
                if (roleAttrbuteList[i].gameObject.activeSelf == false)
                {
                    roleAttrbuteList[i].gameObject.SetActive(true);
                    return roleAttrbuteList[i];
                }
            }
        }
        if (roleAttrbutePerfab == null)
        {
            roleAttrbutePerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RecourceAttrbutrList");
        }
        GameObject guif1 = NGUITools.AddChild(StatParents, roleAttrbutePerfab);
        RoleAttrbuteList itemRow = guif1.GetComponent<RoleAttrbuteList>();
        roleAttrbuteList.Add(itemRow);
        return itemRow;
    }


    /// <summary>
    /// 点击展开
    /// </summary>
    public void OnClickOpenSprite()
    {
        if (!isOpen)       //切换打开算子属性
        {
            isOpen = true;
            OpenSprite.spriteName = "TY_anniu_kuozhan";
            OpenPlayTween.Play(true);          //展开
            OpenSprite.transform.localEulerAngles = ChangeRe;
        }
        else if (isOpen)
        {
            isOpen = false;
            OpenSprite.spriteName = "TY_anniu_kuozhan";
            OpenPlayTween.Play(true);               //收起
            OpenSprite.transform.localEulerAngles = ChangeRe1;
        }
    }

    /// <summary>
    /// 动画播放完成回调
    /// </summary>
    public void PlayTweenFinish()
    {
        // Lets the parent RoleAttrbute re-lay out its grid after the size change; rows initialized
        // without a parent skip this.
        if (roleAttrbuteObj != null)
        {
            roleAttrbuteObj.BaseGridRepositon();
        }
    }
}
