/*
 * Runs a four-tab rules panel. Each tab handler highlights its page button, shows only its content
 * object and fills the content. It then schedules RepositionLate 0.1 seconds later, which resets
 * the scroll view and lays out whichever tables are visible. The introduction text and the
 * building and reward lists are built on the first visit and kept; the other-rules tab rebuilds
 * its text on every click. Each enable of the panel opens the introduction tab.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class LeagueMatchDesPanel : ComponentBase
{
    public UIScrollView ContentScroll;
    SpringPanel contentSpring;
    public UILabel PlayIntroduceLabel;
    GameObject LeagueBuildingInfoPre;
    public UITable BuildingDesTable;
    GameObject LeagueRewardGroupInfoPre;
    public UITable RewardNoteTable;
    public UITable OtherRuelTable;
    public UILabel OtherRuelLabel;
    public GetIntegralInfo GetIntegralInfo;
    public GameObject[] PageBtnArray;
    public GameObject[] ContentObjArray;

    List<LeagueBuildingInfo> buildingInfoList;
    List<LeagueRewardGroupInfo> rewardGroupList;

    int springY = 113;

    /// <summary>
    /// Both prefabs are loaded once here; GetBulidingInfo and GetRewardGroup instantiate them
    /// later.
    /// </summary>
    private void Awake() {
        LeagueBuildingInfoPre = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/LeagueBuildingInfo") as GameObject;
        LeagueRewardGroupInfoPre = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/LeagueRewardGroupInfo") as GameObject;
    }

    private void OnEnable()
    {
        OnPlayIntroduceClick();
    }

    private void OnDisable()
    {
    }


    public void OnPlayIntroduceClick()
    {
        OnBtnClick(1);
        springY = 113;

        // An empty label marks the introduction as not yet built, so the text is assembled only
        // once. The second line fills its placeholder with Arg1 of BattleConfig row 8.
        if (PlayIntroduceLabel.text.Equals(string.Empty))
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000893));
            sb.AppendFormat("{0}\n", string.Format(ExlDataMgr.GetText(2000894), ExlDataMgr.BattleConfig.GetRowById(8).GetRowField(ExlField_BattleConfig.Arg1)));
            // [-] is NGUI markup that ends the current colour.
            sb.AppendFormat("{0}[-]\n\n", ExlDataMgr.GetText(2000895));
            sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000896));
            sb.AppendFormat("{0}\n\n", ExlDataMgr.GetText(2000897));

            sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000898));
            sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000899));
            sb.AppendFormat("{0}\n\n", ExlDataMgr.GetText(2000900));

            sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000901));
            sb.AppendFormat("{0}\n\n", ExlDataMgr.GetText(2000902));

            sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000903));
            sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000904));
            sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000905));
            sb.AppendFormat("{0}", ExlDataMgr.GetText(2000906));

            PlayIntroduceLabel.text = sb.ToString();
        }
        // RepositionLate is invoked by name through MonoBehaviour.Invoke, so renaming that method
        // breaks every tab handler without a compile error.
        Invoke("RepositionLate", 0.1f);
    }

    public void OnBuildingIntroduceClick()
    {
        OnBtnClick(2);
        springY = 21;

        // Built once; a non-null list means the entries already exist under BuildingDesTable.
        if (buildingInfoList == null)
        {
            buildingInfoList = new List<LeagueBuildingInfo>();
            ExlRow rows = null;
            ExlRow row = null;
            LeagueBuildingInfo item = null;
            // For each BattleBuilding row, type 201 adds nothing and type 202 adds an entry for
            // each distribution row of that type. Any other type adds an entry for the first
            // distribution row of its type.
            for (int i = 0, imax = ExlDataMgr.BattleBuilding.GetRowCount(); i < imax; i++)
            {
                row = ExlDataMgr.BattleBuilding.GetRowByIndex(i);
                int buildType = int.Parse(row.GetRowField(ExlField_BattleBuilding.BuildingType).ToString());

                if (buildType == 201)
                {
                }
                else if (buildType == 202)
                {
                    List<ExlRow> type = ExlField_BuildingDistribution.GetTypeRowArray(buildType);
                    for (int j = 0; j < type.Count; j++)
                    {
                        item = null;
                        rows = type[j];
                        item = GetBulidingInfo(item, rows);
                        buildingInfoList.Add(item);
                    }
                }
                else
                {
                    rows = ExlField_BuildingDistribution.GetFirstBuildingForType(buildType);
                    item = GetBulidingInfo(item, rows);
                    buildingInfoList.Add(item);
                }
                item = null;
                rows = null;
                row = null;
            }
        }
        Invoke("RepositionLate", 0.1f);
    }

    /// <summary>
    /// Returns an existing entry chosen by GetActive, or a new instance under BuildingDesTable,
    /// then activates it and applies the distribution row. The incoming result argument is
    /// overwritten.
    /// </summary>
    LeagueBuildingInfo GetBulidingInfo(LeagueBuildingInfo result, ExlRow buildingDis)
    {
        result = null;
        for (int i = 0; i < buildingInfoList.Count; i++)
        {
            if (buildingInfoList[i].GetActive())
            {
                result = buildingInfoList[i];
                break;
            }
        }

        if (result == null)
        {
            result = NGUITools.AddChild(BuildingDesTable.gameObject, LeagueBuildingInfoPre).GetComponent<LeagueBuildingInfo>();
            buildingInfoList.Add(result);
        }
        if (!result.gameObject.activeSelf)
        {
            result.gameObject.SetActive(true);
        }
        result.SetBuildingRow(buildingDis);
        return result;
    }

    public void OnRewardNoteClick()
    {
        OnBtnClick(3);
        springY = 17;
        // Built once. Each GetRewardGroup call adds one group, with 0 to 3 passed as the group
        // type in the order season, integral, rank, kill.
        if (rewardGroupList == null) {
            int c = ExlDataMgr.BattleReward.GetRowCount();
            List<ExlRow> rows = null;
            LeagueRewardGroupInfo item = null;
            rows = ExlField_BattleReward.GetListByType(BattleRewardType.SEASON_TYPE);
            GetRewardGroup(item, 0, rows);

            rows = ExlField_BattleReward.GetListByType(BattleRewardType.INTEGRAL_TYPE);
            GetRewardGroup(item, 1, rows);

            rows = ExlField_BattleReward.GetListByType(BattleRewardType.RANK_TYPE);
            GetRewardGroup(item, 2, rows);

            rows = ExlField_BattleReward.GetListByType(BattleRewardType.KILL_TYPE);
            GetRewardGroup(item, 3, rows);
            rows = null;
            item = null;
        }
        Invoke("RepositionLate", 0.1f);
    }

    /// <summary>
    /// Creates the list on first use, then reuses the first group whose GetActive is false or
    /// instantiates one under RewardNoteTable. The group is activated and filled with the type and
    /// rows.
    /// </summary>
    LeagueRewardGroupInfo GetRewardGroup(LeagueRewardGroupInfo result, int type, List<ExlRow> rewardRow)
    {
        result = null;
        if (rewardGroupList == null) {
            rewardGroupList = new List<LeagueRewardGroupInfo>();
        }
        for (int i = 0; i < rewardGroupList.Count; i++)
        {
            if (!rewardGroupList[i].GetActive())
            {
                result = rewardGroupList[i];
                break;
            }
        }

        if (result == null)
        {
            result = NGUITools.AddChild(RewardNoteTable.gameObject, LeagueRewardGroupInfoPre).GetComponent<LeagueRewardGroupInfo>();
            rewardGroupList.Add(result);
        }
        if (!result.gameObject.activeSelf)
        {
            result.gameObject.SetActive(true);
        }
        result.SetRewardGroup(type,rewardRow);
        return result;
    }

    /// <summary>
    /// Refreshes the integral info and rebuilds the rule text on every click, unlike the cached
    /// tabs.
    /// </summary>
    public void OnOtherRuleClick()
    {
        OnBtnClick(4);
        springY = 13;
        GetIntegralInfo.InitAllIntergal();
        OtherRuelTable.RepositionLate();

        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000922));
        sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000923));
        sb.AppendFormat("{0}\n", ExlDataMgr.GetText(2000924));
        sb.AppendFormat("{0}", ExlDataMgr.GetText(2000925));
        OtherRuelLabel.text = sb.ToString();
        Invoke("RepositionLate", 0.1f);
    }

    public void OnCloseClick()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }


    /// <summary>
    /// clickType is 1-based: tab n maps to PageBtnArray[n - 1] and ContentObjArray[n - 1]. The
    /// chosen button gets radio state 0 and the others get 1. The matching content is shown and the
    /// rest hidden, and SetActive is called only when the state changes. Any value outside the
    /// range leaves every button unselected and every content hidden.
    /// </summary>
    void OnBtnClick(int clickType)
    {
        for (int i = 1; i <= PageBtnArray.Length; i++)
        {
            if (i == clickType)
            {
                Singleton<Game>.Instance.ChangeRadioButton(0, PageBtnArray[i - 1].gameObject);
            }
            else
            {
                Singleton<Game>.Instance.ChangeRadioButton(1, PageBtnArray[i - 1].gameObject);
            }
        }

        for (int i = 1; i <= ContentObjArray.Length; i++)
        {
            if (i == clickType)
            {
                if (!ContentObjArray[i - 1].activeSelf)
                {
                    ContentObjArray[i - 1].SetActive(true);
                }
            }
            else
            {
                if (ContentObjArray[i - 1].activeSelf)
                {
                    ContentObjArray[i - 1].SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// Stops any SpringPanel motion and resets the scroll view to its start. Then only the active
    /// tables are repositioned and re-anchored. Each of these tables must carry a UIAnchor, because
    /// the GetComponent result is used without a null check.
    /// </summary>
    void RepositionLate()
    {
        SpringPanel spring = ContentScroll.GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.Reset();
        }
        ContentScroll.ResetPosition();
        if (BuildingDesTable.gameObject.activeSelf)
        {
            BuildingDesTable.RepositionLate();
            BuildingDesTable.GetComponent<UIAnchor>().ReAnchorLate();
        }

        if (RewardNoteTable.gameObject.activeSelf)
        {
            RewardNoteTable.RepositionLate();
            RewardNoteTable.GetComponent<UIAnchor>().ReAnchorLate();
        }

        if (OtherRuelTable.gameObject.activeSelf)
        {
            OtherRuelTable.RepositionLate();
            OtherRuelTable.GetComponent<UIAnchor>().ReAnchorLate();
        }
    }
}
