/*
 * Shows one mail thread with a player (group 11) or with the alliance (group 12), keyed by
 * curGroupId and curArgId. Init, InitSendPlayer and InitSendAlliance set the thread, the mute
 * state, the header and the MailMgr open flags, and the first two ask the server for the group
 * unless muted. Server events for a list, a new mail or a sent mail rebuild the rows from
 * Game.MailMgr.MailGroupList through a pool of row objects, and load-more replies append to them.
 * Text to send first passes through an UpdateForbid window, whose callback sends the mail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MailPlayerInboxPlayer : ComponentBase
{
	public UILabel MailTypeLabel;

	public UIInput MailSendInput;

	public UIScrollView MailListPanelScroll;

	public GameObject PlayerMailTable;

	public GameObject ListPanel;

	public GameObject GagPanel;

	public UIButton SendBtn;

	public UILabel SendBtnLab;

	public UIInput InputObj;

	/// <summary>
	/// Cached in Awake from PlayerMailTable and used by InitPlayerMail to lay out rows.
	/// </summary>
	private UITable _playerMailTable;

	/// <summary>
	/// Recipient role for player mail and 0 for alliance mail; SetIsGag also uses it to check
	/// alliance membership, so it must be set before SetIsGag runs.
	/// </summary>
	private long curSendRoleID;

	private int curGroupId;

	private long curArgId;

	private bool isAllianceMail;

	private GameObject playerMailPrefab;

	/// <summary>
	/// Set true by the Init methods and cleared by each server reply before the rows are rebuilt.
	/// </summary>
	private bool isInit;

	/// <summary>
	/// When true, RefreshTable scrolls the list to its end; OnEnable and every rebuild set it.
	/// </summary>
	private bool Down;

	private bool isGag;

	/// <summary>
	/// Rows shown for the current thread, in order; its count is the offset for load-more requests.
	/// </summary>
	private List<MailPlayerInboxPlayerList> PlayerMInfoList = new List<MailPlayerInboxPlayerList>();

	private bool isSendSuccess = true;

	/// <summary>
	/// Every row ever created; hidden ones are reused by GetFreePlayerMailList.
	/// </summary>
	private List<MailPlayerInboxPlayerList> totalList = new List<MailPlayerInboxPlayerList>();

	public MailPlayerInboxPlayer()
	{
	}

	private void Awake()
	{
		this.playerMailPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxPlayerList", false, true, true, null);
		if (this.PlayerMailTable != null)
		{
			this._playerMailTable = this.PlayerMailTable.GetComponent<UITable>();
		}
	}

	private void OnEnable()
	{
		// These handlers are attached only while enabled, so replies that arrive while hidden do
		// not rebuild the list.
		Singleton<Game>.Instance.MailNewEvent += new Game.OnMailNew(this.S2CNewMailList);
		Singleton<Game>.Instance.MailList += new Game.OnMailList(this.S2CPlayerMailList);
		Singleton<Game>.Instance.MailSend += new Game.OnMailSend(this.S2CMailSendSuccess);
		Singleton<Game>.Instance.MailListLoadMore += new Game.OnMailListLoadMore(this.S2CMailLoadMore);
		this.ResetInput();
		this.Down = true;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.MailNewEvent -= new Game.OnMailNew(this.S2CNewMailList);
		Singleton<Game>.Instance.MailList -= new Game.OnMailList(this.S2CPlayerMailList);
		Singleton<Game>.Instance.MailSend -= new Game.OnMailSend(this.S2CMailSendSuccess);
		Singleton<Game>.Instance.MailListLoadMore -= new Game.OnMailListLoadMore(this.S2CMailLoadMore);
	}

	private void Start()
	{
	}

	private void ResetInput()
	{
		if (this.MailSendInput != null && this.MailSendInput.value != string.Empty)
		{
			this.MailSendInput.value = string.Empty;
		}
	}

	private void S2CMailSendSuccess(S2CMaillInfo ays)
	{
		if (this.MailSendInput != null)
		{
			this.MailSendInput.value = string.Empty;
		}
		this.isInit = false;
		LittleLoading.Close();
		// The input is cleared for any sent mail, but the list is rebuilt only when the mail
		// belongs to the open thread.
		if (ays.group == this.curGroupId && ays.arg == this.curArgId)
		{
			this.isSendSuccess = true;
			this.InitPlayerMail();
		}
	}

	private void S2CNewMailList(S2CMaillInfo info)
	{
		// A new mail in either group triggers a rebuild even if it belongs to another thread; the
		// rebuild still reads only the open thread's cache.
		if (info.group == 11 || info.group == 12)
		{
			this.isInit = false;
			this.InitPlayerMail();
		}
	}

	private void S2CPlayerMailList()
	{
		this.isInit = false;
		LittleLoading.Close();
		this.InitPlayerMail();
	}

	/// <summary>
	/// mailInfo only feeds the header; groupId 12 is treated as alliance mail, which has no single
	/// recipient.
	/// </summary>
	public void Init(S2CMaillInfo mailInfo, int groupId, long argId)
	{
		this.curGroupId = groupId;
		this.curArgId = argId;
		this.PlayerMInfoList.Clear();
		if (this.curGroupId == 12)
		{
			this.curSendRoleID = 0L;
			this.isAllianceMail = true;
			Game.MailMgr.IsOpenAllianceMail = true;
		}
		else
		{
			this.curSendRoleID = argId;
			this.isAllianceMail = false;
			Game.MailMgr.IsOpenAllianceMail = false;
		}
		// Muting is checked only for player threads; alliance threads always stay open.
		if (groupId == 11)
		{
			this.SetIsGag();
		}
		else
		{
			this.SetIsGag(false);
		}
		// When the local player sent the mail the header shows the recipient, otherwise the
		// sender, prefixed by the alliance as in "(ABC)Name".
		if (Singleton<Game>.Instance.ClientRoleInfo.role_id == mailInfo.fromer_id)
		{
			this.MailTypeLabel.text = mailInfo.to;
		}
		else if (mailInfo.from_alliance != string.Empty)
		{
			this.MailTypeLabel.text = "(" + mailInfo.from_alliance + ")" + mailInfo.from;
		}
		else
		{
			this.MailTypeLabel.text = mailInfo.from;
		}
		this.isInit = true;
		Game.MailMgr.IsOpenPlayerMail = true;
		// A muted thread sends no request, and SetIsGag has already hidden the list.
		if (this.isGag)
		{
			return;
		}
		this.sendmessage();
	}

	/// <summary>
	/// The reply arrives through the MailList event and ends in S2CPlayerMailList, which closes the
	/// overlay.
	/// </summary>
	private void sendmessage()
	{
		LittleLoading.Open(10f);
		GameSendMsg.MailGroupOpen(this.curGroupId, this.curArgId);
	}

	public void InitSendPlayer(string sendName, string sendTag, long roleId)
	{
		this.curSendRoleID = roleId;
		// curSendRoleID is assigned first because SetIsGag checks whether that role is in the
		// player's alliance.
		this.SetIsGag();
		this.isAllianceMail = false;
		this.isInit = true;
		this.curGroupId = 11;
		this.curArgId = roleId;
		if (sendName != string.Empty)
		{
			// A tag "ABC" and name "Bob" give "(ABC)Bob"; an empty or null tag gives just "Bob".
			string senderTitle = ((string.IsNullOrEmpty(sendTag) ? string.Empty : ("(" + sendTag + ")")) + sendName);
			this.MailTypeLabel.text = senderTitle;
		}
		Game.MailMgr.IsOpenPlayerMail = true;
		Game.MailMgr.IsOpenAllianceMail = false;
		if (this.isGag)
		{
			return;
		}
		this.sendmessage();
	}

	/// <summary>
	/// Makes no server request: it sets up the alliance thread and builds rows straight from the
	/// cached groups.
	/// </summary>
	public void InitSendAlliance(string allianceName, long argId)
	{
		this.isAllianceMail = true;
		this.isInit = true;
		this.curGroupId = 12;
		this.curArgId = argId;
		this.curSendRoleID = 0L;
		this.SetIsGag(false);
		if (allianceName != string.Empty)
		{
			this.MailTypeLabel.text = allianceName;
		}
		Game.MailMgr.IsOpenPlayerMail = true;
		Game.MailMgr.IsOpenAllianceMail = true;
		this.InitPlayerMail();
	}

	private void ClickLoadMore()
	{
		// Requests more only when at least 10 rows are shown and fewer than the manager's count;
		// with 10 of 25 shown it asks from offset 10.
		if (this.PlayerMInfoList.Count >= 10 && this.PlayerMInfoList.Count < Game.MailMgr.GetGroupCountByType(this.curGroupId, this.curArgId))
		{
			LittleLoading.Open(10f);
			GameSendMsg.C2SLoadMoreGroup(this.curGroupId, this.curArgId, this.PlayerMInfoList.Count);
		}
	}

	private void S2CMailLoadMore(S2CGroupMail ays)
	{
		LittleLoading.Close();
		// rowNumber counts rows but is never read afterwards.
		int rowNumber = this.PlayerMInfoList.Count + 1;
		foreach (S2CMaillInfo mailInfo in ays.mails)
		{
			MailPlayerInboxPlayerList freePlayerMailList = this.GetFreePlayerMailList();
			freePlayerMailList.InitPlayerMail(mailInfo, this.isAllianceMail);
			this.PlayerMInfoList.Add(freePlayerMailList);
			rowNumber++;
		}
		this.PlayerMailTable.GetComponent<UITable>().Reposition();
	}

	private void InitPlayerMail()
	{
		// Hides all rows so the pool can reuse them, then forgets the old row list.
		this.ClearTransformParents();
		this.PlayerMInfoList.Clear();
		int rowNumber = 1;
		List<S2CMaillInfo> groupMails = null;
		// Scans every cached group for the matching key; when none matches, no rows are added and
		// the list stays empty.
		foreach (KeyValuePair<MailGroupKey, MailGroupInfo> groupEntry in Game.MailMgr.MailGroupList)
		{
			if (this.curGroupId == groupEntry.Key.GroupId && this.curArgId == groupEntry.Key.ArgId)
			{
				groupMails = groupEntry.Value.GroupMail.mails;
			}
		}
		if (groupMails != null)
		{
			if (this.isInit)
			{
				// rowNumber is always 1 at this point, so both branches fill in every cached mail.
				if (rowNumber < 10)
				{
					foreach (S2CMaillInfo mailInfo in groupMails)
					{
						MailPlayerInboxPlayerList freePlayerMailList = this.GetFreePlayerMailList();
						freePlayerMailList.InitPlayerMail(mailInfo, this.isAllianceMail);
						this.PlayerMInfoList.Add(freePlayerMailList);
						rowNumber++;
					}
				}
			}
			else
			{
				foreach (S2CMaillInfo mailInfo2 in groupMails)
				{
					MailPlayerInboxPlayerList freePlayerMailList2 = this.GetFreePlayerMailList();
					freePlayerMailList2.InitPlayerMail(mailInfo2, this.isAllianceMail);
					this.PlayerMInfoList.Add(freePlayerMailList2);
					rowNumber++;
				}
			}
		}
		// The table is repositioned now and the scroll position is set 0.1 seconds later by
		// RefreshTable.
		this.Down = true;
		this._playerMailTable.Reposition();
		base.Invoke("RefreshTable", 0.1f);
	}

	/// <summary>
	/// Scrolls to the far end of the vertical drag range when Down is set and the content can
	/// scroll; otherwise resets the scroll view to its start.
	/// </summary>
	private void RefreshTable()
	{
		if (this.Down)
		{
			if (this.MailListPanelScroll.shouldMoveVertically)
			{
				this.MailListPanelScroll.SetDragAmount(0f, 1f, false);
			}
			else
			{
				this.MailListPanelScroll.ResetPosition();
			}
		}
		else
		{
			this.MailListPanelScroll.ResetPosition();
		}
	}

	private void ClearTransformParents()
	{
		if (this.PlayerMailTable.transform.childCount > 0)
		{
			for (int i = 0; i < this.PlayerMailTable.transform.childCount; i++)
			{
				this.PlayerMailTable.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Reuses the first non-null hidden row, or clones the prefab under PlayerMailTable and adds it
	/// to the pool.
	/// </summary>
	private MailPlayerInboxPlayerList GetFreePlayerMailList()
	{
		foreach (MailPlayerInboxPlayerList playerMailList in this.totalList)
		{
			if (playerMailList != null && !playerMailList.gameObject.activeSelf)
			{
				playerMailList.gameObject.SetActive(true);
				return playerMailList;
			}
		}
		GameObject gameObject = NGUITools.AddChild(this.PlayerMailTable, this.playerMailPrefab);
		MailPlayerInboxPlayerList newMailList = gameObject.GetComponent<MailPlayerInboxPlayerList>();
		this.totalList.Add(newMailList);
		return newMailList;
	}

	public void OnClickMailSendBtn()
	{
		ExpressionSelectUI.ClickSend();
		// Empty input only pushes message -20013; otherwise the text goes to the UpdateForbid
		// window, which calls GetInputValue.
		if (this.MailSendInput.value == string.Empty)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-20013, false, new object[0]);
			return;
		}
		LittleLoading.Open(3f);
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/UpdateForbid/UpdateForbid", 0);
		if (componentBase == null)
		{
			return;
		}
		(componentBase as UpdateForbid).InitString(this.MailSendInput.value, new UpdateForbid.ContainForbidCallBack(this.GetInputValue));
	}

	private void GetInputValue(UpdateForbid updateForbid)
	{
		// The text coming back from the window replaces the input before it is sent.
		this.MailSendInput.value = updateForbid.text;
		updateForbid.CloseWindow();
		LittleLoading.Close();
		// Player mail is sent as kind 1 with the recipient role; alliance mail is sent as kind 2
		// with role 0.
		if (!this.isAllianceMail)
		{
			LittleLoading.Open(10f);
			GameSendMsg.MailSend(1, this.curSendRoleID, string.Empty, this.MailSendInput.value);
		}
		else
		{
			LittleLoading.Open(10f);
			GameSendMsg.MailSend(2, 0L, string.Empty, this.MailSendInput.value);
		}
	}

	public void OnClickCloseBtn()
	{
		// A non-empty draft first asks for confirmation with text 1442, and OK runs
		// OnClickCloseBtn2, which repeats the close steps below.
		if (this.MailSendInput.value != string.Empty)
		{
			MessageCase messageCase = new MessageCase();
			messageCase.Show(ExlDataMgr.GetText(1442), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.OnClickCloseBtn2), null, null, null, string.Empty, 0);
		}
		else
		{
			Game.MailMgr.IsOpenPlayerMail = false;
			// The alliance flag is cleared only when the closing thread is group 12.
			if (this.curGroupId == 12)
			{
				Game.MailMgr.IsOpenAllianceMail = false;
			}
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
		}
	}

	private void OnClickCloseBtn2(object obj)
	{
		Game.MailMgr.IsOpenPlayerMail = false;
		if (this.curGroupId == 12)
		{
			Game.MailMgr.IsOpenAllianceMail = false;
		}
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
	}

	public void CheckInputFinishLength()
	{
		if (this.MailSendInput.value == string.Empty)
		{
			return;
		}
		// Newlines are removed; text over 120 characters only triggers message -11216 and is not
		// shortened.
		this.MailSendInput.value = this.MailSendInput.value.Replace("\n", string.Empty);
		if (this.MailSendInput.value.Length > 120)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-11216, false, new object[0]);
		}
	}

	private void SetIsGag(bool playerThread = true)
	{
		// Muted only for a player thread when next_talking_time is positive, lies after the server
		// time in seconds and the recipient is not in the player's alliance; for example 1000
		// against 900000 ms (900 s) mutes.
		if (playerThread && Singleton<Game>.Instance.ClientRoleInfo.next_talking_time > 0L && Singleton<Game>.Instance.ClientRoleInfo.next_talking_time > Game.GetServerTimeMilliseconds() / 1000L && !Game.AlliancesMgr.isInMyAlliance(this.curSendRoleID))
		{
			this.isGag = true;
		}
		else
		{
			this.isGag = false;
		}
		// Muting shows the gag panel, hides the list and disables the send button and input;
		// unmuting reverses each of these.
		if (this.isGag)
		{
			this.GagPanel.SetActive(true);
			this.ListPanel.SetActive(false);
			this.SendBtn.isEnabled = false;
			this.SendBtnLab.color = Color.gray;
			this.InputObj.enabled = false;
		}
		else
		{
			this.GagPanel.SetActive(false);
			this.ListPanel.SetActive(true);
			this.SendBtn.isEnabled = true;
			this.SendBtnLab.color = Color.white;
			this.InputObj.enabled = true;
		}
	}
}
