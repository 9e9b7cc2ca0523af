// The social jobs through the game's own request senders (GameSendMsg, as the mail, chat and
// ranking screens send them) and reply handlers (GameProcessMsg), against the game server
// stand-in's social part (stubs/GameServer/SocialHandlers): rankings, the mailbox, chat, chat
// rooms and the block list, and the managers' own rules.
using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using net_pb;
using Xunit;

public class SocialTests : GameSession
{
	public SocialTests()
	{
		EnterGame("device-social-test");
		// as S2CAfterEnterGame does
		Game.ChatMgr.Init();
	}

	/// <summary>
	/// The ranking screen asks for the rankings: the first of each stat lands in RankingMgr.userDict;
	/// a stat's detail (RankingDetailShow) lands in rankDetail.
	/// </summary>
	[Fact]
	public void RankingsAndDetailReachTheRankingManager()
	{
		Game.RankingMgr.userDict.Clear();
		Assert.True(GameSendMsg.C2SSendRankings());
		Assert.True(Pump(() => Game.RankingMgr.userDict.Count == SocialHandlers.RANKED_STATS.Length));
		Assert.True(Game.RankingMgr.userDict.ContainsKey(35));

		Assert.True(GameSendMsg.C2SSendRankingDetail(1, 35));
		Assert.True(Pump(() => Game.RankingMgr.rankDetail != null && Game.RankingMgr.rankDetail.myRanking == 1));
		Assert.Single(Game.RankingMgr.rankDetail.ranker);
	}

