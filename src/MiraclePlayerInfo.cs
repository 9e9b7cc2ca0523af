/*
 * Shows one title holder's card and computes the fleet buff behind its buff icon. InitBuff works
 * out a weak or complete state from the march data and GameConfig rows 151 and 152 and stores the
 * display texts. OnClickBuffIcon hands those stored values to a MiracleBuffInfo popup, and the
 * icon's parent is shown again on every enable.
 */
using UnityEngine;
using System;
using net_pb;

public class MiraclePlayerInfo : MonoBehaviour {

    public IMiracle MiracleInfo;			/// 称号信息数据

    /// <summary>
    /// 左边头像贴图Lod
    /// </summary>
    public UITexture LodTex;

    public UITexture HeadIcon;				/// 右边头像贴图

    public UISprite headKuang;              /// 右边头像框

    public UISprite MiracleQuIcon;			/// 领取称号图标
    public UISprite MiracleIcon;			/// 称号图标
    public UISprite MiracleIconBg;			/// 称号图标背景图片

    public UILabel AcitonName;				/// BUFF属性名字
    public UILabel AcitonNum;				/// BUFF属性值
    public UILabel ActionShip;				/// BUFF属性对应舰船名
    public UILabel PlayerName;				/// 玩家名字

    public GameObject EmptyKuang;			/// 嗯...空框

    public GameObject EmptyInfo;			/// 当这个称号我有时 不显示文字

    public UITexture BuffIcon;				/// 当前部队战力状态

    private bool isHaveUnder;               //是不是有跌破
    private string attributeStr;
    private string proportionStr;

    void OnEnable()
    {
        SetBuffActive(true);
    }

    /// <summary>
    /// Must run before OnClickBuffIcon, which only reads the values stored here. isHaveUnder
    /// becomes true when any ship's rank is below the threshold for the hero's level, and troops
    /// are summed only when the march has ships.
    /// </summary>
    public void InitBuff(PBMarchInfo marchInfo)
    {

        isHaveUnder = false;
        float curTroopCount = 0;
        if (marchInfo.ship != null && marchInfo.ship.Count > 0)
        {
            int curUnderLv = getCurUnderLv(marchInfo.heroLevel);
            for (int i = 0; i < marchInfo.ship.Count; i++)
            {

                int shipRank = ExlField_Ship.GetShipRank(marchInfo.ship[i].value);
                if (shipRank < curUnderLv)
                {
                    //buff效果 进入跌破
                    isHaveUnder = true;
                    break;
                }
            }
            for (int i = 0; i < marchInfo.troop.Count; i++)
            {
                curTroopCount += marchInfo.troop[i].value;
            }
        }

        // Needed troops are command × 6, and fProp = (current / needed) ^ restraint. For example,
        // 300 troops with command 100 (600 needed) and restraint 2 give 0.5² = 0.25; with addPower
        // 20 the text is 0.25 × 0.2 = "0.05%".
        float needTroopCount = marchInfo.command * 6;
        int addPower = int.Parse(ExlField_GameConfig.GetArg2(151));     //加成百分比
        int reducePower = int.Parse(ExlField_GameConfig.GetArg3(151));  //降低百分比
        float restraint = float.Parse(ExlField_GameConfig.GetArg4(151));//系数常量

        double fProp = Math.Pow(curTroopCount / needTroopCount,restraint);
        if (isHaveUnder)
        {
            BuffIcon.mainTexture = GameAssetCache.LoadTexture("Textures/TitleIcons/QJ-Fleetweak", true, true, true, true, true);
            // reducePower and addPower are percentages, divided by 100 as fractional factors.
            attributeStr = (fProp * (reducePower/100.0)).ToString("F2") + "%";
            proportionStr = curTroopCount + "/" + needTroopCount;
        }
        else
        {
            BuffIcon.mainTexture = GameAssetCache.LoadTexture("Textures/TitleIcons/QJ-Fleetcomplete", true, true, true, true, true);
            attributeStr = (fProp * (addPower/100.0)).ToString("F2") + "%";
            proportionStr = curTroopCount + "/" + needTroopCount;
        }

    }

    /// <summary>
    /// Arg1 of row 152 lists inclusive level ranges as "from,to" separated by '|', and Arg2 holds
    /// the matching thresholds. For example, Arg1 "1,10|11,20", Arg2 "3|5" and level 15 give 5. The
    /// first matching range wins, ranges without exactly two parts are skipped, and 1 is returned
    /// if the lists differ in length or nothing matches.
    /// </summary>
    public static int getCurUnderLv(int baseLv)
    {
        string[] arg1 = ExlField_GameConfig.GetArg1(152).Split('|');
        string[] arg2 = ExlField_GameConfig.GetArg2(152).Split('|');
        if (arg1.Length == arg2.Length)
        {
            for (int i = 0; i < arg1.Length; i++)
            {
                string[] rngArg = arg1[i].Split(',');
                if (rngArg.Length == 2)
                {
                    int bengin = int.Parse(rngArg[0]);
                    int end = int.Parse(rngArg[1]);
                    if (baseLv >= bengin && baseLv <= end)
                    {
                        return int.Parse(arg2[i]);
                    }
                }
            }
        }
        return 1;
    }

    public void SetBuffActive(bool active)
    {
        // The parent is toggled only when its state differs.
        if (BuffIcon.transform.parent.gameObject.activeSelf != active)
        {
            BuffIcon.transform.parent.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// A new popup is created under CenterCityUI on each click and filled with the values from the
    /// last InitBuff.
    /// </summary>
    public void OnClickBuffIcon()
    {
        //弹出提示面板
        GameObject buffInfoPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleBuffInfo", false, true);
        if (buffInfoPre != null)
        {
            //Add To CenterCity
            GameObject buffInfoGObj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, buffInfoPre);
            if (buffInfoGObj != null)
            {
                MiracleBuffInfo buffInfo = buffInfoGObj.GetComponent<MiracleBuffInfo>();
                buffInfo.Init(isHaveUnder, attributeStr, proportionStr);
            }
        }
    }
}
