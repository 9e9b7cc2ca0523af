// Stands in for the game server's social part (not rebuilt): the mailbox of the role (a welcome
// mail with a reward, then the letters it sends and the reports of its fights), chat (every message
// goes back to its sender; alliance lines are kept in the alliance's record), chat rooms, friend
// invitations, the block list, the rankings of the role, alliances (one that exists already, with
// its leader's help request, gifts, resources stored in the tower; and the ones the role creates):
// members (applicants accepted, promoted, kicked, leaving), helps and the loyalty they earn, gifts,
// the store, science, the tower, bosses; and the role's name and avatar. Answer(request id, body,
// role) gives the replies (reply id, message) of one request, from the request and this state;
// StandInServer sends them.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public class SocialHandlers
	{
		/// <summary>Mail group of the system mails.</summary>
		public const int SYSTEM_GROUP = 1;
		/// <summary>
		/// Mail groups of the letters, as the mail screens read them: a thread with one player (arg:
		/// that player; letters of type 1) and the alliance's thread (arg 0; letters of type 2).
		/// </summary>
		public const int PLAYER_GROUP = 11, ALLIANCE_GROUP = 12;
		public const int PLAYER_LETTER = 1, ALLIANCE_LETTER = 2;

		/// <summary>Stats the role is ranked in (building, technology, ship, carrier, plane power).</summary>
		public static readonly int[] RANKED_STATS = { 35, 36, 37, 38, 39 };

		/// <summary>The alliance that exists on the server before the role comes.</summary>
		public const long OLD_ALLIANCE_ID = 1000;

		/// <summary>Rank of an alliance's leader; new members come in at rank 1.</summary>
		public const int LEADER_RANK = 5;

		/// <summary>Rank from which a member runs the alliance: chooses its research (as the tech screen checks), places its tower.</summary>
		public const int OFFICER_RANK = 4;

		/// <summary>Alliance operations on its tower (as the world map's land sends them): place it, move it.</summary>
		public const int TOWER_PLACE = 17, TOWER_MOVE = 18;

		/// <summary>Loyalty a member earns for each help given; the alliance store is paid with it.</summary>
		public const int HELP_LOYALTY = 100;

		/// <summary>Alliance gift experience that each claimed gift adds.</summary>
		public const int GIFT_EXP = 10;

		/// <summary>The alliance operation on gifts: extend1 "1" claims one, "2" drops one, "3" clears the claimed and expired.</summary>
		public const int GIFT_OPERATE = (int)ALLIANCE_OPERATE_TYPE.ALLIANCE_OPERATE_CLEAR_GIFT;

		/// <summary>Gift states: claimable, claimed, waiting, expired.</summary>
		public const int GIFT_CAN_GET = (int)GiftState.CAN_GET, GIFT_CLAIMED = 1, GIFT_EXPIRED = (int)GiftState.EXPIRED;

		/// <summary>The part lists of an alliance (C2S_ALLIANCE_PART_LIST): members, gifts, helps, tower stores.</summary>
		public const int PART_MEMBERS = 1, PART_GIFTS = 2, PART_HELPS = 3, PART_TOWER = 4;

		/// <summary>The old alliance's leader's help request, his resources stored in the tower, and the gift items.</summary>
		public const int OLD_HELP_QUEUE = 1, OLD_STORE_MARCH = 7, GIFT_ITEM = 1001;

		/// <summary>Rewards of type 7 are items (arg1 the item, arg2 the count), as the mail screens show them.</summary>
		public const int REWARD_ITEM = 7;

		/// <summary>How long a summoned alliance boss stays.</summary>
		public const int BOSS_SECONDS = 3600;

		/// <summary>A captain in no alliance, who applies to each alliance the role creates.</summary>
		public const long APPLICANT_ID = 1001;

		public static readonly int[] Requests =
		{
			C2S_ActionEnumEnum.C2S_MAIL_BOX_OPEN,
			C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN,
			C2S_ActionEnumEnum.C2S_MAIL_OPEN,
			C2S_ActionEnumEnum.C2S_MAIL_SEND,
			C2S_ActionEnumEnum.C2S_MAIL_DELETE,
			C2S_ActionEnumEnum.C2S_MAIL_DELIVER_REWARD,
			C2S_ActionEnumEnum.C2S_CHAT,
			C2S_ActionEnumEnum.C2S_CHATROOM_CREATE,
			C2S_ActionEnumEnum.C2S_CHATROOM_QUIT,
			C2S_ActionEnumEnum.C2S_FRIEND_BLOCK,
			C2S_ActionEnumEnum.C2S_FRIEND_UNBLOCK,
			C2S_ActionEnumEnum.C2S_RANKING,
			C2S_ActionEnumEnum.C2S_RANKING_DETAIL,
			C2S_ActionEnumEnum.C2S_USER_RANKING,
			C2S_ActionEnumEnum.C2S_ALLIANCE_CREATE,
			C2S_ActionEnumEnum.C2S_ALLIANCE_JOIN,
			C2S_ActionEnumEnum.C2S_ALLIANCE_LIST,
			C2S_ActionEnumEnum.C2S_ALLIANCE_LIST_NEW,
			C2S_ActionEnumEnum.C2S_SEEK_ALLIANCE,
			C2S_ActionEnumEnum.C2S_CHANGE_NAME,
			C2S_ActionEnumEnum.C2S_CHANGE_NAME_CHECK,
			C2S_ActionEnumEnum.C2S_AVATAR_RESET,
			C2S_ActionEnumEnum.C2S_ALLIANCE_PART_LIST,
			C2S_ActionEnumEnum.C2S_ALLIANCE_HELP_TIME,
			C2S_ActionEnumEnum.C2S_ALLIANCE_OPERATE,
			C2S_ActionEnumEnum.C2S_ALLIANCE_APPLY_LIST,
			C2S_ActionEnumEnum.C2S_ALLIANCE_BUY_MALL,
			C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_INFO,
			C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_UP,
			C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP,
			C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP_ALL,
			C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_INFOS,
			C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_SUMMON,
			C2S_ActionEnumEnum.C2S_CHAT_ALLIANCE_RECORD,
			C2S_ActionEnumEnum.C2S_FRIEND_INVITE,
			C2S_ActionEnumEnum.C2S_FRIEND_APPLY_DELETE,
		};

		/// <summary>The role that sent the request being answered.</summary>
		private PBRoleInfo Role;

		private readonly object _Lock = new object();
		private readonly List<S2CMaillInfo> _Mails = new List<S2CMaillInfo>();
		private readonly List<S2CChatRoomInfo> _Rooms = new List<S2CChatRoomInfo>();
		private readonly List<S2CFriendBlock> _Blocks = new List<S2CFriendBlock>();
		private readonly List<PBAlliance> _Alliances = new List<PBAlliance>();
		private readonly List<S2CFriendApply> _Invites = new List<S2CFriendApply>();
		/// <summary>Help requests the role has helped (they leave its list).</summary>
		private readonly List<PBAllianceHelpInfo> _Helped = new List<PBAllianceHelpInfo>();
		/// <summary>Items the role got here (mail rewards, gifts, the alliance store): item id, count.</summary>
		private readonly Dictionary<int, int> _Items = new Dictionary<int, int>();
		/// <summary>Per alliance: its science (tree and research) and its bosses.</summary>
		private readonly Dictionary<long, PBAllianceSciencePanleInfo> _Science = new Dictionary<long, PBAllianceSciencePanleInfo>();
		private readonly Dictionary<long, S2CAllianceBossInfos> _Bosses = new Dictionary<long, S2CAllianceBossInfos>();
		/// <summary>Per alliance: the players who applied to join it.</summary>
		private readonly Dictionary<long, List<PBPlayerInfo>> _Applicants = new Dictionary<long, List<PBPlayerInfo>>();
		private long _NextId = 0;

		public SocialHandlers()
		{
			S2CMaillInfo welcome = new S2CMaillInfo();
			welcome.id = ++_NextId;
			welcome.group = SYSTEM_GROUP;
			welcome.title = "Welcome";
			welcome.content = "Welcome, commander.";
			welcome.time = Now();
			welcome.have_reward = true;
			welcome.accessory = new S2CAccessory { rewards = new S2CActivityRewards() };
			welcome.accessory.rewards.rewards.Add(new PBReward { type = REWARD_ITEM, arg1 = GIFT_ITEM, arg2 = 2 });
			_Mails.Add(welcome);
			PBAlliance old = new PBAlliance { id = OLD_ALLIANCE_ID, name = "Harbor Guard", tag = "HG", role_id = OLD_ALLIANCE_ID, role_name = "Admiral", chat_record = new PBChatRecord() };
			old.members.Add(new PBAllianceMember { role_id = OLD_ALLIANCE_ID, role_name = "Admiral", alliance_id = OLD_ALLIANCE_ID, rank = LEADER_RANK });
			old.members_num = 1;
			old.helps.Add(new PBAllianceHelpInfo { queue_type = OLD_HELP_QUEUE, queue_index = 1, role_id = OLD_ALLIANCE_ID, help_max = 5, create_time = Now(), end_time = Now() + 3600 });
			old.gifts.Add(new PBAllianceGift { index = 1, type = 1, state = GIFT_CAN_GET, expire_time = Now() + 86400, got_item_id = GIFT_ITEM, num = 1, limit = 1 });
			old.gifts.Add(new PBAllianceGift { index = 2, type = 1, state = GIFT_EXPIRED, expire_time = Now() - 60, got_item_id = GIFT_ITEM, num = 1, limit = 1 });
			old.stores.Add(new PBTowerStore { roleId = OLD_ALLIANCE_ID, roleName = "Admiral", marchId = OLD_STORE_MARCH, beginTime = Now(), endTime = Now() + 3600 });
			_Alliances.Add(old);
		}

		public List<KeyValuePair<int, object>> Answer(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				Role = role;
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_MAIL_BOX_OPEN:
						MailBox(replies);
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN:
						PBIntLongKeyValue group = Read<PBIntLongKeyValue>(body);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CMailList, Group(group.key, group.value)));
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_OPEN:
						S2CMaillInfo opened = _Mails.Find(m => m.id == Read<PBLong>(body).value);
						if (opened != null)
						{
							opened.state = (int)Mail.State.STATE_READ;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CMailOpenSuccess, opened));
						}
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_SEND:
						Send(Read<C2SSendMail>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_DELETE:
						PBLongs deleted = new PBLongs();
						foreach (long id in Read<C2SDeleteMail>(body).mail_id.ids)
						{
							if (_Mails.RemoveAll(m => m.id == id) > 0)
							{
								deleted.ids.Add(id);
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CMailDeleteOnce, deleted));
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_DELIVER_REWARD:
						S2CMaillInfo rewarded = _Mails.Find(m => m.id == Read<PBLong>(body).value);
						if (rewarded != null && rewarded.have_reward)
						{
							rewarded.have_reward = false;
							rewarded.state = (int)Mail.State.STATE_READ;
							foreach (PBReward reward in rewarded.accessory.rewards.rewards.FindAll(r => r.type == REWARD_ITEM))
							{
								replies.Add(AddItem((int)reward.arg1, reward.arg2));
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CDeliverRewardReturn, null));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHAT:
						PBChatMessage line = Chat(Read<C2SChat>(body));
						if (line.type == (int)ResChat.Alliance)
						{
							// an alliance line is kept in the alliance's record; without an alliance it goes nowhere
							if (InAlliance() == null)
							{
								break;
							}
							InAlliance().chat_record.message.Add(line);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CChatUpdate, line));
						break;
					case C2S_ActionEnumEnum.C2S_CHAT_ALLIANCE_RECORD:
						if (InAlliance() != null)
						{
							List<PBChatMessage> kept = InAlliance().chat_record.message;
							int count = Math.Min(Math.Max(Read<PBInt>(body).value, 0), kept.Count);
							PBChatRecord record = new PBChatRecord();
							record.message.AddRange(kept.GetRange(kept.Count - count, count));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceChatUpdate, record));
						}
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_INVITE:
						C2SInvite invite = Read<C2SInvite>(body);
						if (invite.role_id != RoleId() && !_Invites.Exists(i => i.invite_id == invite.role_id))
						{
							S2CFriendApply apply = new S2CFriendApply { invite_id = invite.role_id, user_id = invite.user_id, name = invite.name, alliance_Tag = invite.alliance_Tag, avatar = invite.avatar };
							_Invites.Add(apply);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendInviteResp, apply));
						}
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_APPLY_DELETE:
						PBLong revoked = Read<PBLong>(body);
						if (_Invites.RemoveAll(i => i.invite_id == revoked.value) > 0)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendApplyDeleteResp, new PBLongKeyValue { key = RoleId(), value = revoked.value }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_CREATE:
						PBStringKeyValue create = Read<PBStringKeyValue>(body);
						S2CChatRoomInfo room = new S2CChatRoomInfo { id = ++_NextId, name = create.key, welcomeMessage = create.value, owner = RoleId() };
						_Rooms.Add(room);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomCreat, room));
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_QUIT:
						PBLong quit = Read<PBLong>(body);
						if (_Rooms.RemoveAll(r => r.id == quit.value) > 0)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomQuit, quit));
						}
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_BLOCK:
						C2SFriendBlock block = Read<C2SFriendBlock>(body);
						S2CFriendBlock blocked = new S2CFriendBlock { roleId = block.roleId, name = block.name, allianceTag = block.allianceTag, avatar = block.avatar, power = block.power };
						_Blocks.RemoveAll(b => b.roleId == block.roleId);
						_Blocks.Add(blocked);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendBlockResp, blocked));
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_UNBLOCK:
						PBLong unblock = Read<PBLong>(body);
						if (_Blocks.RemoveAll(b => b.roleId == unblock.value) > 0)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendUnBlockResp, unblock));
						}
						break;
					case C2S_ActionEnumEnum.C2S_RANKING:
						S2CRankings rankings = new S2CRankings();
						foreach (int stat in RANKED_STATS)
						{
							rankings.userRankings.Add(new S2CRanking { dataType = stat, ranker = Ranker() });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CRanking, rankings));
						break;
					case C2S_ActionEnumEnum.C2S_RANKING_DETAIL:
						S2CRankingDetail detail = new S2CRankingDetail();
						if (Array.IndexOf(RANKED_STATS, Read<PBIntKeyValue>(body).value) >= 0)
						{
							detail.myRanking = 1;
							detail.ranker.Add(Ranker());
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CRankingDetail, detail));
						break;
					case C2S_ActionEnumEnum.C2S_USER_RANKING:
						PBIntMap ranks = new PBIntMap();
						foreach (int stat in RANKED_STATS)
						{
							ranks.entry.Add(new PBIntKeyValue { key = stat, value = 1 });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUserRanking, ranks));
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_CREATE:
						C2SAllianceCreate created = Read<C2SAllianceCreate>(body);
						if (InAlliance() == null && !_Alliances.Exists(a => a.name == created.name || a.tag == created.tag))
						{
							PBAlliance alliance = new PBAlliance { id = ++_NextId, name = created.name, tag = created.tag, symbol = created.symbol, role_id = RoleId(), role_name = RoleName(), chat_record = new PBChatRecord() };
							_Alliances.Add(alliance);
							AddMember(alliance, LEADER_RANK);
							_Applicants[alliance.id] = new List<PBPlayerInfo> { new PBPlayerInfo { role_id = APPLICANT_ID, role_name = "Cadet", apply_time = Now() } };
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceCreateSuccess, alliance));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_JOIN:
						PBAlliance joined = _Alliances.Find(a => a.id == Read<PBLong>(body).value);
						if (joined != null && InAlliance() == null)
						{
							AddMember(joined, 1);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceJoinSuccess, joined));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_LIST:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetAllianceList, Alliances(Read<PBString>(body).value)));
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_LIST_NEW:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetAllianceList, Alliances(Read<C2SAlliancesSeek>(body).nameLike)));
						break;
					case C2S_ActionEnumEnum.C2S_SEEK_ALLIANCE:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CSearchAllianceList, Alliances(Read<PBString>(body).value)));
						break;
					case C2S_ActionEnumEnum.C2S_CHANGE_NAME:
						PBString name = Read<PBString>(body);
						if (Role != null && NameFree(name.value))
						{
							Role.city_name = name.value;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChangeName, name));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHANGE_NAME_CHECK:
						if (NameFree(Read<PBString>(body).value))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CCheckName, null));
						}
						break;
					case C2S_ActionEnumEnum.C2S_AVATAR_RESET:
						if (Role != null)
						{
							Role.avatarCustom = string.Empty;
							replies.Add(Reply(S2C_ActionEnumEnum.s2cChangePhoto, new S2CRoleAvatarInfo { avatar = Role.avatar, avatarCustom = string.Empty }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_PART_LIST:
						if (InAlliance() != null)
						{
							PartList(InAlliance(), Read<PBInt>(body).value, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_HELP_TIME:
						HelpTime(Read<C2SAllianceHelpTime>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_OPERATE:
						C2SAllianceOperate operate = Read<C2SAllianceOperate>(body);
						PBAlliance operated = InAlliance();
						if (operate.opt_type == GIFT_OPERATE && operated != null)
						{
							Gift(operated, operate, replies);
						}
						else if ((operate.opt_type == TOWER_PLACE || operate.opt_type == TOWER_MOVE) && operated != null && operate.towerPoint != null
							&& Member(operated).rank >= OFFICER_RANK && (operated.towerPoint == null) == (operate.opt_type == TOWER_PLACE))
						{
							// one tower per alliance: placed once, moved afterwards
							operated.towerPoint = operate.towerPoint;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceTowerChangePoint, operated.towerPoint));
						}
						else if (operated != null)
						{
							Manage(operated, operate, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_APPLY_LIST:
						S2CPlayerInfoList applied = new S2CPlayerInfoList();
						if (InAlliance() != null && _Applicants.ContainsKey(InAlliance().id))
						{
							applied.players.AddRange(_Applicants[InAlliance().id]);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceApplyListResp, applied));
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_BUY_MALL:
						Buy(Read<PBInt>(body).value, replies);
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_INFO:
						if (InAlliance() != null)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceTech, Science(InAlliance())));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_UP:
						int techId = Read<PBInt>(body).value;
						PBAlliance researching = InAlliance();
						// the research is chosen by the leader and officers, among the techs of the SkillTypeCVP table
						if (researching != null && Member(researching).rank >= OFFICER_RANK && ExlDataMgr.SkillTypeCVP.GetRowById(techId) != null)
						{
							PBAllianceScienceInfo research = Science(researching).scienceInfo;
							PBIntKeyValue level = Science(researching).scienceTree.Find(s => s.key == techId);
							research.scienceId = techId;
							research.scienceOldLv = level == null ? 0 : level.value;
							research.scienceLv = research.scienceOldLv;
							research.scienceExp = 0;
							research.selectName = RoleName();
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceTechUpdate, research));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP:
					case C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP_ALL:
						long marchId = request == C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP ? Read<PBLong>(body).value : 0;
						List<PBIntLongKeyValue> helped = new List<PBIntLongKeyValue>();
						if (InAlliance() != null)
						{
							int limit = int.Parse(ExlField_GameConfig.GetArg3(97));
							foreach (PBTowerStore store in InAlliance().stores)
							{
								if ((marchId == 0 || store.marchId == marchId) && store.roleId != RoleId() && !store.helpedRoles.Contains(RoleId()) && store.helpedRoles.Count < limit + store.helpLimit4Boosts)
								{
									store.helpedRoles.Add(RoleId());
									helped.Add(new PBIntLongKeyValue { key = store.marchId, value = RoleId() });
								}
							}
						}
						if (helped.Count > 0)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceTowerResHelp, helped));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_INFOS:
						PBAlliance bossAlliance = _Alliances.Find(a => a.id == Read<C2SAllianceBossInfos>(body).allianceId);
						if (bossAlliance != null)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBossInfos, Bosses(bossAlliance)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_SUMMON:
						Summon(Read<C2SAllianceBossSummon>(body), replies);
						break;
				}
			}
			return replies;
		}

		/// <summary>The group list (newest mail of each group), the mails per group and the unread per group.</summary>
		private void MailBox(List<KeyValuePair<int, object>> replies)
		{
			S2CTypeMail heads = new S2CTypeMail();
			S2CMailNoReadNum counts = new S2CMailNoReadNum();
			S2CMailNoReadNum unread = new S2CMailNoReadNum();
			List<S2CGroupMail> groups = new List<S2CGroupMail>();
			foreach (S2CMaillInfo mail in _Mails)
			{
				if (!groups.Exists(g => g.group == mail.group && g.arg == mail.arg))
				{
					groups.Add(Group(mail.group, mail.arg));
				}
			}
			foreach (S2CGroupMail group in groups)
			{
				S2CGroupMail head = new S2CGroupMail { group = group.group, arg = group.arg };
				head.mails.Add(group.mails[0]);
				heads.groupMails.Add(head);
				counts.entry.Add(new S2CGroupMailNoReadNum { group = group.group, arg = group.arg, num = group.mails.Count });
				unread.entry.Add(new S2CGroupMailNoReadNum { group = group.group, arg = group.arg, num = group.mails.FindAll(m => m.state == (int)Mail.State.STATE_NONE).Count });
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CMailGroupList, heads));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CGroupNum, counts));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CMailInitCount, unread));
		}

		/// <summary>The mails of one group, newest first.</summary>
		private S2CGroupMail Group(int groupId, long argId)
		{
			S2CGroupMail group = new S2CGroupMail { group = groupId, arg = argId };
			for (int i = _Mails.Count - 1; i >= 0; i--)
			{
				if (_Mails[i].group == groupId && _Mails[i].arg == argId)
				{
					group.mails.Add(_Mails[i]);
				}
			}
			return group;
		}

		/// <summary>
		/// A letter to a player goes to the thread with that player; one to the role itself also
		/// arrives as new mail. A letter to the alliance goes to the alliance's thread, when the role has one.
		/// </summary>
		private void Send(C2SSendMail request, List<KeyValuePair<int, object>> replies)
		{
			PBAlliance alliance = InAlliance();
			if (request.type != PLAYER_LETTER && (request.type != ALLIANCE_LETTER || alliance == null))
			{
				return;
			}
			S2CMaillInfo mail = new S2CMaillInfo();
			mail.id = ++_NextId;
			mail.group = request.type == PLAYER_LETTER ? PLAYER_GROUP : ALLIANCE_GROUP;
			mail.arg = request.type == PLAYER_LETTER ? request.receviceId : 0;
			if (alliance != null)
			{
				mail.from_alliance = alliance.tag;
			}
			if (request.type == ALLIANCE_LETTER)
			{
				mail.to = alliance.name;
				mail.to_avatar = alliance.symbol;
			}
			mail.type = request.type;
			mail.title = request.title;
			mail.content = request.content;
			mail.time = Now();
			mail.from = RoleName();
			mail.from_avatar = Role == null ? string.Empty : Role.avatar;
			mail.fromer_id = RoleId();
			mail.to_id = request.receviceId;
			mail.state = (int)Mail.State.STATE_READ;
			_Mails.Add(mail);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CMailSendSuccess, mail));
			if (request.receviceId == RoleId())
			{
				S2CMaillInfo received = ProtoBuf.Serializer.DeepClone(mail);
				received.id = ++_NextId;
				received.state = (int)Mail.State.STATE_NONE;
				_Mails.Add(received);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CMailGroupNew, received));
			}
		}

		private PBChatMessage Chat(C2SChat request)
		{
			PBChatMessage message = new PBChatMessage();
			message.type = request.type;
			message.content = request.content;
			message.chatRoomId = request.chatRoom_id;
			message.chatToRole = request.chatTo;
			message.role_id = RoleId();
			message.role_name = RoleName();
			message.avatar = Role == null ? string.Empty : Role.avatar;
			message.time = Now();
			message.isfinsh = true;
			message.chatId = ++_NextId;
			return message;
		}

		/// <summary>
		/// A fight that another part of the server tells the client (S2CFightScriptID among its
		/// replies: arg1 the fight id) also leaves a battle report, new in the mailbox, that names
		/// the fight for its replay.
		/// </summary>
		public List<KeyValuePair<int, object>> Reports(List<KeyValuePair<int, object>> replies, PBRoleInfo role)
		{
			lock (_Lock)
			{
				Role = role;
				foreach (KeyValuePair<int, object> reply in replies.FindAll(r => r.Key == S2C_ActionEnumEnum.S2CFightScriptID))
				{
					PBArg3 fight = (PBArg3)reply.Value;
					S2CMaillInfo report = new S2CMaillInfo { id = ++_NextId, group = (int)GroupEnum.BattleRecord, time = Now(), to = RoleName(), to_id = RoleId() };
					report.accessory = new S2CAccessory { fightMail = new S2CFightMail { fightId = fight.arg1, attackOrdefen = 1 } };
					report.accessory.fightMail.attacker = new S2CTeam { leader = new S2CFightFighter { roleId = RoleId(), name = RoleName(), avatar = Role == null ? string.Empty : Role.avatar } };
					_Mails.Add(report);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CMailGroupNew, report));
				}
			}
			return replies;
		}

		/// <summary>One part of the alliance: its members, the role's gifts, the help requests it has not helped yet, the tower's stores.</summary>
		private void PartList(PBAlliance alliance, int part, List<KeyValuePair<int, object>> replies)
		{
			switch (part)
			{
				case PART_MEMBERS:
					S2CAllianceMemberList members = new S2CAllianceMemberList { alliance_role_id = alliance.role_id, alliance_role_name = alliance.role_name };
					members.allianceMemberList.AddRange(alliance.members);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CGetMemebersList, members));
					break;
				case PART_GIFTS:
					PBAllianceGifts gifts = new PBAllianceGifts();
					gifts.gifts.AddRange(alliance.gifts);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CGetGiftsList, gifts));
					break;
				case PART_HELPS:
					PBAllianceHelpInfos helps = new PBAllianceHelpInfos();
					helps.helps.AddRange(alliance.helps.FindAll(h => !_Helped.Contains(h)));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CGetTimeHelpsList, helps));
					break;
				case PART_TOWER:
					PBTowerStores stores = new PBTowerStores();
					stores.stores.AddRange(alliance.stores);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CGetTowerRessList, stores));
					break;
			}
		}

		/// <summary>
		/// Helping one request (opt_type 0) or all the others' (1): each help counts once per helper,
		/// a request full of helps is done, and each help gives the helper HELP_LOYALTY.
		/// </summary>
		private void HelpTime(C2SAllianceHelpTime request, List<KeyValuePair<int, object>> replies)
		{
			PBAlliance alliance = InAlliance();
			if (alliance == null)
			{
				return;
			}
			List<PBAllianceHelpInfo> helps = alliance.helps.FindAll(h => h.role_id != RoleId() && !_Helped.Contains(h)
				&& (request.opt_type != 0 || (h.role_id == request.role_id && h.queue_type == request.queue_type && h.queue_index == request.index)));
			if (helps.Count == 0)
			{
				return;
			}
			foreach (PBAllianceHelpInfo help in helps)
			{
				_Helped.Add(help);
				if (++help.cur_help >= help.help_max)
				{
					alliance.helps.Remove(help);
				}
			}
			if (Role != null)
			{
				Role.loyalty += HELP_LOYALTY * helps.Count;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CLoyaltyUpdate, new PBLongKeyValue { key = RoleId(), value = Role.loyalty }));
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceHelpTimeSuccess, new S2CAllianceHelpTime { role_id = request.role_id, queue_type = request.queue_type, index = request.index, user_id = request.user_id, opt_type = request.opt_type }));
		}

		/// <summary>
		/// Claiming a gift (extend1 "1") gives its item and the alliance GIFT_EXP; "2" drops a gift;
		/// "3" clears the claimed and the expired ones.
		/// </summary>
		private void Gift(PBAlliance alliance, C2SAllianceOperate request, List<KeyValuePair<int, object>> replies)
		{
			PBAllianceGift gift = alliance.gifts.Find(g => g.index == request.be_operated_role_id);
			if (request.extend1 == "1")
			{
				if (gift == null || gift.state != GIFT_CAN_GET || gift.expire_time < Now())
				{
					return;
				}
				gift.state = GIFT_CLAIMED;
				alliance.gift_exp += GIFT_EXP;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceGiftChangeExp, new PBLong { value = alliance.gift_exp }));
				replies.Add(AddItem(gift.got_item_id, gift.num));
			}
			else if (request.extend1 == "2")
			{
				if (gift == null)
				{
					return;
				}
				alliance.gifts.Remove(gift);
			}
			else if (request.extend1 == "3")
			{
				alliance.gifts.RemoveAll(g => g.state == GIFT_CLAIMED || g.state == GIFT_EXPIRED || g.expire_time < Now());
			}
			else
			{
				return;
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceOptResp, new S2CAllianceOperate { opt_type = GIFT_OPERATE, extend = request.extend1, be_opt_role_id = request.be_operated_role_id, name = RoleName() }));
		}

		/// <summary>
		/// The members' operations, by rank as the manage screens allow them: an officer accepts
		/// (extend1 "1") or refuses an applicant; a member kicks one of lower rank, promotes one at
		/// least two ranks below (up to FELLOW); anyone but the leader leaves.
		/// </summary>
		private void Manage(PBAlliance alliance, C2SAllianceOperate request, List<KeyValuePair<int, object>> replies)
		{
			int rank = Member(alliance).rank;
			PBAllianceMember target = alliance.members.Find(m => m.role_id == request.be_operated_role_id);
			switch (request.opt_type)
			{
				case (int)EConstants.OPT_TYPE_ACCEPT:
					List<PBPlayerInfo> applicants;
					PBPlayerInfo applicant = _Applicants.TryGetValue(alliance.id, out applicants) ? applicants.Find(p => p.role_id == request.be_operated_role_id) : null;
					if (applicant == null || rank < OFFICER_RANK)
					{
						return;
					}
					applicants.Remove(applicant);
					if (request.extend1 == "1")
					{
						PBAllianceMember member = new PBAllianceMember { role_id = applicant.role_id, role_name = applicant.role_name, alliance_id = alliance.id, rank = (int)AllianceRank.MEMBER, join_time = Now() };
						alliance.members.Add(member);
						alliance.members_num = alliance.members.Count;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceNoticeMember, member));
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceOptResp, new S2CAllianceOperate { opt_type = request.opt_type, extend = request.extend1, be_opt_role_id = applicant.role_id, name = applicant.role_name }));
					break;
				case (int)EConstants.OPT_TYPE_KICK:
					if (target != null && rank - target.rank >= 1)
					{
						alliance.members.Remove(target);
						alliance.members_num = alliance.members.Count;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceKickMemberSuccess, new PBLong { value = target.role_id }));
					}
					break;
				case (int)EConstants.OPT_TYPE_UP_RANK:
					if (target != null && rank - target.rank >= 2 && target.rank < (int)AllianceRank.FELLOW)
					{
						target.rank++;
						target.last_up_time = Now();
						S2CAllianceRankChangeList changed = new S2CAllianceRankChangeList();
						changed.rank_change_list.Add(new S2CAllianceRankChange { role_id = target.role_id, rank = target.rank, last_up_time = target.last_up_time, last_down_time = target.last_down_time });
						replies.Add(Reply(S2C_ActionEnumEnum.S2CChangeRank, changed));
					}
					break;
				case (int)ALLIANCE_OPERATE.LEAVE_ALLIANCE:
					if (rank < LEADER_RANK)
					{
						alliance.members.Remove(Member(alliance));
						alliance.members_num = alliance.members.Count;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceLeave, new PBLong { value = RoleId() }));
					}
					break;
			}
		}

		/// <summary>The alliance store sells the items of the Item table marked IFAllianceSell, for their CostAlliance in loyalty.</summary>
		private void Buy(int itemId, List<KeyValuePair<int, object>> replies)
		{
			ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
			if (Role == null || InAlliance() == null || row == null || (int)row.GetRowField(ExlField_Item.IFAllianceSell) < 1)
			{
				return;
			}
			int cost = (int)row.GetRowField(ExlField_Item.CostAlliance);
			if (Role.loyalty < cost)
			{
				return;
			}
			Role.loyalty -= cost;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CLoyaltyUpdate, new PBLongKeyValue { key = RoleId(), value = Role.loyalty }));
			replies.Add(AddItem(itemId, 1));
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceStoreBuyItem, new PBInt { value = itemId }));
		}

		/// <summary>The role's count of an item it got here goes up.</summary>
		private KeyValuePair<int, object> AddItem(int itemId, int num)
		{
			int had;
			_Items.TryGetValue(itemId, out had);
			_Items[itemId] = had + num;
			return Reply(S2C_ActionEnumEnum.S2CItemUpdate, new S2CItemUpdate { item_id = itemId, num = had + num, is_new = true });
		}

		/// <summary>The alliance's science: the level of each tech it has, and the research chosen.</summary>
		private PBAllianceSciencePanleInfo Science(PBAlliance alliance)
		{
			PBAllianceSciencePanleInfo science;
			if (!_Science.TryGetValue(alliance.id, out science))
			{
				science = new PBAllianceSciencePanleInfo { scienceInfo = new PBAllianceScienceInfo(), record = new PBAllianceScienceRecords() };
				_Science[alliance.id] = science;
			}
			return science;
		}

		private S2CAllianceBossInfos Bosses(PBAlliance alliance)
		{
			S2CAllianceBossInfos bosses;
			if (!_Bosses.TryGetValue(alliance.id, out bosses))
			{
				bosses = new S2CAllianceBossInfos { allianceId = alliance.id };
				_Bosses[alliance.id] = bosses;
			}
			return bosses;
		}

		/// <summary>A member summons a boss of the alliance onto the map while no other boss of it is out.</summary>
		private void Summon(C2SAllianceBossSummon request, List<KeyValuePair<int, object>> replies)
		{
			PBAlliance alliance = InAlliance();
			if (alliance == null || alliance.id != request.allianceId)
			{
				return;
			}
			S2CAllianceBossInfos bosses = Bosses(alliance);
			if (bosses.bossBattle != null && bosses.bossBattle.state <= AllianceBossLiveState.STATE_LIVE && bosses.bossBattle.endTime > Now())
			{
				return;
			}
			bosses.bossBattle = new PBAllianceBossBattle
			{
				allianceId = alliance.id, battleId = (int)++_NextId, bossId = request.bossId, partId = request.partId,
				summonerId = RoleId(), summonerName = RoleName(), startTime = Now(), endTime = Now() + BOSS_SECONDS,
				point = request.point, state = AllianceBossLiveState.STATE_BORN
			};
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBossSummon, new S2CAllianceBossSummon { bossBattle = bosses.bossBattle }));
		}

		/// <summary>The alliances here whose name or tag holds the text (all of them for no text).</summary>
		private S2CAllianceList Alliances(string text)
		{
			S2CAllianceList list = new S2CAllianceList();
			list.allianceList.AddRange(_Alliances.FindAll(a => string.IsNullOrEmpty(text)
				|| a.name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || a.tag.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
			return list;
		}

		/// <summary>A name no other player here bears.</summary>
		private bool NameFree(string name)
		{
			return !string.IsNullOrEmpty(name) && !_Alliances.Exists(a => a.members.Exists(m => m.role_id != RoleId() && m.role_name == name));
		}

		private PBAllianceMember Member(PBAlliance alliance)
		{
			return alliance.members.Find(m => m.role_id == RoleId());
		}

		/// <summary>The role's alliance (null outside one), for the other parts of the account.</summary>
		/// <summary>The alliance the role is in, or null.</summary>
		public PBAlliance Alliance(PBRoleInfo role)
		{
			lock (_Lock)
			{
				Role = role;
				return InAlliance();
			}
		}

		/// <summary>
		/// What the role gets when it enters the game, after the entry's answers.
		/// </summary>
		public List<KeyValuePair<int, object>> Entered(PBRoleInfo role)
		{
			return new List<KeyValuePair<int, object>>();
		}

		private PBAlliance InAlliance()
		{
			return _Alliances.Find(a => Member(a) != null);
		}

		private void AddMember(PBAlliance alliance, int rank)
		{
			alliance.members.Add(new PBAllianceMember { role_id = RoleId(), role_name = RoleName(), alliance_id = alliance.id, rank = rank });
			alliance.members_num = alliance.members.Count;
		}

		private string RoleName()
		{
			return Role == null ? string.Empty : Role.city_name;
		}

		private PBRanker Ranker()
		{
			return new PBRanker { role_id = RoleId(), role_name = RoleName(), avatar = Role == null ? string.Empty : Role.avatar };
		}

		private long RoleId()
		{
			return Role == null ? 0 : Role.role_id;
		}
	}
}
