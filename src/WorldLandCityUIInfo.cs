/*
 * Fills a world-map popup for one occupied land tile and turns its buttons into client actions and
 * server requests. InitLocal or InitNet stores the tile's PBRss in rss and records its point.
 * GetType turns ownership and alliance relation into a code from -1 to 5, and InitBtns places the
 * matching buttons. Later server updates for the same point go through InitAboutAllianc, which
 * rebuilds only the alliance-dependent parts. The click handlers read rss and the stored
 * coordinates. Each of them checks conditions in a fixed order and shows a message for the first
 * one that fails.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;
public class WorldLandCityUIInfo:ComponentBase
{
	public GameObject EnterCityBtn;

	public GameObject ProfileBtn;

	public GameObject ScoutBtn;

	public GameObject AttackBtn;

	public GameObject AttackBtn2;

	public GameObject RallyBtn;

	public GameObject ReinForce;

	public GameObject ResourcesHelp;
	
	public GameObject GoHome;
	
	public GameObject ViewArmy;

	public GameObject TrackBtn;

    public UITexture HeadingImg;

    public UIButton AllianceBtn;
    public UILabel AllianceBtnLab;

	public UILabel CityName;

	public UILabel Owner;

	public UILabel Power;

	public UILabel Kills;

	public UILabel Alliance;

	public UILabel Kingdom;
	
	public UILabel Position;

	/// <summary>
	/// Layout offsets for button placement. height1 is the upper row, height2 the lower row,
	/// height3 a single centered row, and width1 and width2 the left and right columns.
	/// </summary>
	private const int height1 = -80;

	private const int height2 = -140;

    private const int height3 = -110;

    private const int width1 = -120;

    private const int width2 = 120;

	/// <summary>
	/// Tile data behind every label and click handler. It stays null until InitLocal or InitNet
	/// runs, so handlers and alliance callbacks need one of them to have run first.
	/// </summary>
	private PBRss rss;
	
	/// <summary>
	/// Land point of the tile this window shows. While both values are 0, InitNet treats its next
	/// call as the first fill.
	/// </summary>
	private int thisX = 0;
	private int thisY = 0;
	
	/// <summary>
	/// World unit indices, passed to scout, attack and collect.
	/// </summary>
	private int xIndex = -1;
	private int yIndex =-1;
	
	/// <summary>
	/// Raw land coordinates, used to look up this player's march on the tile.
	/// </summary>
	private int xLand = -1;
	private int yLand =-1;

    /// <summary>
    /// Every handler added here is removed in OnDisable, so the popup reacts to alliance, movement
    /// and tile-change events only while it is active.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.AllianceJoinOrCreate += AllianceJoinOrCreat;
        Game.Instance.AllianceApplySuccess += AllianceApplySuccess;
        Game.Instance.AllianceOptResp += S2CSendInvite;

        Game.Instance.MoveInWorld += FinishWindow;

        Game.Instance.S2CLandResChangeEvt += InitNet;
    }

    void OnDisable()
    {
        Game.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreat;
        Game.Instance.AllianceApplySuccess -= AllianceApplySuccess;
        Game.Instance.AllianceOptResp -= S2CSendInvite;

        Game.Instance.MoveInWorld -= FinishWindow;

        Game.Instance.S2CLandResChangeEvt -= InitNet;
    }
    /// <summary>
    /// Bound to MoveInWorld, so moving in the world closes window 1.
    /// </summary>
    public void FinishWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(1);
    }
	
	/// <summary>
	/// Maps rss.type and owner to a code that InitBtns uses. Type 5 gives 0 (own), 5 (same
	/// alliance) or 4 (other). Type 6 gives 2 (own), 3 (same alliance) or 1 (other). For example,
	/// type 6 owned by another member of the player's alliance gives 3. A null rss or any other
	/// type gives -1.
	/// </summary>
	private int GetType(PBRss rss)
	{
		int type = -1;
		if (rss != null) {
			if (rss.type == 5) {
				if (rss.roleId == Game.Instance.ClientRoleInfo.role_id) {
					type = 0;
				} else {
					if (Game.AlliancesMgr.isInMyAlliance(rss.roleId)) {
						type = 5;//本联盟野怪
					} else {
						type = 4;//外联盟或者没有联盟的野怪
					}
				}
			} else if (rss.type == 6) {
				if (rss.roleId == Game.Instance.ClientRoleInfo.role_id) {
					type = 2;//主堡
				} else {
					if (Game.AlliancesMgr.isInMyAlliance(rss.roleId)) {
						type = 3;//本联盟其他玩家
					} else {
						type = 1;//外联盟
					}
				}
			}
		}
		return type;
	}

	/// <summary>
	/// Only activates and places buttons and never hides any, so callers start from hidden buttons.
	/// Code -1 matches no branch and shows nothing.
	/// </summary>
	private void InitBtns(int cityType)
	{
		
		if (0 == cityType) {
			EnterCityBtn.SetActive(true);
			EnterCityBtn.transform.localPosition = new Vector3 (0, height3, 0);	
		} else if (cityType == 2) {
			GoHome.SetActive(true);
			GoHome.transform.localPosition = new Vector3(width1,height3,0);
			
			ViewArmy.SetActive(true);
			ViewArmy.transform.localPosition = new Vector3(width2,height3,0);
		} else if (cityType == 3) 
		{
			ProfileBtn.SetActive(true);
			ProfileBtn.transform.localPosition = new Vector3 (width1, height1, 0);
			
			ScoutBtn.SetActive(true);
			ScoutBtn.transform.localPosition = new Vector3 (width2, height1, 0);
			ScoutBtn.GetComponent<UIButton>().isEnabled = false;
			
			AttackBtn2.SetActive(true);
			AttackBtn2.transform.localPosition = new Vector3 (0, height2, 0);
			AttackBtn2.GetComponent<UIButton>().isEnabled = false;
		} else if (cityType == 1) {
			ProfileBtn.SetActive (true);
			ProfileBtn.transform.localPosition = new Vector3 (width1, height1, 0);
			
			ScoutBtn.SetActive (true);
			ScoutBtn.transform.localPosition = new Vector3 (width2, height1, 0);
			
			AttackBtn2.SetActive (true);
			AttackBtn2.transform.localPosition = new Vector3 (0, height2, 0);
		} else if (cityType == 4) {
			ProfileBtn.SetActive(true);
			ProfileBtn.transform.localPosition = new Vector3 (width1, height1, 0);
			
			ScoutBtn.SetActive(true);
			ScoutBtn.transform.localPosition = new Vector3(width2,height1,0);
			
			RallyBtn.SetActive(true);
			RallyBtn.transform.localPosition = new Vector3(width1,height2,0);
            // Rally is disabled when the player has no alliance, or when the tile's allianceId is
            // 0 or less.
            if (!Game.AlliancesMgr.AllianceState || rss.allianceId<=0)
            {
                RallyBtn.GetComponent<UIButton>().isEnabled = false;
            }
			
			AttackBtn.SetActive (true);
			AttackBtn.transform.localPosition = new Vector3 (width2, height2, 0);
		} else if (cityType == 5) {
			ResourcesHelp.SetActive(true);
			ResourcesHelp.transform.localPosition = new Vector3(0,height1,0);
			
			ProfileBtn.SetActive(true);
			ProfileBtn.transform.localPosition = new Vector3(width1,height2,0);
					
			ReinForce.SetActive(true);
			ReinForce.transform.localPosition = new Vector3(width2,height2,0);
		}
		
		// Track is offered only for codes 4 and 5.
		if (cityType != 0) {
			if (cityType == 4 || cityType==5) {
				TrackBtn.SetActive(true);
			}
		}
	}

    /// <summary>
    /// Closes the loading indicator for any alliance operation reply, but shows text 130 only when
    /// the reply is for an invite.
    /// </summary>
    void S2CSendInvite(S2CAllianceOperate ays)
    {
        LittleLoading.Close();
        if (ays.opt_type == (int)EnumOperateAlliance.OPERATE_INVITE)
        {
            MessageCase messageCase = new MessageCase();
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(130), null); 
        }
    }

    /// <summary>
    /// Greys out the alliance button so the request is not sent twice, and names the tile's
    /// alliance, read from rss, in message 45.
    /// </summary>
    void AllianceApplySuccess(long allianceId)
    {
        LittleLoading.Close();
        AllianceBtn.isEnabled = false;
        Singleton<MessageTotalMgr>.Instance.PushMessage(45, false, rss.allianceName);
    }

    void AllianceJoinOrCreat()
    {
        LittleLoading.Close();
        WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
    }
    /// <summary>
    /// Its two conditions match the two cases in which InitAllianceBtnState shows the button. If
    /// the player has an alliance and the target has none, it sends an invite built from rss. If
    /// the player has no alliance and the target has one, it sends a join request. Any other
    /// combination does nothing.
    /// </summary>
    void ClickAllianceBtn()
    {
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            //发送C2S
            PBPlayerInfo data = new PBPlayerInfo();
            data.user_id = rss.userId;
            data.role_id = rss.roleId;
            data.role_name = rss.roleName;
            data.avatar = rss.avatar;
            data.avatarCustom = rss.avatarCustom;
            data.power = rss.power;
            data.alliance_id = rss.allianceId;
            data.alliance_name = rss.allianceName;
            data.alliance_tag = rss.allianceTag;
            data.kills = rss.kills;
            // The PBPlayerInfo copies the target's profile fields from rss so that it goes with
            // the invite.
            GameSendMsg.C2SAllianceOperate((int)EnumOperateAlliance.OPERATE_INVITE, rss.roleId, "0", string.Empty, data,data.role_name);
        }

        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            // Opens the loading indicator, which the apply-success or join callbacks close.
            LittleLoading.Open(10);
            GameSendMsg.C2SAllianceJoin(rss.allianceId);
        }
    }
    void InitAllianceBtnState()
    {
        // Hidden by default. It is shown only in the invite case (label text 1824) or the join
        // case (label text 1867).
        AllianceBtn.gameObject.SetActive(false);
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            AllianceBtn.gameObject.SetActive(true);
            AllianceBtnLab.text = ExlDataMgr.GetText(1824);
        }

        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            AllianceBtn.gameObject.SetActive(true);
            AllianceBtnLab.text = ExlDataMgr.GetText(1867);
        }
    }

	/// <summary>
	/// Also bound to S2CLandResChangeEvt, so it runs for every tile update while the popup is
	/// enabled. The first call does a full fill. A later update for the same point only refreshes
	/// alliance-dependent parts. An update for any other point is ignored.
	/// </summary>
	public void InitNet (PBRss rss)
	{
        if (thisX == 0 && thisY == 0)
        {
            thisX = rss.point.x;
            thisY = rss.point.y;
        }
        else
		{
			if (thisX != rss.point.x || thisY != rss.point.y) {
				return;
			}else{
                this.rss = rss;
				InitAboutAllianc();
				return;
			}
		}
        this.rss = rss;

		int type = GetType (rss);
		InitBtns(type);
		
		// Position goes from land point to world unit, then to view unit for display. InitLocal
		// instead shows its stored indices as they are.
		WorldUnit unit = World.TransformLandToUnit (rss.point.x, rss.point.y);
		xIndex = unit.x;
		yIndex = unit.y;
		
		xLand = rss.point.x;
		yLand = rss.point.y;
		
		WorldUnit unit2 = World.TransformUnitToViewUnit(unit.x,unit.y);

		// With view unit (12, 34), for example, the label reads "X:12 Y:34".
		Position.text = "X:" + unit2.x +" Y:" + unit2.y;
		
		CityName.text = rss.roleName;
		if (string.IsNullOrEmpty (rss.allianceTag)) {
			Owner.text = rss.roleName;
		}else {
			// A tag, when present, goes in front of the owner name, for example "(ABC)Name".
			Owner.text = "("+rss.allianceTag+")"+rss.roleName;
		}
		
		Power.text = GameCoinUtil.ToQianFenHaoString(rss.power);
		Kills.text = GameCoinUtil.ToQianFenHaoString(rss.kills);
		
		if (!string.IsNullOrEmpty (rss.allianceName)) {
            Alliance.text = rss.allianceName;
        } else {
            // Text 1019 is shown when the tile has no alliance name.
            Alliance.text = ExlDataMgr.GetText(1019);
        }
		Kingdom.text = rss.kingdom;
		
		string path = "Textures/HeadIcons/" + rss.avatar;
		HeadingImg.mainTexture = GameAssetCache.LoadTexture (path);

        InitAllianceBtnState();
	}
    /// <summary>
    /// Rebuilds the action buttons after an alliance change. It hides them first because the
    /// branches below only activate buttons. The player's own tiles get their own buttons back;
    /// track is left as it was.
    /// </summary>
    void InitAboutAllianc()
    {
        InitAllianceBtnState();

        EnterCityBtn.SetActive(false);
        ProfileBtn.SetActive(false);
        ScoutBtn.SetActive(false);
        AttackBtn.SetActive(false);
        AttackBtn2.SetActive(false);
        RallyBtn.SetActive(false);
        ReinForce.SetActive(false);
        ResourcesHelp.SetActive(false);
        GoHome.SetActive(false);
        ViewArmy.SetActive(false);

        if (!string.IsNullOrEmpty(rss.allianceName))
        {
            Alliance.text = rss.allianceName;
        }
        else
        {
            Alliance.text = ExlDataMgr.GetText(1019);
        }

        // Own tiles (codes 0 and 2) do not depend on alliance, so they get their normal buttons
        // back.
        int ownType = GetType(rss);
        if (ownType == 0 || ownType == 2)
        {
            InitBtns(ownType);
            return;
        }

        // The first three cases, which all leave out the "both in alliance" combination, share the
        // enemy grid with rally greyed out. isEnabled stays as last set, so each branch sets it
        // explicitly.
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            ProfileBtn.SetActive(true);
            ScoutBtn.SetActive(true);
            RallyBtn.SetActive(true);
            AttackBtn.SetActive(true);

            //位置
            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);

            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);

            RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);

            AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);

            RallyBtn.GetComponent<UIButton>().isEnabled = false;
        }

        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            ProfileBtn.SetActive(true);
            ScoutBtn.SetActive(true);
            RallyBtn.SetActive(true);
            AttackBtn.SetActive(true);

            //位置
            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);

            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);

            RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);

            AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);

            RallyBtn.GetComponent<UIButton>().isEnabled = false;
        }

        if (!Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            ProfileBtn.SetActive(true);
            ScoutBtn.SetActive(true);
            RallyBtn.SetActive(true);
            AttackBtn.SetActive(true);

            //位置
            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);

            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);

            RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);

            AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);

            RallyBtn.GetComponent<UIButton>().isEnabled = false;
        }

        // Only when both sides have an alliance is the target checked as an ally. It counts as one
        // by membership or by a matching alliance name. An ally gets the support layout, and
        // anyone else gets the enemy grid with rally enabled.
        if (Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            if (Game.AlliancesMgr.isInMyAlliance(rss.roleId) || (rss.allianceName == Game.AlliancesMgr.AllianceInfo.name))
            {
                //本联盟玩家
                ResourcesHelp.SetActive(true);
                ProfileBtn.SetActive(true);
                ReinForce.SetActive(true);

                //位置
                ResourcesHelp.transform.localPosition = new Vector3(0, height1, 0);
                ProfileBtn.transform.localPosition = new Vector3(width1, height2, 0);
                ReinForce.transform.localPosition = new Vector3(width2, height2, 0);
            }
            else
            {
                //他联盟玩家
                ProfileBtn.SetActive(true);
                ScoutBtn.SetActive(true);
                RallyBtn.SetActive(true);
                AttackBtn.SetActive(true);

                //位置
                ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);

                ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);

                RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);

                AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);

                RallyBtn.GetComponent<UIButton>().isEnabled = true;
            }
        }
    }
	
	/// <summary>
	/// Fills from locally cached tile data. It sets thisX and thisY, so a later InitNet call for
	/// this point takes the alliance-refresh path instead of a full fill. Power and kills are shown
	/// as plain ToString output.
	/// </summary>
	public void InitLocal(WorldLandData data)
	{
        rss = data.res;
		int type = GetType (data.res);
		InitBtns(type);
		
		xIndex = data.xIndex;
		yIndex = data.yIndex;
		
		xLand = data.res.point.x;
		yLand = data.res.point.y;
		
		thisX = data.res.point.x;
		thisY = data.res.point.y;
		
		Position.text = "X:" + xIndex +" Y:" + yIndex;
		
		CityName.text = data.res.roleName;
		if (string.IsNullOrEmpty (data.res.allianceTag)) {
			Owner.text = data.res.roleName;
		}else {
			Owner.text = "("+data.res.allianceTag+")"+data.res.roleName;
		}
		
		Power.text = data.res.power.ToString();
		Kills.text = data.res.kills.ToString();
		
		if (!string.IsNullOrEmpty (rss.allianceName)) {
            Alliance.text = rss.allianceName;
        } else {
            Alliance.text = ExlDataMgr.GetText(1019);
        }
        Kingdom.text = data.res.kingdom;
		
		string path = "Textures/HeadIcons/" + data.res.avatar;
		HeadingImg.mainTexture = GameAssetCache.LoadTexture (path);
	}
	
	private void OnGoHome()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
		
		// The march is looked up by raw land coordinates, not by unit indices.
		int marchId = Game.MyMarchListMgr.GetBattleMarchIdByIndex (xLand, yLand);
		GameSendMsg.C2SMarchGoHome (marchId);
	}

	private void OnViewArmy()
	{
		// Index 0 takes the first of this player's battle marches on the tile.
		PBMarchInfo info = Game.MyMarchListMgr.GetBattleMarchByIndex (xLand, yLand, 0);
		WorldUIMain.Instance.ViewTroopInfo (info.troop, info.state, info.heroLevel, info.heroName);
	}

	private void OnEnterCity()
	{
		WorldUIMain.Instance.CloseUIWindow (0);
		
		// Switches to the world UI view first if it is not already active, and then requests the
		// scene change.
		if (!WorldUIMain.Instance.isWorldUIView) {
			WorldUIMain.Instance.OnView ();
		}
		WorldUIMain.Instance.OnSceneChange(null,true);		
	}

	private void OnProfile()
	{
		WorldUIMain.Instance.CloseUIWindow (0);
		WorldUIMain.Instance.OnProfile (rss.roleId, rss.userId);
	}

	/// <summary>
	/// Checks run in order: target in own alliance (text 200), no free march slot (text 1231),
	/// target protected (text 1203). Only if all pass is the scout opened on the unit indices.
	/// </summary>
	private void OnScout()
	{
		if (rss.roleId > 0 && Game.AlliancesMgr.isInMyAlliance(rss.roleId)) {
			MessageCase caseMessage = new MessageCase();
			caseMessage.ShowSingleBtn(ExlDataMgr.GetText(200), WorldUIMain.Instance.CenterCityUI); 
			return;
		}
		
		if (!ifMaxMarchSlots()) {
			MessageCase messageCase = new MessageCase();
			messageCase.ShowSingleBtn(ExlDataMgr.GetText(1231), WorldUIMain.Instance.CenterCityUI); 
			return;
		}
		
		if (IsCityInProtect ()) 
		{
			MessageCase messageCase = new MessageCase();
			messageCase.ShowSingleBtn(
			                          ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
			return;
		}
		
		WorldUIMain.Instance.OnWorldScout (xIndex, yIndex,false, rss.level,0);
	}

	/// <summary>
	/// Looks for buff id 58 with an end time still ahead. Server time is converted from ms to
	/// seconds before comparing. For example, 5,000 ms gives now = 5, and an end_time of 6 means
	/// the target is protected.
	/// </summary>
	private bool IsCityInProtect()
	{
		if (rss.buffs != null) {
			foreach (PBBoostsLimitCount item in rss.buffs) {
				if (item.id == 58) {
					long now = Game.GetServerTimeMilliseconds ()/1000;
					if (now < item.end_time) {
						return true;
					}
				}
			}
		}
		return false;
	}

	private void OnAttack()
	{
		WorldUIMain.Instance.OnWorldAttack (rss, xIndex, yIndex, false,0);
	}

	/// <summary>
	/// A target with a role (roleId &gt; 0) gets only the same-alliance check. A target without one
	/// gets only the march-slot check. Then come the checks for ArtiDock unlocked, hero in city and
	/// target protection.
	/// </summary>
	private void OnRally()
	{
		if (rss.roleId > 0) {
			if (Game.AlliancesMgr.isInMyAlliance(rss.roleId)) {
				MessageCase caseMessage = new MessageCase();
				caseMessage.ShowSingleBtn(ExlDataMgr.GetText(199), WorldUIMain.Instance.CenterCityUI); 
				return;
			}
				
		}else {
			if (!ifMaxMarchSlots()) {
				MessageCase messageCase = new MessageCase();
				messageCase.ShowSingleBtn(ExlDataMgr.GetText(1231), WorldUIMain.Instance.CenterCityUI); 
				return;
			}
		}
		
		if (!Game.CityMgr.IfUnlock (BuildingType.ArtiDock)) {
			MessageCase messageCase = new MessageCase();
			messageCase.ShowSingleBtn(ExlDataMgr.GetText(1204), WorldUIMain.Instance.CenterCityUI); 
			return;
		}
		
		if (!Game.MyMarchListMgr.isHeroInCity ()) {
			MessageCase messageCase = new MessageCase();
			messageCase.ShowSingleBtn(ExlDataMgr.GetText(1205), WorldUIMain.Instance.CenterCityUI); 
			return;
		}
		
		if (IsCityInProtect ()) {
			MessageCase messageCase = new MessageCase();
			messageCase.ShowSingleBtn(
			                          ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI); 
			return;
		}
		
		// If the player's own city is protected, the rally is not blocked. Instead a confirm
		// dialog appears, with DoRally as its callback.
		if (Game.BufferMgr.IsMyCityInProtect()) {
			MessageCase messageCase = new MessageCase();
			messageCase.Show(
			                          ExlDataMgr.GetText(1224), WorldUIMain.Instance.CenterCityUI, DoRally); 
			return;
		}
		
		DoRally (null);
	}
	
	/// <summary>
	/// Opens the rally window and passes rss to it. If the window does not open, it returns without
	/// doing anything.
	/// </summary>
	private void DoRally(object obj)
	{
		ComponentBase baseInfo = WorldUIMain.Instance.OpenUIWindowBase ("Prefabs/WorldUI/WorldRallyUI");
		if (baseInfo == null) {
			return;
		}
		(baseInfo as WorldRallyUI).Init (rss);
	}

	private void OnCollect()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
		string roleName = rss.roleName;
		// A nonzero allianceId adds the tag prefix to the name sent to collect.
		if (rss.allianceId != 0) {
			roleName = "("+rss.allianceTag+")"+roleName;
		}
		
		WorldUIMain.Instance.OnCollect(xIndex, yIndex, roleName);
	}
	
	private void OnReinForce()
	{
		// Without an embassy (embassy 0 or less), text 1206 is shown. Otherwise the popup is only
		// closed.
		if (rss.embassy <= 0) {
			MessageCase messageCase = new MessageCase();
			messageCase.ShowSingleBtn(ExlDataMgr.GetText(1206), WorldUIMain.Instance.CenterCityUI); 
			return;
		}
		WorldUIMain.Instance.CloseUIWindow(0);
	}

	private void OnResourcesHelp()
	{
        // Resource help needs a Marketplace at level 1 or higher. It then opens the help window
        // for the tile owner's user and role ids.
        int marketLevel = Game.CityMgr.BuildLevel(BuildingType.Marketplace);
        
		if (marketLevel <= 0) {
			MessageCase messageCase = new MessageCase();
			messageCase.ShowSingleBtn(ExlDataMgr.GetText(1207), WorldUIMain.Instance.CenterCityUI); 
			return;
		}
		
		WorldUIMain.Instance.CloseUIWindow(0);
		ComponentBase baseInfo = WorldUIMain.Instance.OpenUIWindowBase ("Prefabs/DockArti/TrafficResouHelp");
		if (baseInfo == null) {
			return;
		}
		(baseInfo as TrafficResouHelp).InitMarket(rss.userId,rss.roleId,true);
	}

	//判断是不是已经达到最大队列
	private bool ifMaxMarchSlots()
	{
		// Returns true while a slot is still free. For example, with a limit of 3, two counted
		// marches give true and three give false.
		int boostSlots = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)PBBoostsEffectType.E_BOOSTS_EFFECT_TYPE_55);
		GameDebug.Log("部队行军最大队列数："+boostSlots);
		int uiSlots = GetMarchCount();
		
		if(uiSlots < boostSlots)
		{
			return true;
		}
		
		return false;
	}
	
	//地图部队数量
	private int GetMarchCount()
	{
		// Counts only marches in the six listed states toward the limit. Marches in any other
		// state are not counted.
		int sum = 0;
		foreach (KeyValuePair<int,PBMarchInfo> keyvalue in Game.MyMarchListMgr.MyBattleMarchInfoList) {
			if (keyvalue.Value.state == (int)armyTypeBattle.BATTLE_GO_FIGHT || keyvalue.Value.state == (int)armyTypeBattle.BATTLE_RESOURCE
			    || keyvalue.Value.state == (int)armyTypeBattle.BATTLE_RESOURCE_COLLECT
			    || keyvalue.Value.state == (int)armyTypeBattle.BATTLE_GO_BACK
			    || keyvalue.Value.state == (int)armyTypeBattle.BATTLE_REINFORCE
			    || keyvalue.Value.state == (int)armyTypeBattle.BATTLE_GARRISON) {
				sum ++;
			}
		}
		return sum;
	}
	
	public void OnTracking()
	{
        // Tracking is refused during cross-server play or while joined in a league match, each
        // with its own message.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
          Game.LeagueMatchMgr.ErrorTip(1, null);
          return;
        }
		// Sends the raw land point, not the unit indices.
		GameSendMsg.C2SAddTrackingPosRoleId (1, rss.point.x, rss.point.y, 0);
	}
}
