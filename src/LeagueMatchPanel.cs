/*
 * Drives the league main panel from the league manager's current state. Init asks the server for
 * battle times, and the reply handler requests the member list when a duel is running and the
 * player's alliance is in it, then rebuilds the child panels. Every frame UpdateTime picks
 * countdown and tip texts for the current state, calls RefreshForState whenever the state differs
 * from lastState, and writes the texts into the three labels only when they changed.
 * RefreshForState creates the sign-up panel or the duel-wait panel on first need from prefabs
 * loaded in Awake, and keeps each one visible only in its own state.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 联赛主面板
/// </summary>
public class LeagueMatchPanel : ComponentBase
{
	public UILabel CDTimeLabel;
	public UILabel ResultTipLabel;
	public UILabel EndTimeTipLabel;
	public UIButton RankBtn;
	public UIButton TipBtn;

	/// <summary>
	/// Null until the matching state is first reached; after that the same instance is reused and
	/// only shown or hidden, which is why RefreshForState checks for null before toggling.
	/// </summary>
	private BattleSignUpPanel battleSignUpPanel;
	private BattleDuelWaitPanel battleDuelWaitPanel;

	/// <summary>
	/// Prefab templates cloned by NGUITools.AddChild in RefreshForState.
	/// </summary>
	private GameObject battleSignUpPre;
	private GameObject battleDuelWaitPre;
	/// <summary>
	/// CD时间
	/// </summary>
	private int cdTime;
	/// <summary>
	/// 第一行显示文字
	/// </summary>
	private string tempCDText;
	/// <summary>
	/// 第二行或状态3时的文字
	/// </summary>
	private string tempSecondText;
	/// <summary>
	/// 第三行文字
	/// </summary>
	private string tempThirdText;
	//控制上一个状态
	private bool isEnable;
	/// <summary>
	/// Holds the enum's default value (zero) until the first UpdateTime, so the first frame
	/// rebuilds the child panels whenever the current state is not that default.
	/// </summary>
	private LeagueMatchState lastState;
    /// <summary>
    /// Read only by OnMunitionsShopBtnClick to decide whether the munitions shop may open.
    /// </summary>
    ExchangeShopCro shopCro = new ExchangeShopCro();

	private void Awake()
	{
		battleSignUpPre = GameAssetCache.LoadPrefab ("Prefabs/LeagueMatch/BattleSignUpPanel", false, true, true, null) as GameObject;
		battleDuelWaitPre = GameAssetCache.LoadPrefab ("Prefabs/LeagueMatch/BattleDuelWaitPanel", false, true, true, null) as GameObject;
	}
	public void OnEnable()
	{
		// Handlers stay attached only while the panel is enabled; OnDisable removes exactly these
		// four, so adding one here needs a matching removal there.
		Singleton<Game>.Instance.OnS2CBattleSignupEvent += BattleSignup;
		Singleton<Game>.Instance.S2CBattleCancleSignupEvent += BattleCancleSignup;
		Singleton<Game>.Instance.S2CBattleSetMembersEvent += BattleSetMembers;
		Singleton<Game>.Instance.S2CBattleGetBattleTimesEvent += BattleGetBattleTimes;
		
		isEnable = true;
	}

	public void OnDisable()
	{
		isEnable = false;
		Singleton<Game>.Instance.OnS2CBattleSignupEvent -= BattleSignup;
		Singleton<Game>.Instance.S2CBattleCancleSignupEvent -= BattleCancleSignup;
		Singleton<Game>.Instance.S2CBattleSetMembersEvent -= BattleSetMembers;
		Singleton<Game>.Instance.S2CBattleGetBattleTimesEvent -= BattleGetBattleTimes;
	}

	public void Init()
	{
		// Without a league bean nothing is requested here.
		if (Game.LeagueMatchMgr.GetBean() != null)
		{
			// Shows the loading overlay with a 3-second argument while the battle-times reply is
			// pending.
			LittleLoading.Open(3f);
			// The RaceCourse state uses the newer battle-times request; every other state uses the
			// original one.
			if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.RaceCourse)
			{
				GameSendMsg.C2SNewGetBattleTimes();
			}
			else
			{
				GameSendMsg.C2SGetBattleTimes();
			}

			// While the sign-up countdown is above zero, the manager is also asked to open its
			// league panel.
			if (Game.LeagueMatchMgr.GetBean().GetSignCD() > 0)
			{
				Game.LeagueMatchMgr.OpenLeaguePanel();
			}
		}
	}
	/// <summary>
	/// 获取选手列表
	/// </summary>
	private static void GetMembers()
	{
		// The member request goes out only when all hold: a current duel exists, its battle time
		// id is non-zero, its end time is still after server time, the player's alliance id is
		// found in it, and the state is not RaceCourse.
		if (Game.LeagueMatchMgr.GetCurrentDuelBean() != null && Game.LeagueMatchMgr.GetBean() != null)
		{
			// Stays 0 when the player has no alliance, and Find(0) then decides whether the
			// request is sent.
			long allianceId = 0;
			if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
			{
				allianceId = Game.AlliancesMgr.AllianceInfo.id;
			}
			int battleTimeId = 0;
			battleTimeId = Game.LeagueMatchMgr.GetCurrentDuelBean().GetBattleTimeId();
			if (battleTimeId != 0 && Game.LeagueMatchMgr.GetCurrentDuelBean().GetEndTime() > Game.GetServerTimeMilliseconds()
			    && Game.LeagueMatchMgr.GetCurrentDuelBean().Find(allianceId) != null
				&& Game.LeagueMatchMgr.GetBean().GetState() != LeagueMatchState.RaceCourse)
			{
				GameSendMsg.C2SBattleGetMembers(battleTimeId);
			}
		}
	}

	/// <summary>
	/// Sign-up and cancel replies only redraw; the new state is read from the manager, not from the
	/// message.
	/// </summary>
	private void BattleSignup(S2CBattleSignUp ays)
	{
		RefreshForState();
	}

	private void BattleCancleSignup(S2CBattleCancleSignUp ays)
	{
		RefreshForState();
	}

	private void BattleSetMembers(S2CBattleSetMembers ays)
	{
	}

	private void BattleGetBattleTimes(S2CBattleTimes ays)
	{
		// Members are requested before the redraw.
		GetMembers();
		RefreshForState();
	}

	/// <summary>
	/// 刷新联赛状态
	/// </summary>
	private void RefreshForState()
	{
		LeagueMatchState state = Game.LeagueMatchMgr.GetBean().GetState();

		//报名界面
		bool sign = state == LeagueMatchState.SignUp;
		// SetActive is called only when visibility must flip: e.g. in SignUpOver an active sign-up
		// panel has activeSelf true == !false, so it is hidden.
		if (battleSignUpPanel != null && battleSignUpPanel.gameObject.activeSelf == !sign)
		{
			battleSignUpPanel.gameObject.SetActive(sign);
		}

		//报名结束界面
		bool signed = state == LeagueMatchState.SignUpOver;
		if (battleDuelWaitPanel != null && battleDuelWaitPanel.gameObject.activeSelf == !signed)
		{
			battleDuelWaitPanel.gameObject.SetActive(signed);
		}

		switch (state)
		{
			case LeagueMatchState.NoActivity:
				//没有活动
				break;

			case LeagueMatchState.SignUp:
				// On a later return to SignUp, the toggle above has already reactivated the
				// existing instance before this refresh.
				if (battleSignUpPanel == null)
				{
					GameObject go = NGUITools.AddChild(gameObject, battleSignUpPre);
					battleSignUpPanel = go.GetComponent<BattleSignUpPanel>();
				}

				battleSignUpPanel.RefreshSignUpPanel();
				break;

			case LeagueMatchState.SignUpOver:
				if (battleDuelWaitPanel == null)
				{
					GameObject go = NGUITools.AddChild(gameObject, battleDuelWaitPre);
					battleDuelWaitPanel = go.GetComponent<BattleDuelWaitPanel>();
				}

				battleDuelWaitPanel.Init();
				break;

			case LeagueMatchState.WaiteNextState:
				//等待下个状态
				break;

			case LeagueMatchState.WaitForSighUp:
				//等待开始报名
				break;

			case LeagueMatchState.EndShow:
				//展示结果
				WorldUIMain.Instance.CloseWindowsBase(this);
				RankingPromotionPanel rankingPromotionPanel = (RankingPromotionPanel)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LeagueMatch/RankingPromotionPanel", 0);
				rankingPromotionPanel.Init();
				break;

			case LeagueMatchState.RaceCourse:
				//赛道开启
				break;

			case LeagueMatchState.WaitForRaceCourse:
				//等待赛道开启
				break;
		}
	}

	public void Update()
	{
		UpdateTime();
	}

	public void UpdateTime()
	{
		if (Game.LeagueMatchMgr == null)
		{
			return;
		}

		LeagueMatchState state = Game.LeagueMatchMgr.GetBean().GetState();
		switch (state)
		{
			case LeagueMatchState.NoActivity:
				//没有活动
				break;

			case LeagueMatchState.SignUp:
				//报名界面
				cdTime = Game.LeagueMatchMgr.GetBean().GetSignCD();
				tempCDText = string.Format(ExlDataMgr.GetText(2000879), DateTimeExtend.ToDayHourMinuteSecondString(cdTime));
				tempSecondText = string.Format(ExlDataMgr.GetText(2000880));
				tempThirdText = string.Format(ExlDataMgr.GetText(2000881), Game.LeagueMatchMgr.GetProhibitCdTime());
				break;

			case LeagueMatchState.SignUpOver:
				//报名结束
				cdTime = Game.LeagueMatchMgr.GetJoinCDTime();
				// Counts as not ended when there is no current duel bean.
				bool end = false;

				if (Game.LeagueMatchMgr.GetCurrentDuelBean() != null)
				{
					end = Game.LeagueMatchMgr.GetCurrentDuelBean().GetEnd();
				}

				if (cdTime > 0)
				{
					tempCDText = string.Format(ExlDataMgr.GetText(2000934), DateTimeExtend.ToDayHourMinuteSecondString(cdTime));
					tempSecondText = ExlDataMgr.GetText(2000935);
					tempThirdText = ExlDataMgr.GetText(2000936);
				}
				else if (Game.LeagueMatchMgr.GetBattleEndCDTime() > 0 && end == false)
				{
					cdTime = Game.LeagueMatchMgr.GetBattleEndCDTime();
					tempCDText = string.Format(ExlDataMgr.GetText(2000945), DateTimeExtend.ToDayHourMinuteSecondString(cdTime));
					tempSecondText = ExlDataMgr.GetText(2000946);
					tempThirdText = ExlDataMgr.GetText(2000947);
				}
				else if (Game.LeagueMatchMgr.GetBean().GetActivityCD() > 0)
				{
					cdTime = Game.LeagueMatchMgr.GetBean().GetActivityCD();
					tempCDText = string.Format(ExlDataMgr.GetText(2001030), DateTimeExtend.ToDayHourMinuteSecondString(cdTime));
					tempSecondText = ExlDataMgr.GetText(2000925);
					// An empty third line makes the block below hide EndTimeTipLabel.
					tempThirdText = string.Empty;
				}
				break;

			case LeagueMatchState.WaiteNextState:
				//等待下个状态
				break;

			case LeagueMatchState.WaitForSighUp:
				//等待开始报名
				break;

			case LeagueMatchState.EndShow:
				//展示结果
				break;

			case LeagueMatchState.RaceCourse:
				//赛道开启
				break;

			case LeagueMatchState.WaitForRaceCourse:
				//等待赛道开启
				break;
		}

		// Runs after the texts are computed, so a state change rebuilds the child panels in the
		// same frame the labels change.
		if (lastState != state)
		{
			lastState = state;
			RefreshForState();
		}

		// Assigning only on change avoids rewriting the NGUI labels every frame.
		if (CDTimeLabel.text != tempCDText)
		{
			CDTimeLabel.text = tempCDText;
		}

		if (ResultTipLabel.text != tempSecondText)
		{
			ResultTipLabel.text = tempSecondText;
		}

		if (EndTimeTipLabel.text != tempThirdText)
		{
			// An empty third text hides the label and any other text shows it; the text itself is
			// assigned in both cases.
			if (tempThirdText == string.Empty)
			{
				if (EndTimeTipLabel.gameObject.activeSelf == true)
				{
					EndTimeTipLabel.gameObject.SetActive(false);
				}
			}
			else
			{
				if (EndTimeTipLabel.gameObject.activeSelf == false)
				{
					EndTimeTipLabel.gameObject.SetActive(true);
				}
			}

			EndTimeTipLabel.text = tempThirdText;
		}
	}
	/// <summary>
	/// 点击排名按钮
	/// </summary>
	public void RankBtnClick()
	{
		// The cast requires the window component on this prefab to be a RankingListToArmy.
		var panel = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Ranking/RankingLlist", 0);
		//设置顶层Btn状态
		panel.InitUI();
		((RankingListToArmy)panel).Init();
	}
	/// <summary>
	/// 点击基地争夺战知识讲解
	/// </summary>
	public void TipBtnClick()
	{
		WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LeagueMatch/LeagueMatchDesPanel", 0);
	}
	/// <summary>
	/// 点击时光争霸赛–积分计算
	/// </summary>
	public void TimeCompetitionBtnClick()
	{
	}
    /// <summary>
    /// 打开军需店
    /// </summary>
    public void OnMunitionsShopBtnClick()
    {
        // When shopCro refuses, message -127146 is pushed instead of opening the shop.
        if(shopCro.IfOpenAtlastType())
        {
            var panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/MunitionStore/MunitionsShop", 0);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127146, false);
        }
    }
}
