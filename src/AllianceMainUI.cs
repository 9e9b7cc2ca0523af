/*
 * Drives the alliance home panel: it fills the alliance's name, symbol, leader, members, power,
 * introduction, language and gift level, and keeps the red count badges for applicants, wars,
 * gifts, time help, resource help and the boss reminder up to date. Awake subscribes handlers to
 * Game.Instance events that re-read the shared Game.AlliancesMgr state, and OnDestroy removes
 * them. OnEnable redraws everything each time the panel is shown. Button handlers open the
 * sub-panels through WorldUIMain. OnClickAllianceEvent expands or collapses the event message area
 * with tweens, and IsOpenEventPanel records which state it is in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;
using System.Linq;

public class AllianceMainUI : ComponentBase
{
  //联盟名字标签
  public UILabel AllianceNameLab;
  //联盟战力标签
  public UILabel PowerLab;
  //盟主名字标签
  public UILabel LeaderLab;
  //成员数量
  public UILabel MomberLab;
  public UILabel GiftLevelLab;
  //联盟图标
  public UITexture Icon;
  //联盟富文本
  public UILabel AllianceInfoLabel;
  public UILabel AllianceSimpleInfoLab;
  //提示数量的标签
  public UILabel CommTishiLab;
  //提示数量的背景
  public GameObject CommTishiSpr;
  //联盟申请人数量的按钮
  public UIButton ApplicantBtn;
  //联盟申请人的标签
  public UILabel ApplicantTishiLab;
  //联盟战争的状态
  public GameObject WarCountSpr;
  public UILabel WarCountLab;
  //联盟礼物提示  
  public GameObject GiftTishiSpr;
  public UILabel GiftTishiLab;
  //语言
  public UILabel LanguageLabel;
  // boss
  public GameObject BtnBoss;

  //时间帮助请求数量提示
  public UILabel TimeHelpCountLabel;
  //功能表
  public UITable GridFunctions;
  //联盟资源提示
  public UILabel CVPCountLabel;
  // 联盟崇拜提示
  public GameObject AllianceBossTip;
  //联盟事件信息
  public UIWidget EventMsgBg;
  public UISprite EventMsgAnchorBg;
  public UIWidget EventMsgBg_bg;
  public AllianceEvent AllianceEventPanel;
  public GameObject UpDownArrow;             // 下拉符号
  public UIPlayTween uiPlayTween;
  //设置团长相关
  public GameObject BecomLeaderTipPanel;
  public GameObject BecomLeaderTip1;
  public UILabel BecomLeaderLab;
  public GameObject BecomLeaderTip2;
  public GameObject BecomeBtn;
  public UILabel BecomeBtnLab;

  /// <summary>
  /// Collapsed height of the event message background. OnEnable copies it into bg_height, which the
  /// tweens use as their collapsed end.
  /// </summary>
  private const float EventMsgBgOldHeight = 60f;
  /// <summary>
  /// Expanded height of the event area, re-read from EventMsgAnchorBg on every toggle so the tween
  /// follows the anchor's current size.
  /// </summary>
  private float EventMsgAnchorBgHeight;

  /// <summary>
  /// Folder prefix for symbol textures; the alliance's symbol value is appended to it, so symbol 3
  /// loads "Textures/AllianceIcon/3".
  /// </summary>
  private string iconStr = "Textures/AllianceIcon/";

  /// <summary>
  /// Approval permission for the local player, looked up from their member rank; it stays -1 if the
  /// player is not found in the member list.
  /// </summary>
  private int MyLimit;

  private float bg_height;
  void Awake()
  {
    Game.Instance.AllianceChangeNameSuccess += ChangeNameSuccess;
    Game.Instance.AllianceChangeSymbolSuccess += AChangeSymbolSuccess;
    Game.Instance.AllianceChangeMember += AllianceChangeMemberSuccess;
    Game.Instance.AllianceChangeLeaderSuccess += ChangeLeaderSuccess;
    Game.Instance.ACommentAddResp += PostCommentUpdate;
    Game.Instance.AllianceApplianceCountUpdate += PromptCount;
    Game.Instance.AllianceWarCountUpdate += AllianceWarTishiCount;
    Game.Instance.AllianceWarCountUpdate2 += AllianceWarTishiCount;
    Game.Instance.AllianceNoticeNewGift += AllianceGiftTexState;
    Game.Instance.AllianceHelpTimeDeleteInfo += TimeHelpCount;
    Game.Instance.S2CGetHelpsLaterEvent += TimeHelpCount;

    Game.Instance.AllianceTowerResHelpEvent += CVPCountUpdate;
    Game.Instance.S2CGetTowerResLaterEvent += CVPCountUpdate2;
    Game.Instance.AllianceTowerResOptUpdateEvent += CVPCountUpdate2;
    Game.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;


    Game.Instance.AllianceApplyCountRespEvent += PromptCount;
    Game.Instance.S2CGetMemebersLaterEvent += s2cClickMebmers;
    Game.Instance.OnChangAllianceLanguageEvent += setLanguage;
    Game.Instance.AllianceBossInfos += EventAllianceBossInfos;
    Game.Instance.AllianceBossInfo += EventAllianceBossInfo;
    // Polls every 3 seconds, starting at once, until the boss info request can be sent.
    InvokeRepeating("CheckSendMsgBossInfos", 0, 3);
  }

  void OnEnable()
  {
    // Marks the alliance UI as open in the shared manager; OnDestroy clears the flag again.
    Game.AlliancesMgr.AllianceOpenState = true;
    bg_height = EventMsgBgOldHeight;
    // Refreshes the static fields first, then every badge, because these values may have changed
    // while the panel was hidden.
    InitAllianceMainUI();
    PromptCount();
    AllianceWarTishiCount();
    AllianceGiftTexState();
    TimeHelpCount();
    CVPCountUpdate2();


  }

  void OnDisable()
  {
    // Collapses the event area through the same toggle, so IsOpenEventPanel is false and the next
    // open starts from the collapsed layout.
    if (Game.AlliancesMgr.IsOpenEventPanel)
      OnClickAllianceEvent();
  }

  void OnDestroy()
  {
    Game.Instance.AllianceChangeNameSuccess -= ChangeNameSuccess;
    Game.Instance.AllianceChangeSymbolSuccess -= AChangeSymbolSuccess;
    Game.Instance.AllianceChangeMember -= AllianceChangeMemberSuccess;
    Game.Instance.AllianceChangeLeaderSuccess -= ChangeLeaderSuccess;
    Game.Instance.ACommentAddResp -= PostCommentUpdate;
    Game.Instance.AllianceApplianceCountUpdate -= PromptCount;
    Game.Instance.AllianceWarCountUpdate -= AllianceWarTishiCount;
    Game.Instance.AllianceWarCountUpdate2 -= AllianceWarTishiCount;
    Game.Instance.AllianceNoticeNewGift -= AllianceGiftTexState;
    Game.Instance.AllianceHelpTimeDeleteInfo -= TimeHelpCount;
    Game.Instance.S2CGetHelpsLaterEvent -= TimeHelpCount;

    Game.Instance.AllianceTowerResHelpEvent -= CVPCountUpdate;
    Game.Instance.AllianceTowerResOptUpdateEvent -= CVPCountUpdate2;

    Game.Instance.S2CGetTowerResLaterEvent -= CVPCountUpdate2;
    Game.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;

    Game.Instance.AllianceApplyCountRespEvent -= PromptCount;
    Game.Instance.S2CGetMemebersLaterEvent -= s2cClickMebmers;
    Game.Instance.OnChangAllianceLanguageEvent -= setLanguage;
    Game.Instance.AllianceBossInfos -= EventAllianceBossInfos;
    Game.Instance.AllianceBossInfo -= EventAllianceBossInfo;
    // The manager may already be gone during teardown, so the flag is cleared only when it still
    // exists.
    if (Game.AlliancesMgr != null)
    {
      Game.AlliancesMgr.AllianceOpenState = false;
    }
    CheckEventPanelClose();
  }

  private void HandleAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
  {
    TimeHelpCount();
  }

  /// <summary>
  /// Counts polling attempts for CheckSendMsgBossInfos. It is set to 5 once a request has been
  /// sent, which forces the cancel.
  /// </summary>
  int _tempCount = 0;
  /// <summary>
  /// 检测发送boss消息
  /// </summary>
  void CheckSendMsgBossInfos()
  {
    // Only an alliance with a positive id can be asked for boss info. Without one, the counter
    // runs 0,1,2,3 over the first four calls and the fifth call cancels, so the poll stops after
    // at most five calls, about 12 seconds.
    if (Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.id > 0)
    {
      AllianceBossMgr.SendMsgBossInfos();
      _tempCount = 5;
    }
    if (_tempCount > 3)
    {
      base.CancelInvoke("CheckSendMsgBossInfos");
    }
    _tempCount++;
  }
  /// <summary>
  /// 事件allianceBossInfos
  /// </summary>
  void EventAllianceBossInfos()
  {
    IfAllianceBossInfo();
  }

  void EventAllianceBossInfo()
  {
    IfAllianceBossInfo();
  }
  //联盟礼物
  void AllianceGiftTexState()
  {
    // Hidden first, so the badge disappears when no gift qualifies.
    GiftTishiSpr.SetActive(false);
    int giftNum = 0;
    foreach (PBAllianceGift item in Game.AlliancesMgr.AllianceInfo.gifts)
    {
      // A gift counts when its state is 0 and its expiry lies in the future. The server time is
      // divided by 1000 so it can be compared with expire_time; for example, 125400 ms becomes 125
      // and is compared with the gift's expiry.
      if (item.state == 0 && item.expire_time > Game.GetServerTimeMilliseconds() / 1000)
        giftNum += 1;
    }
    if (giftNum > 0)
    {
      GiftTishiSpr.SetActive(true);
      if (giftNum > 99)
        GiftTishiLab.text = "99+";
      else
        GiftTishiLab.text = giftNum.ToString();
    }
  }
  //联盟战争数量提示
  void AllianceWarTishiCount()
  {
    // The war badge shows the sum of the key and value counts of AllianceWarCount. For example, 2
    // and 3 show "5". Unlike the other badges, it has no "99+" cap.
    WarCountSpr.SetActive(false);
    int number = 0;
    number += Game.AlliancesMgr.AllianceWarCount.key;
    number += Game.AlliancesMgr.AllianceWarCount.value;

    if (number > 0)
    {
      WarCountSpr.SetActive(true);
      WarCountLab.text = number.ToString();
    }
  }
  //联盟申请数量提示
  void PromptCount()
  {
    // CommTishiSpr is only hidden here and is never shown in this method.
    CommTishiSpr.SetActive(false);
    ApplicantTishiLab.gameObject.SetActive(false);
    MyLimit = -1;
    foreach (PBAllianceMember item in Game.AlliancesMgr.AllianceInfo.members)
    {
      if (item.role_id == Game.Instance.ClientRoleInfo.role_id)
      {
        // Permission comes from the limit table for the Agree action at the member's rank. Any
        // value above 0 enables the applicant button.
        MyLimit = ExlField_AllianceLimit.GetAllianceLimitRank((int)AllianceLimitType.Agree,item.rank);
        break;
      }
    }
    if (MyLimit > 0)
    {
      ApplicantBtn.isEnabled = true;
    }
    else
    {
      ApplicantBtn.isEnabled = false;
    }
    // The applicant badge appears only for a positive apply_list_count and is capped as "99+"
    // above 99.
    if (Game.AlliancesMgr.AllianceInfo.apply_list_count > 0)
    {
      ApplicantTishiLab.gameObject.SetActive(true);
      if (Game.AlliancesMgr.AllianceInfo.apply_list_count > 99)
        ApplicantTishiLab.text = "99+";
      else
        ApplicantTishiLab.text = Game.AlliancesMgr.AllianceInfo.apply_list_count.ToString();
    }
  }
  //时间帮助请求数量提示
  void TimeHelpCount()
  {
    int number = 0;
    foreach (PBAllianceHelpInfo item in Game.AlliancesMgr.AllianceInfo.helps)
    {
      // Only help requests from other players whose end_time is still in the future are counted,
      // since the player cannot help their own.
      if (item.role_id != Game.Instance.ClientRoleInfo.role_id && item.end_time > Game.GetServerTimeMilliseconds() / 1000)
        number++;
    }
    if (number > 0)
    {
      TimeHelpCountLabel.gameObject.SetActive(true);
      if (number > 99)
        TimeHelpCountLabel.text = "99+";
      else
        TimeHelpCountLabel.text = number.ToString();
    }
    else
    {
      TimeHelpCountLabel.gameObject.SetActive(false);
    }
  }
  /// <summary>
  /// Adapter whose signature fits AllianceTowerResHelpEvent. It ignores the list and recounts from
  /// the manager's state.
  /// </summary>
  void CVPCountUpdate(List<PBIntLongKeyValue> helps)
  {
    CVPCountUpdate2();
  }
  void CVPCountUpdate2()
  {
    int number = 0;
    for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++)
    {
      // A resource request counts only when all of these hold: it belongs to another player, it
      // has not expired, it is below its helper cap, this player has not helped yet, and its state
      // is 0. With MaxResHelpCount 5 and helpLimit4Boosts 2, the cap is 7, so a request with 6
      // helpers still counts and one with 7 does not.
      if (Game.AlliancesMgr.AllianceResOptInfoList[i].roleId != Game.Instance.ClientRoleInfo.role_id && Game.AlliancesMgr.AllianceResOptInfoList[i].endTime > Game.GetServerTimeMilliseconds() / 1000 && Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount + Game.AlliancesMgr.AllianceResOptInfoList[i].helpLimit4Boosts
      && !Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Game.Instance.ClientRoleInfo.role_id) && Game.AlliancesMgr.AllianceResOptInfoList[i].state == 0)
        number++;
    }
    if (number > 0)
    {
      CVPCountLabel.gameObject.SetActive(true);
      if (number > 99)
        CVPCountLabel.text = "99+";
      else
        CVPCountLabel.text = number.ToString();
    }
    else
    {
      CVPCountLabel.gameObject.SetActive(false);
    }
  }
  /// <summary>
  /// A new comment triggers a full recount of the applicant badge and button state; the comment
  /// itself is not used.
  /// </summary>
  void PostCommentUpdate(PBAllianceComment comment)
  {
    PromptCount();
  }

  void ChangeLeaderSuccess()
  {
    // The become-leader panel starts hidden and is reopened only in the role_id-zero case below.
    BecomLeaderTipPanel.gameObject.SetActive(false);
    long roldId = Game.AlliancesMgr.AllianceInfo.role_id;
    // When the alliance's role_id is 0, the leader label takes role_name directly and the
    // become-leader offer is shown. Otherwise the name is found by matching role_id in the member
    // list, and if no member matches, the label keeps its old text.
    if (roldId == 0)
    {
      LeaderLab.text = Game.AlliancesMgr.AllianceInfo.role_name;
      becomeLeaderTip();
    }
    else
    {
      for (int i = 0; i < Game.AlliancesMgr.AllianceInfo.members.Count; i++)
      {
        if (Game.AlliancesMgr.AllianceInfo.members[i].role_id == roldId)
        {
          LeaderLab.text = Game.AlliancesMgr.AllianceInfo.members[i].role_name;
          break;
        }
      }
    }
  }

  void becomeLeaderTip()
  {
    BecomLeaderTipPanel.gameObject.SetActive(true);
    // Opens on the first step of the offer; tip 2 is the confirmation step shown by
    // OnClickBecomeBtn.
    BecomLeaderTip1.SetActive(true);
    BecomLeaderTip2.SetActive(false);
    // The button is offered only when building id 1 is at level 8 or higher; below that, the panel
    // shows the text without the button.
    if (Game.CityMgr.GetBuildingInfoById(1).level >= 8)//固定值8
    {
      BecomeBtn.SetActive(true);
    }
    else
    {
      BecomeBtn.SetActive(false);
    }
    // Both texts come from the AllianceLeaderAbandonLeadTimeout config entry: argument 2 fills the
    // button, and argument 1 fills the placeholder of text 2000261.
    BecomeBtnLab.text = ExlField_GameConfig.GetArg2((int)GameConfigEnum.AllianceLeaderAbandonLeadTimeout);
    BecomLeaderLab.text = string.Format(ExlDataMgr.GetText(2000261), ExlField_GameConfig.GetArg1((int)GameConfigEnum.AllianceLeaderAbandonLeadTimeout));
  }
  void AllianceChangeMemberSuccess()
  {
    // Member count and maximum joined with a '/' character, for example "23/50".
    MomberLab.text = Game.AlliancesMgr.AllianceInfo.members.Count.ToString() + '/' + Game.AlliancesMgr.MaxMemberCount;

    PowerLab.text = GameCoinUtil.ToQianFenHaoString(Game.AlliancesMgr.AllianceInfo.power);
  }

  void ChangeNameSuccess()
  {
    // Also acts as the reply handler for a rename request, so it closes the loading indicator. The
    // label reads "(TAG)Name".
    LittleLoading.Close();
    AllianceNameLab.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.name;
  }
  void ChangeAInfoSuccess()
  {
    // An empty or null introduction falls back to text 5012. Both labels get the same text, and
    // the short label is converted with the extra false argument.
    if (string.IsNullOrEmpty(Game.AlliancesMgr.AllianceInfo.introduction))
    {
      AllianceInfoLabel.text = ExlDataMgr.GetText(5012);
      AllianceSimpleInfoLab.text = ExlDataMgr.GetText(5012);
      Game.ExpressionMgr.TransformWithEmotion(AllianceInfoLabel);
      Game.ExpressionMgr.TransformWithEmotion(AllianceSimpleInfoLab,false);
    }
    else
    {
      AllianceInfoLabel.text = Game.AlliancesMgr.AllianceInfo.introduction;
      AllianceSimpleInfoLab.text = Game.AlliancesMgr.AllianceInfo.introduction;
      Game.ExpressionMgr.TransformWithEmotion(AllianceInfoLabel);
      Game.ExpressionMgr.TransformWithEmotion(AllianceSimpleInfoLab,false);
    }
  }
  void AChangeSymbolSuccess()
  {
    string iconPath = iconStr + Game.AlliancesMgr.AllianceInfo.symbol;
    Icon.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true);
  }

  void InitAllianceMainUI()
  {
    // Same permission lookup as PromptCount, so the applicant button is correct even before the
    // badge refresh runs.
    MyLimit = -1;
    foreach (PBAllianceMember item in Game.AlliancesMgr.AllianceInfo.members)
    {
      if (item.role_id == Game.Instance.ClientRoleInfo.role_id)
      {
        MyLimit = ExlField_AllianceLimit.GetAllianceLimitRank((int)AllianceLimitType.Agree, item.rank);
        break;
      }
    }
    if (MyLimit > 0)
    {
      ApplicantBtn.isEnabled = true;
    }
    else
    {
      ApplicantBtn.isEnabled = false;
    }
    // The boss button is shown or hidden before the table is repositioned, so the function grid
    // lays out with or without it.
    AllianceBossHelper.SetActiveObject(BtnBoss, Game.FunctionMgr.IsOpenModule(FunctionSwitchType.AllianceBoss));
    GridFunctions.Reposition();
    // Reuses the event handlers so the first draw and later updates go through the same code.
    AChangeSymbolSuccess();
    ChangeNameSuccess();
    ChangeAInfoSuccess();
    ChangeLeaderSuccess();
    AllianceChangeMemberSuccess();
    LanguageLabel.text = ExlField_Language.GetLanguageName(Game.AlliancesMgr.AllianceInfo.recommend_lang);
    int gift_level = Game.AlliancesMgr.AllianceInfo.gift_level;
    GiftLevelLab.text = ExlDataMgr.GetText(1619) + gift_level;
  }

  /// <summary>
  /// The argument is ignored; the name is always read from the alliance's recommend_lang.
  /// </summary>
  void setLanguage(string language)
  {

    LanguageLabel.text = ExlField_Language.GetLanguageName(Game.AlliancesMgr.AllianceInfo.recommend_lang);
  }
  //点击联盟事件
  void OnClickAllianceEvent()
  {
    // Captured before branching, because both directions tween to or from this height.
    if (EventMsgAnchorBg != null)
    {
      EventMsgAnchorBgHeight = EventMsgAnchorBg.height;
    }

    if (!Game.AlliancesMgr.IsOpenEventPanel)
    {
      Game.AlliancesMgr.IsOpenEventPanel = true;
      // Opening the event area marks all event messages as read. It resets the unread counter,
      // hides the unread label and tells the world bottom bar to update.
      Game.AlliancesMgr.EventMsgNoReadCount = 0;
      if (AllianceEvent.Instance != null)
        AllianceEvent.Instance.NoReadNumLabel.gameObject.SetActive(false);
      if (WorldBottomCity.Instance !=null)
          WorldBottomCity.Instance.AllianceNoMySendCount();
      AllianceEventPanel.InitC2SGetCommrnList(Game.AlliancesMgr.AllianceInfo.id, this);
      // Outer background grows from the collapsed height to the anchor height, for example 60 to
      // 300. OnTweenHeightFinish is added as a one-shot callback on both tweens.
      TweenHeight ht = TweenHeight.Begin(EventMsgBg, 0.2f, 0);
      ht.from = (int)bg_height;
      ht.to = (int)EventMsgAnchorBgHeight;
      EventDelegate.Add(ht.onFinished, new EventDelegate.Callback(OnTweenHeightFinish), true);
			// 这句话 将会强制所有相关TweenHeight 只执行一次
      ht.style = UITweener.Style.Once;                    

      EventMsgBg_bg.enabled = true;  
      TweenHeight ht2 = TweenHeight.Begin(EventMsgBg_bg, 0.2f, 0);
      // Inner background keeps a small margin inside the outer one: with an anchor of 300 it
      // tweens from 56 to 294.
      ht2.from = (int)bg_height - 4;
      ht2.to = (int)EventMsgAnchorBgHeight - 6;
      EventDelegate.Add(ht2.onFinished, new EventDelegate.Callback(OnTweenHeightFinish), true);
      ht2.style = UITweener.Style.Once;
      // 箭头旋转动画
      TweenRotation r1 = TweenRotation.Begin(UpDownArrow.gameObject, 0.2f, Quaternion.identity);
      // Arrow turns 180 degrees around x to point the other way; the collapse branch reverses it.
      r1.from = new Vector3(0f, 0f, 90f);
      r1.to = new Vector3(180f, 0f, 90f);
      uiPlayTween.Play(true);
    }
    else
    {
      // The flag is cleared before the tweens start, so OnTweenHeightFinish sees the collapsed
      // state when they end.
      Game.AlliancesMgr.IsOpenEventPanel = false;
      TweenHeight ht = TweenHeight.Begin(EventMsgBg, 0.2f, 0);
      ht.from = (int)EventMsgAnchorBgHeight;
      ht.to = (int)bg_height;
      ht.style = UITweener.Style.Once;
      EventDelegate.Add(ht.onFinished, new EventDelegate.Callback(OnTweenHeightFinish), true);

      EventMsgBg_bg.enabled = false;   //防止子类activefalse触发awake，将会无法播放动画
      TweenHeight ht2 = TweenHeight.Begin(EventMsgBg_bg, 0.2f, 0);
      ht2.from = (int)EventMsgAnchorBgHeight - 6;
      ht2.to = (int)bg_height - 4;
      EventDelegate.Add(ht2.onFinished, new EventDelegate.Callback(OnTweenHeightFinish), true);
      ht2.style = UITweener.Style.Once;

      // 箭头旋转动画
      TweenRotation r1 = TweenRotation.Begin(UpDownArrow.gameObject, 0.2f, Quaternion.identity);
      r1.from = new Vector3(180f, 0f, 90f);
      r1.to = new Vector3(0f, 0f, 90f);
      uiPlayTween.Play(true);
    }
  }
  void CheckEventPanelClose()
  {
  }

  /// <summary>
  /// Runs when each height tween finishes. The expanded state shows the full introduction, and the
  /// collapsed state shows the short one.
  /// </summary>
  void OnTweenHeightFinish()
  {
    if (Game.AlliancesMgr.IsOpenEventPanel)
    {
      AllianceSimpleInfoLab.gameObject.SetActive(false);
      AllianceInfoLabel.gameObject.SetActive(true);
    }
    else
    {
      AllianceSimpleInfoLab.gameObject.SetActive(true);
      AllianceInfoLabel.gameObject.SetActive(false);
    }
  }
  void ClickAllianceWar()
  {
    // Compares the level of the ArtiDock building with argument 1 of AllianceWarOpenCondition,
    // parsed with int.Parse, so that config value must be numeric text. Below the limit, message
    // -120001 is shown with the required level.
    int armyId = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
    int warLimit = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigEnum.AllianceWarOpenCondition));
    if (armyId >= warLimit)
    {
      ComponentBase tmp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceWar");
      if (tmp == null) return;
      ((HallOfWarUI)tmp).InitAllianceWar(false);
    }
    else
    {
      Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, new object[] { warLimit });
    }
  }
  void ClickReinforce()
  {
    WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceReinforce");
  }
  void ClickAllianceTower()
  {
    // Tower navigation is blocked while cross-server, and the cross-server manager shows its own
    // message.
    if (Game.CrossServerMgr.IsCrossServer)
    {
      Game.CrossServerMgr.PushMessage();
      return;
    }
    // Needs active alliance membership and a tower position. The view then closes all panels,
    // switches to the World and BattleField scenes, converts the tower's land coordinates to a
    // world unit and moves there; otherwise message -19319 is shown.
    if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.towerPoint != null)
    {
      WorldUIMain.Instance.CloseAllUIPanel();
      List<int> sceneIndexs = new List<int>();
      sceneIndexs.Add((int)SceneID.World);
      sceneIndexs.Add((int)SceneID.BattleField);
      WorldUIMain.Instance.OnSceneChange(sceneIndexs, true);
      WorldUnit unit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
      WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
    }
    else
    {
      Singleton<MessageTotalMgr>.Instance.PushMessage(-19319, false);
      return;
    }
  }
  void s2cClickTowerRes()
  {
    LittleLoading.Close();
  }
  public void ClickPublicProfile()
  {
    ComponentBase AllianceInfoBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation");
    ((AllianceInformation)AllianceInfoBase).InitAllianceInfo(Game.AlliancesMgr.AllianceInfo);
  }
  // boss 开矿总览
  public void ClickAlianceBOSS()
  {
      ComponentBase AllianceBoss = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceBossUI");
      ((AllianceBossUI)AllianceBoss).Init();
    if (Game.AlliancesBossMgr != null)
    {
      // Records that the boss panel was visited, so the following IfAllianceBossInfo call hides
      // the boss reminder.
      Game.AlliancesBossMgr.CurrIfOnlcikAllianceBoss = true;
    }
    IfAllianceBossInfo();
  }
  void ClickTimeHelp()
  {
    WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTimeHelp");
  }
  void s2cClickTimeHelp()
  {
    LittleLoading.Close();
  }
  void ClickMailAllBtn()
  {
    ComponentBase temp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailPlayerInboxPlayer");
    if (temp == null)
      return;
    ((MailPlayerInboxPlayer)temp).InitSendAlliance(AllianceNameLab.text, Game.AlliancesMgr.AllianceInfo.id);
  }
  void OnClickInviteBtn()
  {
    WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageInvite");
  }
  void ClickApplicantBtn()
  {
    // Only ranks at or above LeaderDeputy may open the applicant list; others get message -120002.
    if (Game.AlliancesMgr.SelfRank >= (int)AllianceRank.LeaderDeputy)  // 只有领导可以进入
    {
      WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageApplicants");
    }
    else
    {
      Singleton<MessageTotalMgr>.Instance.PushMessage(-120002, false);
    }
  }
  void ClickSummaryState()
  {
    ComponentBase tmp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceSummaryStats");
    if (tmp == null) return;
    ((AllianceSummaryStats)tmp).InitAllianceStatInfo(Game.AlliancesMgr.AllianceInfo.id, Game.AlliancesMgr.AllianceInfo.country_id);
  }
  void ClickComments()
  {
    ComponentBase tmp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceLeaveMessage");
    if (tmp == null) return;
    ((AllianceLeaveMessage)tmp).C2SGetCommrnList(Game.AlliancesMgr.AllianceInfo.id);
    // Opening the comments panel is also reported to Game after the comment list has been
    // requested.
    Game.LocalOpenAllianceComments();
  }
  void ClickMembers()
  {
    ComponentBase comp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceMember");

    if (comp != null)
    {
      ((AllianceMember)comp).InitMemberList(Game.AlliancesMgr.AllianceInfo.members);
    }
  }
  /// <summary>
  /// Reply to the member request: closes the loading indicator and redraws the member count, power
  /// and leader from the refreshed data.
  /// </summary>
  void s2cClickMebmers()
  {
    LittleLoading.Close();
    AllianceChangeMemberSuccess();
    ChangeLeaderSuccess();
  }
  void ClickResourceHelp()
  {
    ComponentBase comp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceResourceHelp");

    if (comp != null)
    {
      ((MarketplaceUI)comp).InitAllianceResourceHelp();
    }
  }
  void ClickAGiftBtn()
  {
    ComponentBase tmp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceGifts");
    if (tmp == null) return;
    ((AllianceGifts)tmp).Init();
  }
  void s2cClickGifts()
  {
		LittleLoading.Close();
  }
  void ClickViewRank()
  {
    WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceViewRank");
  }
  void ClickAllianceStore()
  {
    WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceStore");
  }
  void ClickAllianceManage()
  {
    WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceLimit");
  }
  public void ClickRally()
  {
    ComponentBase tmp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceWar");
    if (tmp == null) return;
    ((HallOfWarUI)tmp).InitAllianceWar(false);
  }
  // 点击联盟防卫战
  public void clickDefence()
  {
     ComponentBase tmp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceWar2");
    if (tmp == null) return;
    ((HallOfWarUI)tmp).InitAllianceWar(true);
  }

  /// <summary>
  /// 点击成为团长
  /// </summary>
  public void OnClickBecomeBtn()
  {
    // First step of becoming leader only switches to the confirmation tip; nothing is sent until
    // OnClickBecomeOKBtn.
    BecomLeaderTip1.SetActive(false);
    BecomLeaderTip2.SetActive(true);
  }



  public void OnClickBecomeOKBtn()
  {
    // Sends the DONATE_BID alliance operation with zero and empty values for the remaining
    // arguments.
    GameSendMsg.C2SAllianceOperate(PBAllianceOperation.ALLIANCE_OPERATION_DONATE_BID, 0L, "", "", null, "");
  }

  public void OnClickBecomeCancelBtn()
  {
    // Cancel returns to the first tip and leaves the panel open; ClickCloseBecomeLeadeTipPanel
    // also resets the tips and then hides the panel.
    BecomLeaderTip1.SetActive(true);
    BecomLeaderTip2.SetActive(false);
  }

  void ClickCloseBecomeLeadeTipPanel()
  {
    BecomLeaderTip1.SetActive(true);
    BecomLeaderTip2.SetActive(false);
    BecomLeaderTipPanel.SetActive(false);
  }
  /// <summary>
  /// 判断是否是allianceboss
  /// </summary>
  void IfAllianceBossInfo()
  {
    Debug.Log(Game.AlliancesBossMgr.IfOwnAllianceBoss());
    Debug.Log(Game.AlliancesBossMgr.IfOwnAllianceActiveOpint());
    Debug.Log(Game.AlliancesBossMgr.IfOwnAlliancBossUnlock());
    // Once the boss panel has been clicked, the reminder stays hidden regardless of boss state.
    if (Game.AlliancesBossMgr != null &&
        Game.AlliancesBossMgr.CurrIfOnlcikAllianceBoss)
    {
      AllianceBossTip.SetActive(false);
      return;
    }

    // Reminder shows only when the alliance has no boss yet, has the active points needed and has
    // the boss unlocked; any other combination hides it.
    if (
        Game.AlliancesBossMgr.IfOwnAllianceBoss()==false &&
        Game.AlliancesBossMgr.IfOwnAllianceActiveOpint() &&
        Game.AlliancesBossMgr.IfOwnAlliancBossUnlock())
    {
      AllianceBossTip.SetActive(true);
    }
    else
    {
      AllianceBossTip.SetActive(false);
    }
  }
}