	/// <summary>
	/// Opening the mailbox gives the group list and the unread count (the welcome mail); opening
	/// the group gives its mails; reading the mail clears the unread count.
	/// </summary>
	[Fact]
	public void MailboxListReadAndUnreadCount()
	{
		Assert.True(GameSendMsg.MailInit(0));
		Assert.True(Pump(() => Game.MailMgr.GetGroupNotCountByType(SocialHandlers.SYSTEM_GROUP, 0) == 1));
		Assert.Equal(1, Game.MailMgr.InboxCount);
		Assert.Equal(1, Game.MailMgr.GetGroupCountByType(SocialHandlers.SYSTEM_GROUP, 0));

		Assert.True(GameSendMsg.MailGroupOpen(SocialHandlers.SYSTEM_GROUP, 0));
		Assert.True(Pump(() => Game.MailMgr.GetGroupIsOpenedByType(SocialHandlers.SYSTEM_GROUP, 0) == 1));
		MailGroupInfo group = Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.SYSTEM_GROUP, 0)];
		S2CMaillInfo welcome = group.GroupMail.mails[0];
		Assert.True(welcome.have_reward);

		Assert.True(GameSendMsg.MailOpen(welcome.id));
		Assert.True(Pump(() => Game.MailMgr.InboxCount == 0));
		Assert.Equal((int)Mail.State.STATE_READ, group.GroupMail.mails[0].state);
	}

	/// <summary>
	/// A sent mail is kept in its group; deleting it (MailOnceDelete, as the mail screens do) takes
	/// it out of the group again.
	/// </summary>
	[Fact]
	public void SentMailIsKeptAndDeleted()
	{
		S2CMaillInfo sent = null;
		Game.OnMailSend onSend = m => sent = m;
		Singleton<Game>.Instance.MailSend += onSend;
		try
		{
			Assert.True(GameSendMsg.MailSend(0, 99, "title", "content"));
			Assert.True(Pump(() => sent != null));
		}
		finally
		{
			Singleton<Game>.Instance.MailSend -= onSend;
		}
		int count = Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, 0);
		Assert.True(count >= 1);

		Game.MailMgr.MailOnceDelete(sent.id);
		Assert.True(Pump(() => Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, 0) == count - 1));
	}

	/// <summary>
	/// Taking a mail's reward: the server answers and the game's reward event fires.
	/// </summary>
	[Fact]
	public void TakingTheRewardOfAMail()
	{
		bool rewarded = false;
		Game.OnS2CGetRewardRet onReward = () => rewarded = true;
		Singleton<Game>.Instance.MailGetRewardEvent += onReward;
		try
		{
			Assert.True(GameSendMsg.MailDeliverReward(1));
			Assert.True(Pump(() => rewarded));
		}
		finally
		{
			Singleton<Game>.Instance.MailGetRewardEvent -= onReward;
		}
	}

	/// <summary>World chat: the sent line comes back and is kept in the kingdom list.</summary>
	[Fact]
	public void WorldChatLineIsKept()
	{
		Assert.True(GameSendMsg.C2SChatSend((int)ResChat.KingDom, "hello"));
		Assert.True(Pump(() => Game.ChatMgr.KingdomChatList.Exists(m => m.content == "hello")));
	}

	/// <summary>A created chat room is listed with no unread lines and the welcome still to show; quitting removes it.</summary>
	[Fact]
	public void ChatRoomCreateAndQuit()
	{
		Assert.True(GameSendMsg.C2SChatCreatRoom("room", "welcome"));
		Assert.True(Pump(() => Game.ChatMgr.ChatRoomList.Exists(r => r.name == "room")));
		long id = Game.ChatMgr.ChatRoomList.Find(r => r.name == "room").id;
		Assert.Equal(0, Game.ChatMgr.Count[id]);
		Assert.Equal(1, Game.ChatMgr.FristIn[id]);

		Assert.True(GameSendMsg.C2SChatRoomQuit(id));
		Assert.True(Pump(() => !Game.ChatMgr.ChatRoomList.Exists(r => r.id == id)));
		Assert.False(Game.ChatMgr.Count.ContainsKey(id));
	}

	/// <summary>A blocked player's lines are hidden (Chating.IfShowMessage) until unblocked.</summary>
	[Fact]
	public void BlockListHidesMessagesUntilUnblocked()
	{
		PBChatMessage line = new PBChatMessage { type = (int)ResChat.Alliance, role_id = 77 };
		Assert.True(GameSendMsg.C2SFriendBlock(77, "other", "", "", 10));
		Assert.True(Pump(() => Game.FriendMgr.BlockList.Exists(b => b.roleId == 77)));
		Assert.False(Chating.IfShowMessage(line));

		Assert.True(GameSendMsg.C2SFriendUnblock(77));
		Assert.True(Pump(() => !Game.FriendMgr.BlockList.Exists(b => b.roleId == 77)));
		Assert.True(Chating.IfShowMessage(line));
	}

	/// <summary>
	/// A private line counts as unread unless that contact's chat is the one open.
	/// </summary>
	[Fact]
	public void ContactLinesCountAsUnreadOnlyWhenTheirChatIsClosed()
	{
		Game.ChatMgr.type = 0;
		Game.ChatMgr.ChatUpdate(new PBChatMessage { type = (int)ChatType.CHAT_TYPE_FRIEND, role_id = 5, content = "a" });
		Assert.Equal(1, Game.ChatMgr.Count[5]);
		Assert.Equal(1, Game.ChatMgr.ContactChatCount);

		Game.ChatMgr.type = (int)ChatType.CHAT_TYPE_FRIEND;
		Game.ChatMgr.ID = 5;
		Game.ChatMgr.ChatUpdate(new PBChatMessage { type = (int)ChatType.CHAT_TYPE_FRIEND, role_id = 5, content = "b" });
		Assert.Equal(1, Game.ChatMgr.Count[5]);
		Assert.Equal(2, Game.ChatMgr.ChatList[5].Count);
	}

	/// <summary>Creating an alliance (the create screen's request) makes the role its leader in AllianceMgr.</summary>
	[Fact]
	public void CreatedAllianceIsTheRolesAlliance()
	{
		Assert.True(GameSendMsg.C2SCreatAlliance("Blue Fleet", "BF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Blue Fleet"));
		Assert.True(Game.AlliancesMgr.AllianceState);
		Assert.Equal(SocialHandlers.LEADER_RANK, Game.AlliancesMgr.AllianceInfo.members.Find(m => m.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id).rank);
	}

	/// <summary>Joining the alliance that exists (the join list's button) makes it the role's alliance.</summary>
	[Fact]
	public void JoinedAllianceIsTheRolesAlliance()
	{
		Assert.True(GameSendMsg.C2SAllianceJoin(SocialHandlers.OLD_ALLIANCE_ID));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.id == SocialHandlers.OLD_ALLIANCE_ID));
		Assert.Equal(2, Game.AlliancesMgr.AllianceInfo.members_num);
	}

	/// <summary>Renaming the role changes the city name the game holds.</summary>
	[Fact]
	public void RenameChangesTheRolesName()
	{
		Assert.True(GameSendMsg.C2SChangeName("Renamed"));
		Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.city_name == "Renamed"));
	}

	/// <summary>Going back to the normal avatar drops the uploaded one.</summary>
	[Fact]
	public void NormalAvatarDropsTheUploadedOne()
	{
		Singleton<Game>.Instance.ClientRoleInfo.avatarCustom = "uploaded.png";
		Assert.True(GameSendMsg.C2SNormalPhoto());
		Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.avatarCustom == string.Empty));
	}

	/// <summary>Deleting mails the manager does not hold changes no count.</summary>
	[Fact]
	public void DeletingUnknownMailChangesNothing()
	{
		int inbox = Game.MailMgr.InboxCount;
		PBLongs ids = new PBLongs();
		ids.ids.Add(long.MaxValue);
		Game.MailMgr.MailDeleteUpdate(ids);
		Assert.Equal(inbox, Game.MailMgr.InboxCount);
	}
}
