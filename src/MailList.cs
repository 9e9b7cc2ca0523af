/*
 * Drives one row of the mail list. InitMailList fills the subject, sender name, head icon, flags
 * and timestamps from an S2CMaillInfo, picking the subject format by branch_type and the name and
 * icon source by group. An unread mail (state 0) that still holds a reward and is older than a
 * configured number of hours is switched to state 3. That check runs at init, after each
 * reward-success event and every frame in Update. MailInitStart turns the state into the visible
 * flags, the checkbox feeds MailUI's delete list, and clicking the row requests the mail from the
 * server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using net_pb;

public class MailList : MonoBehaviour
{
	/// <summary>
	/// Server id of the shown mail, used to find it again in Game.MailMgr's group lists and sent
	/// when the row is clicked or ticked.
	/// </summary>
	public long MailId;
	public UITexture MailHead;
	public UILabel LabName;
	public UILabel LabSub;
	public UILabel LabDec;
	public UILabel LabTime;
	public UILabel LabTime2;
	public UISprite MailStateFlag;
	public UISprite MailGiftFlag;
	public UISprite SavedMaillBtnSpr;
	public UIToggle GouXuanToggle;
	public UILabel CdTimeLab;

	/// <summary>
	/// Cutoff in server seconds, recomputed in InitMailList and Update; a mail whose time falls
	/// before it counts as past the limit.
	/// </summary>
	int timeOut = 0;
	MailUI _mailUI;
	
	/// <summary>
	/// Mail time in milliseconds (server seconds times 1000), the form used by Game.FormatTime and
	/// by Update's comparison.
	/// </summary>
	private long time;
	public long CurTime
	{
		get { return time; }
	}

	int _mailState = 0;
	//邮件状态
	public int MailState
	{
		get { return _mailState; }
		set { _mailState = value; }
	}

	bool _haveReward = false;
	public bool HaveReward
	{
		get { return _haveReward; }
		set { _haveReward = value; }
	}
	
	private int MailMark;

	int MailChildType;
	/// <summary>
	/// Row position, handed to Game.MailMgr.MailIndex when the row is clicked.
	/// </summary>
	int MailIndex;
	/// <summary>
	/// Group id and arg together form the MailGroupKey under which GetRewarSuc looks this mail up.
	/// </summary>
	int _curGroupId;
	long _curArgId;
	//光标选中状态
	bool _isGouXuan;
	int _mailGroupType;

	public int CurGroupId
	{
		get { return _curGroupId; }
		set { _curGroupId = value; }
	}

	public long CurArgId 
	{
		get { return _curArgId; }
		set { _curArgId = value; }
	}
   
    public int MailGroupType 
    {
        get { return _mailGroupType; }
    }

	public bool IsGouXuan
	{
		get { return _isGouXuan; }
	}


    /// <summary>
    /// Read from config 501. Every use multiplies it by 60*60, so it acts as a number of hours. It
    /// stays 0 if the config value does not parse, which puts the cutoff at the current server
    /// time.
    /// </summary>
    private int timeOutSecond = 0;
    void Awake()
    {
        // Removed in OnDestroy with an equal delegate, so a destroyed row stops receiving reward
        // events.
        Singleton<Game>.Instance.MailGetRewardSuc += new Game.OnS2CGetRewardSuccess(GetRewarSuc);
        int.TryParse(ExlField_GameConfig.GetArg1(501),out timeOutSecond);
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.MailGetRewardSuc -= new Game.OnS2CGetRewardSuccess(GetRewarSuc);
    }

	/// <summary>
	/// Runs on every reward success, not only for this mail, and does nothing if the group key is
	/// gone. It rereads this mail's entry from the group list and applies the same hour cutoff as
	/// InitMailList, writing state 3 into the stored mail. It then refreshes the flags.
	/// </summary>
	void GetRewarSuc()
	{
        if(Game.MailMgr.CheckGroupListContainKey(_curGroupId, _curArgId))
        {
            long tick = Game.GetServerTimeMilliseconds();
            // GetServerTimeMilliseconds is divided by 1000 before being compared with mail times, which
            // are in seconds. For example, a tick of 1,700,000,000,000 with 24 configured hours
            // gives 1,700,000,000 - 86,400.
            int returnTime = (int)(tick / 1000d) - timeOutSecond * 60 * 60;
            MailGroupKey key = Game.MailMgr.GetGroupKey(_curGroupId, _curArgId);

            // Walks every mail in the group and acts only on the entry whose id equals MailId.
            for (int i = 0; i < Game.MailMgr.MailGroupList[key].GroupMail.mails.Count; i++)
            {
                if (Game.MailMgr.MailGroupList[key].GroupMail.mails[i].id == MailId)
                {
                    if (Game.MailMgr.MailGroupList[key].GroupMail.mails[i].state == 0 &&
                        Game.MailMgr.MailGroupList[key].GroupMail.mails[i].have_reward &&
                        Game.MailMgr.MailGroupList[key].GroupMail.mails[i].time < returnTime)
                    {
                        Game.MailMgr.MailGroupList[key].GroupMail.mails[i].state = 3;
                    }
                    MailInitStart(Game.MailMgr.MailGroupList[key].GroupMail.mails[i].state, Game.MailMgr.MailGroupList[key].GroupMail.mails[i].have_reward);
                }
            }
        }
	}
    /// <summary>
    /// Stores the state and reward flag and maps them to sprites. State 3 shows only CdTimeLab.
    /// State 0 shows the state flag, plus the gift flag when a reward is attached. Any other state
    /// hides both flags.
    /// </summary>
    public void MailInitStart(int State, bool havaReward) 
    {
        _mailState = State;
        _haveReward = havaReward;
        CdTimeLab.gameObject.SetActive(State == 3);
        if (State == 3)
        {
            MailStateFlag.gameObject.SetActive(false);
            MailGiftFlag.gameObject.SetActive(false);
        }
        else if (State == 0)
        {
            MailStateFlag.gameObject.SetActive(true);
            if (!havaReward)
            {
                MailGiftFlag.gameObject.SetActive(false);
            }
            else
            {
                MailGiftFlag.gameObject.SetActive(true);
            }
        }
        else
        {
            MailStateFlag.gameObject.SetActive(false);
            MailGiftFlag.gameObject.SetActive(false);
        }
    }
	
	/// <summary>
	/// Resource path of the head icon, kept so DownLoadAssetCallback can tell whether a reported
	/// asset belongs to this row.
	/// </summary>
	string headpath = string.Empty;
	public void InitMailList(S2CMaillInfo MailInfo,MailUI mailUI, int Index)
	{
		_mailUI = mailUI;
		MailIndex = Index;
		MailId = MailInfo.id;
		_curGroupId = MailInfo.group;
		_curArgId = MailInfo.arg;
	    
		MailChildType = MailInfo.branch_type;
		// Shows the checkbox and hides the loss line; the kill and boss cases below turn LabDec
		// back on.
		OnClickMailUIOperate(true);
		LabDec.gameObject.SetActive(false);

        //邮件内容
	    switch (MailInfo.branch_type)
	    {
                //领地报告
	        case 5 :
	        {
                    // The title carries two ';'-separated parts, text then a building type number;
                    // any other part count leaves LabSub unchanged.
                    string strkillinfo = MailInfo.title;

                    //转义标记替换
	                string[] arrKillInfo = strkillinfo.Split(';');

                    if (arrKillInfo.Length == 2)
                    {
                        LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailChildType), arrKillInfo[0], ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(arrKillInfo[1])));
                    }
	            
	                break;
	        }
	        //猎杀海盗报告
	        case 68:
	        case 69:
	        case 71:
	        case 72:
	        case 185:
	        case 186:
	            {
	                // params[0] must parse as a pirate faction id. For 185 and 186 the formatted
	                // text is then replaced by a fixed translation.
	                LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailInfo.branch_type), ExlField_PirateData.GetPirateFactionByID(int.Parse(MailInfo.@params[0])));
                    if(MailInfo.branch_type == 185 || MailInfo.branch_type == 186)
                    {
                        LabSub.text =ExlDataMgr.GetTranslation("{1511013}");
                    }

	                if (MailInfo.accessory != null)
	                {
	                    calculateKillLost(MailInfo.accessory.fightMail);
	                }
	                break;
	            }
            case 11:
            case 12:
            case 66:
            case 67:
            case 110:
            case 111:
            case 112:
            case 113:
            case 114:
            case 115:
            case 116:
            case 117:
            case 120:
            case 121:
            case 128:
            case 129:
            case 152:
            case 153:
                {
                    // params[0] lists attackers and params[1] defenders. Entries are separated by
                    // '@' and fields by ',' as id, alliance, name, with '|' inside names standing
                    // for '@'. The first loop names the first defender when the local role is an
                    // attacker. The second names the first attacker when the role is a defender,
                    // and it wins if both match. For example, with params[0] "9,,Ann" and
                    // params[1] "3,Al,Cid", role 9 gets teamName "(Al)Cid".
                    string[] attackPersonsu = MailInfo.@params[0].Split('@');
                    string[] defensePersonsu = MailInfo.@params[1].Split('@');

                    string[] attackPerChirld = attackPersonsu[0].Split(',');
                    string[] defensePerChirld = defensePersonsu[0].Split(',');

                    string teamName = string.Empty;
                    for (int i = 0; i < attackPersonsu.Length; i++)
                    {
                        string[] attackPerChirld1 = attackPersonsu[i].Split(',');
                        if (attackPerChirld1.Length >= 3 && defensePerChirld.Length >= 3)
                        {   
                            string alliName = defensePerChirld[1].Replace('|', '@');
                            string roleName = defensePerChirld[2].Replace('|', '@');

                            long roleId = 0;
                            long.TryParse(attackPerChirld1[0], out roleId);

                            if (roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                            {
                                teamName = string.IsNullOrEmpty(alliName) ? roleName : "(" + alliName + ")" + roleName;
                                break;
                            }
                        }
                    }

                    for (int i = 0; i < defensePersonsu.Length; i++)
                    {
                        string[] defensePerChirld1 = defensePersonsu[i].Split(',');
                        if (defensePerChirld1.Length >= 3)
                        {
                            string alliName = attackPerChirld[1].Replace('|', '@');
                            string roleName = attackPerChirld[2].Replace('|', '@');

                            long roleId = 0;
                            long.TryParse(defensePerChirld1[0], out roleId);

                            if (roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                            {
                                teamName = string.IsNullOrEmpty(alliName) ? roleName : "(" + alliName + ")" + roleName;
                                break;
                            }
                        }
                    }

                    // teamName stays empty when the local role appears on neither side.
                    LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailInfo.branch_type), teamName);
                    if (MailInfo.accessory != null)
                    {
                        calculateKillLost(MailInfo.accessory.fightMail);
                    }
                    break;
                }

            //获取技能相关
	        case 65:
	            {
	                LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailChildType), MailInfo.@params[0]);
	                break;
	            }
            // skill duplicate
            case 20:
            case 127:
                {
                    // A single param is used as is; otherwise the first is wrapped in parentheses
                    // before the second, so "A" and "B" give "(A)B".
                    string newSkill = MailInfo.@params.Count == 1 ? MailInfo.@params[0] : "(" + MailInfo.@params[0] + ")" + MailInfo.@params[1];
                    LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailInfo.branch_type), newSkill);
                    break;
                }
                //论坛分享邮件
	        case 9998:
                case 9999:
                    {
                        // These two types show the mail content followed by "..." instead of a
                        // table title.
                        LabSub.text = MailInfo.content + "...";
                        break;
                    }
            //世界boss战况报告
            case 105:
                {
                    // The boss id is taken from params[0] only when there are at least two params;
                    // otherwise id 0 is looked up. The lost HP comes from params[2] and defaults
                    // to "0".
                    string strBossId = MailInfo.@params.Count > 1 ? MailInfo.@params[0] : "0";
                    string strBossName = ExlField_WorldBoss.GetWorldBossName(int.Parse(strBossId));
                    LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailInfo.branch_type), strBossName);
                    string lostBossHp = MailInfo.@params.Count > 2 ? MailInfo.@params[2] : "0";
                    if (MailInfo.accessory != null)
                    {
                        calculateBossHpLost(lostBossHp,MailInfo.accessory.fightMail);
                    }

                    break;
                }

            //联盟boss战况报告

            case 171:
                {
                    string strBossId = MailInfo.@params.Count > 1 ? MailInfo.@params[0] : "0";
                    string strBossName = ExlField_AllianceBoss.GetAllianceBossName(int.Parse(strBossId));
                    LabSub.text = string.Format(ExlField_Mail.GetMailTitle(MailInfo.branch_type), strBossName);
                    // Unlike the world boss case, the lost HP for this type sits in params[4].
                    string lostBossHp = MailInfo.@params.Count > 4 ? MailInfo.@params[4] : "0";
                    if (MailInfo.accessory != null)
                    {
                        calculateBossHpLost(lostBossHp, MailInfo.accessory.fightMail);
                    }

                    break;
                }
            //默认邮件标题
	        default :
	        {
                LabSub.text = ExlField_Mail.GetMailTitle(MailChildType);
	            break;
	        }
	    }

        //邮件组类型
        if (MailInfo.group == 11 || MailInfo.group == 12)
        {
			// For groups 11 and 12, the sender gets its alliance in parentheses when one is set,
			// and need_change replaces the sender with text 1453.
			if(MailInfo.from_alliance == string.Empty) 
			{ 
				LabName.text = MailInfo.need_change? ExlDataMgr.GetText(1453):MailInfo.from; 
			}
			else
			{ 
				LabName.text = "(" + MailInfo.from_alliance + ")" + (MailInfo.need_change? ExlDataMgr.GetText(1453):MailInfo.from); 
			}
			// Group 11 takes the head from the sender's avatar, group 12 from to_avatar in the
			// alliance icon folder.
			if(MailInfo.group == 11)
			{
				headpath = "Textures/HeadIcons/" + MailInfo.from_avatar;
			}
			else
			{
				headpath = "Textures/AllianceIcon/" + MailInfo.to_avatar;
			}
           	// LoadTexture is given DownLoadAssetCallback, which loads the texture again once an
           	// asset with this path is reported.
           	MailHead.mainTexture = GameAssetCache.LoadTexture(headpath,true,true,true,true,true,null,DownLoadAssetCallback);
        }
        else
        {
			// Other groups use the icon and type name configured for the branch type.
			headpath = ExlField_Mail.GetMailIcon(MailInfo.branch_type);
			MailHead.mainTexture = GameAssetCache.LoadTexture(headpath,true,true,true,true,true,null,DownLoadAssetCallback);
            LabName.text = ExlField_Mail.GetMailTypeName(MailChildType);

        }
		long tick = Game.GetServerTimeMilliseconds();
        timeOut = (int)(tick / 1000d) - timeOutSecond * 60 * 60;
        // Uses the same cutoff as Update. An unread mail with a reward whose time in seconds is
        // earlier than now minus the configured hours becomes state 3, and the change is written
        // into MailInfo itself.
        if (MailInfo.state == 0 && MailInfo.have_reward && MailInfo.time < timeOut)
        {
            MailInfo.state = 3;
        }
		MailMark = MailInfo.mark;
		_mailState = MailInfo.state;
		_haveReward = MailInfo.have_reward;

        MailInitStart(_mailState, _haveReward);

		// Server times are seconds; the stored copy is in milliseconds for FormatTime.
		time = MailInfo.time * 1000L;
		LabTime.text = Game.FormatTime(time, "HH:mm:ss");
		LabTime2.text = Game.FormatTime(time, "dd/MM/yy");
    }

	/// <summary>
	/// Compares against headpath ignoring case, so empty names and other rows' assets are ignored.
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		if(String.IsNullOrEmpty(assetName)) 
		{
			return;
		}
		assetName = assetName.ToLower();
		if(headpath.ToLower() == assetName)
		{
			MailHead.mainTexture = GameAssetCache.LoadTexture(headpath,true,true,true,true,true,null,DownLoadAssetCallback);
		}
	}

    /// <summary>
    /// Sums lost[].value over the attacker team's leader and every helper, but only when
    /// attackOrdefen is 1; in any other case the shown own loss is 0. LabDec then shows text
    /// 2000377 with the boss HP string and that sum.
    /// </summary>
    private void calculateBossHpLost(string bossLostHp, S2CFightMail fightInfo)
    {
        S2CTeam myself = fightInfo.attacker;
        int meAttackOrdefen = fightInfo.attackOrdefen;
        int selfLost = 0;
        if (meAttackOrdefen == 1)  //防守战
        {
            for (int i = 0; i < myself.leader.lost.Count; i++)
            {
                selfLost += myself.leader.lost[i].value;
            }
            for (int i = 0; i < myself.helper.Count; i++)
            {
                for (int j = 0; j < myself.helper[i].lost.Count; j++)
                {
                    selfLost += myself.helper[i].lost[j].value;
                }
            }
        }

        LabDec.gameObject.SetActive(true);
        LabDec.text = string.Format(ExlDataMgr.GetText(2000377), bossLostHp, selfLost);
    }

    /// <summary>
    /// Each side's loss is its leader's lost values plus every helper's. For example, leader losses
    /// of 10 and 5 with one helper losing 3 give 18. LabDec shows text 2000256 with the own loss
    /// first and the enemy loss second.
    /// </summary>
    private void calculateKillLost(S2CFightMail fightInfo)
    {
        S2CTeam myself = fightInfo.attacker;
        S2CTeam enemy = fightInfo.defenser;
        int meAttackOrdefen = fightInfo.attackOrdefen;
        int selfLost  = 0;
        int enemyLost = 0;
        // With attackOrdefen 1 (the attacker's, as MailInfoWar reads it) the attacker team counts as
        // ours. In any other case the sides swap, so the defender's losses become selfLost.
        if (meAttackOrdefen == 1)  //进攻战
        {
            //my team
            for (int i = 0; i < myself.leader.lost.Count; i++)
            {
                selfLost += myself.leader.lost[i].value;
            }
            for (int i = 0; i < myself.helper.Count; i++)
            {
                for (int j = 0; j < myself.helper[i].lost.Count; j++)
                {
                    selfLost += myself.helper[i].lost[j].value;
                }
            }

            //enemy team
            for (int i = 0; i < enemy.leader.lost.Count; i++)
            {
                enemyLost += enemy.leader.lost[i].value;
            }
            for (int i = 0; i < enemy.helper.Count; i++)
            {
                for (int j = 0; j < enemy.helper[i].lost.Count; j++)
                {
                    enemyLost += enemy.helper[i].lost[j].value;
                }
            }
        }
        else  //防守战
        {
            //enemy team
            for (int i = 0; i < myself.leader.lost.Count; i++)
            {
                enemyLost += myself.leader.lost[i].value;
            }
            for (int i = 0; i < myself.helper.Count; i++)
            {
                for (int j = 0; j < myself.helper[i].lost.Count; j++)
                {
                    enemyLost += myself.helper[i].lost[j].value;
                }
            }

            //my team
            for (int i = 0; i < enemy.leader.lost.Count; i++)
            {
                selfLost += enemy.leader.lost[i].value;
            }
            for (int i = 0; i < enemy.helper.Count; i++)
            {
                for (int j = 0; j < enemy.helper[i].lost.Count; j++)
                {
                    selfLost += enemy.helper[i].lost[j].value;
                }
            }

        }

        LabDec.gameObject.SetActive(true);

        LabDec.text = string.Format(ExlDataMgr.GetText(2000256), selfLost, enemyLost);
    }

    /// <summary>
    /// Returns empty for a null or empty key. With no args it returns the bare translation, with
    /// one or two it formats them in, and with more than two it returns an empty string.
    /// </summary>
    private string GetSubTitleName(string oldStr, List<string> args)
    {
        string translation = string.Empty;
        if (oldStr == string.Empty || oldStr == null)
        {
            return string.Empty;
        }
        if(args == null || args.Count == 0)
        {
            translation = ExlDataMgr.GetTranslation(oldStr);
        }
        else if(args.Count == 1)
        {
            translation = string.Format(ExlDataMgr.GetTranslation(oldStr), args[0]);
        }
        else if(args.Count == 2)
        {
            translation = string.Format(ExlDataMgr.GetTranslation(oldStr), args[0], args[1]);
        }
        return translation;
    }
	
	//选框显示
	public void ToggleValueChange()
	{
		// Ticking adds this mail with its state and reward flag to MailUI's delete list; unticking
		// removes it by id.
		if(GouXuanToggle.value)
		{		
			_isGouXuan = true;
			_mailUI.SetDeleteMailIdAddList(MailId,_mailState,_haveReward,true);
		}				
		else
		{
			_isGouXuan = false;
			_mailUI.SetDeleteMailIdRemoveList(MailId);
		}
	}

	void OnClick()
	{
		// Records that the mail was opened from the plain list and at which index, then shows the
		// loading overlay with 10f before sending the open request for MailId.
		Game.MailMgr.IsOpenByGroupList = false;
		Game.MailMgr.MailIndex = MailIndex;
		LittleLoading.Open(10f);
		GameSendMsg.MailOpen(MailId);
		
	}
	
	public void OnClickMailUIOperate(bool isActive)
	{
		GouXuanToggle.gameObject.SetActive(isActive);
	}
	
	public void SetGouXuan(bool isGouXuan)
	{
		// Sets the stored flag and the toggle together, so IsGouXuan matches what is shown.
		_isGouXuan = isGouXuan;
		GouXuanToggle.Set(isGouXuan);
	}

	void Update()
	{
		// Checked every frame only while the mail is unread with a reward; once it becomes state
		// 3, the check stops.
		if (_mailState == 0 && _haveReward)
		{
			timeOut = (int)(Game.GetServerTimeMilliseconds() / 1000d) - timeOutSecond * 60 * 60;
			// timeOut is widened to long before multiplying by 1000, since a seconds value near
			// 1.7 billion times 1000 would overflow int.
			if(time < (long)timeOut * 1000)
			{
				_mailState = 3;
				MailInitStart(_mailState, _haveReward);
			}
                    
		}

	}
}
