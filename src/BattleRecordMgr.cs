using net_pb;

/// <summary>
/// Where a battle replay was started from inside the wonder panels: None is the wonder's own
/// panel, wonderBattleAndHisTroy its history list opened from the wonder action panel.
/// </summary>
public enum BattlePosition
{
	None,
	wonderBattleAndHisTroy,
}

/// <summary>
/// 战斗记录: remembers where a replay was started (a mail, the mail list, a wonder panel) so that
/// the world map opens it again when the player comes back from the battle scene
/// (JudgeIfGotoWonderPanel).
/// </summary>
public class BattleRecordMgr
{
	/// <summary>
	/// The replay was entered from the PvE screen.
	/// </summary>
	public static bool _isPveEnter;

	/// <summary>
	/// The mail (or mail list) is to be opened again on return.
	/// </summary>
	public static bool OpenMail;

	private static S2CMaillInfo _Mail;
	private static bool _IsShareMail;
	private static int _MailType = -1;
	private static int _MailGroup = -1;
	private static long _MailArg = -1;

	private static PBRss _WonderRss;
	private static BattlePosition _WonderPosition;

	/// <summary>
	/// The mail list last opened; -1 when a single mail was opened without its list.
	/// </summary>
	public static void SetMailArgs(int mailType, int groupId, long argId)
	{
		_MailType = mailType;
		_MailGroup = groupId;
		_MailArg = argId;
	}

	/// <summary>
	/// The replay comes from this mail (a shared copy when isShare).
	/// </summary>
	public static void SetWonderMail(S2CMaillInfo mail, bool isShare)
	{
		_Mail = mail;
		_IsShareMail = isShare;
		OpenMail = true;
		_WonderRss = null;
	}

	/// <summary>
	/// The replay comes from the panels of this wonder.
	/// </summary>
	public static void SetWonderRes(PBRss rss, BattlePosition position)
	{
		_WonderRss = rss;
		_WonderPosition = position;
		OpenMail = false;
	}

	/// <summary>
	/// Called when the world UI starts: opens again the mail or wonder panel the replay came from,
	/// once.
	/// </summary>
	public static void JudgeIfGotoWonderPanel()
	{
		if (OpenMail)
		{
			OpenMail = false;
			WorldUIMain.Instance.OpenMailPanel(_IsShareMail);
		}
		else if (_WonderRss != null)
		{
			PBRss rss = _WonderRss;
			_WonderRss = null;
			if (_WonderPosition == BattlePosition.wonderBattleAndHisTroy || rss.state == 3)
			{
				MiracleActioningUI actioningUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleActioningUI", 0) as MiracleActioningUI;
				if (actioningUI == null)
				{
					return;
				}
				actioningUI.InitMiracleRss(rss);
				if (_WonderPosition == BattlePosition.wonderBattleAndHisTroy)
				{
					actioningUI.ActionResultList();
				}
			}
			else
			{
				MiracleHistoryUI historyUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/MiracleHistoryUI", 0) as MiracleHistoryUI;
				if (historyUI != null)
				{
					historyUI.InitVideoRss(rss, null);
				}
			}
		}
	}

	/// <summary>
	/// Opens the recorded mail list (if any) and the recorded mail again.
	/// </summary>
	public static void OpenMailPanel(bool isShareEnter)
	{
		if (_MailGroup != -1)
		{
			MailUI mailUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailUI") as MailUI;
			if (mailUI != null)
			{
				mailUI.Init(_MailType, _MailGroup, _MailArg);
			}
		}
		if (_Mail != null)
		{
			if (isShareEnter)
			{
				Game.MailMgr.OpenShareMail(_Mail);
			}
			else
			{
				Game.S2CMailOpen(_Mail);
			}
			_Mail = null;
		}
	}
}
