/*
 * Shows a ranking list in a recycled scroll view. Data comes from Init, which reads the league
 * match manager, or from the top-rank event, which is subscribed only while the component is
 * enabled. InitRankList stores the data, hides every row and sets the wrap content's index range
 * to one slot per entry. The wrap content then calls UpdateItem for each row it positions, and
 * that row is filled from the stored entry.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class RankingListToArmy : ComponentBase
{
	public GameObject table;
	public GameObject topGameObject;
	public UILabel TopMyLabel;
	public UILabel RankTitleName;
	public UILabel RankTitleType;
	public UILabel RankTitleWinsNum;
	public GameObject[] RankiItemList;
	private S2CBattleCycleRank newRankDetail;
	private List<RankingDetailItemMsgToArmy> itemList = new List<RankingDetailItemMsgToArmy>();
	private GameObject singlePrefabPlayer;
	private GameObject singlePrefabAlliance;
	public UIScrollView Lists;
	UIWrapContent wrapContent;
	private bool isReset = false;

	private void Awake()
	{
		singlePrefabPlayer = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingLlist", false, true, true, null) as GameObject;
		if (wrapContent == null)
		{
			wrapContent = table.GetComponent<UIWrapContent>();
		}
		// Awake runs before OnEnable, so this callback is in place before the event can deliver
		// data.
		wrapContent.onInitializeItem += UpdateItem;
	}

	private void OnEnable()
	{
		Singleton<Game>.Instance.S2CBattleTopRankEvent += this.InitRankList;
	}

	private void OnDisable()
	{
		this.isReset = false;
		Singleton<Game>.Instance.S2CBattleTopRankEvent -= this.InitRankList;
	}

	public override void InitUI(params object[] paramsList) {
		isReset = true;
		for (int i = 0; i < table.transform.childCount; i++) {
			table.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	void UpdateItem(GameObject go, int Warp, int realIndex) {
		// The range runs from a negative minIndex up to 0, so the absolute value gives the entry.
		// With 5 entries the range is -4..0, mapping to entries 4..0.
		int tmpIndex = Mathf.Abs (realIndex);
        SetRankList2(go, tmpIndex);
	}

    public void Init()
    {
        S2CBattleCycleRank rank = Game.LeagueMatchMgr.GetTopRank(0);
        InitRankList(rank);
    }

    private void InitRankList(S2CBattleAlliances rankDetail)
    {
        // This overload only sizes the range from the alliance count. It does not replace
        // newRankDetail.
        wrapContent.minIndex = -rankDetail.battleAlliances.Count + 1;
        wrapContent.maxIndex = 0;
        wrapContent.SortBasedOnScrollMovement();
    }

    private void InitRankList(S2CBattleCycleRank rankDetail)
	{
		newRankDetail = rankDetail;

		// Rows are hidden first, so only rows that SetRankList2 fills become visible again.
		for (int i = 0; i < table.transform.childCount; i++) {
			table.transform.GetChild(i).gameObject.SetActive(false);
		}

		if(newRankDetail==null){
			// With no data, the range is the single index 0, and SetRankList2 leaves that row
			// hidden.
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = 0;
			wrapContent.SortBasedOnScrollMovement ();
			return;
		}
	wrapContent.minIndex = -newRankDetail.rank.Count + 1;
	wrapContent.maxIndex = 0;
	wrapContent.SortBasedOnScrollMovement();
	}

    void SetRankList2(GameObject go,int index)
    {
        if (newRankDetail==null)
        {
            return;
        }
        // Indices past the end of the list leave the row inactive.
        if(newRankDetail.rank.Count <= index){
            return;
        }
        go.SetActive (true);
        RankingDetailItemMsgToArmy item = go.GetComponent<RankingDetailItemMsgToArmy>();
        item.Init(newRankDetail.rank[index]);
	}

	public void CloceCurrPanel()
	{
		WorldUIMain.Instance.CloseUIWindow(UITYPE.RankingAtiveMyNote);
	}
}
