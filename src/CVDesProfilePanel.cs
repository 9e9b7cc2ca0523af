/*
 * Lists the attribute profile rows for one carrier in a scrolling wrap list and fills in the
 * player's bonus values when the server sends them. Init builds the row list once from the boosts
 * table, sorts it by rank, appends four carrier description rows and redraws; the wrap helper
 * created in Start calls UpdateItem for each row it renders. Each OnS2CCVProfileEvt message for
 * the current carrier writes boost values into the rows, records a breakdown for ids 201, 202, 101
 * and 102, and redraws. Clicking a row's total opens a window showing that breakdown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class CVDesProfilePanel : MonoBehaviour
{
    public UIWrapContent WrapContent;

    private UIWrapContentHelper WrapContentHelper;
    /// <summary>
    /// Carrier whose profile is shown; an incoming message is applied only when its produceId
    /// equals this value.
    /// </summary>
    private int curProduceID; //当前航母ID;

    /// <summary>
    /// Row id in the carrier data table, resolved from curProduceID.
    /// </summary>
    private int AcinfoId; //航母ID;
    private ExlRow line;

    /// <summary>
    /// Rows shown in the wrap list; index i of this list is rendered by item i.
    /// </summary>
    private List<WarProfileInfo> profileList = new List<WarProfileInfo>();

    /// <summary>
    /// One entry per profile id, holding the three parts of the bonus and their sum, for the
    /// click-through window.
    /// </summary>
    private List<AllWarProfileInfo> tempAllPrfileList = new List<AllWarProfileInfo>();
    void Start()
    {
        if (WrapContentHelper == null)
        {
            WrapContentHelper = UIWrapContentHelper.Create(WrapContent);
        }
        // Init depends on the helper created here, so it must not be called before Start has run.
        WrapContentHelper.OnRenderEvent += UpdateItem;

    }

    void OnEnable()
    {
        // Subscribed only while enabled, so messages that arrive while the panel is hidden are not
        // applied.
        Singleton<Game>.Instance.OnS2CCVProfileEvt += cvProfile;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CCVProfileEvt -= cvProfile;
    }

    private void cvProfile(S2CAirCraftCarrierProfile ays)
    {
        LittleLoading.Close();
        if (tempAllPrfileList == null)
        {
            tempAllPrfileList = new List<AllWarProfileInfo>();
        }

        if(profileList != null && profileList.Count > 0)
        {
            for (int i = 0; i < this.profileList.Count; i++)
            {
                // Clears the four combined ids first. A carrier with no boost for one of them then
                // shows 0, or only its rally and full-ships parts, instead of a stale value.
                if (profileList[i].ProfildId == 201 || profileList[i].ProfildId == 202 || profileList[i].ProfildId == 101 || profileList[i].ProfildId == 102)
                {
                    profileList[i].MyValue = 0;
                }
            }
        }
        // Messages for another carrier still clear the four ids above, but the rows are not
        // redrawn.
        if (curProduceID == ays.produceId)
        {
            for (int k = 0; k < this.profileList.Count; k++)
            {
                for (int j = 0; j < ays.boosts.entry.Count; j++)
                {
                    if (profileList[k].ProfildId == ays.boosts.entry[j].key)
                    {
                        profileList[k].MyValue = ays.boosts.entry[j].value;
                    }
                }
                // Example: boost 201 = 100, rallyAttack = 20 and fullShipsAttack = 5 give the row
                // 125.
                if (profileList[k].ProfildId == 201)
                {
                    profileList[k].MyValue += ays.rallyAttack;
                    profileList[k].MyValue += ays.fullShipsAttack;
                }
                if (profileList[k].ProfildId == 202)
                {
                    profileList[k].MyValue += ays.rallyDefend;
                    profileList[k].MyValue += ays.fullShipsDefense;
                }
            }

            // Only ids that appear in the boosts get a breakdown entry; ids 101 and 102 have no
            // extra parts, so they are passed as 0.
            for (int i = 0; i < ays.boosts.entry.Count; i++)
            {
                if (ays.boosts.entry[i].key == 201)
                {
                    SetMyTotalAttribute(201, ays.boosts.entry[i].value, ays.rallyAttack, ays.fullShipsAttack);
                }
                if (ays.boosts.entry[i].key == 202)
                {
                    SetMyTotalAttribute(202, ays.boosts.entry[i].value, ays.rallyDefend, ays.fullShipsDefense);
                }
                if (ays.boosts.entry[i].key == 101)
                {
                    SetMyTotalAttribute(101, ays.boosts.entry[i].value,0,0);
                }
                if (ays.boosts.entry[i].key == 102)
                {
                    SetMyTotalAttribute(102, ays.boosts.entry[i].value, 0,0);
                }
            }
            Init(curProduceID);
        }
    }

    /// <summary>
    /// 船属性数值
    /// </summary>
    /// <param name="cvProduceId"></param>
    public void Init(int cvProduceId)
    {
        curProduceID = cvProduceId;
        // The list is built only while it is empty, so later calls reuse the rows from the first
        // build, including their description rows.
        if (profileList == null || profileList.Count == 0)
        {
            profileList =  ExlField_RoleBoosts.GetProfileIdList();
            // Sorted before AddAtrForProfile runs, so the four description rows always end up
            // after the ranked rows.
            profileList.Sort(SortProfileList);
            AddAtrForProfile();
        }


        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(profileList.Count, 2f, 3f);

    }

    /// <summary>
    /// Orders rows by ascending rank from the boosts table; equal ranks compare as 0.
    /// </summary>
    int SortProfileList(WarProfileInfo a, WarProfileInfo b)
    {
        int aId = ExlField_RoleBoosts.GetRankById(a.ProfildId);
        int bId = ExlField_RoleBoosts.GetRankById(b.ProfildId);

        if (aId > bId)
        {
            return 1;
        }
        else if (aId < bId)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 为航母Profile基础值
    /// </summary>
    private void AddAtrForProfile()
    {
        // Adds nothing if the carrier has no row in the data table.
        AcinfoId = Game.CVMgr.GetCVInfoId(curProduceID);


        line = ExlDataMgr.CVData.GetRowById(AcinfoId);
        if (line == null)
        {
            return;
        }
        if (profileList == null)
        {
            profileList = new List<WarProfileInfo>();
        }

        #region 航母叙述

       WarProfileInfo info13 = new WarProfileInfo();
        info13.Type = 2;
        info13.Describe = line.GetRowField(ExlField_CVData.Plane_Profile_1).ToString();
        // Both description pairs take their values from the first and second arguments of config
        // 197; int.Parse throws if a value is not a number.
        info13.MyValue = int.Parse(ExlField_GameConfig.GetArg1(197));
        info13.DesStr = line.GetRowField(ExlField_CVData.Plane_Profile_Des_1).ToString();
        profileList.Add(info13);

        WarProfileInfo info14 = new WarProfileInfo();
        info14.Type = 2;
        info14.Describe = line.GetRowField(ExlField_CVData.Plane_Profile_2).ToString();
        info14.MyValue = int.Parse(ExlField_GameConfig.GetArg2(197));
        info14.DesStr = line.GetRowField(ExlField_CVData.Plane_Profile_Des_2).ToString();
        profileList.Add(info14);
       
        #endregion


        #region 航母建造描述
        WarProfileInfo info16 = new WarProfileInfo();
        info16.Type = 2;
        info16.Describe = line.GetRowField(ExlField_CVData.Ship_Profile_1).ToString();
        info16.MyValue = int.Parse(ExlField_GameConfig.GetArg1(197));
        info16.DesStr = line.GetRowField(ExlField_CVData.Ship_Profile_Des_1).ToString();
        profileList.Add(info16);

        WarProfileInfo info17 = new WarProfileInfo();
        info17.Type = 2;
        info17.Describe = line.GetRowField(ExlField_CVData.Ship_Profile_2).ToString();
        info17.MyValue = int.Parse(ExlField_GameConfig.GetArg2(197));
        info17.DesStr = line.GetRowField(ExlField_CVData.Ship_Profile_Des_2).ToString();
        profileList.Add(info17);
        #endregion
    }

    /// <summary>
    /// 修改显示的数值
    /// </summary>
    private void UpdateItem(GameObject obj, int index)
    {
        CVDesProfileList cvItem = obj.GetComponent<CVDesProfileList>();
        // Binds the row for this index and wires its click to ClickMyAllValue.
        cvItem.Init(profileList[index], ClickMyAllValue);
    }

    /// <summary>
    /// 设置单个profileid 的数值
    /// </summary>
    /// <param name="myProfileID"></param>
    private void SetMyTotalAttribute(int myProfileID,int MyAttacksValue,int MyMassValue,int MyAllValue)
    {
        bool isFoundAndUpdated = false;
        for (int i = 0; i < tempAllPrfileList.Count; i++)
        {
            if (tempAllPrfileList[i].ProfildId == myProfileID)
            {
                tempAllPrfileList[i].MyAttacksValue = MyAttacksValue;
                tempAllPrfileList[i].MyMassValue = MyMassValue;
                tempAllPrfileList[i].MyAllValue = MyAllValue;
                tempAllPrfileList[i].MyValue = MyAttacksValue + MyMassValue + MyAllValue;
                isFoundAndUpdated = true;
                break;
            }
        }

        if (!isFoundAndUpdated)
        {
            AllWarProfileInfo tempInfo = new AllWarProfileInfo();
            tempInfo.ProfildId = myProfileID;
            tempInfo.MyAttacksValue = MyAttacksValue;
            tempInfo.MyMassValue = MyMassValue;
            tempInfo.MyAllValue = MyAllValue;
            tempInfo.MyValue = MyAttacksValue + MyMassValue + MyAllValue;
            tempAllPrfileList.Add(tempInfo);
        }
    }

    /// <summary>
    /// 点击 我的总属性显示加成的总值
    /// </summary>
    public void ClickMyAllValue(int profileId)
    {
        if(tempAllPrfileList == null)
        {
            return;
        }
        // Nothing opens if no breakdown has been recorded for the id; since ids are unique, at
        // most one window opens.
        for (int i = 0; i < tempAllPrfileList.Count; i++)
        {
            if(tempAllPrfileList[i].ProfildId == profileId)
            {
                ComponentBase compent = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Mail/MailAllProfileShowPanel", 0);
                MailAllProfileShowPanel showPanel = (MailAllProfileShowPanel)compent;
                showPanel.InitList(tempAllPrfileList[i], 0);
            }
        }
    }
}
