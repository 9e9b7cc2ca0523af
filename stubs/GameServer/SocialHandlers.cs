// Stands in for the game server's social part (not rebuilt), one for the whole server. What each
// role has (kept by role id): its mailbox (a welcome mail with a reward, the letters it sends and
// gets, the reports of its fights and the world part's scout and gather reports), its private lines, friends, friend invitations sent and got,
// its block list, the help requests it helped and the items it got here. What players share (kept
// once): world chat, chat rooms (members, lines, welcome), the rankings of every role (by the powers
// of its role data) and alliance (by its members' sum), another role's attributes,
// alliances (their power their members' sum; one that exists already, with its leader's help request, gifts, resources stored in
// the tower; and the ones roles create, for the gold the create screen shows): members (other roles
// joining, or applying while it recruits by approval, accepted, promoted,
// demoted, kicked, leaving, the leader handing over, the alliance disbanded), helps and the loyalty
// they earn, gifts, the store, science (its research and the members' donations, as the world part's donation march brings them, and when they come back), the tower (placed once, moved for its move item or gold), bosses; and the role's name and avatar.
// Also: mails read and claimed by choice, a group's next mails, a report shared in the alliance's chat, a letter
// translated (one language), the country flag, the rate prompt, another role's commander, the roles a role tracks
// (found on the world's lands, for the tracker item; listed in the watch tower and at entry); the alliances' block
// lists and invitations, another alliance's members, statistics, comment walls, event logs, quick join, and the
// tower's hold on a city near it (its power and logout time, its expulsion, which the world part moves).
// Answer(request id, body, role) gives the replies (reply id, message) of one request, from the
// request and this state; StandInServer sends them. What reaches another role is pushed to it
// when it is in the game (Replies.Push) and kept for it in any case: Entered gives it at its entry.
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

		/// <summary>
		/// Alliance operations on its tower (as the world map's land sends them): place it, move it, and
		/// before a move ask whether marches are in it (answered S2CAllianceTowerMarch: 1 there are, -1 none).
		/// </summary>
		public const int TOWER_PLACE = 17, TOWER_MOVE = 18, TOWER_MARCHES = 22;

		/// <summary>The item a tower's move takes (the land's item window, ItemSingle), or its gold.</summary>
		public const int TOWER_MOVE_ITEM = 3000;

		/// <summary>Loyalty a member earns for each help given; the alliance store is paid with it.</summary>
		public const int HELP_LOYALTY = 100;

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

		/// <summary>GameConfig row of the alliance's creation (as AllianceJoinUI reads it): the building (Arg1) and its level (Arg2) it needs, its gold (Arg3).</summary>
		public const int CONFIG_ALLIANCE_CREATE = 5;

		/// <summary>The refusal of a letter to a role that is not on this server (its Cue row tells it).</summary>
		public const int NO_SUCH_ROLE = -11201;
		/// <summary>The refusal of a rename to a name another player bears (StrongholdChangeName: S2CCheckName answers only a free name; its Cue row tells it).</summary>
		public const int NAME_TAKEN = -11202;
		/// <summary>The rename card (StrongholdChangeName's item window): a rename takes one from the bag, or its gold (its Item row's Cost).</summary>
		public const int RENAME_CARD = 19;

		/// <summary>The ranking detail's lists: the roles', the alliances'.</summary>
		public const int ROLE_RANKING = 1, ALLIANCE_RANKING = 2;

		/// <summary>World chat lines kept for the roles that come later.</summary>
		public const int WORLD_KEPT = 50;

		/// <summary>Chat room operations (C2SOptChatRoom.opt_type): dissolve, reset (the owner's delete), put out, hand over.</summary>
		public const int ROOM_DISSOLVE = 0, ROOM_RESET = 1, ROOM_KICK = 2, ROOM_HAND_OVER = 3;

		/// <summary>Branch types of a battle report: won, lost.</summary>
		public const int REPORT_WON = 11, REPORT_LOST = 12;
		/// <summary>Branch types of the battle report of a side that fought with roles beside its leader (a rally's joins, a city's reinforcements, the wonder's garrisons): won, lost; the report screen lists the role's own ships lost apart.</summary>
		public const int REPORT_ALLIED_WON = 66, REPORT_ALLIED_LOST = 67;

		/// <summary>The item a member donates to the alliance's science (AllianceTowerTechUI counts it): each one is a point of the research's experience and of the member's loyalty.</summary>
		public const int DONATE_ITEM = 201;

		/// <summary>
		/// GameConfig rows of the donations (as AllianceMgr reads them): how many a member may give
		/// (Arg1) and the seconds each one given takes to come back (Arg2); the gold that brings one
		/// back at once (Arg1, times the donations a member may give, as the screen's button shows).
		/// </summary>
		public const int CONFIG_DONATIONS = 138, CONFIG_DONATION_GOLD = 178;

		/// <summary>The refusal of a gift claimed already or expired (its Cue row tells it); of a quick join with no alliance open to all.</summary>
		public const int GIFT_GONE = -11203, NO_OPEN_ALLIANCE = -11204;

		/// <summary>The translation of a mail (C2STranslateText.textType, as MailPlayerInboxPlayerList reads the answer).</summary>
		public const int TRANSLATE_MAIL = 3;

		/// <summary>The rate prompt's answer "later" (CommentUI), and the seconds before it asks again.</summary>
		public const int COMMENT_LATER = 3, COMMENT_LATER_SECONDS = 86400;

		/// <summary>The item a track takes (WorldUIMain's item window, ItemSingle): its Item row's Arg1 the seconds the track lasts.</summary>
		public const int TRACK_ITEM = 150;

		/// <summary>The watch tower's entries of a track (S2CWatchInfo.type; the tower's type 1 are the marches coming).</summary>
		public const int WATCH_TRACK = 2;

		/// <summary>The AllianceLimit row of the expulsion of a city from the tower's range (the ranks that may, as WorldResInfo reads it).</summary>
		public const int LIMIT_EXPEL = 19;

		/// <summary>The events of the alliance's log (AllianceInfo rows: their texts take the params): joined, left, kicked, promoted, demoted, donated.</summary>
		public const int EVENT_JOINED = 1, EVENT_LEFT = 2, EVENT_KICKED = 3, EVENT_PROMOTED = 4, EVENT_DEMOTED = 5, EVENT_DONATED = 6;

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
			C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_APPLY,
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
			C2S_ActionEnumEnum.C2S_FRIEND_ACCEPT,
			C2S_ActionEnumEnum.C2S_FRIEND_REJECT,
			C2S_ActionEnumEnum.C2S_FRIEND_DELETE,
			C2S_ActionEnumEnum.C2S_CHATROOM_JOIN,
			C2S_ActionEnumEnum.C2S_CHATROOM_MEMBER,
			C2S_ActionEnumEnum.C2S_CHATROOM_RECORD,
			C2S_ActionEnumEnum.C2S_CHATROOM_WELCOM,
			C2S_ActionEnumEnum.C2S_CHATROOM_OPERATE,
			C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_INFO,
			C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_HURT_RANK,
			C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_RANK,
			C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_BUY_CD,
			C2S_ActionEnumEnum.C2S_ALLIANCE_SHOW_INFO,
			C2S_ActionEnumEnum.C2S_GET_PLAYER_INFO,
			C2S_ActionEnumEnum.C2S_SEEK_PLAYER,
			C2S_ActionEnumEnum.C2S_SHOW_OTHER_ATTRIBUTE,
			C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_READ,
			C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_REWARD,
			C2S_ActionEnumEnum.C2S_MAIL_GROUP_LOAD_MORE,
			C2S_ActionEnumEnum.C2S_MAIL_SHARE,
			C2S_ActionEnumEnum.C2S_TRANSLATE_TEXT,
			C2S_ActionEnumEnum.C2S_CHANGE_COUNTRY_FLAG,
			C2S_ActionEnumEnum.C2S_CRITICIZE,
			C2S_ActionEnumEnum.C2S_SHOW_OTHER_HERO,
			C2S_ActionEnumEnum.C2S_TRACK_LOCAL,
			C2S_ActionEnumEnum.C2S_TRACK,
			C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_PLAYER_LIST,
			C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_LIST,
			C2S_ActionEnumEnum.C2S_ALLIANCE_INVITED_LIST,
			C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_INVITED,
			C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MEMBERS,
			C2S_ActionEnumEnum.C2S_ALLIANCE_STAT_INFO,
			C2S_ActionEnumEnum.C2S_ALLIANCE_POST_COMMENT,
			C2S_ActionEnumEnum.C2S_GET_ALLIANCE_EVENT,
			C2S_ActionEnumEnum.C2S_ALLIANCE_SYS_JOIN_NEW,
			C2S_ActionEnumEnum.C2S_OTHER_FORCE_TOWER_ATTR,
			C2S_ActionEnumEnum.C2S_CVP_EXPEL,
		};

		/// <summary>The role that sent the request being answered.</summary>
		private PBRoleInfo Role;

		/// <summary>Changes the count of an item in the requesting role's bag (its account's events part's): null when it has too few.</summary>
		private Func<int, int, List<KeyValuePair<int, object>>> AddItems;

		/// <summary>What one role has here.</summary>
		private class Own
		{
			public PBRoleInfo Role;
			public readonly List<S2CMaillInfo> Mails = new List<S2CMaillInfo>();
			public readonly List<S2CFriendBlock> Blocks = new List<S2CFriendBlock>();
			public readonly List<S2CFriendInfo> Friends = new List<S2CFriendInfo>();
			/// <summary>Friend invitations it sent (invite_id: the invitee) and got (invite_id: the inviter).</summary>
			public readonly List<S2CFriendApply> Sent = new List<S2CFriendApply>();
			public readonly List<S2CFriendApply> Received = new List<S2CFriendApply>();
			/// <summary>Private lines, by the other role.</summary>
			public readonly Dictionary<long, List<PBChatMessage>> Lines = new Dictionary<long, List<PBChatMessage>>();
			/// <summary>Help requests the role has helped (they leave its list).</summary>
			public readonly List<PBAllianceHelpInfo> Helped = new List<PBAllianceHelpInfo>();
			/// <summary>Items the role got here (mail rewards, gifts, the alliance store): item id, count.</summary>
			public readonly Dictionary<int, int> Items = new Dictionary<int, int>();
			/// <summary>The roles it tracks (the watch tower's entries, by the tracked role) and when each track began.</summary>
			public readonly Dictionary<long, S2CWatchInfo> Tracks = new Dictionary<long, S2CWatchInfo>();
			public readonly Dictionary<long, int> TrackedSince = new Dictionary<long, int>();
		}

		private readonly object _Lock = new object();
		/// <summary>Every role that has entered the game here, by role id.</summary>
		private readonly Dictionary<long, Own> _Roles = new Dictionary<long, Own>();
		private readonly List<S2CChatRoomInfo> _Rooms = new List<S2CChatRoomInfo>();
		/// <summary>Per chat room: its members (job 1 the owner).</summary>
		private readonly Dictionary<long, List<PBChatMember>> _RoomMembers = new Dictionary<long, List<PBChatMember>>();
		/// <summary>World chat, the last WORLD_KEPT lines.</summary>
		private readonly List<PBChatMessage> _World = new List<PBChatMessage>();
		private readonly List<PBAlliance> _Alliances = new List<PBAlliance>();
		/// <summary>Per alliance: its science (tree and research), the donations to it (role, points), and its bosses.</summary>
		private readonly Dictionary<long, PBAllianceSciencePanleInfo> _Science = new Dictionary<long, PBAllianceSciencePanleInfo>();
		private readonly Dictionary<long, Dictionary<long, long>> _Donations = new Dictionary<long, Dictionary<long, long>>();
		private readonly Dictionary<long, S2CAllianceBossInfos> _Bosses = new Dictionary<long, S2CAllianceBossInfos>();
		/// <summary>Per role: when all the donations it gave are back (unix seconds).</summary>
		private readonly Dictionary<long, int> _DonationsBack = new Dictionary<long, int>();
		/// <summary>Per alliance: the players who applied to join it.</summary>
		private readonly Dictionary<long, List<PBPlayerInfo>> _Applicants = new Dictionary<long, List<PBPlayerInfo>>();
		private long _NextId = 0;
		/// <summary>Per alliance: the players it blocked (who neither apply nor join), the alliances it blocked, the players it invited (who join at once).</summary>
		private readonly Dictionary<long, List<PBPlayerInfo>> _Blocked = new Dictionary<long, List<PBPlayerInfo>>();
		private readonly Dictionary<long, List<long>> _BlockedAlliances = new Dictionary<long, List<long>>();
		private readonly Dictionary<long, List<PBPlayerInfo>> _Invited = new Dictionary<long, List<PBPlayerInfo>>();
		/// <summary>Per alliance: its comment wall, newest last, and its event log, newest last.</summary>
		private readonly Dictionary<long, List<PBAllianceComment>> _Comments = new Dictionary<long, List<PBAllianceComment>>();
		private readonly Dictionary<long, List<PBAllianceEvent>> _Events = new Dictionary<long, List<PBAllianceEvent>>();
		/// <summary>Per role: when it last entered the game (unix seconds); its logoutTime after it is the time it left.</summary>
		private readonly Dictionary<long, int> _Entered = new Dictionary<long, int>();
		/// <summary>The role whose city stands on the land a track asks for, or who gathers there (the world part's, read before this part's lock).</summary>
		private long _HeldBy;

		/// <summary>The world map's lands and cities (StandInServer's, shared with the world part): tracked lands, expelled cities.</summary>
		public WorldWarHandlers.Shared World;
		/// <summary>The roles whose alliance the request answered changed (joined, left, kicked, disbanded): their cities on the map carry it anew (the world part's, after this part's lock).</summary>
		private readonly List<long> _Rejoined = new List<long>();

		public SocialHandlers()
		{
			PBAlliance old = new PBAlliance { id = OLD_ALLIANCE_ID, name = "Harbor Guard", tag = "HG", role_id = OLD_ALLIANCE_ID, role_name = "Admiral", chat_record = new PBChatRecord(), gift_level = 1 };
			old.members.Add(new PBAllianceMember { role_id = OLD_ALLIANCE_ID, role_name = "Admiral", alliance_id = OLD_ALLIANCE_ID, rank = LEADER_RANK });
			old.members_num = 1;
			old.helps.Add(new PBAllianceHelpInfo { queue_type = OLD_HELP_QUEUE, queue_index = 1, role_id = OLD_ALLIANCE_ID, help_max = 5, create_time = Now(), end_time = Now() + 3600 });
			old.gifts.Add(new PBAllianceGift { index = 1, type = 1, level = 1, state = GIFT_CAN_GET, expire_time = Now() + 86400, got_item_id = GIFT_ITEM, num = 1, limit = 1 });
			old.gifts.Add(new PBAllianceGift { index = 2, type = 1, level = 1, state = GIFT_EXPIRED, expire_time = Now() - 60, got_item_id = GIFT_ITEM, num = 1, limit = 1 });
			old.stores.Add(new PBTowerStore { roleId = OLD_ALLIANCE_ID, roleName = "Admiral", marchId = OLD_STORE_MARCH, beginTime = Now(), endTime = Now() + 3600 });
			_Alliances.Add(old);
		}

		/// <summary>What a role has here; a role new here gets its welcome mail.</summary>
		private Own Of(PBRoleInfo role)
		{
			Own own;
			if (!_Roles.TryGetValue(role == null ? 0 : role.role_id, out own))
			{
				own = new Own();
				S2CMaillInfo welcome = new S2CMaillInfo();
				welcome.id = ++_NextId;
				welcome.group = SYSTEM_GROUP;
				welcome.title = "Welcome";
				welcome.content = "Welcome, commander.";
				welcome.time = Now();
				welcome.have_reward = true;
				welcome.accessory = new S2CAccessory { rewards = new S2CActivityRewards() };
				welcome.accessory.rewards.rewards.Add(new PBReward { type = REWARD_ITEM, arg1 = GIFT_ITEM, arg2 = 2 });
				own.Mails.Add(welcome);
				_Roles[role == null ? 0 : role.role_id] = own;
			}
			if (role != null)
			{
				own.Role = role;
			}
			return own;
		}

		/// <summary>What the role answered now has here.</summary>
		private Own Mine()
		{
			return Of(Role);
		}

		/// <summary>Another role known here, or null.</summary>
		private Own Other(long roleId)
		{
			Own own;
			return roleId != RoleId() && _Roles.TryGetValue(roleId, out own) && own.Role != null ? own : null;
		}

		/// <summary>Sends a message to another role if it is in the game (what it is kept for reaches it at its entry otherwise).</summary>
		private static void PushTo(long roleId, int id, object message)
		{
			Replies.Push(roleId, id, message);
		}


		public List<KeyValuePair<int, object>> Answer(int request, byte[] body, PBRoleInfo role, Func<int, int, List<KeyValuePair<int, object>>> addItems = null)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			// the world's part is asked outside this part's lock (it asks this part under its own): the role at a land tracked, the city expelled
			long heldBy = request == C2S_ActionEnumEnum.C2S_TRACK_LOCAL && World != null ? WorldWarHandlers.RoleAt(World, Read<C2STrackByPointOrRoleId>(body).point) : 0;
			long expelled = 0;
			List<long> rejoined;
			lock (_Lock)
			{
				Role = role;
				AddItems = addItems;
				_HeldBy = heldBy;
				Own me = Mine();
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_READ:
					case C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_REWARD:
					case C2S_ActionEnumEnum.C2S_MAIL_GROUP_LOAD_MORE:
					case C2S_ActionEnumEnum.C2S_MAIL_SHARE:
					case C2S_ActionEnumEnum.C2S_TRANSLATE_TEXT:
					case C2S_ActionEnumEnum.C2S_CHANGE_COUNTRY_FLAG:
					case C2S_ActionEnumEnum.C2S_CRITICIZE:
					case C2S_ActionEnumEnum.C2S_SHOW_OTHER_HERO:
					case C2S_ActionEnumEnum.C2S_TRACK_LOCAL:
					case C2S_ActionEnumEnum.C2S_TRACK:
						Letters(request, body, replies);
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_PLAYER_LIST:
					case C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_LIST:
					case C2S_ActionEnumEnum.C2S_ALLIANCE_INVITED_LIST:
					case C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_INVITED:
					case C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MEMBERS:
					case C2S_ActionEnumEnum.C2S_ALLIANCE_STAT_INFO:
					case C2S_ActionEnumEnum.C2S_ALLIANCE_POST_COMMENT:
					case C2S_ActionEnumEnum.C2S_GET_ALLIANCE_EVENT:
					case C2S_ActionEnumEnum.C2S_ALLIANCE_SYS_JOIN_NEW:
					case C2S_ActionEnumEnum.C2S_OTHER_FORCE_TOWER_ATTR:
					case C2S_ActionEnumEnum.C2S_CVP_EXPEL:
						expelled = AllianceLists(request, body, replies);
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_BOX_OPEN:
						MailBox(replies);
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN:
						PBIntLongKeyValue group = Read<PBIntLongKeyValue>(body);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CMailList, Group(group.key, group.value)));
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_OPEN:
						S2CMaillInfo opened = me.Mails.Find(m => m.id == Read<PBLong>(body).value);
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
							if (me.Mails.RemoveAll(m => m.id == id) > 0)
							{
								deleted.ids.Add(id);
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CMailDeleteOnce, deleted));
						break;
					case C2S_ActionEnumEnum.C2S_MAIL_DELIVER_REWARD:
						S2CMaillInfo rewarded = me.Mails.Find(m => m.id == Read<PBLong>(body).value);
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
						Chat(Read<C2SChat>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_CHAT_ALLIANCE_RECORD:
						// it tells how many lines the screen holds, and the client puts the answer in place of
						// its list: every line kept, as a room's record
						if (InAlliance() != null)
						{
							PBChatRecord record = new PBChatRecord();
							record.message.AddRange(InAlliance().chat_record.message);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceChatUpdate, record));
						}
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_INVITE:
						// an invitation reaches a role of this server that is not the inviter, once
						C2SInvite invite = Read<C2SInvite>(body);
						Own invitee = Other(invite.role_id);
						if (invitee != null && !me.Sent.Exists(i => i.invite_id == invite.role_id) && !me.Friends.Exists(f => f.role_id == invite.role_id))
						{
							S2CFriendApply apply = new S2CFriendApply { invite_id = invite.role_id, user_id = invite.user_id, name = invitee.Role.city_name, alliance_Tag = TagOf(invite.role_id), avatar = invitee.Role.avatar ?? string.Empty };
							S2CFriendApply got = new S2CFriendApply { invite_id = RoleId(), name = RoleName(), alliance_Tag = TagOf(RoleId()), avatar = Avatar() };
							me.Sent.Add(apply);
							invitee.Received.RemoveAll(i => i.invite_id == RoleId());
							invitee.Received.Add(got);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendInviteResp, apply));
							PushTo(invite.role_id, S2C_ActionEnumEnum.S2CFriendInviteNotice, got);
						}
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_APPLY_DELETE:
						PBLong revoked = Read<PBLong>(body);
						if (me.Sent.RemoveAll(i => i.invite_id == revoked.value) > 0)
						{
							PBLongKeyValue withdrawn = new PBLongKeyValue { key = RoleId(), value = revoked.value };
							Own withdrawnFrom = Other(revoked.value);
							if (withdrawnFrom != null)
							{
								withdrawnFrom.Received.RemoveAll(i => i.invite_id == RoleId());
								PushTo(revoked.value, S2C_ActionEnumEnum.S2CFriendApplyDeleteResp, withdrawn);
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendApplyDeleteResp, withdrawn));
						}
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_ACCEPT:
					case C2S_ActionEnumEnum.C2S_FRIEND_REJECT:
						// the invitee answers an invitation it got: both become friends, or the inviter's invitation is gone
						long inviterId = Read<PBLong>(body).value;
						Own inviter = Other(inviterId);
						if (me.Received.RemoveAll(i => i.invite_id == inviterId) == 0 || inviter == null)
						{
							break;
						}
						inviter.Sent.RemoveAll(i => i.invite_id == RoleId());
						if (request == C2S_ActionEnumEnum.C2S_FRIEND_REJECT)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendRejectResp, new PBLong { value = inviterId }));
							PushTo(inviterId, S2C_ActionEnumEnum.S2CFriendRejectNotice, new PBLong { value = RoleId() });
							break;
						}
						S2CFriendInfo friend = Friend(inviter.Role);
						S2CFriendInfo self = Friend(Role);
						me.Friends.RemoveAll(f => f.role_id == inviterId);
						me.Friends.Add(friend);
						inviter.Friends.RemoveAll(f => f.role_id == RoleId());
						inviter.Friends.Add(self);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendAcceptResp, friend));
						PushTo(inviterId, S2C_ActionEnumEnum.S2CFriendAcceptNotice, self);
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_DELETE:
						long unfriended = Read<PBLong>(body).value;
						if (me.Friends.RemoveAll(f => f.role_id == unfriended) > 0)
						{
							Own former = Other(unfriended);
							if (former != null)
							{
								former.Friends.RemoveAll(f => f.role_id == RoleId());
								PushTo(unfriended, S2C_ActionEnumEnum.S2CFriendDeleteNotice, new PBLong { value = RoleId() });
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendDeleteResp, new PBLong { value = unfriended }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_CREATE:
						PBStringKeyValue create = Read<PBStringKeyValue>(body);
						S2CChatRoomInfo room = new S2CChatRoomInfo { id = ++_NextId, name = create.key, welcomeMessage = create.value ?? string.Empty, owner = RoleId() };
						_Rooms.Add(room);
						_RoomMembers[room.id] = new List<PBChatMember> { RoomMember(room.id, ChatRoomPower.Owner) };
						replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomCreat, room));
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_JOIN:
						// a room is joined by its name
						string roomName = Read<PBString>(body).value;
						S2CChatRoomInfo joinedRoom = _Rooms.Find(r => r.name == roomName);
						if (joinedRoom != null && !InRoom(joinedRoom.id))
						{
							PBChatMember member = RoomMember(joinedRoom.id, ChatRoomPower.User);
							foreach (PBChatMember other in _RoomMembers[joinedRoom.id])
							{
								PushTo(other.role_id, S2C_ActionEnumEnum.S2CChatRoomJoinNotice, member);
							}
							_RoomMembers[joinedRoom.id].Add(member);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomJoin, joinedRoom));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_QUIT:
						PBLong quit = Read<PBLong>(body);
						if (InRoom(quit.value))
						{
							_RoomMembers[quit.value].RemoveAll(m => m.role_id == RoleId());
							if (_RoomMembers[quit.value].Count == 0)
							{
								_Rooms.RemoveAll(r => r.id == quit.value);
								_RoomMembers.Remove(quit.value);
							}
							else if (_Rooms.Find(r => r.id == quit.value).owner == RoleId())
							{
								// the first who joined after the owner owns the room now
								_Rooms.Find(r => r.id == quit.value).owner = _RoomMembers[quit.value][0].role_id;
								_RoomMembers[quit.value][0].job = (int)ChatRoomPower.Owner;
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomQuit, quit));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_MEMBER:
						long listed = Read<PBLong>(body).value;
						if (InRoom(listed))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomMember, RoomMembers(listed)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_RECORD:
						// the same request reads a room's lines (a room id) and the private lines with a role (its id);
						// it tells how many lines the screen holds, and the client puts the answer in place of
						// its list: every line kept, those the screen lacks and those it holds
						PBLongIntKeyValue read = Read<PBLongIntKeyValue>(body);
						if (InRoom(read.key))
						{
							S2CChatRoomRecord roomRecord = new S2CChatRoomRecord { chatRoomId = read.key };
							roomRecord.message.AddRange(_Rooms.Find(r => r.id == read.key).message);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomRecord, roomRecord));
						}
						else if (Other(read.key) != null)
						{
							List<PBChatMessage> lines;
							S2CFriendRecord friendRecord = new S2CFriendRecord { roleId = read.key, message = new PBChatRecord() };
							if (me.Lines.TryGetValue(read.key, out lines))
							{
								friendRecord.message.message.AddRange(lines);
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendRecord, friendRecord));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_WELCOM:
						PBLongStringKeyValue welcome = Read<PBLongStringKeyValue>(body);
						S2CChatRoomInfo welcomed = _Rooms.Find(r => r.id == welcome.key);
						if (welcomed != null && welcomed.owner == RoleId())
						{
							welcomed.welcomeMessage = welcome.value ?? string.Empty;
							foreach (PBChatMember other in _RoomMembers[welcomed.id].FindAll(m => m.role_id != RoleId()))
							{
								PushTo(other.role_id, S2C_ActionEnumEnum.S2CChatRoomJoin, welcomed);
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomJoin, welcomed));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomWelcome, null));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHATROOM_OPERATE:
						RoomOperate(Read<C2SOptChatRoom>(body), replies);
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_BLOCK:
						C2SFriendBlock block = Read<C2SFriendBlock>(body);
						S2CFriendBlock blocked = new S2CFriendBlock { roleId = block.roleId, name = block.name, allianceTag = block.allianceTag, avatar = block.avatar, power = block.power };
						me.Blocks.RemoveAll(b => b.roleId == block.roleId);
						me.Blocks.Add(blocked);
						me.Friends.RemoveAll(f => f.role_id == block.roleId);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendBlockResp, blocked));
						break;
					case C2S_ActionEnumEnum.C2S_FRIEND_UNBLOCK:
						PBLong unblock = Read<PBLong>(body);
						if (me.Blocks.RemoveAll(b => b.roleId == unblock.value) > 0)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendUnBlockResp, unblock));
						}
						break;
					case C2S_ActionEnumEnum.C2S_RANKING:
						S2CRankings rankings = new S2CRankings();
						foreach (int stat in RANKED_STATS)
						{
							List<PBRanker> roles = RankRoles(stat);
							List<PBRanker> alliances = RankAlliances(stat);
							rankings.userRankings.Add(new S2CRanking { dataType = stat, ranker = roles[0] });
							if (alliances.Count > 0)
							{
								rankings.allianceRankings.Add(new S2CRanking { dataType = stat, ranker = alliances[0] });
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CRanking, rankings));
						break;
					case C2S_ActionEnumEnum.C2S_RANKING_DETAIL:
						// key 1 the roles' list, 2 the alliances'; value the stat
						PBIntKeyValue asked = Read<PBIntKeyValue>(body);
						S2CRankingDetail detail = new S2CRankingDetail();
						if (Array.IndexOf(RANKED_STATS, asked.value) >= 0)
						{
							PBAlliance mine = InAlliance();
							detail.ranker.AddRange(asked.key == ALLIANCE_RANKING ? RankAlliances(asked.value) : RankRoles(asked.value));
							detail.myRanking = 1 + detail.ranker.FindIndex(r => asked.key == ALLIANCE_RANKING ? mine != null && r.allianceId == mine.id : r.role_id == RoleId());
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CRankingDetail, detail));
						break;
					case C2S_ActionEnumEnum.C2S_USER_RANKING:
						// the role's place in each ranking, 0 the first (as the role screen and the power screen show it, one up)
						PBIntMap ranks = new PBIntMap();
						foreach (int stat in RANKED_STATS)
						{
							ranks.entry.Add(new PBIntKeyValue { key = stat, value = RankRoles(stat).FindIndex(r => r.role_id == RoleId()) });
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUserRanking, ranks));
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_CREATE:
						C2SAllianceCreate created = Read<C2SAllianceCreate>(body);
						if (InAlliance() == null && _Alliances.Exists(a => a.name == created.name || a.tag == created.tag))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NAME_TAKEN }));
						}
						else if (InAlliance() == null && PayGold(Role, int.Parse(ExlField_GameConfig.GetArg3(CONFIG_ALLIANCE_CREATE)), replies))
						{
							PBAlliance alliance = new PBAlliance { id = ++_NextId, name = created.name, tag = created.tag, symbol = created.symbol, role_id = RoleId(), role_name = RoleName(), chat_record = new PBChatRecord(), gift_level = 1, create_time = Now() };
							_Alliances.Add(alliance);
							AddMember(alliance, LEADER_RANK);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceCreateSuccess, Powered(alliance)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_JOIN:
						PBAlliance joined = _Alliances.Find(a => a.id == Read<PBLong>(body).value);
						if (joined != null && ListOf(_Blocked, joined.id).Exists(p => p.role_id == RoleId()))
						{
							// a role the alliance blocked neither applies nor joins
							break;
						}
						if (joined != null && InAlliance() == null && joined.recruit_state != 0 && !ListOf(_Invited, joined.id).Exists(p => p.role_id == RoleId()))
						{
							// an alliance that recruits by approval takes the request as an application, which its members see
							List<PBPlayerInfo> applying;
							if (!_Applicants.TryGetValue(joined.id, out applying))
							{
								applying = _Applicants[joined.id] = new List<PBPlayerInfo>();
							}
							PBPlayerInfo application = new PBPlayerInfo { role_id = RoleId(), role_name = RoleName(), avatar = Avatar(), apply_time = Now(), power = Role == null ? 0 : Power(Role) };
							applying.RemoveAll(p => p.role_id == RoleId());
							applying.Add(application);
							ToMembers(joined, S2C_ActionEnumEnum.S2CApplyResp, application);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceApplySuccess, new PBLong { value = joined.id }));
						}
						else if (joined != null && InAlliance() == null)
						{
							PBAllianceMember newcomer = AddMember(joined, 1);
							ToMembers(joined, S2C_ActionEnumEnum.S2CAllianceNoticeMember, Powered(newcomer));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceJoinSuccess, Powered(joined)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_GET_PLAYER_INFO:
					case C2S_ActionEnumEnum.C2S_SEEK_PLAYER:
						// the other roles of the server whose name holds the text
						string sought = Read<PBString>(body).value ?? string.Empty;
						S2CPlayerInfoList players = new S2CPlayerInfoList();
						foreach (Own own in _Roles.Values)
						{
							if (own.Role != null && own.Role.role_id != RoleId() && (own.Role.city_name ?? string.Empty).IndexOf(sought, StringComparison.OrdinalIgnoreCase) >= 0)
							{
								PBAlliance theirs = _Alliances.Find(a => a.members.Exists(m => m.role_id == own.Role.role_id));
								players.players.Add(new PBPlayerInfo { role_id = own.Role.role_id, role_name = own.Role.city_name, avatar = own.Role.avatar ?? string.Empty, alliance_id = theirs == null ? 0 : theirs.id, alliance_name = theirs == null ? string.Empty : theirs.name, alliance_tag = theirs == null ? string.Empty : theirs.tag });
							}
						}
						replies.Add(Reply(request == C2S_ActionEnumEnum.C2S_SEEK_PLAYER ? S2C_ActionEnumEnum.S2CSearchPlayerInfo : S2C_ActionEnumEnum.S2CGetPlayerInfo, players));
						break;
					case C2S_ActionEnumEnum.C2S_SHOW_OTHER_ATTRIBUTE:
						// key the user, value the role shown
						Own shownRole;
						if (_Roles.TryGetValue(Read<PBLongKeyValue>(body).value, out shownRole) && shownRole.Role != null)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CShowOtherAttribute, Attributes(shownRole.Role)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_SHOW_INFO:
						PBAlliance shown = _Alliances.Find(a => a.id == Read<PBLongIntKeyValue>(body).key);
						if (shown != null)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2COtherAllianceInfo, Powered(shown)));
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
						if (Role == null || !NameFree(name.value))
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NAME_TAKEN }));
							break;
						}
						if (PayItemOrGold(AddItems, Role, RENAME_CARD, replies))
						{
							Role.city_name = name.value;
							Role.change_name_count++;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChangeName, name));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHANGE_NAME_CHECK:
						replies.Add(NameFree(Read<PBString>(body).value) ? Reply(S2C_ActionEnumEnum.S2CCheckName, null) : Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NAME_TAKEN }));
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
							&& Member(operated).rank >= OFFICER_RANK && (operated.towerPoint == null) == (operate.opt_type == TOWER_PLACE)
							&& (operate.opt_type == TOWER_PLACE || PayItemOrGold(AddItems, Role, TOWER_MOVE_ITEM, replies)))
						{
							// one tower per alliance: placed once, moved afterwards for the move item
							operated.towerPoint = operate.towerPoint;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceTowerChangePoint, operated.towerPoint));
						}
						else if (operate.opt_type == TOWER_MARCHES && operated != null && operated.towerPoint != null && Member(operated).rank >= OFFICER_RANK)
						{
							// the members' resources stored in the tower are marches in it
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceTowerMarch, new PBInt { value = operated.stores.Count > 0 ? 1 : -1 }));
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
					case C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_APPLY:
						// the alliances the role has applied to (the join screen's search greys their join buttons)
						S2CAllianceList appliedTo = new S2CAllianceList();
						appliedTo.allianceList.AddRange(_Alliances.FindAll(a => _Applicants.ContainsKey(a.id) && _Applicants[a.id].Exists(p => p.role_id == RoleId())));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceMyApplyList, appliedTo));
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
						// one store's help names its owner (as its row sends it), the help of all none
						long owner = request == C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP ? Read<PBLong>(body).value : 0;
						List<PBIntLongKeyValue> helped = new List<PBIntLongKeyValue>();
						if (InAlliance() != null)
						{
							int limit = int.Parse(ExlField_GameConfig.GetArg3(97));
							foreach (PBTowerStore store in InAlliance().stores)
							{
								if ((owner == 0 || store.roleId == owner) && store.roleId != RoleId() && !store.helpedRoles.Contains(RoleId()) && store.helpedRoles.Count < limit + store.helpLimit4Boosts)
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
					case C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_INFO:
						C2SAllianceBossInfo bossAsked = Read<C2SAllianceBossInfo>(body);
						PBAlliance bossOf = _Alliances.Find(a => a.id == bossAsked.allianceId);
						if (bossOf != null)
						{
							S2CAllianceBossInfo boss = new S2CAllianceBossInfo { allianceId = bossOf.id, bossId = bossAsked.bossId, cdTimes = WorldWarHandlers.AllianceBossCDs(World, RoleId()) };
							S2CAllianceBossInfos known = Bosses(bossOf);
							boss.infos.AddRange(known.allInfos.FindAll(b => b.bossId == bossAsked.bossId));
							// the boss screen asks with its boss, the map's boss land (AllianceBossInfoUI.InitialNormalWorld) with its part
							if (known.bossBattle != null && (known.bossBattle.bossId == bossAsked.bossId || known.bossBattle.partId == bossAsked.bossId))
							{
								boss.bossBattle = known.bossBattle;
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBossInfo, boss));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_BOSS_HURT_RANK:
						// the hurts of the alliance's boss battle: those its fleets dealt on the map (the world part's)
						C2SAllianceBossHurtRank hurtAsked = Read<C2SAllianceBossHurtRank>(body);
						PBAlliance hurtOf = _Alliances.Find(a => a.id == hurtAsked.allianceId);
						PBAllianceBossBattle battle = hurtOf == null ? null : Bosses(hurtOf).bossBattle;
						if (battle != null && battle.battleId == hurtAsked.battleId)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBossHurtRank, WorldWarHandlers.AllianceBossHurts(World, battle)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_RANK:
						if (InAlliance() != null)
						{
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceDonateRank, DonateRank(InAlliance())));
						}
						break;
					case C2S_ActionEnumEnum.C2S_ALLIANCE_SCIENCE_BUY_CD:
						// the gold the screen shows brings every donation back at once
						if (InAlliance() != null && DonationsLeft() < Donations() && PayGold(Role, int.Parse(ExlField_GameConfig.GetArg1(CONFIG_DONATION_GOLD)) * Donations(), replies))
						{
							_DonationsBack[RoleId()] = Now();
							replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceDonateCDFinish, new PBInt { value = Now() }));
						}
						break;
				}
				rejoined = new List<long>(_Rejoined);
				_Rejoined.Clear();
			}
			if (expelled != 0 && World != null)
			{
				WorldWarHandlers.Expel(World, expelled);
			}
			if (World != null)
			{
				WorldWarHandlers.AllianceChanged(World, rejoined);
			}
			WorldWarHandlers.AllianceBossSummoned(World, replies);
			return replies;
		}

		/// <summary>The group list (newest mail of each group), the mails per group and the unread per group.</summary>
		private void MailBox(List<KeyValuePair<int, object>> replies)
		{
			S2CTypeMail heads = new S2CTypeMail();
			S2CMailNoReadNum counts = new S2CMailNoReadNum();
			S2CMailNoReadNum unread = new S2CMailNoReadNum();
			List<S2CGroupMail> groups = new List<S2CGroupMail>();
			foreach (S2CMaillInfo mail in Mine().Mails)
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
			List<S2CMaillInfo> mails = Mine().Mails;
			S2CGroupMail group = new S2CGroupMail { group = groupId, arg = argId };
			for (int i = mails.Count - 1; i >= 0; i--)
			{
				if (mails[i].group == groupId && mails[i].arg == argId)
				{
					group.mails.Add(mails[i]);
				}
			}
			return group;
		}

		/// <summary>
		/// A letter to a player goes to the sender's thread with that player and, new, to the
		/// player's thread with the sender; a letter to a role that is not on this server is refused
		/// (NO_SUCH_ROLE). A letter to the alliance goes to the alliance's thread of each member,
		/// when the role has one.
		/// </summary>
		private void Send(C2SSendMail request, List<KeyValuePair<int, object>> replies)
		{
			PBAlliance alliance = InAlliance();
			if (request.type != PLAYER_LETTER && (request.type != ALLIANCE_LETTER || alliance == null))
			{
				return;
			}
			Own to = request.type == PLAYER_LETTER && request.receviceId != RoleId() ? Other(request.receviceId) : null;
			if (request.type == PLAYER_LETTER && request.receviceId != RoleId() && to == null)
			{
				replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_SUCH_ROLE }));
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
			else
			{
				mail.to = to == null ? RoleName() : to.Role.city_name;
				mail.to_avatar = to == null ? Avatar() : to.Role.avatar ?? string.Empty;
			}
			mail.type = request.type;
			mail.title = request.title;
			mail.content = request.content;
			mail.time = Now();
			mail.from = RoleName();
			mail.from_avatar = Avatar();
			mail.fromer_id = RoleId();
			mail.to_id = request.receviceId;
			mail.state = (int)Mail.State.STATE_READ;
			Mine().Mails.Add(mail);
			replies.Add(Reply(S2C_ActionEnumEnum.S2CMailSendSuccess, mail));
			List<long> receivers = new List<long>();
			if (request.type == PLAYER_LETTER)
			{
				receivers.Add(request.receviceId);
			}
			else
			{
				alliance.members.FindAll(m => Other(m.role_id) != null).ForEach(m => receivers.Add(m.role_id));
			}
			foreach (long receiver in receivers)
			{
				S2CMaillInfo received = ProtoBuf.Serializer.DeepClone(mail);
				received.id = ++_NextId;
				received.state = (int)Mail.State.STATE_NONE;
				if (request.type == PLAYER_LETTER)
				{
					received.arg = RoleId();
				}
				if (receiver == RoleId())
				{
					Mine().Mails.Add(received);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CMailGroupNew, received));
				}
				else
				{
					Other(receiver).Mails.Add(received);
					PushTo(receiver, S2C_ActionEnumEnum.S2CMailGroupNew, received);
				}
			}
		}

		/// <summary>
		/// A line comes back to its sender and reaches the roles it is for: a world line every
		/// role (kept for the world's record), an alliance line the members (kept in the
		/// alliance's record), a room line the room's members (kept in the room), a private line
		/// the role written to (kept for both). An alliance or room line outside one goes nowhere,
		/// as does a private line to a role not on this server.
		/// </summary>
		private void Chat(C2SChat request, List<KeyValuePair<int, object>> replies)
		{
			PBChatMessage line = new PBChatMessage();
			line.type = request.type;
			line.content = request.content;
			line.chatRoomId = request.chatRoom_id;
			line.chatToRole = request.chatTo;
			line.role_id = RoleId();
			line.role_name = RoleName();
			line.avatar = Avatar();
			line.time = Now();
			line.isfinsh = true;
			PBAlliance alliance = InAlliance();
			if (alliance != null)
			{
				line.allianceId = alliance.id;
				line.aliance_tag = alliance.tag;
				line.aliance_name = alliance.name;
			}
			List<long> to = new List<long>();
			if (line.type == (int)ResChat.KingDom)
			{
				_World.Add(line);
				if (_World.Count > WORLD_KEPT)
				{
					_World.RemoveAt(0);
				}
				to.AddRange(_Roles.Keys);
			}
			else if (line.type == (int)ResChat.Alliance)
			{
				if (alliance == null)
				{
					return;
				}
				alliance.chat_record.message.Add(line);
				alliance.members.ForEach(m => to.Add(m.role_id));
			}
			else if (line.type == (int)ChatType.CHAT_TYPE_ROOM)
			{
				if (!InRoom(line.chatRoomId))
				{
					return;
				}
				_Rooms.Find(r => r.id == line.chatRoomId).message.Add(line);
				_RoomMembers[line.chatRoomId].ForEach(m => to.Add(m.role_id));
			}
			else if (line.type == (int)ChatType.CHAT_TYPE_FRIEND)
			{
				Own other = Other(line.chatToRole);
				if (other == null)
				{
					return;
				}
				Kept(Mine(), line.chatToRole).Add(line);
				Kept(other, RoleId()).Add(line);
				to.Add(line.chatToRole);
			}
			else
			{
				return;
			}
			line.chatId = ++_NextId;
			replies.Add(Reply(S2C_ActionEnumEnum.S2CChatUpdate, line));
			foreach (long roleId in to)
			{
				if (roleId != RoleId() && Other(roleId) != null)
				{
					PushTo(roleId, S2C_ActionEnumEnum.S2CChatUpdate, line);
				}
			}
		}

		/// <summary>The private lines a role has with another.</summary>
		private static List<PBChatMessage> Kept(Own own, long with)
		{
			List<PBChatMessage> lines;
			if (!own.Lines.TryGetValue(with, out lines))
			{
				lines = new List<PBChatMessage>();
				own.Lines[with] = lines;
			}
			return lines;
		}

		/// <summary>
		/// A fight that another part of the server tells the client (S2CFightScriptID among its
		/// replies: arg1 the fight id) also leaves a battle report, new in the mailbox, that names
		/// the fight for its replay and carries both sides: those of the fight (S2CFightResult's
		/// attaker and defender) that the world part kept and gives among its replies (KEPT_FIGHT), else the role as
		/// the attacker and the target the world part reports (the PvE stage attacked, the place
		/// marched to) as the defender; another role fought as the defender (its city attacked) gets the report too, as
		/// its defender's, and so does each role beside a side's leader (a rally's join, a reinforcement), as that side's. Each side
		/// carries its ships by role (its leader's all told and sunk, the helpers' beside it); a side with roles beside its leader gets
		/// the branch types of a rally's or a reinforced defence's report (Branch). The report mails that the other part sends itself among its
		/// replies are kept in the role's mailbox.
		/// </summary>
		public List<KeyValuePair<int, object>> Reports(List<KeyValuePair<int, object>> replies, PBRoleInfo role)
		{
			lock (_Lock)
			{
				Role = role;
				// the report mails the other part sends itself (a scout's, a gathering's) are kept in the mailbox too
				foreach (KeyValuePair<int, object> reply in replies.FindAll(r => r.Key == S2C_ActionEnumEnum.S2CMailGroupNew))
				{
					S2CMaillInfo sent = (S2CMaillInfo)reply.Value;
					if (!Mine().Mails.Exists(m => m.id == sent.id))
					{
						Mine().Mails.Add(sent);
					}
				}
				// the fights the world part kept, each given before its S2CFightScriptID, are not sent
				List<KeyValuePair<int, object>> kept = replies.FindAll(r => r.Key == WorldWarHandlers.KEPT_FIGHT);
				replies.RemoveAll(r => r.Key == WorldWarHandlers.KEPT_FIGHT);
				int told = 0;
				foreach (KeyValuePair<int, object> reply in replies.FindAll(r => r.Key == S2C_ActionEnumEnum.S2CFightScriptID))
				{
					PBArg3 fightId = (PBArg3)reply.Value;
					S2CMaillInfo report = new S2CMaillInfo { id = ++_NextId, group = (int)GroupEnum.BattleRecord, time = Now(), to = RoleName(), to_id = RoleId() };
					report.accessory = new S2CAccessory { fightMail = new S2CFightMail { fightId = fightId.arg1, attackOrdefen = 1 } };
					S2CFightMail sides = report.accessory.fightMail;
					sides.attacker = new S2CTeam { leader = new S2CFightFighter { roleId = RoleId(), name = RoleName(), avatar = Avatar(), point = Role == null ? null : Role.point } };
					sides.defenser = new S2CTeam { leader = new S2CFightFighter() };
					S2CFightResult fight = told < kept.Count ? (S2CFightResult)kept[told++].Value : null;
					if (fight != null && fight.attaker != null)
					{
						Side(sides.attacker.leader, fight.attaker);
						Shares(sides.attacker, fight.attaker);
					}
					// the place marched to, which the fight's sides do not tell
					Target(sides.defenser.leader, replies, fightId.arg1);
					if (fight != null && fight.defender != null)
					{
						Side(sides.defenser.leader, fight.defender);
						Shares(sides.defenser, fight.defender);
					}
					if (sides.defenser.leader.point == null)
					{
						sides.defenser.leader.point = new PBPoint();
					}
					if (fight != null && fight.result != null)
					{
						report.branch_type = Branch(fight.result.result, sides.attacker);
					}
					// each side's alliance tag, which the report screen shows before its name
					sides.attacker.leader.allanceTag = TagOf(sides.attacker.leader.roleId);
					sides.defenser.leader.allanceTag = TagOf(sides.defenser.leader.roleId);
					// one param a side, as the mail list reads a won or lost report's
					report.@params.Add(Team(sides.attacker));
					report.@params.Add(Team(sides.defenser));
					Mine().Mails.Add(report);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CMailGroupNew, report));
					// a role whose city was fought (the kept fight's defender) gets the report as its defender (attackOrdefen 0), with its own result
					Own defender = fight != null && fight.defender != null && fight.defender.roleId.Count > 0 ? Other(fight.defender.roleId[0]) : null;
					if (defender != null)
					{
						ReportTo(report, defender, false);
					}
					// each role that fought beside a side's leader (a rally's join, a reinforcement) gets the report as that side's, once
					HashSet<long> sent = new HashSet<long> { RoleId(), defender == null ? 0 : defender.Role.role_id };
					foreach (S2CTeam side in new[] { sides.attacker, sides.defenser })
					{
						foreach (S2CFightHelper helper in side.helper)
						{
							Own beside = sent.Add(helper.roleId) ? Other(helper.roleId) : null;
							if (beside != null)
							{
								ReportTo(report, beside, side == sides.attacker);
							}
						}
					}
				}
			}
			return replies;
		}

		/// <summary>A side of a report as the mail list reads it: "roleId,allianceTag,name", an '@' in the tag or name written '|'.</summary>
		private static string Team(S2CFightFighter leader)
		{
			return leader.roleId + "," + leader.allanceTag.Replace('@', '|') + "," + (leader.name ?? string.Empty).Replace('@', '|');
		}

		/// <summary>
		/// A copy of a battle report for another role that fought, kept in its mailbox and pushed to it: as the attacking
		/// side's (attackOrdefen 1, the report's result) or the defending side's (0, the other result), with its side's branch type.
		/// </summary>
		private void ReportTo(S2CMaillInfo report, Own to, bool attacking)
		{
			S2CMaillInfo copy = ProtoBuf.Serializer.DeepClone(report);
			copy.id = ++_NextId;
			copy.to = to.Role.city_name;
			copy.to_id = to.Role.role_id;
			copy.accessory.fightMail.attackOrdefen = attacking ? 1 : 0;
			bool won = report.branch_type == REPORT_WON || report.branch_type == REPORT_ALLIED_WON;
			copy.branch_type = Branch(won == attacking, attacking ? copy.accessory.fightMail.attacker : copy.accessory.fightMail.defenser);
			to.Mails.Add(copy);
			PushTo(copy.to_id, S2C_ActionEnumEnum.S2CMailGroupNew, copy);
		}

		/// <summary>
		/// A side's branch type of a report, won or lost: a rally's or a defence beside reinforcements (a side with roles
		/// beside its leader) as the client reads such a fight's (REPORT_ALLIED_WON, REPORT_ALLIED_LOST), any other as a fight's.
		/// </summary>
		private static int Branch(bool won, S2CTeam side)
		{
			if (side.helper.Count > 0)
			{
				return won ? REPORT_ALLIED_WON : REPORT_ALLIED_LOST;
			}
			return won ? REPORT_WON : REPORT_LOST;
		}

		/// <summary>A side of a report with the roles beside its leader, as the mail list reads it: its leader's and each helper's "roleId,allianceTag,name", joined by '@'.</summary>
		private static string Team(S2CTeam team)
		{
			List<string> roles = new List<string> { Team(team.leader) };
			team.helper.ForEach(h => roles.Add(h.roleId + "," + h.allanceTag.Replace('@', '|') + "," + h.name.Replace('@', '|')));
			return string.Join("@", roles);
		}

		/// <summary>A side of a report by role (the world part's Team): the leader's ships all told and sunk, and the roles beside it with theirs.</summary>
		private static void Shares(S2CTeam side, S2CFightTeam team)
		{
			S2CTeam shares = WorldWarHandlers.Team(team);
			side.leader.total.AddRange(shares.leader.total);
			side.leader.lost.AddRange(shares.leader.lost);
			side.helper.AddRange(shares.helper);
		}

		/// <summary>One side of a report from the fight's team: its first role, name, pirate, level.</summary>
		private static void Side(S2CFightFighter leader, S2CFightTeam team)
		{
			if (team.roleId.Count > 0)
			{
				leader.roleId = team.roleId[0];
			}
			if (!string.IsNullOrEmpty(team.name))
			{
				leader.name = team.name;
			}
			if (team.prieId != 0)
			{
				leader.pirateId = team.prieId;
			}
			leader.level = team.level;
			leader.currentHp = team.currentHp;
			leader.maxHp = team.hp;
		}

		/// <summary>The target the world part reports among its replies: the PvE stage attacked (its subsection, by order id), or the place the fight's march went to.</summary>
		private static void Target(S2CFightFighter leader, List<KeyValuePair<int, object>> replies, int fightId)
		{
			foreach (KeyValuePair<int, object> reply in replies)
			{
				S2CPVEStageAttack stage = reply.Value as S2CPVEStageAttack;
				if (stage != null && stage.info != null)
				{
					leader.pirateId = stage.info.orderId;
				}
				PBMarchInfo march = reply.Value as PBMarchInfo;
				if (march != null && march.target != null && march.fightId == fightId)
				{
					leader.point = march.target;
					leader.roleId = march.targetRoleId;
					leader.name = march.targetRoleName;
				}
			}
		}

		/// <summary>One part of the alliance: its members, the role's gifts, the help requests it has not helped yet, the tower's stores.</summary>
		private void PartList(PBAlliance alliance, int part, List<KeyValuePair<int, object>> replies)
		{
			switch (part)
			{
				case PART_MEMBERS:
					S2CAllianceMemberList members = new S2CAllianceMemberList { alliance_role_id = alliance.role_id, alliance_role_name = alliance.role_name };
					members.allianceMemberList.AddRange(Powered(alliance).members);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CGetMemebersList, members));
					break;
				case PART_GIFTS:
					PBAllianceGifts gifts = new PBAllianceGifts();
					gifts.gifts.AddRange(alliance.gifts);
					replies.Add(Reply(S2C_ActionEnumEnum.S2CGetGiftsList, gifts));
					break;
				case PART_HELPS:
					PBAllianceHelpInfos helps = new PBAllianceHelpInfos();
					helps.helps.AddRange(alliance.helps.FindAll(h => !Mine().Helped.Contains(h)));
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
			List<PBAllianceHelpInfo> helps = alliance.helps.FindAll(h => h.role_id != RoleId() && !Mine().Helped.Contains(h)
				&& (request.opt_type != 0 || (h.role_id == request.role_id && h.queue_type == request.queue_type && h.queue_index == request.index)));
			if (helps.Count == 0)
			{
				return;
			}
			foreach (PBAllianceHelpInfo help in helps)
			{
				Mine().Helped.Add(help);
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
		/// Claiming a gift (extend1 "1") gives its item and the alliance the gift's experience (GiftExp); "2" drops a gift;
		/// "3" clears the claimed and the expired ones.
		/// </summary>
		private void Gift(PBAlliance alliance, C2SAllianceOperate request, List<KeyValuePair<int, object>> replies)
		{
			PBAllianceGift gift = alliance.gifts.Find(g => g.index == request.be_operated_role_id);
			if (request.extend1 == "1")
			{
				if (gift == null || gift.state != GIFT_CAN_GET || gift.expire_time < Now())
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = GIFT_GONE }));
					return;
				}
				gift.state = GIFT_CLAIMED;
				alliance.gift_exp += GiftExp(gift);
				// the alliance's experience and level, told to every member in the game
				replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceGiftChangeExp, new PBLong { value = alliance.gift_exp }));
				ToMembers(alliance, S2C_ActionEnumEnum.S2CAllianceGiftChangeExp, new PBLong { value = alliance.gift_exp });
				// the gift level rises with the experience its next AllianceGiftLv row needs
				while (ExlField_AllianceGiftLv.GetGiftUpExp(alliance.gift_level + 1) > 0 && alliance.gift_exp >= ExlField_AllianceGiftLv.GetGiftUpExp(alliance.gift_level + 1))
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceGiftChangeLevel, new PBInt { value = ++alliance.gift_level }));
					ToMembers(alliance, S2C_ActionEnumEnum.S2CAllianceGiftChangeLevel, new PBInt { value = alliance.gift_level });
				}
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

		/// <summary>The alliance gift experience of a gift: its AllianceGift row's (by its type and level), as its row on the gift screen shows it.</summary>
		private static int GiftExp(PBAllianceGift gift)
		{
			ExlRow row = ExlField_AllianceGift.GetLineForQuaANDLevel(gift.type, gift.level);
			return row == null ? 0 : (int)row.GetRowField(ExlField_AllianceGift.GiftExp);
		}

		/// <summary>
		/// The members' operations, by rank as the manage screens allow them: an officer accepts
		/// (extend1 "1") or refuses an applicant; a member kicks or demotes one of lower rank (down
		/// to MEMBER), promotes one at least two ranks below (up to FELLOW); the leader hands the
		/// alliance to a member or disbands it; an officer switches the recruitment (at once or by
		/// approval); anyone but the leader leaves. The other members are told of a rank changed, a
		/// member kicked (he too) or gone, a new leader, the recruitment switched, the alliance gone; an accepted applicant of his joining.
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
					// an applicant who is in an alliance by now stays there
					if (request.extend1 == "1" && !_Alliances.Exists(a => a.members.Exists(m => m.role_id == applicant.role_id)))
					{
						PBAllianceMember member = new PBAllianceMember { role_id = applicant.role_id, role_name = applicant.role_name, role_avatar = applicant.avatar, alliance_id = alliance.id, rank = (int)AllianceRank.MEMBER, join_time = Now() };
						alliance.members.Add(member);
						alliance.members_num = alliance.members.Count;
						_Rejoined.Add(member.role_id);
						Event(alliance, EVENT_JOINED, member.role_name);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceNoticeMember, Powered(member)));
						PushTo(applicant.role_id, S2C_ActionEnumEnum.S2CAllianceJoinSuccess, Powered(alliance));
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceOptResp, new S2CAllianceOperate { opt_type = request.opt_type, extend = request.extend1, be_opt_role_id = applicant.role_id, name = applicant.role_name }));
					break;
				case (int)EConstants.OPT_TYPE_KICK:
					if (target != null && rank - target.rank >= 1)
					{
						// the members, the kicked one among them, are told before he leaves the list
						ToMembers(alliance, S2C_ActionEnumEnum.S2CAllianceKickMemberSuccess, new PBLong { value = target.role_id });
						alliance.members.Remove(target);
						alliance.members_num = alliance.members.Count;
						_Rejoined.Add(target.role_id);
						Event(alliance, EVENT_KICKED, target.role_name, RoleName());
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceKickMemberSuccess, new PBLong { value = target.role_id }));
					}
					break;
				case (int)EConstants.OPT_TYPE_UP_RANK:
					if (target != null && rank - target.rank >= 2 && target.rank < (int)AllianceRank.FELLOW)
					{
						target.rank++;
						target.last_up_time = Now();
						Event(alliance, EVENT_PROMOTED, target.role_name, RoleName());
						S2CAllianceRankChangeList changed = new S2CAllianceRankChangeList();
						changed.rank_change_list.Add(new S2CAllianceRankChange { role_id = target.role_id, rank = target.rank, last_up_time = target.last_up_time, last_down_time = target.last_down_time });
						ToMembers(alliance, S2C_ActionEnumEnum.S2CChangeRank, changed);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CChangeRank, changed));
					}
					break;
				case (int)EConstants.OPT_TYPE_DOWN_RANK:
					if (target != null && rank - target.rank >= 1 && target.rank > (int)AllianceRank.MEMBER)
					{
						target.rank--;
						target.last_down_time = Now();
						Event(alliance, EVENT_DEMOTED, target.role_name, RoleName());
						S2CAllianceRankChangeList lowered = new S2CAllianceRankChangeList();
						lowered.rank_change_list.Add(new S2CAllianceRankChange { role_id = target.role_id, rank = target.rank, last_up_time = target.last_up_time, last_down_time = target.last_down_time });
						ToMembers(alliance, S2C_ActionEnumEnum.S2CChangeRank, lowered);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CChangeRank, lowered));
					}
					break;
				case (int)EConstants.OPT_TYPE_DIMISSION:
					// the leader hands the alliance to a member and takes the member's rank
					if (target != null && rank == LEADER_RANK)
					{
						PBAllianceMember leader = Member(alliance);
						leader.rank = target.rank;
						target.rank = LEADER_RANK;
						alliance.role_id = target.role_id;
						alliance.role_name = target.role_name;
						S2CAllianceRankChangeList handed = new S2CAllianceRankChangeList();
						handed.rank_change_list.Add(new S2CAllianceRankChange { role_id = leader.role_id, rank = leader.rank, last_up_time = leader.last_up_time, last_down_time = leader.last_down_time });
						handed.rank_change_list.Add(new S2CAllianceRankChange { role_id = target.role_id, rank = target.rank, last_up_time = target.last_up_time, last_down_time = target.last_down_time });
						ToMembers(alliance, S2C_ActionEnumEnum.S2CAllianceChangeLeaderSuccess, handed);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceChangeLeaderSuccess, handed));
					}
					break;
				case (int)EConstants.OPT_TYPE_RECRUIT_STATUS_CHANGE:
					// the recruitment switch (AllianceOpenRecruitment): 0 any role joins at once, 1 by approval
					if (rank >= OFFICER_RANK)
					{
						alliance.recruit_state = alliance.recruit_state == 0 ? 1 : 0;
						ToMembers(alliance, S2C_ActionEnumEnum.S2CAllianceChangeRecruitSuccess, new PBInt { value = alliance.recruit_state });
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceChangeRecruitSuccess, new PBInt { value = alliance.recruit_state }));
					}
					break;
				case (int)ALLIANCE_OPERATE.LEAVE_ALLIANCE:
					if (rank < LEADER_RANK)
					{
						alliance.members.Remove(Member(alliance));
						alliance.members_num = alliance.members.Count;
						_Rejoined.Add(RoleId());
						Event(alliance, EVENT_LEFT, RoleName());
						ToMembers(alliance, S2C_ActionEnumEnum.S2CAllianceLeave, new PBLong { value = RoleId() });
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceLeave, new PBLong { value = RoleId() }));
					}
					break;
				case (int)EConstants.OPT_TYPE_INVITE:
				case (int)EConstants.OPT_TYPE_RESET_BLACKLIST:
					InviteOrBlock(alliance, request, replies);
					break;
				case (int)ALLIANCE_OPERATE.DISMISS_ALLIANCE:
					// the leader disbands the alliance: it is gone for every member
					if (rank == LEADER_RANK)
					{
						_Alliances.Remove(alliance);
						alliance.members.ForEach(m => _Rejoined.Add(m.role_id));
						_Science.Remove(alliance.id);
						_Bosses.Remove(alliance.id);
						_Applicants.Remove(alliance.id);
						_Donations.Remove(alliance.id);
						_Blocked.Remove(alliance.id);
						_Invited.Remove(alliance.id);
						_Comments.Remove(alliance.id);
						_Events.Remove(alliance.id);
						ToMembers(alliance, S2C_ActionEnumEnum.S2CAllianceDisMiss, null);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceDisMiss, null));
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
			Mine().Items.TryGetValue(itemId, out had);
			Mine().Items[itemId] = had + num;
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

		public S2CAllianceBossInfos Bosses(PBAlliance alliance)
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
				|| a.name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || a.tag.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ConvertAll(Powered));
			return list;
		}

		/// <summary>The alliance with its power: its members' powers summed, as the alliances' rankings sum them.</summary>
		private PBAlliance Powered(PBAlliance alliance)
		{
			alliance.power = 0;
			foreach (PBAllianceMember member in alliance.members)
			{
				alliance.power += Powered(member).power;
			}
			return alliance;
		}

		/// <summary>The member with its power: its role's ranked stats summed.</summary>
		private PBAllianceMember Powered(PBAllianceMember member)
		{
			Own own;
			member.power = _Roles.TryGetValue(member.role_id, out own) && own.Role != null ? Power(own.Role) : 0;
			return member;
		}

		/// <summary>A role's power: its ranked stats summed.</summary>
		public static long Power(PBRoleInfo role)
		{
			long power = 0;
			foreach (int stat in RANKED_STATS)
			{
				power += Stat(role, stat);
			}
			return power;
		}

		/// <summary>A name no other player here bears (no other role, no alliance member).</summary>
		private bool NameFree(string name)
		{
			foreach (Own own in _Roles.Values)
			{
				if (own.Role != null && own.Role.role_id != RoleId() && own.Role.city_name == name)
				{
					return false;
				}
			}
			return !string.IsNullOrEmpty(name) && !_Alliances.Exists(a => a.members.Exists(m => m.role_id != RoleId() && m.role_name == name));
		}

		private PBAllianceMember Member(PBAlliance alliance)
		{
			return alliance.members.Find(m => m.role_id == RoleId());
		}

		/// <summary>The alliance the role is in, or null (for the other parts of the server).</summary>
		public PBAlliance Alliance(PBRoleInfo role)
		{
			lock (_Lock)
			{
				Role = role;
				return InAlliance();
			}
		}

		/// <summary>
		/// What the role gets when it enters the game, after the entry's answers: what was kept for
		/// it while it was away (its friends, the invitations it got and sent, its block list, its
		/// private lines; the chat rooms it is in; the world's lines; its alliance as it is now).
		/// </summary>
		public List<KeyValuePair<int, object>> Entered(PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				Role = role;
				Own me = Mine();
				_Entered[RoleId()] = Now();
				S2CFriend friends = new S2CFriend();
				friends.friendInfo.AddRange(me.Friends);
				friends.receive.AddRange(me.Received);
				friends.send.AddRange(me.Sent);
				friends.block.AddRange(me.Blocks);
				foreach (KeyValuePair<long, List<PBChatMessage>> lines in me.Lines)
				{
					S2CFriendChat chat = new S2CFriendChat { friend_id = lines.Key, record = new PBChatRecord() };
					chat.record.message.AddRange(lines.Value);
					friends.chat.Add(chat);
				}
				replies.Add(Reply(S2C_ActionEnumEnum.S2CFriendInfos, friends));
				S2CChatRoom rooms = new S2CChatRoom();
				rooms.info.AddRange(_Rooms.FindAll(r => InRoom(r.id)));
				replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomInIt, rooms));
				PBChatRecord world = new PBChatRecord();
				world.message.AddRange(_World);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomWorldInit, world));
				if (InAlliance() != null)
				{
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceInit, Powered(InAlliance())));
					int back;
					if (_DonationsBack.TryGetValue(RoleId(), out back))
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceCVPDonateNew, new S2CAllianceDonate { cd = back, leftTimes = DonationsLeft() }));
					}
				}
			}
			return replies;
		}

		private PBAlliance InAlliance()
		{
			return _Alliances.Find(a => Member(a) != null);
		}

		private PBAllianceMember AddMember(PBAlliance alliance, int rank)
		{
			PBAllianceMember member = new PBAllianceMember { role_id = RoleId(), role_name = RoleName(), role_avatar = Avatar(), alliance_id = alliance.id, rank = rank, join_time = Now(), lastDonate = new PBAllianceScienceDonate() };
			alliance.members.Add(member);
			alliance.members_num = alliance.members.Count;
			_Rejoined.Add(member.role_id);
			// a role in an alliance is invited by none
			foreach (List<PBPlayerInfo> invited in _Invited.Values)
			{
				invited.RemoveAll(p => p.role_id == RoleId());
			}
			Event(alliance, EVENT_JOINED, RoleName());
			return member;
		}

		/// <summary>Sends a message to the alliance's other members who are roles here.</summary>
		private void ToMembers(PBAlliance alliance, int id, object message)
		{
			foreach (PBAllianceMember member in alliance.members)
			{
				if (Other(member.role_id) != null)
				{
					PushTo(member.role_id, id, message);
				}
			}
		}

		/// <summary>The role as a friend in another's list.</summary>
		private S2CFriendInfo Friend(PBRoleInfo role)
		{
			return new S2CFriendInfo { role_id = role.role_id, name = role.city_name ?? string.Empty, alliance_Tag = TagOf(role.role_id), vip_level = role.vip_level, avatar = role.avatar ?? string.Empty, online = true };
		}

		/// <summary>The tag of a role's alliance (empty outside one).</summary>
		private string TagOf(long roleId)
		{
			PBAlliance alliance = _Alliances.Find(a => a.members.Exists(m => m.role_id == roleId));
			return alliance == null ? string.Empty : alliance.tag;
		}

		/// <summary>
		/// Every role of the server by the stat (its role data), highest first (the earlier role
		/// first among equals).
		/// </summary>
		private List<PBRanker> RankRoles(int stat)
		{
			return RankRoles(role => Stat(role, stat));
		}

		/// <summary>
		/// Every role of the server by a value of it for the events part's rankings (its power, the gold it spent, its
		/// event points): RankRoles under this part's lock.
		/// </summary>
		public List<PBRanker> RankRolesBy(Func<PBRoleInfo, long> valueOf)
		{
			lock (_Lock)
			{
				return RankRoles(valueOf);
			}
		}

		/// <summary>Every role of the server by a value of it (a stat of its role data), highest first (the earlier role first among equals).</summary>
		private List<PBRanker> RankRoles(Func<PBRoleInfo, long> valueOf)
		{
			List<PBRanker> rankers = new List<PBRanker>();
			foreach (Own own in _Roles.Values)
			{
				if (own.Role == null)
				{
					continue;
				}
				PBAlliance alliance = _Alliances.Find(a => a.members.Exists(m => m.role_id == own.Role.role_id));
				rankers.Add(new PBRanker
				{
					role_id = own.Role.role_id, role_name = own.Role.city_name ?? string.Empty, avatar = own.Role.avatar ?? string.Empty, value = valueOf(own.Role),
					allianceId = alliance == null ? 0 : alliance.id, aliance_tag = alliance == null ? string.Empty : alliance.tag, aliance_name = alliance == null ? string.Empty : alliance.name
				});
			}
			rankers.Sort((a, b) => a.value != b.value ? b.value.CompareTo(a.value) : a.role_id.CompareTo(b.role_id));
			return rankers;
		}

		/// <summary>Every alliance by the sum of its members' stat, highest first (the older alliance first among equals).</summary>
		private List<PBRanker> RankAlliances(int stat)
		{
			List<PBRanker> rankers = new List<PBRanker>();
			foreach (PBAlliance alliance in _Alliances)
			{
				double value = 0;
				foreach (PBAllianceMember member in alliance.members)
				{
					Own own;
					if (_Roles.TryGetValue(member.role_id, out own) && own.Role != null)
					{
						value += Stat(own.Role, stat);
					}
				}
				rankers.Add(new PBRanker { role_id = alliance.role_id, role_name = alliance.role_name ?? string.Empty, allianceId = alliance.id, aliance_tag = alliance.tag, aliance_name = alliance.name, aliance_icon = alliance.symbol ?? string.Empty, value = value });
			}
			rankers.Sort((a, b) => a.value != b.value ? b.value.CompareTo(a.value) : a.allianceId.CompareTo(b.allianceId));
			return rankers;
		}

		private static long Stat(PBRoleInfo role, int stat)
		{
			Dictionary<int, long> data = Replies.RoleData(role);
			lock (data)
			{
				long value;
				return data.TryGetValue(stat, out value) ? value : 0;
			}
		}

		/// <summary>
		/// What another role's attribute screen shows (RoleOtherAttrbute): its role data, its place in
		/// each ranking (0 the first), its power (the sum of its ranked ones), kills, name and alliance.
		/// </summary>
		private S2COtherAttbrInfo Attributes(PBRoleInfo role)
		{
			S2COtherAttbrInfo info = new S2COtherAttbrInfo { name = role.city_name ?? string.Empty, avatar = role.avatar ?? string.Empty, avatarCustom = role.avatarCustom ?? string.Empty, vip_level = role.vip_level, loyalty = role.loyalty, title = role.title, point = role.point };
			Dictionary<int, long> data = Replies.RoleData(role);
			lock (data)
			{
				foreach (KeyValuePair<int, long> value in data)
				{
					info.role_datas.Add(new PBRoleData { type = value.Key, data = value.Value });
				}
			}
			info.power = (int)Power(role);
			foreach (int stat in RANKED_STATS)
			{
				info.rankings.Add(new PBIntKeyValue { key = stat, value = RankRoles(stat).FindIndex(r => r.role_id == role.role_id) });
			}
			info.kills = (int)Stat(role, RoleAttributeType.Kills);
			PBAlliance alliance = _Alliances.Find(a => a.members.Exists(m => m.role_id == role.role_id));
			if (alliance != null)
			{
				info.allianceInd = alliance.id;
				info.allianceName = alliance.name;
				info.allianceTag = alliance.tag;
			}
			return info;
		}

		/// <summary>How many donations a member may give when all are back.</summary>
		private static int Donations()
		{
			return int.Parse(ExlField_GameConfig.GetArg1(CONFIG_DONATIONS));
		}

		/// <summary>The donations the role may give now: all, less one for each that is not back yet (as AllianceMgr.GetCanDonateNum counts them).</summary>
		private int DonationsLeft()
		{
			int back;
			_DonationsBack.TryGetValue(RoleId(), out back);
			int each = int.Parse(ExlField_GameConfig.GetArg2(CONFIG_DONATIONS));
			return Math.Max(0, Donations() - (int)Math.Ceiling(Math.Max(0, back - Now()) / (double)each));
		}

		/// <summary>
		/// A donation march that reached the alliance's tower (the world part's): while the alliance
		/// researches a tech whose experience is not full and the role has donations left, the items
		/// donated are taken from the bag (takeItems: item, count) and become the research's
		/// experience (up to what its level needs: then the tech goes up a level), the role's loyalty
		/// and its points in the donation rank; each donation comes back after its time. The donor
		/// gets its donation and its donations left; every member (the donor too) the research's
		/// progress and the donation's record. Null when refused.
		/// </summary>
		public List<KeyValuePair<int, object>> Donate(PBRoleInfo role, int count, Func<int, int, List<KeyValuePair<int, object>>> takeItems)
		{
			lock (_Lock)
			{
				Role = role;
				PBAlliance alliance = InAlliance();
				PBAllianceScienceInfo research = alliance == null ? null : Science(alliance).scienceInfo;
				ExlRow level = research == null || research.scienceId <= 0 ? null : ExlField_SkillCVP.GetRowByIdAndLv(research.scienceId, research.scienceOldLv + 1);
				if (level == null || count <= 0 || count > DonationsLeft() || research.scienceExp >= (int)level.GetRowField(ExlField_SkillCVP.NeedCVPEXP))
				{
					return null;
				}
				List<KeyValuePair<int, object>> replies = takeItems(DONATE_ITEM, -count);
				if (replies == null)
				{
					return null;
				}
				research.scienceExp = Math.Min(research.scienceExp + count, (int)level.GetRowField(ExlField_SkillCVP.NeedCVPEXP));
				if (research.scienceExp >= (int)level.GetRowField(ExlField_SkillCVP.NeedCVPEXP))
				{
					research.scienceLv = research.scienceOldLv + 1;
					PBIntKeyValue tech = Science(alliance).scienceTree.Find(t => t.key == research.scienceId);
					if (tech == null)
					{
						Science(alliance).scienceTree.Add(tech = new PBIntKeyValue { key = research.scienceId });
					}
					tech.value = research.scienceLv;
				}
				Role.loyalty += count;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CLoyaltyUpdate, new PBLongKeyValue { key = RoleId(), value = Role.loyalty }));
				PBAllianceMember member = Member(alliance);
				member.lastDonate.donateNum += count;
				member.lastDonate.loyalty += count;
				member.lastDonate.exp += count;
				replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceSelfDonate, member.lastDonate));
				int back;
				_DonationsBack.TryGetValue(RoleId(), out back);
				_DonationsBack[RoleId()] = Math.Max(back, Now()) + count * int.Parse(ExlField_GameConfig.GetArg2(CONFIG_DONATIONS));
				replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceCVPDonateNew, new S2CAllianceDonate { cd = _DonationsBack[RoleId()], leftTimes = DonationsLeft() }));
				Dictionary<long, long> donations;
				if (!_Donations.TryGetValue(alliance.id, out donations))
				{
					donations = _Donations[alliance.id] = new Dictionary<long, long>();
				}
				long given;
				donations.TryGetValue(RoleId(), out given);
				donations[RoleId()] = given + count;
				PBAllianceScienceRecord record = new PBAllianceScienceRecord { donateTime = Now(), roleName = RoleName(), donateNum = count };
				Event(alliance, EVENT_DONATED, RoleName(), count.ToString());
				Science(alliance).record.record.Add(record);
				S2CAllianceScienceNoticDonate notice = new S2CAllianceScienceNoticDonate { scienceInfo = research, record = record };
				ToMembers(alliance, S2C_ActionEnumEnum.S2CAllianceOtherDonate, notice);
				replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceOtherDonate, notice));
				return replies;
			}
		}

		/// <summary>The alliance's donors by the points they donated, most first.</summary>
		private S2CAllianceScienceRank DonateRank(PBAlliance alliance)
		{
			S2CAllianceScienceRank rank = new S2CAllianceScienceRank();
			Dictionary<long, long> donations;
			if (_Donations.TryGetValue(alliance.id, out donations))
			{
				foreach (KeyValuePair<long, long> donation in donations)
				{
					PBAllianceMember member = alliance.members.Find(m => m.role_id == donation.Key);
					rank.rank.Add(new PBRanker { role_id = donation.Key, role_name = member == null ? string.Empty : member.role_name, value = donation.Value });
				}
			}
			rank.rank.Sort((a, b) => b.value.CompareTo(a.value));
			return rank;
		}

		private bool InRoom(long roomId)
		{
			List<PBChatMember> members;
			return _RoomMembers.TryGetValue(roomId, out members) && members.Exists(m => m.role_id == RoleId());
		}

		private PBChatMember RoomMember(long roomId, ChatRoomPower job)
		{
			PBAlliance alliance = InAlliance();
			return new PBChatMember { role_id = RoleId(), role_name = RoleName(), allianceId = alliance == null ? 0 : alliance.id, aliance_tag = alliance == null ? string.Empty : alliance.tag, job = (int)job, join_time = Now(), chatRoomId = roomId, avatar = Avatar() };
		}

		private S2CChatRoomMember RoomMembers(long roomId)
		{
			S2CChatRoomMember members = new S2CChatRoomMember();
			members.member.AddRange(_RoomMembers[roomId]);
			return members;
		}

		/// <summary>
		/// The owner's operations on the room (as the manage screens send them): 0 and 1 dissolve it
		/// (each member is told it is gone), 2 puts a member out (who is told), 3 hands the room to a
		/// member; the changed member list comes back.
		/// </summary>
		private void RoomOperate(C2SOptChatRoom request, List<KeyValuePair<int, object>> replies)
		{
			S2CChatRoomInfo room = _Rooms.Find(r => r.id == request.chatRoom_id);
			if (room == null || room.owner != RoleId())
			{
				return;
			}
			List<PBChatMember> members = _RoomMembers[room.id];
			PBChatMember target = members.Find(m => m.role_id == request.opt_role && m.role_id != RoleId());
			switch (request.opt_type)
			{
				case ROOM_DISSOLVE:
				case ROOM_RESET:
					_Rooms.Remove(room);
					_RoomMembers.Remove(room.id);
					foreach (PBChatMember member in members.FindAll(m => m.role_id != RoleId()))
					{
						PushTo(member.role_id, S2C_ActionEnumEnum.S2CChatRoomDropNotice, new PBLong { value = room.id });
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomQuit, new PBLong { value = room.id }));
					break;
				case ROOM_KICK:
					if (target == null)
					{
						return;
					}
					members.Remove(target);
					PushTo(target.role_id, S2C_ActionEnumEnum.S2CChatRoomBeOutNotice, new PBLong { value = room.id });
					replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomBeOut, RoomMembers(room.id)));
					break;
				case ROOM_HAND_OVER:
					if (target == null)
					{
						return;
					}
					members.Find(m => m.role_id == RoleId()).job = (int)ChatRoomPower.User;
					target.job = (int)ChatRoomPower.Owner;
					room.owner = target.role_id;
					PushTo(target.role_id, S2C_ActionEnumEnum.S2CChatRoomUpDown, RoomMembers(room.id));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CChatRoomUpDown, RoomMembers(room.id)));
					break;
			}
		}

		#region Mail selections, letters and the profile, tracking

		/// <summary>
		/// The chosen mails read (MailUI's read-all) or their rewards claimed (its claim-all: the items, the mails read);
		/// a group's mails after the num the screen holds; a mail shared with the alliance (a line of its chat naming the
		/// mail); a letter translated (one language here: its own text); the country flag of the Flag table chosen; the
		/// rate prompt answered ("later" asks again after COMMENT_LATER_SECONDS); another role's commander (its name,
		/// level, experience, avatar); a track's target found (by its city's land or the land it gathers at, or by role)
		/// and tracked for TRACK_ITEM (or its gold), kept and listed in the watch tower.
		/// </summary>
		private void Letters(int request, byte[] body, List<KeyValuePair<int, object>> replies)
		{
			Own me = Mine();
			switch (request)
			{
				case C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_READ:
				case C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_REWARD:
					S2CReadMailInfos read = new S2CReadMailInfos();
					foreach (long id in Read<C2SMailSelect>(body).mail_id.ids)
					{
						S2CMaillInfo mail = me.Mails.Find(m => m.id == id);
						if (mail == null || (request == C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_REWARD && !mail.have_reward))
						{
							continue;
						}
						if (request == C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_REWARD)
						{
							mail.have_reward = false;
							foreach (PBReward reward in mail.accessory.rewards.rewards.FindAll(r => r.type == REWARD_ITEM))
							{
								replies.Add(AddItem((int)reward.arg1, reward.arg2));
							}
						}
						mail.state = (int)Mail.State.STATE_READ;
						read.id.Add(id);
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CSelectOpenAll, read));
					if (request == C2S_ActionEnumEnum.C2S_MAIL_MULTIPLE_REWARD)
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CSelectGetAll, new S2CRewardMailInfos()));
					}
					break;
				case C2S_ActionEnumEnum.C2S_MAIL_GROUP_LOAD_MORE:
					C2SMailGroupLoad more = Read<C2SMailGroupLoad>(body);
					S2CGroupMail group = Group(more.group, more.arg);
					group.mails.RemoveRange(0, Math.Min(Math.Max(more.num, 0), group.mails.Count));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CMailListLoadMore, group));
					break;
				case C2S_ActionEnumEnum.C2S_MAIL_SHARE:
					S2CMaillInfo shared = me.Mails.Find(m => m.id == Read<PBLong>(body).value);
					PBAlliance alliance = InAlliance();
					if (shared != null && alliance != null)
					{
						PBChatMessage line = new PBChatMessage { type = (int)ResChat.Alliance, content = shared.title ?? string.Empty, mail_id = shared.id, role_id = RoleId(), role_name = RoleName(), avatar = Avatar(), time = Now(), isfinsh = true, allianceId = alliance.id, aliance_tag = alliance.tag, aliance_name = alliance.name, chatId = ++_NextId };
						alliance.chat_record.message.Add(line);
						ToMembers(alliance, S2C_ActionEnumEnum.S2CChatUpdate, line);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CChatUpdate, line));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CShareSuccessResp, null));
					}
					break;
				case C2S_ActionEnumEnum.C2S_TRANSLATE_TEXT:
					C2STranslateText translate = Read<C2STranslateText>(body);
					S2CMaillInfo letter = translate.textType == TRANSLATE_MAIL ? me.Mails.Find(m => m.id == translate.textId) : null;
					replies.Add(Reply(S2C_ActionEnumEnum.s2cTranslationText, new S2CTranslateText { textType = translate.textType, textId = translate.textId, sourceLang = translate.targetLang, targetLang = translate.targetLang, targetText = letter == null ? string.Empty : letter.content }));
					break;
				case C2S_ActionEnumEnum.C2S_CHANGE_COUNTRY_FLAG:
					string flag = Read<C2SChangeCountryFlag>(body).targetCountryFlag;
					if (Role != null && !string.IsNullOrEmpty(ExlField_Flag.GetName(flag)))
					{
						S2CChangeCountryFlag changed = new S2CChangeCountryFlag { nowCountryFlag = flag, oldCountryFlag = Role.countryFlag };
						Role.countryFlag = flag;
						replies.Add(Reply(S2C_ActionEnumEnum.s2cChangeCountryFlag, changed));
					}
					break;
				case C2S_ActionEnumEnum.C2S_CRITICIZE:
					if (Role != null)
					{
						Role.criticize = Read<PBInt>(body).value;
						Role.criticizeLaterCD = Role.criticize == COMMENT_LATER ? Now() + COMMENT_LATER_SECONDS : 0;
						replies.Add(Reply(S2C_ActionEnumEnum.S2CComment, new S2CCriticizeInfo { criticize = Role.criticize, criticizeLaterCD = Role.criticizeLaterCD }));
					}
					break;
				case C2S_ActionEnumEnum.C2S_SHOW_OTHER_HERO:
					// key the user, value the role shown
					Own hero;
					if (_Roles.TryGetValue(Read<PBLongKeyValue>(body).value, out hero) && hero.Role != null)
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2COtherHeroInfo, new S2CHeroInfo { name = hero.Role.city_name ?? string.Empty, level = hero.Role.level, exp = hero.Role.experience, avatar = hero.Role.avatar ?? string.Empty, openGrid = new PBInts() }));
					}
					break;
				case C2S_ActionEnumEnum.C2S_TRACK_LOCAL:
					// type 1 a land (the city standing there, or the role gathering there), 2 a role; target 0: none found
					C2STrackByPointOrRoleId where = Read<C2STrackByPointOrRoleId>(body);
					Own found = Other(where.type == 2 ? where.roleId : _HeldBy != 0 ? _HeldBy : CityAt(where.point));
					S2CTrackLocal local = new S2CTrackLocal();
					if (found != null && found.Role.point != null)
					{
						PBAlliance theirs = _Alliances.Find(a => a.members.Exists(m => m.role_id == found.Role.role_id));
						local = new S2CTrackLocal { target = 1, track_role_id = found.Role.role_id, name = found.Role.city_name ?? string.Empty, allianceName = theirs == null ? string.Empty : theirs.name, allianceTag = theirs == null ? string.Empty : theirs.tag, point = found.Role.point };
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAddTrackingPosition, local));
					break;
				case C2S_ActionEnumEnum.C2S_TRACK:
					// a track (or its renewal) of a role of this server, for the item or its gold
					C2STrack track = Read<C2STrack>(body);
					Own tracked = Other(track.track_role_id);
					if (tracked != null && PayItemOrGold(AddItems, Role, TRACK_ITEM, replies))
					{
						me.Tracks[tracked.Role.role_id] = new S2CWatchInfo { type = WATCH_TRACK, id = tracked.Role.role_id, track = new S2CTrackInfo { trackRoleId = tracked.Role.role_id, totalTime = (int)ExlDataMgr.Item.GetRowById(TRACK_ITEM).GetRowField(ExlField_Item.Arg1) } };
						me.TrackedSince[tracked.Role.role_id] = Now();
						replies.Add(Reply(S2C_ActionEnumEnum.S2CUpdateWatchTowerInfo, Tracked(me, tracked.Role.role_id)));
					}
					break;
			}
		}

		/// <summary>A role of the server whose city stands at the land; 0 for none.</summary>
		private long CityAt(PBPoint point)
		{
			foreach (Own own in _Roles.Values)
			{
				if (point != null && own.Role != null && own.Role.point != null && own.Role.point.x == point.x && own.Role.point.y == point.y)
				{
					return own.Role.role_id;
				}
			}
			return 0;
		}

		/// <summary>A track as the watch tower shows it now: the tracked role's name, alliance and city, the time gone.</summary>
		private S2CWatchInfo Tracked(Own own, long roleId)
		{
			S2CWatchInfo watch = own.Tracks[roleId];
			Own tracked = Other(roleId);
			PBAlliance theirs = _Alliances.Find(a => a.members.Exists(m => m.role_id == roleId));
			watch.track.name = tracked == null ? string.Empty : tracked.Role.city_name ?? string.Empty;
			watch.track.point = tracked == null ? null : tracked.Role.point;
			watch.track.allianceName = theirs == null ? string.Empty : theirs.name;
			watch.track.allianceTag = theirs == null ? string.Empty : theirs.tag;
			watch.track.time = Now() - own.TrackedSince[roleId];
			return watch;
		}

		/// <summary>The role's tracks that last still, as the watch tower lists them at its entry (S2CEnterGameTrack).</summary>
		public S2CTrack Tracks(PBRoleInfo role)
		{
			lock (_Lock)
			{
				Role = role;
				Own me = Mine();
				S2CTrack tracks = new S2CTrack();
				foreach (long tracked in new List<long>(me.Tracks.Keys))
				{
					if (Now() - me.TrackedSince[tracked] >= me.Tracks[tracked].track.totalTime)
					{
						me.Tracks.Remove(tracked);
						me.TrackedSince.Remove(tracked);
					}
					else
					{
						tracks.watch.Add(Tracked(me, tracked));
					}
				}
				return tracks;
			}
		}

		#endregion

		#region The alliance's lists and actions, the tower's hold on a city

		/// <summary>
		/// The alliance's block lists (players, alliances) and its sent invitations; the alliances that invited the role;
		/// another alliance's members; an alliance's statistics (its members' sums of the RoleStats shown for alliances,
		/// its places among the alliances in the Stats ranked for them); a comment posted on an alliance's wall (the
		/// poster's answer, the wall's members told, the wall listed); the role's alliance's event log; a quick join into
		/// the first alliance open to all; another role's power and logout time for the tower popup; a city expelled from
		/// the tower's range (as WorldResInfo shows the button: the rank's AllianceLimit row, the range of the alliance's
		/// gift level, GameConfig's CanKickOut of its hours away and power): its role id, which the world part moves.
		/// </summary>
		private long AllianceLists(int request, byte[] body, List<KeyValuePair<int, object>> replies)
		{
			PBAlliance mine = InAlliance();
			switch (request)
			{
				case C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_PLAYER_LIST:
					S2CPlayerInfoList blocked = new S2CPlayerInfoList();
					if (mine != null)
					{
						blocked.players.AddRange(ListOf(_Blocked, mine.id));
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBlockPlayerList, blocked));
					break;
				case C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_LIST:
					S2CAllianceList blockedAlliances = new S2CAllianceList();
					if (mine != null)
					{
						blockedAlliances.allianceList.AddRange(_Alliances.FindAll(a => ListOf(_BlockedAlliances, mine.id).Contains(a.id)));
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceBlockList, blockedAlliances));
					break;
				case C2S_ActionEnumEnum.C2S_ALLIANCE_INVITED_LIST:
					S2CPlayerInfoList invited = new S2CPlayerInfoList();
					if (mine != null)
					{
						invited.players.AddRange(ListOf(_Invited, mine.id));
					}
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceSentInvitedResp, invited));
					break;
				case C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_INVITED:
					S2CAllianceList inviting = new S2CAllianceList();
					inviting.allianceList.AddRange(_Alliances.FindAll(a => ListOf(_Invited, a.id).Exists(p => p.role_id == RoleId())).ConvertAll(Powered));
					replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceInvitedMyApplyList, inviting));
					break;
				case C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MEMBERS:
					PBAlliance listed = _Alliances.Find(a => a.id == Read<PBLongIntKeyValue>(body).key);
					if (listed != null)
					{
						S2CAllianceMemberList members = new S2CAllianceMemberList { alliance_role_id = listed.role_id, alliance_role_name = listed.role_name };
						members.allianceMemberList.AddRange(Powered(listed).members);
						replies.Add(Reply(S2C_ActionEnumEnum.S2COtherAllianceMemberInfo, members));
					}
					break;
				case C2S_ActionEnumEnum.C2S_ALLIANCE_STAT_INFO:
					PBAlliance counted = _Alliances.Find(a => a.id == Read<PBLongIntKeyValue>(body).key);
					if (counted != null)
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceStatInfo, Stats(counted)));
					}
					break;
				case C2S_ActionEnumEnum.C2S_ALLIANCE_POST_COMMENT:
					PBStringKeyValue post = Read<PBStringKeyValue>(body);
					long wallId;
					PBAlliance wall = long.TryParse(post.key, out wallId) ? _Alliances.Find(a => a.id == wallId) : null;
					if (wall != null && !string.IsNullOrEmpty(post.value))
					{
						PBAllianceComment comment = new PBAllianceComment { avatar = Avatar(), save_alliance_id = mine == null ? 0 : mine.id, save_alliance_tag = mine == null ? string.Empty : mine.tag, save_alliance_name = mine == null ? string.Empty : mine.name, save_role_name = RoleName(), message = post.value, create_time = Now() };
						ListOf(_Comments, wall.id).Add(comment);
						wall.total_comment_count = wall.comment_count = ListOf(_Comments, wall.id).Count;
						S2CAllianceCommentList comments = new S2CAllianceCommentList();
						comments.comments.AddRange(ListOf(_Comments, wall.id));
						comments.comments.Reverse();
						ToMembers(wall, S2C_ActionEnumEnum.S2CAllianceCommentAddResp, comment);
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAlliancePostCommentSuccess, comment));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceCommentListResp, comments));
					}
					break;
				case C2S_ActionEnumEnum.C2S_GET_ALLIANCE_EVENT:
					// the whole log, newest first: the screen puts it in place of its list
					if (mine != null)
					{
						S2CAllianceEvent log = new S2CAllianceEvent();
						log.allianceEvent.AddRange(ListOf(_Events, mine.id));
						log.allianceEvent.Reverse();
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceEvent, log));
					}
					break;
				case C2S_ActionEnumEnum.C2S_ALLIANCE_SYS_JOIN_NEW:
					PBAlliance open = mine != null ? null : _Alliances.Find(a => a.recruit_state == 0 && !ListOf(_Blocked, a.id).Exists(p => p.role_id == RoleId()));
					if (mine == null && open == null)
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CErrorCode, new S2CErrorCode { code = NO_OPEN_ALLIANCE }));
					}
					else if (open != null)
					{
						PBAllianceMember newcomer = AddMember(open, 1);
						ToMembers(open, S2C_ActionEnumEnum.S2CAllianceNoticeMember, Powered(newcomer));
						replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceJoinSuccess, Powered(open)));
					}
					break;
				case C2S_ActionEnumEnum.C2S_OTHER_FORCE_TOWER_ATTR:
					Own near = Other(Read<PBLong>(body).value);
					if (near != null)
					{
						replies.Add(Reply(S2C_ActionEnumEnum.S2CJudgeKickOutFromTower, new S2COtherForceTowerAttr { power = (int)Power(near.Role), last_logout_time = LoggedOut(near.Role) }));
					}
					break;
				case C2S_ActionEnumEnum.C2S_CVP_EXPEL:
					Own expelled = Other(Read<PBLong>(body).value);
					if (mine != null && mine.towerPoint != null && expelled != null && expelled.Role.point != null && !mine.members.Exists(m => m.role_id == expelled.Role.role_id)
						&& ExlField_AllianceLimit.GetAllianceLimitRank(LIMIT_EXPEL, Member(mine).rank) == 1
						&& Math.Max(Math.Abs(expelled.Role.point.x - mine.towerPoint.x), Math.Abs(expelled.Role.point.y - mine.towerPoint.y)) <= ExlField_AllianceGiftLv.GetAllianceTowerRange(mine.gift_level)
						&& ExlField_GameConfig.CanKickOut((Now() - LoggedOut(expelled.Role)) / 3600, Power(expelled.Role)))
					{
						return expelled.Role.role_id;
					}
					break;
			}
			return 0;
		}

		/// <summary>
		/// An officer's invitation (extend1 "0") of a player in no alliance, who is told how many he has, or its
		/// withdrawal ("1"); an officer's block (extend1 "0" a player, else an alliance; extend2 "0" block, else
		/// unblock). Answered as the screens read it (S2CAllianceOptResp: extend the kind, extend1 the way).
		/// </summary>
		private void InviteOrBlock(PBAlliance alliance, C2SAllianceOperate request, List<KeyValuePair<int, object>> replies)
		{
			long id = request.be_operated_role_id;
			Own player = Other(id);
			if (Member(alliance).rank < OFFICER_RANK)
			{
				return;
			}
			S2CAllianceOperate done = new S2CAllianceOperate { opt_type = request.opt_type, be_opt_role_id = id, name = request.name };
			if (request.opt_type == (int)EConstants.OPT_TYPE_INVITE)
			{
				List<PBPlayerInfo> invited = ListOf(_Invited, alliance.id);
				if (request.extend1 == "0" && (player == null || _Alliances.Exists(a => a.members.Exists(m => m.role_id == id)) || invited.Exists(p => p.role_id == id)))
				{
					return;
				}
				invited.RemoveAll(p => p.role_id == id);
				if (request.extend1 == "0")
				{
					invited.Add(new PBPlayerInfo { role_id = id, role_name = player.Role.city_name ?? string.Empty, avatar = player.Role.avatar ?? string.Empty, power = Power(player.Role) });
				}
				done.extend = request.extend1 == "0" ? "0" : "1";
				done.extend1 = "1";
				if (player != null)
				{
					PushTo(id, S2C_ActionEnumEnum.S2CAllianceInviteSendCount, new PBIntKeyValue { key = new List<List<PBPlayerInfo>>(_Invited.Values).FindAll(l => l.Exists(p => p.role_id == id)).Count });
				}
			}
			else
			{
				if (request.extend1 == "0" && request.extend2 == "0" && player == null)
				{
					return;
				}
				if (request.extend1 == "0")
				{
					ListOf(_Blocked, alliance.id).RemoveAll(p => p.role_id == id);
					if (request.extend2 == "0")
					{
						ListOf(_Blocked, alliance.id).Add(new PBPlayerInfo { role_id = id, role_name = player.Role.city_name ?? string.Empty, avatar = player.Role.avatar ?? string.Empty, power = Power(player.Role) });
					}
				}
				else
				{
					ListOf(_BlockedAlliances, alliance.id).Remove(id);
					if (request.extend2 == "0" && _Alliances.Exists(a => a.id == id))
					{
						ListOf(_BlockedAlliances, alliance.id).Add(id);
					}
				}
				done.extend = request.extend1;
				done.extend1 = request.extend2;
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CAllianceOptResp, done));
		}

		/// <summary>An alliance's statistics: its members' sums of the RoleStats shown for alliances, its places (0 the first) among the alliances in the Stats ranked for them.</summary>
		private S2CAllianceStat Stats(PBAlliance alliance)
		{
			S2CAllianceStat stats = new S2CAllianceStat();
			for (int i = 0; i < ExlDataMgr.RoleStats.GetRowCount(); i++)
			{
				ExlRow line = ExlDataMgr.RoleStats.GetRowByIndex(i);
				if ((int)line.GetRowField(ExlField_RoleStats.Show_Alliance) == 1)
				{
					int stat = (int)line.GetRowField(ExlField_RoleStats.StatsID);
					long sum = 0;
					alliance.members.FindAll(m => _Roles.ContainsKey(m.role_id) && _Roles[m.role_id].Role != null).ForEach(m => sum += Stat(_Roles[m.role_id].Role, stat));
					stats.stats.Add(new PBRoleData { type = stat, data = sum });
				}
			}
			for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
			{
				ExlRow line = ExlDataMgr.Stats.GetRowByIndex(i);
				if (int.Parse(line.GetRowField(ExlField_Stats.Alliance_Rank).ToString()) == 1)
				{
					int stat = int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString());
					stats.rankings.Add(new PBIntKeyValue { key = stat, value = RankAlliances(stat).FindIndex(a => a.allianceId == alliance.id) });
				}
			}
			return stats;
		}

		/// <summary>When the role left the game: its logoutTime after its last entry, else (in the game) now.</summary>
		private int LoggedOut(PBRoleInfo role)
		{
			int entered;
			_Entered.TryGetValue(role.role_id, out entered);
			return role.logoutTime >= entered && role.logoutTime > 0 ? role.logoutTime : Now();
		}

		/// <summary>An event of the alliance's log: its AllianceInfo row, the names and numbers its text takes.</summary>
		private void Event(PBAlliance alliance, int eventId, params string[] args)
		{
			PBAllianceEvent logged = new PBAllianceEvent { event_id = eventId, create_time = Now() };
			logged.@params.AddRange(args);
			ListOf(_Events, alliance.id).Add(logged);
		}

		/// <summary>What an alliance keeps in one of the per-alliance lists (a new one at first).</summary>
		private static List<T> ListOf<T>(Dictionary<long, List<T>> byAlliance, long allianceId)
		{
			List<T> kept;
			if (!byAlliance.TryGetValue(allianceId, out kept))
			{
				kept = byAlliance[allianceId] = new List<T>();
			}
			return kept;
		}

		#endregion

		private string RoleName()
		{
			return Role == null ? string.Empty : Role.city_name;
		}

		private string Avatar()
		{
			return Role == null || Role.avatar == null ? string.Empty : Role.avatar;
		}

		private long RoleId()
		{
			return Role == null ? 0 : Role.role_id;
		}

		#region The other parts' mails

		/// <summary>A system mail with items to take (C2S_MAIL_DELIVER_REWARD) put in the role's mailbox (the events part's rankings' rewards): its push, S2CMailGroupNew.</summary>
		public KeyValuePair<int, object> SystemMail(PBRoleInfo role, string title, string content, List<PBReward> items)
		{
			lock (_Lock)
			{
				S2CMaillInfo mail = new S2CMaillInfo { id = ++_NextId, group = SYSTEM_GROUP, title = title, content = content, time = Now(), have_reward = true };
				mail.accessory = new S2CAccessory { rewards = new S2CActivityRewards() };
				mail.accessory.rewards.rewards.AddRange(items);
				Of(role).Mails.Add(mail);
				return Reply(S2C_ActionEnumEnum.S2CMailGroupNew, mail);
			}
		}

		#endregion
	}
}
