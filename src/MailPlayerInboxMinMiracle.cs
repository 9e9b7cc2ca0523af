/*
 * Displays one system mail and lets the player claim its rewards or delete it. InitMailPlayerInbox
 * fills the header, time and description from an S2CMaillInfo, and the body depends on branch
 * type: 84 puts the first point into the description and lets OnClickPoint jump there, while 83
 * and 302 build a row per point. Types 84 and 85 also list the rewards in the accessory. Rows and
 * reward items come from two pools that reuse hidden children. Claiming and deleting each send a
 * request, and the result arrives through a Game event.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MailPlayerInboxMinMiracle : ComponentBase
{
	public long MailId;

	public UILabel MailTypeLabel;

	public UILabel MailTitleLabel;

	public UILabel MailSubtTitleLab;

	public UILabel MailTimeLabel;

	public UILabel MailTimeLabel2;

	public UILabel MailDecLabel;

	public GameObject ObjTableParent;

	public GameObject LabelTableParent;

	public GameObject LabelTableParentDes;

	public GameObject GetTableParent;

	public GameObject GetTableParentBtn;

	public GameObject PrizeObj;

	public UITexture FromHeadIcon;

	public UIButton GetRewardBtn;

	public UILabel GetRewardBtnLab;

	/// <summary>
	/// Holds an empty instance until InitMailPlayerInbox replaces it; MailRewardList and
	/// OnClickGetBtn read the accessory from here.
	/// </summary>
	private S2CMaillInfo MailInfo = new S2CMaillInfo();

	private int curGroupId;

	private long curArgId;

	/// <summary>
	/// Starts as the server state; S2CMailGetReward sets it to 1, and OnClickDeleteBtn refuses to
	/// delete while it is 0.
	/// </summary>
	private int mailState;

	private int MailMark;

	private int MailChildType;

	/// <summary>
	/// Loaded once in Awake and cloned by GetFreeMinList.
	/// </summary>
	private GameObject labelListPrefab;

	private int MinMiracleUnitX;

	private int MinMiracleUnitY;

	/// <summary>
	/// Loaded on the first call to GetFreeItem rather than in Awake.
	/// </summary>
	private GameObject perfabs;

	/// <summary>
	/// Every row ever created, hidden or not; a hidden entry counts as free for reuse.
	/// </summary>
	private List<MailPlayerInboxMMLabList> totalList = new List<MailPlayerInboxMMLabList>();

	private List<MailRewardItem> totalItem = new List<MailRewardItem>();

	public MailPlayerInboxMinMiracle()
	{
	}

	private void Awake()
	{
		// Added in Awake and removed in OnDestroy, so a reward reply is still handled while the
		// panel is disabled; the delete event is only heard while enabled.
		Singleton<Game>.Instance.MailGetRewardEvent += new Game.OnS2CGetRewardRet(this.S2CMailGetReward);
		this.labelListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxMMLabList", false, true, true, null);
	}

	private void OnDestroy()
	{
		// A new delegate for the same instance method compares equal, so this removes the handler
		// added in Awake.
		Singleton<Game>.Instance.MailGetRewardEvent -= new Game.OnS2CGetRewardRet(this.S2CMailGetReward);
	}

	private void OnEnable()
	{
		Singleton<Game>.Instance.MailDeleteOnce += new Game.OnMailDeleteOnce(this.S2CMailDeleteOnceSuccess);
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.MailDeleteOnce -= new Game.OnMailDeleteOnce(this.S2CMailDeleteOnceSuccess);
	}

	private void S2CMailGetReward()
	{
		LittleLoading.Close();
		// The event has no arguments, so the group, arg and mail ids saved by InitMailPlayerInbox
		// decide which mail the manager marks.
		Game.MailMgr.GetRewardUpdateState(this.curGroupId, this.curArgId, this.MailId);
		// Moving to state 1 also lets OnClickDeleteBtn proceed afterwards.
		this.mailState = 1;
		if (this.GetRewardBtn != null)
		{
			this.GetRewardBtn.gameObject.SetActive(false);
		}
		if (this.GetRewardBtnLab != null)
		{
			this.GetRewardBtnLab.color = new Color(0.556862772f, 0.556862772f, 0.556862772f);
			this.GetRewardBtnLab.text = ExlDataMgr.GetText(4812);
		}
	}

	public void InitMailPlayerInbox(S2CMaillInfo info)
	{
		LittleLoading.Close();
		this.MailInfo = info;
		this.MailTypeLabel.text = ExlField_Mail.GetMailTypeName(this.MailInfo.branch_type);
		this.MailInfo = info;
		this.MailId = this.MailInfo.id;
		this.MailChildType = this.MailInfo.branch_type;
		this.mailState = this.MailInfo.state;
		this.curGroupId = this.MailInfo.group;
		this.curArgId = this.MailInfo.arg;
		string mailIcon = ExlField_Mail.GetMailIcon(this.MailInfo.branch_type);
		this.FromHeadIcon.mainTexture = GameAssetCache.LoadTexture(mailIcon, true, true, true, true, true, null, null);
		if (this.MailTitleLabel != null)
		{
			this.MailTitleLabel.text = ExlField_Mail.GetMailTitle(this.MailChildType);
		}
		// The time is scaled by 1000 into a millisecond value (90 becomes 90000), and the long
		// literal keeps the product in long arithmetic.
		long mailTimeMs = info.time * 1000L;
		this.MailTimeLabel.text = Game.FormatTime(mailTimeMs, "HH:mm:ss");
		this.MailTimeLabel2.text = Game.FormatTime(mailTimeMs, "dd/MM/yy");
		// Hides the point header and every row left from an earlier mail; initMinMiraclePointList
		// turns back on only what the new mail needs.
		if (this.LabelTableParentDes != null)
		{
			this.LabelTableParentDes.SetActive(false);
		}
		if (this.LabelTableParent != null)
		{
			for (int k = 0; k < this.LabelTableParent.transform.childCount; k++)
			{
				this.LabelTableParent.transform.GetChild(k).gameObject.SetActive(false);
			}
		}
		if (this.MailChildType == 84)
		{
			// Only the first point is used, so idPoint needs at least one entry or the index
			// throws.
			string buildingNameById = ExlField_WorldBuilding.GetBuildingNameById(info.accessory.miniWonder.idPoint[0].arg1);
			this.MinMiracleUnitX = info.accessory.miniWonder.idPoint[0].arg2;
			this.MinMiracleUnitY = info.accessory.miniWonder.idPoint[0].arg3;
			// The mail text is used as a format string whose first placeholder gets, for example,
			// "Name [u]X:120 Y:45[/u]".
			this.MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(this.MailChildType), new object[]
			{
				string.Concat(new object[]
				{
					buildingNameById,
					" [u]X:",
					this.MinMiracleUnitX,
					" Y:",
					this.MinMiracleUnitY,
					"[/u]"
				})
			});
		}
		else if (this.MailChildType == 83 || this.MailChildType == 302)
		{
			// No format arguments are passed here; the points go into separate rows instead.
			this.MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(this.MailChildType), new object[0]);
			this.initMinMiraclePointList(info.accessory.miniWonder.idPoint);
		}
		else
		{
			this.MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(this.MailChildType), new object[0]);
		}
		this.MailMark = this.MailInfo.mark;
		// The reward area starts hidden, and MailRewardList shows it again only for types 84 and
		// 85.
		if (this.PrizeObj != null)
		{
			this.PrizeObj.SetActive(false);
		}
		if (this.GetTableParent != null)
		{
			this.GetTableParent.SetActive(false);
		}
		this.MailRewardList();
		if (this.GetRewardBtn != null)
		{
			this.GetRewardBtn.gameObject.SetActive(true);
		}
		// State 1 hides the claim button and greys its label; any other state shows it with white
		// text.
		if (info.state == 1)
		{
			if (this.GetRewardBtn != null)
			{
				this.GetRewardBtn.gameObject.SetActive(false);
			}
			if (this.GetRewardBtnLab != null)
			{
				this.GetRewardBtnLab.color = new Color(0.556862772f, 0.556862772f, 0.556862772f);
				this.GetRewardBtnLab.text = ExlDataMgr.GetText(4812);
			}
		}
		else
		{
			if (this.GetRewardBtn != null)
			{
				this.GetRewardBtn.gameObject.SetActive(true);
			}
			if (this.GetRewardBtnLab != null)
			{
				this.GetRewardBtnLab.color = Color.white;
				this.GetRewardBtnLab.text = ExlDataMgr.GetText(211);
			}
		}
		// ResetPos runs a tenth of a second later, after the rows and items enabled above are in
		// place.
		base.Invoke("ResetPos", 0.1f);
	}

	/// <summary>
	/// Hides every row, shows the header, then takes one pooled row per point and names them
	/// label1, label2 and so on in list order before the table repositions.
	/// </summary>
	private void initMinMiraclePointList(List<PBArg3> minMirackes)
	{
		if (this.LabelTableParent.transform.childCount > 0)
		{
			for (int i = 0; i < this.LabelTableParent.transform.childCount; i++)
			{
				this.LabelTableParent.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		this.LabelTableParentDes.SetActive(true);
		for (int j = 0; j < minMirackes.Count; j++)
		{
			MailPlayerInboxMMLabList freeMinList = this.GetFreeMinList();
			freeMinList.gameObject.name = "label" + (j + 1);
			freeMinList.InitLabel(minMirackes[j]);
		}
		if (this.LabelTableParent != null)
		{
			this.LabelTableParent.GetComponent<UITable>().Reposition();
		}
	}

	/// <summary>
	/// Returns the first non-null hidden row after reactivating it; if none is hidden, clones the
	/// prefab under LabelTableParent and adds it to the pool, so the pool only grows.
	/// </summary>
	private MailPlayerInboxMMLabList GetFreeMinList()
	{
		for (int i = 0; i < this.totalList.Count; i++)
		{
			if (this.totalList[i] != null && !this.totalList[i].gameObject.activeSelf)
			{
				this.totalList[i].gameObject.SetActive(true);
				return this.totalList[i];
			}
		}
		GameObject go = NGUITools.AddChild(this.LabelTableParent, this.labelListPrefab);
		MailPlayerInboxMMLabList labList = go.GetComponent<MailPlayerInboxMMLabList>();
		this.totalList.Add(labList);
		return labList;
	}

	public void OnClickPoint()
	{
		// Only type 84 navigates, using the first point's coordinates saved at init; other types
		// ignore the click.
		if (this.MailChildType == 84)
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			List<int> list = new List<int>();
			list.Add(1);
			list.Add(0);
			WorldUIMain.Instance.OnSceneChange(list, true);
			WorldUnit worldUnit = World.TransformViewUnitToUnit(this.MinMiracleUnitX, this.MinMiracleUnitY);
			WorldUIMain.Instance.GotoPositionByUnit(worldUnit.x, worldUnit.y);
		}
	}

	/// <summary>
	/// Lays out the outer table and then resets position, bounds and clipping of the UIScrollView,
	/// which must sit on ObjTableParent's parent.
	/// </summary>
	private void ResetPos()
	{
		if (this.ObjTableParent == null)
		{
			return;
		}
		this.ObjTableParent.GetComponent<UITable>().Reposition();
		this.ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
		this.ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
		this.ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetClipping();
	}

	/// <summary>
	/// For types 84 and 85 it shows the reward area, hides old items and fills one pooled item per
	/// reward; a null miniWonder or reward list leaves the area shown but empty and skips the table
	/// refresh.
	/// </summary>
	private void MailRewardList()
	{
		int itemIndex = 0;
		if (this.MailChildType == 84 || this.MailChildType == 85)
		{
			if (this.PrizeObj != null)
			{
				this.PrizeObj.SetActive(true);
			}
			if (this.GetTableParent != null)
			{
				this.GetTableParent.SetActive(true);
			}
			if (this.GetTableParent == null)
			{
				return;
			}
			if (this.GetTableParent.transform.childCount > 0)
			{
				for (int i = 0; i < this.GetTableParent.transform.childCount; i++)
				{
					this.GetTableParent.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
			if (this.GetTableParentBtn != null)
			{
				this.GetTableParentBtn.SetActive(true);
			}
			if (this.MailInfo.accessory.miniWonder == null)
			{
				return;
			}
			if (this.MailInfo.accessory.miniWonder.rewards == null)
			{
				return;
			}
			foreach (PBReward wonderReward in this.MailInfo.accessory.miniWonder.rewards)
			{
				MailRewardItem freeItem = this.GetFreeItem();
				// arg1 is the item id cast to int; arg2 is used either as an extra name argument
				// or as the count.
				int itemId = (int)wonderReward.arg1;
				freeItem.SetItemID(itemId);
				int diTu = ExlField_Item.GetDiTu((int)wonderReward.arg1);
				freeItem.SetBgIcon(diTu);
				int itemType = ExlField_Item.GetItemType((int)wonderReward.arg1);
				// For the listed item types arg2 goes into the name lookup and the count is fixed
				// at 1; otherwise the lookup gets 0 and arg2 is the count, so arg2 = 5 gives count
				// 1 or count 5.
				if (itemType == 101 || itemType == 102 || itemType == 103 || itemType == 104 || itemType == 105 || itemType == 106 || itemType == 108 || itemType == 109 || itemType == 111)
				{
					freeItem.SetName(ExlField_Item.GetItemName((int)wonderReward.arg1, wonderReward.arg2), ExlField_Item.GetItemQua((int)wonderReward.arg1));
					freeItem.SetCount(1);
				}
				else
				{
					freeItem.SetName(ExlField_Item.GetItemName((int)wonderReward.arg1, 0), ExlField_Item.GetItemQua((int)wonderReward.arg1));
					freeItem.SetCount(wonderReward.arg2);
				}
				// Items are named item0, item1 and so on in reward order.
				freeItem.gameObject.name = "item" + itemIndex;
				itemIndex++;
			}
			this.RefreshTable();
		}
	}

	/// <summary>
	/// Same pooling as GetFreeMinList, but items are parented to GetTableParent.
	/// </summary>
	private MailRewardItem GetFreeItem()
	{
		if (this.perfabs == null)
		{
			this.perfabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxGetList", false, true, true, null);
		}
		for (int i = 0; i < this.totalItem.Count; i++)
		{
			if (this.totalItem[i] != null && !this.totalItem[i].gameObject.activeSelf)
			{
				this.totalItem[i].gameObject.SetActive(true);
				return this.totalItem[i];
			}
		}
		GameObject go = NGUITools.AddChild(this.GetTableParent, this.perfabs);
		MailRewardItem rewardItem = go.GetComponent<MailRewardItem>();
		this.totalItem.Add(rewardItem);
		return rewardItem;
	}

	private void RefreshTable()
	{
		if (this.GetTableParent != null)
		{
			this.GetTableParent.GetComponent<UITable>().Reposition();
		}
	}

	/// <summary>
	/// A mail in state 0 only pushes message -11215; otherwise a confirmation with text 1466 calls
	/// ClickDelete2 on OK.
	/// </summary>
	public void OnClickDeleteBtn()
	{
		if (this.mailState == 0)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-11215, false, new object[0]);
			return;
		}
		MessageCase messageCase = new MessageCase();
		messageCase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.ClickDelete2), null, null, null, string.Empty, 0);
	}

	/// <summary>
	/// Lets MailGroupUI update its group view first, then sends the delete request; the panel
	/// closes when the reply event arrives.
	/// </summary>
	private void ClickDelete2(object obj)
	{
		if (MailGroupUI.Instance != null)
		{
			MailGroupUI.Instance.DeleteClickAfter(this.curGroupId, this.curArgId);
		}
		Game.MailMgr.MailOnceDelete(this.MailId);
	}

	/// <summary>
	/// The payload is ignored; whatever panel is last is closed, and the handler only listens while
	/// this panel is enabled.
	/// </summary>
	private void S2CMailDeleteOnceSuccess(PBLongs ays)
	{
		LittleLoading.Close();
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
	}

	/// <summary>
	/// The loading overlay stays up for up to 20 seconds until the reply, while the reward display
	/// starts at once from the locally held reward list.
	/// </summary>
	public void OnClickGetBtn()
	{
		LittleLoading.Open(20f);
		GameSendMsg.MailDeliverReward(this.MailId);
		if (this.MailInfo.accessory.miniWonder != null && this.MailInfo.accessory.miniWonder.rewards != null && this.MailInfo.accessory.miniWonder.rewards.Count > 0)
		{
			Singleton<Game>.Instance.IsOpenByLevelUp = false;
			Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(this.MailInfo.accessory.miniWonder.rewards, 0f, false, 1f);
		}
	}
}
