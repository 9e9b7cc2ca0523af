/*
 * Builds a scrollable list of reinforce entries, one for each alliance member other than the local
 * player. The list is rebuilt from scratch on enable and whenever the member-changed event fires
 * while enabled. Each rebuild clears the existing children, sorts members by rank, instantiates a
 * fresh entry from the prefab for each member and repositions the table.
 */
using UnityEngine;

public class AllianceReinforce : ComponentBase
{
	public GameObject ReinforceParents;

	private void Awake()
	{
		CommonUITitleSmall comTitle = transform.gameObject.GetComponentInChildren<CommonUITitleSmall> ();
		comTitle.Init (ExlDataMgr.GetText (120));
	}
	
	private void OnEnable()
	{
		Singleton<Game>.Instance.AllianceChangeMember += Instance_AllianceChangeMember;
		if(ReinforceParents.GetComponentsInChildren<Transform>().Length > 0)
		{
			// Clearing before InitReinforce keeps entries from an earlier enable from piling up
			// alongside the new ones.
			NGUITools.ClearChildren (ReinforceParents.transform, false);
		}
		InitReinforce ();
	}

	void Instance_AllianceChangeMember ()
	{
        if (ReinforceParents != null)
        {
			NGUITools.ClearChildren (ReinforceParents.transform, false);
            InitReinforce();
        }
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
	}

	// Use this for initialization
	private void Start ()
	{
		
	}

	private void InitReinforce()
	{
		Game.AlliancesMgr.MemberRankSort ();

		GameObject memberListPrefab = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/Alliance/AllianceReinforceList",false,true,true);

		// 成员数量
		int listCnt = 1;

		// 遍历联盟成员，跳过自己
		foreach (var memberInfo in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (memberInfo.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
				// 每个显示联盟成员的条目都单独实例化
				GameObject memberListObj = NGUITools.AddChild (ReinforceParents, memberListPrefab);
				// Entries are named ReinforceList01, ReinforceList02 and so on in the order
				// members are visited, because the counter advances only when an entry is actually
				// added.
				memberListObj.name = "ReinforceList" + string.Format ("{0:d2}", listCnt);
				
				UIDragScrollView tempScroll = memberListObj.GetComponent<UIDragScrollView> ();
				tempScroll.scrollView = ReinforceParents.transform.parent.gameObject.GetComponent<UIScrollView> ();
				AllianceReinforceList tempCom = memberListObj.GetComponent<AllianceReinforceList> ();
				tempCom.InitReinforceList (memberInfo);
				
				listCnt ++;
			}
        }


		// 重排Table布局，让其自动对齐
		ReinforceParents.GetComponent<UITable> ().RepositionLate ();
	}

}
