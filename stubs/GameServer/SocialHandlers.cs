// Stands in for the game server's social part (not rebuilt): the mailbox of the role (a welcome
// mail with a reward, then what it sends), chat (every message goes back to its sender), chat
// rooms, the block list, the rankings of the role, alliances (one that exists already, and the
// ones the role creates) and the role's name and avatar. Answer(request id, body) gives the replies
// (reply id, message) of one request, from the request and this state; StandInServer sends them.
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;

namespace GameServer
{
	public class SocialHandlers
	{
		/// <summary>Mail group of the system mails and of the mails the role sends.</summary>
		public const int SYSTEM_GROUP = 1;
		public const int PLAYER_GROUP = 2;

		/// <summary>Stats the role is ranked in (building, technology, ship, carrier, plane power).</summary>
		public static readonly int[] RANKED_STATS = { 35, 36, 37, 38, 39 };

		/// <summary>The alliance that exists on the server before the role comes.</summary>
		public const long OLD_ALLIANCE_ID = 1000;

		/// <summary>Rank of an alliance's leader; new members come in at rank 1.</summary>
		public const int LEADER_RANK = 5;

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
			C2S_ActionEnumEnum.C2S_CHANGE_NAME,
			C2S_ActionEnumEnum.C2S_AVATAR_RESET,
		};

		/// <summary>The role that sent the request being answered.</summary>
		private PBRoleInfo Role;

		private readonly object _Lock = new object();
		private readonly List<S2CMaillInfo> _Mails = new List<S2CMaillInfo>();
		private readonly List<S2CChatRoomInfo> _Rooms = new List<S2CChatRoomInfo>();
		private readonly List<S2CFriendBlock> _Blocks = new List<S2CFriendBlock>();
		private readonly List<PBAlliance> _Alliances = new List<PBAlliance>();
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
			_Mails.Add(welcome);
			PBAlliance old = new PBAlliance { id = OLD_ALLIANCE_ID, name = "Harbor Guard", tag = "HG", role_id = OLD_ALLIANCE_ID, role_name = "Admiral" };
			old.members.Add(new PBAllianceMember { role_id = OLD_ALLIANCE_ID, role_name = "Admiral", alliance_id = OLD_ALLIANCE_ID, rank = LEADER_RANK });
			old.members_num = 1;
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
							replies.Add(Reply(S2C_ActionEnumEnum.S2CDeliverRewardReturn, null));
						}
						break;
					case C2S_ActionEnumEnum.C2S_CHAT:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CChatUpdate, Chat(Read<C2SChat>(body))));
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
							PBAlliance alliance = new PBAlliance { id = ++_NextId, name = created.name, tag = created.tag, symbol = created.symbol, role_id = RoleId(), role_name = RoleName() };
							_Alliances.Add(alliance);
							AddMember(alliance, LEADER_RANK);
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
					case C2S_ActionEnumEnum.C2S_CHANGE_NAME:
						PBString name = Read<PBString>(body);
						if (Role != null && !string.IsNullOrEmpty(name.value))
						{
							Role.city_name = name.value;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CChangeName, name));
						}
						break;
					case C2S_ActionEnumEnum.C2S_AVATAR_RESET:
						if (Role != null)
						{
							Role.avatarCustom = string.Empty;
							replies.Add(Reply(S2C_ActionEnumEnum.s2cChangePhoto, new S2CRoleAvatarInfo { avatar = Role.avatar, avatarCustom = string.Empty }));
						}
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
			foreach (int groupId in new int[] { SYSTEM_GROUP, PLAYER_GROUP })
			{
				S2CGroupMail group = Group(groupId, 0);
				if (group.mails.Count == 0)
				{
					continue;
				}
				S2CGroupMail head = new S2CGroupMail { group = groupId, arg = 0 };
				head.mails.Add(group.mails[0]);
				heads.groupMails.Add(head);
				counts.entry.Add(new S2CGroupMailNoReadNum { group = groupId, arg = 0, num = group.mails.Count });
				unread.entry.Add(new S2CGroupMailNoReadNum { group = groupId, arg = 0, num = group.mails.FindAll(m => m.state == (int)Mail.State.STATE_NONE).Count });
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

		/// <summary>A sent mail goes to the sender's player group; one to the role itself also arrives as new mail.</summary>
		private void Send(C2SSendMail request, List<KeyValuePair<int, object>> replies)
		{
			S2CMaillInfo mail = new S2CMaillInfo();
			mail.id = ++_NextId;
			mail.group = PLAYER_GROUP;
			mail.type = request.type;
			mail.title = request.title;
			mail.content = request.content;
			mail.time = Now();
			mail.from = RoleName();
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

		private PBAlliance InAlliance()
		{
			return _Alliances.Find(a => a.members.Exists(m => m.role_id == RoleId()));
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

		private static int Now()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		private static KeyValuePair<int, object> Reply(int id, object message)
		{
			return new KeyValuePair<int, object>(id, message);
		}

		private static T Read<T>(byte[] body)
		{
			return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body));
		}
	}
}
