// The social jobs through the game's own screens (their buttons' handlers, made where their
// prefabs would be; setup steps and checks may send their requests directly, GameSendMsg) and
// reply handlers (GameProcessMsg), against the game server stand-in's social part
// (stubs/GameServer/SocialHandlers), one for the server: two accounts of one stand-in meet
// (letters, from a thread and the compose form, world, room and private lines, friend invitations
// taken back, refused and accepted, friends deleted, one's alliance listed, found, applied to and joined by the
// other, promoted or kicked while he plays, demoted, handed over, left while the other plays and disbanded,
// rankings of every role by its power and the role's own places, another's attributes); the mailbox, chat, chat
// rooms and their members, contacts and the block list, the alliance (create, join, members, help, gifts, store,
// science and its donation rank and cooldown, the tower placed and moved on the map, the boss summoned and its
// window), the role's name and avatar, and the managers' own rules; mails read, claimed and paged by the screen,
// a report shared, a letter translated, the flag, the rate prompt, another's commander, a city tracked; the
// alliance's block list, invitations, another's members, statistics, comment wall, event log, quick join, a gift
// claimed told to the other member, and the tower popup's ask for a city near it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class SocialTests : GameSession
{
	public SocialTests()
	{
		EnterGame("device-social-test");
		// as S2CAfterEnterGame does
		Game.ChatMgr.Init();
		// each test has a new server, whose mail ids start again and whose role has no items yet
		Game.MailMgr.MailGroupList.Clear();
		Game.MailMgr.InboxCount = Game.MailMgr.ReportsCount = 0;
		Game.ItemsMgr.ItemAllList.Clear();
	}

	/// <summary>
	/// Opening the mailbox (as the PvE chapter screen, PveMissionUI, does when it opens) gives the
	/// group list and the unread count (the welcome mail); the group's mail screen (MailUI) lists
	/// its mail; reading it (the row's click) clears the unread count.
	/// </summary>
	[Fact]
	public void MailboxListReadAndUnreadCount()
	{
		CityScreens();
		Screen<PveMissionUI>();
		Assert.True(Frames(() => Game.MailMgr.GetGroupNotCountByType(SocialHandlers.SYSTEM_GROUP, 0) == 1));
		Assert.Equal(1, Game.MailMgr.InboxCount);
		Assert.Equal(1, Game.MailMgr.GetGroupCountByType(SocialHandlers.SYSTEM_GROUP, 0));

		MailUI list = Mails(SocialHandlers.SYSTEM_GROUP, 0);
		MailList row = null;
		Assert.True(Frames(() => (row = list.MailListParents.GetComponentInChildren<MailList>()) != null));
		MailGroupInfo group = Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.SYSTEM_GROUP, 0)];
		Assert.True(group.GroupMail.mails[0].have_reward);

		row.gameObject.SendMessage("OnClick");
		Assert.True(Frames(() => Game.MailMgr.InboxCount == 0));
		Assert.Equal((int)Mail.State.STATE_READ, group.GroupMail.mails[0].state);
	}

	/// <summary>
	/// A letter to the role itself (its thread's send button, MailPlayerInboxPlayer) is kept in the
	/// thread, sent and received; the thread's mail screen (MailUI) with every row chosen deletes
	/// the read one (the sent) and keeps the unread one.
	/// </summary>
	[Fact]
	public void SentMailIsKeptAndDeleted()
	{
		long self = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		CityScreens();
		Thread(self, "a note to self");
		Assert.True(Frames(() => Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, self) == 2));
		MailUI list = Mails(SocialHandlers.PLAYER_GROUP, self);
		Assert.True(Frames(() => list.MailListParents.GetComponentsInChildren<MailList>().Length == 2));
		list.OnClickSeleteAllBtn();
		list.OnClickDeleteMailBtn();
		Assert.True(Frames(() => Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, self) == 1));
		Assert.Equal((int)Mail.State.STATE_NONE, Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.PLAYER_GROUP, self)].GroupMail.mails[0].state);
	}

	/// <summary>
	/// A letter to the alliance (the compose form, MailSend, opened for the alliance) is refused
	/// without one; in one it goes to the alliance's thread.
	/// </summary>
	[Fact]
	public void AllianceLetterNeedsAnAlliance()
	{
		S2CMaillInfo sent = null;
		Game.OnMailSend onSend = m => sent = m;
		Singleton<Game>.Instance.MailSend += onSend;
		try
		{
			CityScreens();
			Compose(MailSendType.MailAllianceSend, string.Empty, "alone");
			AnsweredSoFar();
			Assert.Null(sent);

			JoinOldAlliance();
			Compose(MailSendType.MailAllianceSend, string.Empty, "to all");
			Assert.True(Frames(() => sent != null && sent.content == "to all"));
		}
		finally
		{
			Singleton<Game>.Instance.MailSend -= onSend;
		}
		Assert.Equal(SocialHandlers.ALLIANCE_GROUP, sent.group);
		Assert.Equal(sent.id, Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.ALLIANCE_GROUP, 0)].CurShowInfo.id);
	}

	/// <summary>
	/// Taking a mail's reward gives its items and fires the game's reward event; the reward is
	/// given once.
	/// </summary>
	[Fact]
	public void TakingTheRewardOfAMail()
	{
		Assert.True(GameSendMsg.MailGroupOpen(SocialHandlers.SYSTEM_GROUP, 0));
		Assert.True(Pump(() => Game.MailMgr.GetGroupIsOpenedByType(SocialHandlers.SYSTEM_GROUP, 0) == 1));
		S2CMaillInfo welcome = Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.SYSTEM_GROUP, 0)].GroupMail.mails[0];
		PBReward item = welcome.accessory.rewards.rewards.Find(r => r.type == SocialHandlers.REWARD_ITEM);
		int had = Game.ItemsMgr.ItemOwnCount((int)item.arg1);

		int rewarded = 0;
		Game.OnS2CGetRewardRet onReward = () => rewarded++;
		Singleton<Game>.Instance.MailGetRewardEvent += onReward;
		try
		{
			Assert.True(GameSendMsg.MailDeliverReward(welcome.id));
			Assert.True(Pump(() => rewarded == 1));
			Assert.Equal(had + item.arg2, Game.ItemsMgr.ItemOwnCount((int)item.arg1));

			Assert.True(GameSendMsg.MailDeliverReward(welcome.id));
			AnsweredSoFar();
			Assert.Equal(1, rewarded);
		}
		finally
		{
			Singleton<Game>.Instance.MailGetRewardEvent -= onReward;
		}
	}

	/// <summary>
	/// A chat room created (ChatCreatRoom's button) is listed with no unread lines and the welcome
	/// still to show; quitting it (ChatRoomDelete's quit) removes it.
	/// </summary>
	[Fact]
	public void ChatRoomCreateAndQuit()
	{
		CityScreens();
		long id = Room("room", "welcome", out ChatCreatRoom create);
		Assert.Equal(0, Game.ChatMgr.Count[id]);
		Assert.Equal(1, Game.ChatMgr.FristIn[id]);

		ChatRoomDelete quit = Screen<ChatRoomDelete>(d => d.chattitle.AddComponent<ChatTitle>());
		quit.Init(create.gameObject, 2, id, "room");
		quit.gameObject.SendMessage("ClickDelete");
		Assert.True(Frames(() => !Game.ChatMgr.ChatRoomList.Exists(r => r.id == id)));
		Assert.False(Game.ChatMgr.Count.ContainsKey(id));
	}

	/// <summary>
	/// A room quit (ChatRoomDelete's quit) and joined again by its name (ChatJoinRoom's join) is
	/// listed again, with its name, on the chat screen's room tab (ChatRoom).
	/// </summary>
	[Fact]
	public void RoomQuitAndJoinedAgainIsListed()
	{
		Beside("device-a", () =>
		{
			Assert.True(GameSendMsg.C2SChatCreatRoom("club", "welcome"));
			Assert.True(Pump(() => Game.ChatMgr.ChatRoomList.Exists(r => r.name == "club")));
		});
		CityScreens();
		// the chat screen opened on its room tab
		ChatRoom chat = Screen<ChatRoom>(c =>
		{
			c.roomtable.AddComponent<UITable>();
			c._type = (int)ResChat.ChatRoom;
		}, typeof(ChatRoomName));
		ChatJoinRoom join = Screen<ChatJoinRoom>();
		join.input.value = "club";
		join.gameObject.SendMessage("ClickJoin");
		Assert.True(Frames(() => Game.ChatMgr.ChatRoomList.Exists(r => r.name == "club")));
		long id = Game.ChatMgr.ChatRoomList.Find(r => r.name == "club").id;
		ChatRoomDelete quit = Screen<ChatRoomDelete>(d => d.chattitle.AddComponent<ChatTitle>());
		quit.Init(chat.gameObject, 2, id, "club");
		quit.gameObject.SendMessage("ClickDelete");
		Assert.True(Frames(() => !Game.ChatMgr.ChatRoomList.Exists(r => r.id == id)));

		join = Screen<ChatJoinRoom>();
		join.input.value = "club";
		join.gameObject.SendMessage("ClickJoin");
		Assert.True(Frames(() => Array.Exists(chat.roomtable.GetComponentsInChildren<ChatRoomName>(), n => n._name.text == "club")));
	}

	/// <summary>A chat room created (ChatCreatRoom's button) and listed; gives its id and the screen.</summary>
	private static long Room(string name, string welcome, out ChatCreatRoom create)
	{
		create = Screen<ChatCreatRoom>();
		create.input1.value = name;
		create.input2.value = welcome;
		create.gameObject.SendMessage("ClickCreat");
		Assert.True(Frames(() => Game.ChatMgr.ChatRoomList.Exists(r => r.name == name)));
		return Game.ChatMgr.ChatRoomList.Find(r => r.name == name).id;
	}

	/// <summary>
	/// A player blocked from his attribute screen (RoleOtherAttrbute's block button, its confirm
	/// box) has his lines hidden (Chating.IfShowMessage) until unblocked there.
	/// </summary>
	[Fact]
	public void BlockListHidesMessagesUntilUnblocked()
	{
		long other = EnterGame("device-b");
		Switch("device-a");
		CityScreens();
		RoleOtherAttrbute screen = OtherAttributes(other);
		PBChatMessage line = new PBChatMessage { type = (int)ResChat.Alliance, role_id = other };
		screen.ClickBlock();
		Box().gameObject.SendMessage("OnClickOK");
		Assert.True(Frames(() => Game.FriendMgr.BlockList.Exists(b => b.roleId == other)));
		Assert.False(Chating.IfShowMessage(line));

		screen.ClickCancelBlock();
		Box().gameObject.SendMessage("OnClickOK");
		Assert.True(Frames(() => !Game.FriendMgr.BlockList.Exists(b => b.roleId == other)));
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

	/// <summary>
	/// Creating an alliance (AllianceJoinUI's create button) with no name, another alliance's, or a banned
	/// word in its tag, shows its tip; past the name check it takes the gold that the screen shows and makes the role its leader in AllianceMgr.
	/// </summary>
	[Fact]
	public void CreatedAllianceIsTheRolesAlliance()
	{
		CityScreens();
		AllianceJoinUI create = Screen<AllianceJoinUI>(typeof(UpdateForbid));
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		long gold = role.gold - int.Parse(create.CreateGoldLab.text);
		// a name left empty is stopped with its tip
		create.gameObject.SendMessage("ClickCreateAlliance");
		Assert.Equal(ExlDataMgr.GetTranslation(ExlDataMgr.Cue.GetRowById(-127109).GetRowField(ExlField_Cue.CueText).ToString()), ErrorText());
		// another alliance's name is refused with its tip, for no gold
		create.ChooseName.value = "Harbor Guard";
		create.AllianceTag.value = "HG";
		create.gameObject.SendMessage("ClickCreateAlliance");
		Assert.True(Frames(() => ErrorText() == ExlField_Cue.GetMessageById(SocialHandlers.NAME_TAKEN)));
		Assert.False(Game.AlliancesMgr.AllianceState);
		// a banned word in the tag alone is refused with its tip
		create.ChooseName.value = "Blue Fleet";
		create.AllianceTag.value = "GM";
		create.gameObject.SendMessage("ClickCreateAlliance");
		Assert.True(Frames(() => ErrorText() == ExlField_Cue.GetMessageById(-127105)));
		create.AllianceTag.value = "BF";
		create.gameObject.SendMessage("ClickCreateAlliance");
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Blue Fleet"));
		Assert.Equal(gold, role.gold);
		Assert.True(Game.AlliancesMgr.AllianceState);
		Assert.Equal("You have founded Blue Fleet.", ErrorText());
		Assert.Equal(SocialHandlers.LEADER_RANK, Game.AlliancesMgr.AllianceInfo.members.Find(m => m.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id).rank);
	}

	/// <summary>
	/// The join screen (AllianceJoinUI) lists every alliance as it opens; its search (the search
	/// button) finds the one that exists by a piece of its name, a row of the list; one that matches
	/// none empties the list and shows its tip. Joining the found one from its information
	/// (AllianceInformation's join button, as a found alliance's click opens it) makes it the role's alliance.
	/// </summary>
	[Fact]
	public void JoinedAllianceIsTheRolesAlliance()
	{
		EnterGame("device-b");
		Assert.True(GameSendMsg.C2SCreatAlliance("Blue Fleet", "BF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState));
		Switch("device-a");
		CityScreens();
		AllianceJoinUI join = Screen<AllianceJoinUI>(j =>
		{
			j.JoinListParents.AddComponent<UITable>();
			j.JoinListParents.transform.parent.gameObject.AddComponent<UIScrollView>();
		}, typeof(AllianceJoinList), typeof(UpdateForbid));
		// the list as the screen opens (Initial, as AllianceMgr.OpenAllianceJoinUI calls it): every alliance
		join.Initial();
		Assert.True(Frames(() => join.JoinListParents.GetComponentsInChildren<AllianceJoinList>().Length == 2));
		Assert.Contains(join.JoinListParents.GetComponentsInChildren<AllianceJoinList>(), r => r.NameLab.text == "(BF)Blue Fleet");

		join.InputAllianceName.value = "harbor";
		join.gameObject.SendMessage("ClickCancelBtn");
		AllianceJoinList row = null;
		Assert.True(Frames(() => join.JoinListParents.GetComponentsInChildren<AllianceJoinList>().Length == 1 && (row = join.JoinListParents.GetComponentInChildren<AllianceJoinList>()) != null));
		Assert.Equal(SocialHandlers.OLD_ALLIANCE_ID, row.Id);
		Assert.Equal("(HG)Harbor Guard", row.NameLab.text);
		PBAlliance found = Game.AlliancesMgr.AllianceList.Find(a => a.id == row.Id);

		join.InputAllianceName.value = "no such fleet";
		join.gameObject.SendMessage("ClickCancelBtn");
		Assert.True(Frames(() => join.JoinListParents.GetComponentInChildren<AllianceJoinList>() == null && join.NoAlliacneTiplab.gameObject.activeSelf));

		AllianceInformation information = Screen<AllianceInformation>(InformationPrefab, typeof(AllianceMainUI));
		information.InitAllianceInfo(found, 1);
		information.gameObject.SendMessage("ClickJoinBtn");
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == SocialHandlers.OLD_ALLIANCE_ID));
		Assert.Equal(2, Game.AlliancesMgr.AllianceInfo.members_num);
	}

	/// <summary>
	/// The block screen (AllianceBlackManage, as AllianceLimit opens it) finds an alliance by a
	/// piece of its name (its alliance search's find button) while it still shows its player tab,
	/// before the blocked alliances were asked for: the found alliance is a row to block.
	/// </summary>
	[Fact]
	public void BlockScreenFindsAnAllianceBeforeTheBlockedList()
	{
		CityScreens();
		AllianceBlackManage block = Screen<AllianceBlackManage>(b =>
		{
			GameObject title = new GameObject("CommonUITitleSmall");
			title.transform.SetParent(b.transform, false);
			StandInScene.FillReferences(title.AddComponent<CommonUITitleSmall>(), 1);
		}, typeof(AllianceJoinList));
		((GameObject)GameAssetCache.CachePrefabs["Prefabs/Alliance/AllianceJoinList"]).AddComponent<UIDragScrollView>();
		block.AllianceInput.value = "harbor";
		block.gameObject.SendMessage("ClickFindAllianceBtn");
		AllianceJoinList row = null;
		Assert.True(Frames(() => (row = block.BlackAllianceParents.GetComponentInChildren<AllianceJoinList>()) != null));
		Assert.Equal(SocialHandlers.OLD_ALLIANCE_ID, row.Id);
	}

	/// <summary>
	/// The rename screen (StrongholdChangeName's button) checks the name first: another player's
	/// name is refused with its tip; a free one opens the rename card's window (ItemSingle), whose
	/// button, with no card in the bag, renames the role for the card's gold that it shows.
	/// </summary>
	[Fact]
	public void RenameChangesTheRolesName()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		string before = role.city_name;
		CityScreens();
		StrongholdChangeName rename = Screen<StrongholdChangeName>(typeof(UpdateForbid), typeof(ItemSingle));
		rename.InputUserName.value = "Admiral";
		rename.gameObject.SendMessage("ClickChangeName");
		Assert.True(Frames(() => ErrorText() != null));
		Assert.Equal(ExlField_Cue.GetMessageById(SocialHandlers.NAME_TAKEN), ErrorText());
		Assert.Null(WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ItemSingle>());

		rename.InputUserName.value = "Renamed";
		rename.gameObject.SendMessage("ClickChangeName");
		ItemSingle card = null;
		Assert.True(Frames(() => (card = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ItemSingle>()) != null));
		long gold = role.gold - int.Parse(card.CostNum.text.Replace(",", string.Empty));
		Assert.Equal(before, role.city_name);
		card.gameObject.SendMessage("ClickUseItem");
		Assert.True(Frames(() => role.city_name == "Renamed"));
		Assert.Equal(gold, role.gold);
	}

	/// <summary>Going back to the normal avatar (the role screen's button, RoleAttrbute, its confirm box) drops the uploaded one.</summary>
	[Fact]
	public void NormalAvatarDropsTheUploadedOne()
	{
		Singleton<Game>.Instance.ClientRoleInfo.avatarCustom = "uploaded.png";
		CityScreens();
		RoleAttrbute screen = Screen<RoleAttrbute>(r => StandInScene.FillReferences(r.UITip, 1));
		screen.OnClickNormalPhoto();
		screen.GetComponentInChildren<MessageBoxMgr>().gameObject.SendMessage("OnClickOK");
		Assert.True(Frames(() => Singleton<Game>.Instance.ClientRoleInfo.avatarCustom == string.Empty));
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

	/// <summary>
	/// Waits until the server has answered every request sent so far (it answers in turn): a world
	/// line sent now comes back last. A refused request leaves no reply to wait for.
	/// </summary>
	private static void AnsweredSoFar()
	{
		string mark = "mark " + Guid.NewGuid();
		Assert.True(GameSendMsg.C2SChatSend((int)ResChat.KingDom, mark));
		Assert.True(Pump(() => Game.ChatMgr.KingdomChatList.Exists(m => m.content == mark)));
	}

	/// <summary>The role joins the alliance that exists (its leader, the Admiral, and the role).</summary>
	private static void JoinOldAlliance()
	{
		Assert.True(GameSendMsg.C2SAllianceJoin(SocialHandlers.OLD_ALLIANCE_ID));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.id == SocialHandlers.OLD_ALLIANCE_ID && Game.AlliancesMgr.AllianceInfo.members_num == 2));
	}

	/// <summary>The alliance screen's member list (AllianceUI, as it opens) gives the manager the role's own rank, and the role's row (AllianceMemberList) its power.</summary>
	[Fact]
	public void MemberListGivesTheRolesRank()
	{
		JoinOldAlliance();
		Dictionary<int, long> data = Singleton<Game>.Instance.RoleData;
		Assert.True(Pump(() => data[RoleDatas.BUILDING_POWER] > 0 && data[RoleDatas.PLANE_POWER] > 0));
		Game.AlliancesMgr.SelfRank = -1;
		CityScreens();
		Screen<AllianceUI>();
		Assert.True(Frames(() => Game.AlliancesMgr.SelfRank == 1));
		Assert.Equal(2, Game.AlliancesMgr.AllianceInfo.members.Count);
		AllianceMemberList row = Screen<AllianceMemberList>();
		row.InitMemberList(Game.AlliancesMgr.AllianceInfo.members.Find(m => m.rank == 1), true);
		Assert.Equal((data[35] + data[36] + data[37] + data[38] + data[39]).ToString(), row.PowerLab.text);
	}

	/// <summary>
	/// Helping the members' requests (the city's alliance help button, WorldCenterCity) takes them
	/// off the role's help list and earns loyalty, once; the loyalty pays for an item of the alliance
	/// store (its buy window's button, AllianceStoreBuyItem), which was refused before.
	/// </summary>
	[Fact]
	public void HelpEarnsLoyaltyThatTheStoreTakes()
	{
		JoinOldAlliance();
		Assert.True(Game.AlliancesMgr.AllianceInfo.helps.Exists(h => h.role_id == SocialHandlers.OLD_ALLIANCE_ID));
		CityScreens();
		AllianceStoreBuyItem buy = Screen<AllianceStoreBuyItem>();
		buy.InitStoreBuyItem(ExlDataMgr.Item.GetRowById(2001));
		WorldCenterCity city = Screen<WorldCenterCity>();

		int bought = 0;
		Game.OnS2CAllianceStoreItemBuy onBuy = id => bought = id;
		Singleton<Game>.Instance.AllianceStoreItemBuy += onBuy;
		try
		{
			// no loyalty yet: the store refuses; the world line after it shows the refusal has passed
			buy.gameObject.SendMessage("ClickBuyItemBtn");
			AnsweredSoFar();
			Assert.Equal(0, bought);

			city.gameObject.SendMessage("ClickAllianceHelpBtn");
			Assert.True(Frames(() => Singleton<Game>.Instance.ClientRoleInfo.loyalty == SocialHandlers.HELP_LOYALTY
				&& !Game.AlliancesMgr.AllianceInfo.helps.Exists(h => h.role_id == SocialHandlers.OLD_ALLIANCE_ID)));

			// a second help counts nothing, and the list still leaves the request out
			city.gameObject.SendMessage("ClickAllianceHelpBtn");
			Assert.True(GameSendMsg.C2SGetAlliacnePartList(SocialHandlers.PART_HELPS));
			AnsweredSoFar();
			Assert.Empty(Game.AlliancesMgr.AllianceInfo.helps);
			Assert.Equal(SocialHandlers.HELP_LOYALTY, Singleton<Game>.Instance.ClientRoleInfo.loyalty);

			buy.gameObject.SendMessage("ClickBuyItemBtn");
			Assert.True(Frames(() => bought == 2001));
		}
		finally
		{
			Singleton<Game>.Instance.AllianceStoreItemBuy -= onBuy;
		}
		Assert.Equal(SocialHandlers.HELP_LOYALTY - (int)ExlDataMgr.Item.GetRowById(2001).GetRowField(ExlField_Item.CostAlliance), Singleton<Game>.Instance.ClientRoleInfo.loyalty);
		Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(2001));
	}

	/// <summary>
	/// The gift list (the alliance screen's, AllianceUI, as it opens) drops the expired gift;
	/// claiming the other (its row's button, AllianceGiftsList) gives its item and the alliance gift
	/// experience, enough for the next gift level, and the claimed gift stays listed as claimed.
	/// </summary>
	[Fact]
	public void ClaimedGiftGivesItsItemAndExperience()
	{
		JoinOldAlliance();
		AnsweredSoFar();
		Game.AlliancesMgr.AllianceInfo.gifts.Clear();
		CityScreens();
		Screen<AllianceUI>();
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceInfo.gifts.Count == 1));
		PBAllianceGift gift = Game.AlliancesMgr.AllianceInfo.gifts[0];
		Assert.Equal((int)GiftState.CAN_GET, gift.state);
		int items = Game.ItemsMgr.ItemOwnCount(gift.got_item_id);

		AllianceGiftsList row = Screen<AllianceGiftsList>();
		row.InitAllianceGiftsList(gift);
		// the experience its row shows
		int exp = int.Parse(row.JunGongNum.text.Substring(2));
		row.gameObject.SendMessage("ClickStateBtn");
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceInfo.gift_exp == exp && exp > 0 && Game.ItemsMgr.ItemOwnCount(gift.got_item_id) == items + gift.num));
		Assert.Equal(ExlField_AllianceGiftLv.GetGiftUpExp(2), exp);
		Assert.Equal(2, Game.AlliancesMgr.AllianceInfo.gift_level);

		Game.AlliancesMgr.AllianceInfo.gifts.Clear();
		Assert.True(GameSendMsg.C2SGetAlliacnePartList((int)ALLIACNE_GET_PARTLIST_TYPE.TYPE_LICENSE));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.gifts.Count == 1));
		Assert.Equal(SocialHandlers.GIFT_CLAIMED, Game.AlliancesMgr.AllianceInfo.gifts[0].state);
	}

	/// <summary>
	/// The leader of a new alliance chooses its research from the science tree (a tech's window,
	/// AllianceTowerTechDetailUI, its choose button); a plain member of another alliance is told he
	/// may not.
	/// </summary>
	[Fact]
	public void OnlyOfficersChooseTheResearch()
	{
		Assert.True(GameSendMsg.C2SCreatAlliance("Science Fleet", "SF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Science Fleet"));
		// the tree the tech screen asks for as it opens (one of an earlier alliance may be left)
		PBAllianceSciencePanleInfo left = Game.AlliancesMgr.TechInfo;
		Game.AlliancesMgr.OpenCVPTree(true);
		Assert.True(Pump(() => Game.AlliancesMgr.TechInfo != left && Game.AlliancesMgr.TechInfo.scienceInfo != null));
		Assert.Equal(0, Game.AlliancesMgr.GetTechLvById(101));

		ChooseResearch(101);
		Assert.True(Frames(() => Game.AlliancesMgr.TechInfo.scienceInfo.scienceId == 101));
	}

	[Fact]
	public void PlainMemberCannotChooseTheResearch()
	{
		JoinOldAlliance();
		PBAllianceSciencePanleInfo left = Game.AlliancesMgr.TechInfo;
		Game.AlliancesMgr.OpenCVPTree(true);
		Assert.True(Pump(() => Game.AlliancesMgr.TechInfo != left && Game.AlliancesMgr.TechInfo.scienceInfo != null && Game.AlliancesMgr.TechInfo.scienceInfo.scienceId == 0));

		ChooseResearch(101);
		Assert.Equal(ExlField_Cue.GetMessageById(-127027), ErrorText());
		AnsweredSoFar();
		Assert.Equal(0, Game.AlliancesMgr.TechInfo.scienceInfo.scienceId);
	}

	/// <summary>A tech's window of the science tree (AllianceTowerTechDetailUI), its choose button pressed.</summary>
	private static void ChooseResearch(int tech)
	{
		CityScreens();
		// the alliance screen, opened first, gives the role's rank
		Game.AlliancesMgr.SelfRank = -1;
		Screen<AllianceUI>();
		Assert.True(Frames(() => Game.AlliancesMgr.SelfRank > 0));
		AllianceTowerTechDetailUI detail = Screen<AllianceTowerTechDetailUI>();
		detail.Init(tech, Game.AlliancesMgr.GetTechLvById(tech));
		detail.OnClickChooseBtn();
	}

	/// <summary>
	/// The alliance screen (AllianceUI, as it opens) asks for the tower's resource list while it is
	/// empty, though the help list is filled.
	/// </summary>
	[Fact]
	public void AllianceScreenAsksForTheTowerStores()
	{
		JoinOldAlliance();
		Assert.NotEmpty(Game.AlliancesMgr.AllianceInfo.helps);
		Game.AlliancesMgr.AllianceResOptInfoList.Clear();
		CityScreens();
		Screen<AllianceUI>();
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceResOptInfoList.Exists(s => s.marchId == SocialHandlers.OLD_STORE_MARCH)));
	}

	/// <summary>
	/// Helping a member's resources in the alliance tower (the tower screen's row of them,
	/// AllianceTowerResOptList, its help button) counts the role among their helpers, once: the
	/// screen's help of all counts him no second time.
	/// </summary>
	[Fact]
	public void TowerStoreHelpCountsTheRoleOnce()
	{
		JoinOldAlliance();
		Game.AlliancesMgr.AllianceResOptInfoList.Clear();
		Assert.True(GameSendMsg.C2SGetAlliacnePartList(SocialHandlers.PART_TOWER));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceResOptInfoList.Exists(s => s.marchId == SocialHandlers.OLD_STORE_MARCH)));
		PBTowerStore store = Game.AlliancesMgr.AllianceResOptInfoList.Find(s => s.marchId == SocialHandlers.OLD_STORE_MARCH);
		CityScreens();
		AllianceTowerResUI tower = Screen<AllianceTowerResUI>(t => t.ResOptTable.AddComponent<UITable>(), typeof(AllianceTowerResOptList));
		AllianceTowerResOptList row = null;
		Assert.True(Frames(() => (row = tower.ResOptTable.GetComponentInChildren<AllianceTowerResOptList>()) != null));

		row.gameObject.SendMessage("ClickHelpBtn");
		long role = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		Assert.True(Frames(() => store.helpedRoles.Contains(role)));
		tower.HelpAllResOptList();
		Game.AlliancesMgr.AllianceResOptInfoList.Clear();
		Assert.True(GameSendMsg.C2SGetAlliacnePartList(SocialHandlers.PART_TOWER));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceResOptInfoList.Exists(s => s.marchId == SocialHandlers.OLD_STORE_MARCH)));
		Assert.Equal(new List<long> { role }, Game.AlliancesMgr.AllianceResOptInfoList.Find(s => s.marchId == SocialHandlers.OLD_STORE_MARCH).helpedRoles);
	}

	/// <summary>
	/// A member who has given all his donations (a donation march to the tower, as WorldWarTests
	/// drives it) finds the donation rank (the tech screen's rank button, AllianceTowerTechUI, its
	/// window AllianceTowerDoanteRankUI) listing him with them; the screen offers them back for gold
	/// (its cooldown button), which its confirm box's OK takes: they are all back.
	/// </summary>
	[Fact]
	public void DonationsAreRankedAndComeBackForTheirGold()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		int all = int.Parse(ExlField_GameConfig.GetArg1(SocialHandlers.CONFIG_DONATIONS));
		Assert.True(GameSendMsg.C2SCreatAlliance("Tech Fleet", "TF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Tech Fleet"));
		Assert.True(GameSendMsg.C2SAllianceOperate(SocialHandlers.TOWER_PLACE, 0L, string.Empty, string.Empty, null, string.Empty, new PBPoint { x = role.point.x, y = role.point.y + 4 }));
		Assert.True(GameSendMsg.C2SAllianceTechUpdate(101));
		Assert.True(GMCommon.Execute("additem " + SocialHandlers.DONATE_ITEM + " " + all));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.towerPoint != null && Game.ItemsMgr.ItemOwnCount(SocialHandlers.DONATE_ITEM) == all));
		CityScreens();
		// the tree the tech screen, from which the donation goes, asked for as it opened
		PBAllianceSciencePanleInfo left = Game.AlliancesMgr.TechInfo;
		Game.AlliancesMgr.OpenCVPTree(true);
		Assert.True(Pump(() => Game.AlliancesMgr.TechInfo != left && Game.AlliancesMgr.TechInfo.scienceInfo.scienceId == 101));
		WorldUnit tower = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
		Assert.True(GameSendMsg.C2SMarch(WorldMarchEnum.Donate, tower.x, tower.y, 0L, 0L, 0, 0, null, 0, -1, null, all));
		Assert.True(Pump(() => Game.AlliancesMgr.SelfDonate.donateNum == all));
		// the server's clock, which the client counts on from its frames (of a fixed time here), asked for again
		Singleton<Game>.Instance.GetServerTimes();
		Assert.True(Pump(() => Game.AlliancesMgr.GetCanDonateNum() == 0));

		AllianceTowerTechUI tech = Screen<AllianceTowerTechUI>(t =>
		{
			// the rank window's list, a row of it in a scroll view
			AllianceTowerDoanteRankUI window = ((GameObject)GameAssetCache.CachePrefabs[PrefabPath(typeof(AllianceTowerDoanteRankUI))]).GetComponent<AllianceTowerDoanteRankUI>();
			window.gameObject.AddComponent<UIPanel>();
			window.gameObject.AddComponent<UIScrollView>();
			window.DoanteRankTable.AddComponent<UIWrapContent>();
			GameObject row = StandInScene.CreateRoot("Row", 1, typeof(RankingDetailItemMsg));
			row.transform.SetParent(window.DoanteRankTable.transform, false);
			row.SetActive(true);
		}, typeof(UILabel), typeof(AllianceTowerDoanteRankUI));
		tech.OnClickRecordRank();
		RankingDetailItemMsg ranked = null;
		Assert.True(Frames(() => (ranked = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<RankingDetailItemMsg>()) != null && ranked.NameLab.text == role.city_name));
		Assert.Equal(all.ToString(), ranked.ValueLab.text);

		Assert.True(Frames(() => tech.CdDonateBtn.gameObject.activeSelf));
		long gold = role.gold - int.Parse(tech.CdDonateBtnLab.text.Replace(",", string.Empty));
		tech.OnCDRightNow();
		Box().gameObject.SendMessage("OnClickOK");
		Assert.True(Frames(() => role.gold == gold && tech.DonateBtn.gameObject.activeSelf));
		Singleton<Game>.Instance.GetServerTimes();
		Assert.True(Pump(() => Game.AlliancesMgr.GetCanDonateNum() == all));
	}

	/// <summary>
	/// The leader's popup of an empty land (WorldResInfo, as a tap on the land shows it) places the
	/// alliance's one tower there (its alliance-building button, the confirm box's OK); on another
	/// land the button asks whether marches are in the tower (none) and opens the move item's window
	/// (ItemSingle), whose button moves the tower there for the item's gold that it shows. A second
	/// placement is refused.
	/// </summary>
	[Fact]
	public void AllianceTowerIsPlacedOnceThenMoved()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		Assert.True(GameSendMsg.C2SCreatAlliance("Tower Fleet", "TF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Tower Fleet"));
		Assert.Null(Game.AlliancesMgr.AllianceInfo.towerPoint);
		CityScreens();
		// the popup's buttons, as its prefab holds them
		WorldResInfo popup = Screen<WorldResInfo>(w => w.ButtonTP = Array.ConvertAll(new int[23], i =>
		{
			TweenPosition button = new GameObject("Button").AddComponent<TweenPosition>();
			button.transform.SetParent(w.transform, false);
			return button;
		}), typeof(ItemSingle));
		TowerLand(popup, 10, 20);
		Assert.True(Frames(() => Box() != null));
		Box().gameObject.SendMessage("OnClickOK");
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceInfo.towerPoint != null));
		Assert.Equal(World.TransformUnitToLand(10, 20).x, Game.AlliancesMgr.AllianceInfo.towerPoint.x);

		TowerLand(popup, 30, 40);
		ItemSingle move = null;
		Assert.True(Frames(() => (move = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ItemSingle>()) != null));
		long gold = role.gold - int.Parse(move.CostNum.text.Replace(",", string.Empty));
		move.gameObject.SendMessage("ClickUseItem");
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceInfo.towerPoint.y == 40));
		Assert.Equal(World.TransformUnitToLand(30, 40).x, Game.AlliancesMgr.AllianceInfo.towerPoint.x);
		Assert.Equal(gold, role.gold);

		Assert.True(GameSendMsg.C2SAllianceOperate(SocialHandlers.TOWER_PLACE, 0L, string.Empty, string.Empty, null, string.Empty, new PBPoint { x = 50, y = 60 }));
		AnsweredSoFar();
		Assert.Equal(40, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
	}

	/// <summary>The popup shown for an empty land (its land indices), its alliance-building button pressed.</summary>
	private static void TowerLand(WorldResInfo popup, short x, short y)
	{
		popup.gameObject.SetActive(true);
		popup.InitResInfo(new WorldLandData { xIndex = x, yIndex = y }, null);
		popup.ClickAllianceBuildingBtn();
	}

	/// <summary>
	/// A member's summon marker (AllianceWorldTeleport, as AllianceBossMgr.SummonMonster puts it on
	/// the map at his city for the boss's monster) summons the boss's part there (its OK button):
	/// the alliance's battle; a second is refused while it is out. (Its land on the map and its
	/// window are LeagueBossTests'.)
	/// </summary>
	[Fact]
	public void SummonedBossIsTheAlliancesBattle()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		JoinOldAlliance();
		CityScreens();
		AllianceWorldTeleport marker = Screen<AllianceWorldTeleport>(t => t.Down.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null));
		marker.InitWorldteleport(new WorldUnit { x = role.point.x, y = role.point.y });
		marker.SetBossInfo(BOSS_MONSTER);
		marker.ClickTeleport();
		Assert.True(Pump(() => Game.AlliancesBossMgr.BossBattleInfo != null && Game.AlliancesBossMgr.BossBattleInfo.partId == 11));
		PBAllianceBossBattle battle = Game.AlliancesBossMgr.BossBattleInfo;
		Assert.Equal(1, battle.bossId);
		Assert.Equal(role.point.y, battle.point.y);

		Assert.True(GameSendMsg.C2SAllianceBossSummon(SocialHandlers.OLD_ALLIANCE_ID, 1, 11, 200, 300));
		AnsweredSoFar();
		Assert.Equal(battle.battleId, Game.AlliancesBossMgr.BossBattleInfo.battleId);
	}

	/// <summary>The monster of the boss's part 11 (AllianceBossMonster), whose summon the marker sends.</summary>
	private const int BOSS_MONSTER = 1101;

	/// <summary>
	/// An alliance line (the alliance chat screen's send, ChatRoom.ClickSend) goes nowhere without
	/// an alliance; in one it comes back and is kept in the alliance's record: a fresh alliance chat
	/// screen (ChatRoom's record) shows a line that another member wrote before it opened.
	/// </summary>
	[Fact]
	public void AllianceChatNeedsAnAllianceAndIsKept()
	{
		CityScreens();
		ChatRoom send = Screen<ChatRoom>(typeof(UpdateForbid));
		send.InitChatRoom((int)ResChat.Alliance, string.Empty);
		send.input.value = "alone";
		send.ClickSend();
		AnsweredSoFar();
		Assert.DoesNotContain(Game.ChatMgr.AllianceChatList, m => m.content == "alone");

		JoinOldAlliance();
		send.input.value = "hello alliance";
		send.ClickSend();
		Assert.True(Frames(() => Game.ChatMgr.AllianceChatList.Exists(m => m.content == "hello alliance")));
		Beside("device-a", () =>
		{
			Assert.True(GameSendMsg.C2SAllianceJoin(SocialHandlers.OLD_ALLIANCE_ID));
			Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.id == SocialHandlers.OLD_ALLIANCE_ID));
			Assert.True(GameSendMsg.C2SChatSend((int)ResChat.Alliance, "from a member"));
			Assert.True(Pump(() => Game.ChatMgr.AllianceChatList.Exists(m => m.content == "from a member")));
		});
		AnsweredSoFar();
		Game.ChatMgr.AllianceChatList.Clear();
		CityScreens();
		ChatRoom chat = Screen<ChatRoom>(typeof(Chating));
		chat.InitChatRoom((int)ResChat.Alliance, string.Empty);
		chat.gameObject.SendMessage("GetRecord");
		Assert.True(Frames(() => Array.Exists(chat.ListParent2.GetComponentsInChildren<Chating>(), c => c.Message.text == "from a member")));
	}

	/// <summary>
	/// Each fight (a PvE stage fought twice from its screens, as in WorldWarTests: the chapter's
	/// stage screen, PveMissionUI, as the chapter list opens it; the stage's challenge button, a
	/// formation's row, the formation screen's send) leaves a new battle report; the mail screen
	/// (MailUI.Init with the report group) lists a row for each, a row's click opens it, and the
	/// report screen (MailInfoWar.InitMailInfoWar) shows both sides: the role with its alliance's
	/// tag, and the stage's pirate.
	/// </summary>
	[Fact]
	public void FightLeavesABattleReport()
	{
		Assert.True(GameSendMsg.C2SCreatAlliance("Home Fleet", "HF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState));
		// ten warships in formation 1, as the formation screen sets them
		Assert.True(GMCommon.Execute("addship 1 10"));
		Assert.True(GameSendMsg.C2SForMationWarShip(1, new List<C2SFormationWarshipArrange> { new C2SFormationWarshipArrange { gridId = 1, warshipId = 1, num = 10 } }));
		Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 10));
		CityScreens();
		object[] prefabs = { "PVE/PveMissionItem", new[] { typeof(PveMissionItem) }, "PVE/PveRewardItem", new[] { typeof(Paypackage_info) },
			"ResourceMgr/CreateModelHelper", new[] { typeof(CreateModelHelper) }, "WorldUI/WorldArmSendFormationUI", new[] { typeof(WorldArmSendFormationUI) },
			"Dock/DockFormationlist", new[] { typeof(DockFormationlist), typeof(UIDragScrollView) }, "Dock/DockFormationInfo", new[] { typeof(DockFormationInfo), typeof(UIPanel) },
			"Dock/DockChooseACList", new[] { typeof(DockChooseACList) }, "WorldUI/WorldBattleTip", new[] { typeof(WorldBattleTip), typeof(TweenPosition) }, "Base/CVBaseStarsPrefab", new[] { typeof(UISprite) } };
		for (int i = 0; i < prefabs.Length; i += 2)
		{
			GameObject prefab = StandInScene.CreateRoot(((Type[])prefabs[i + 1])[0].Name, 2, (Type[])prefabs[i + 1]);
			prefab.SetActive(true);
			_Made.Add(prefab);
			GameAssetCache.CachePrefabs["Prefabs/" + prefabs[i]] = prefab;
		}
		// the formation row's labels that it shows and hides with their holders stand in holders of their own
		DockFormationlist formationRow = ((GameObject)GameAssetCache.CachePrefabs["Prefabs/Dock/DockFormationlist"]).GetComponent<DockFormationlist>();
		Array.ForEach(new[] { formationRow.FormationNum, formationRow.SpeedNum, formationRow.LoadNum }, label => label.transform.parent = new GameObject("Holder").transform);
		// the formation screen's grid rows (none: the stand-in fights with the formation it keeps)
		((GameObject)GameAssetCache.CachePrefabs["Prefabs/Dock/DockFormationInfo"]).GetComponent<DockFormationInfo>().FormationShips = new DockFormationShip[0];
		PveMissionUI stages = Screen<PveMissionUI>();
		stages.InitMission(1);
		List<int> fights = new List<int>();
		Game.OnS2CFightScriptID told = info => fights.Add(info.arg1);
		Singleton<Game>.Instance.S2CFightScriptID += told;
		try
		{
			for (int i = 1; i <= 2; i++)
			{
				stages.MissionTable.GetComponentInChildren<PveMissionItem>().OnClickChallengeBtn();
				WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<DockFormationlist>(true).gameObject.SendMessage("OnClickFormation");
				DockFormationInfo formation = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<DockFormationInfo>(true);
				Assert.True(Frames(() => formation.CenterOnChild.centeredObject != null));
				formation.IfSendArmy();
				Assert.True(Pump(() => fights.Count == i && Game.MailMgr.ReportsCount == i));
			}
		}
		finally
		{
			Singleton<Game>.Instance.S2CFightScriptID -= told;
		}
		MailUI list = Mails((int)GroupEnum.BattleRecord, 0);
		MailList row = null;
		Assert.True(Pump(() => (row = list.MailListParents.GetComponentInChildren<MailList>(true)) != null));
		Assert.True(Frames(() => list.MailListParents.GetComponentsInChildren<MailList>().Length == 2));
		S2CMaillInfo opened = null;
		Game.OnMailOpen open = mail => opened = mail;
		Singleton<Game>.Instance.MailOpen += open;
		try
		{
			row.gameObject.SendMessage("OnClick");
			Assert.True(Pump(() => opened != null));
		}
		finally
		{
			Singleton<Game>.Instance.MailOpen -= open;
		}
		Assert.Contains(opened.accessory.fightMail.fightId, fights);
		MailInfoWar report = Screen<MailInfoWar>(w => Array.ForEach(new[] { w.MailWarParents, w.MyLossParent, w.EnemyLossParent, w.BottomLossParent, w.RewardItemParents, w.SelfSkillParent, w.EnemySkillParent }, t => t.AddComponent<UITable>()), typeof(MailInfoSpyOnShipInfoList));
		report.InitMailInfoWar(opened);
		// the role's side with its alliance's tag, and the stage's pirates (PirateData by the stage's order id)
		Assert.Equal("(HF)Commander" + Singleton<Game>.Instance.ClientRoleInfo.role_id, report.MyNameLabel.text);
		Assert.Equal("Stage raiders", report.EnemyNameLabel.text);
	}

	/// <summary>
	/// A new alliance has no applicant (the manage screen's applicants tab, AllianceManageApplicants,
	/// titled, showing that any role joins at once); once its leader recruits by approval (the tab's
	/// switch, with its notice), another role's join request is an application, which the tab lists
	/// with the applicant's power and the leader accepts (the row's OK); he promotes the new member
	/// and, while the member plays, kicks him out (the member row's button and its confirm box naming
	/// him): the member's client leaves the alliance and tells him so; the leader himself may not leave.
	/// </summary>
	[Fact]
	public void LeaderAcceptsPromotesAndKicksAMember()
	{
		long b = EnterGame("device-b");
		Assert.True(GameSendMsg.C2SCreatAlliance("Home Fleet", "HF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Home Fleet"));
		long id = Game.AlliancesMgr.AllianceInfo.id;
		CityScreens();
		Game.AlliancesMgr.ApplicantsInvites.Add(new PBPlayerInfo());
		AllianceManageApplicants applicants = Screen<AllianceManageApplicants>(ApplicantsPrefab, typeof(AllianceManageInvitesList));
		Assert.True(Frames(() => Game.AlliancesMgr.ApplicantsInvites.Count == 0));
		Assert.Equal("Applicants", applicants.GetComponentInChildren<CommonUITitleSmall>().TitleLab.text);
		Assert.Equal("Open to all", applicants.StateLabal.text);
		applicants.OnClickChangeRecruitment();
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceInfo.recruit_state != 0 && applicants.StateLabal.text == "By approval"));
		Assert.Equal("The alliance now recruits by approval.", ErrorText());

		long a = Switch("device-a");
		Dictionary<int, long> data = Singleton<Game>.Instance.RoleData;
		Assert.True(Pump(() => data[RoleDatas.BUILDING_POWER] > 0 && data[RoleDatas.PLANE_POWER] > 0));
		long power = data[35] + data[36] + data[37] + data[38] + data[39];
		CityScreens();
		AllianceInformation information = Screen<AllianceInformation>(InformationPrefab, typeof(AllianceMainUI));
		Game.AlliancesMgr.AllianceList.Clear();
		Assert.True(GameSendMsg.C2SSearchAlliance("Home"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceList.Count == 1));
		information.InitAllianceInfo(Game.AlliancesMgr.AllianceList[0], 1);
		information.gameObject.SendMessage("ClickJoinBtn");
		Assert.True(Frames(() => !information.JoinBtn.isEnabled));
		Assert.False(Game.AlliancesMgr.AllianceState);

		Assert.Equal(b, Switch("device-b"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState));
		CityScreens();
		applicants = Screen<AllianceManageApplicants>(ApplicantsPrefab, typeof(AllianceManageInvitesList));
		AllianceManageInvitesList applicant = null;
		Assert.True(Frames(() => (applicant = applicants.ApplicantsParents.GetComponentInChildren<AllianceManageInvitesList>()) != null && applicant.RoleId == a));
		Assert.Equal(GameCoinUtil.ToQianFenHaoString(power), applicant.RolePower.text);
		Assert.Equal("Accept", applicant.OkBtnLab.text);
		Assert.Equal("Refuse", applicant.RefuseBtnLabel.text);
		List<PBAllianceMember> members = Game.AlliancesMgr.AllianceInfo.members;
		applicant.gameObject.SendMessage("ClickOkBtn");
		Assert.True(Frames(() => members.Exists(m => m.role_id == a && m.rank == (int)AllianceRank.MEMBER) && Game.AlliancesMgr.ApplicantsInvites.Count == 0));
		Manage(ManageMemberType.Promote, a);
		Assert.True(Frames(() => members.Exists(m => m.role_id == a && m.rank == 2)));

		Assert.Equal(a, Switch("device-a"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState));
		Beside("device-b", () =>
		{
			Assert.True(Pump(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.isInMyAlliance(a)));
			CityScreens();
			Manage(ManageMemberType.Expel, a);
			MessageBoxMgr confirm = Box();
			Assert.Equal("Expel Commander" + a + " from the alliance?", confirm.m_LabelMessage.text);
			confirm.gameObject.SendMessage("OnClickOK");
			Assert.True(Frames(() => !Game.AlliancesMgr.isInMyAlliance(a)));

			Leave();
			AnsweredSoFar();
			Assert.True(Game.AlliancesMgr.AllianceState);
		});
		// the kicked member's client is told
		CityScreens();
		Assert.True(Pump(() => !Game.AlliancesMgr.AllianceState));
		Assert.Equal(0, Game.AlliancesMgr.AllianceInfo.id);
		Assert.Equal("Commander" + a + " has been expelled from Home Fleet.", ErrorText());
	}

	/// <summary>
	/// A plain member may not kick his leader (a member row's button, its confirm box); he may
	/// leave (the leave box's OK, its notice), and the alliance has one member again.
	/// </summary>
	[Fact]
	public void PlainMemberMayLeaveButNotKick()
	{
		JoinOldAlliance();
		CityScreens();
		Manage(ManageMemberType.Expel, SocialHandlers.OLD_ALLIANCE_ID);
		Box().gameObject.SendMessage("OnClickOK");
		AnsweredSoFar();
		Assert.True(Game.AlliancesMgr.isInMyAlliance(SocialHandlers.OLD_ALLIANCE_ID));

		Leave();
		Assert.True(Frames(() => !Game.AlliancesMgr.AllianceState));
		Assert.Equal("You have left Harbor Guard.", ErrorText());
		Assert.Equal(0, Game.AlliancesMgr.AllianceInfo.id);
		Game.AlliancesMgr.AllianceList.Clear();
		Assert.True(GameSendMsg.C2SAllianceListNew("harbor"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceList.Count == 1));
		Assert.Equal(1, Game.AlliancesMgr.AllianceList[0].members_num);
	}

	/// <summary>
	/// A screen made where its prefab would be (its references blank placeholders), shown; and
	/// the prefabs it makes rows of, each a blank object with the row's component.
	/// </summary>
	private static T Screen<T>(params Type[] rows) where T : Component
	{
		return Screen<T>(null, rows);
	}

	/// <summary>The same, with what its prefab gives the placeholders (components) set before it wakes.</summary>
	private static T Screen<T>(Action<T> prefabGives, params Type[] rows) where T : Component
	{
		foreach (Type row in rows)
		{
			GameObject prefab = StandInScene.CreateRoot(row.Name, 1, row);
			prefab.SetActive(true);
			_Made.Add(prefab);
			GameAssetCache.CachePrefabs[PrefabPath(row)] = prefab;
		}
		GameObject screen = StandInScene.CreateRoot(typeof(T).Name, 1, typeof(T));
		_Made.Add(screen);
		if (prefabGives != null)
		{
			prefabGives(screen.GetComponent<T>());
		}
		screen.SetActive(true);
		return screen.GetComponent<T>();
	}

	private static string PrefabPath(Type row)
	{
		return row == typeof(MailPlayerInboxPlayerList) ? "Prefabs/Mail/MailPlayerInboxPlayerList"
			: row == typeof(MailInfoSpyOnShipInfoList) ? "Prefabs/Mail/MailInfoWarShipList"
			: row == typeof(UpdateForbid) ? "Prefabs/UpdateForbid/UpdateForbid"
			: row == typeof(ChatMember) ? "Prefabs/Chat/ChatMember"
			: row == typeof(Chating) ? "Prefabs/Chat/Chating"
			: row == typeof(ChatSearchResult) ? "Prefabs/Chat/ChatSearchResult"
			: row == typeof(ChatDeleteContact) ? "Prefabs/Chat/ChatDeleteContact"
			: row == typeof(ChatRoomManage) ? "Prefabs/Chat/ChatRoomManage"
			: row == typeof(ChatRoomName) ? "Prefabs/Chat/ChatRoomName"
			: row == typeof(AllianceItem) ? "Prefabs/PlayerAddAllianceSearchPanel/AllianceItem"
			: row == typeof(RankingDetailClick) ? "Prefabs/Ranking/RankingItem"
			: row == typeof(RoleAttrbuteList) ? "Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther"
			: row == typeof(AllianceManageInvitesList) ? "Prefabs/Alliance/AllianceManageApplicantList"
			: row == typeof(AllianceMainUI) ? "Prefabs/Alliance/AllianceMainUI"
			: row == typeof(AllianceInformation) ? "Prefabs/Alliance/AllianceInformation"
			: row == typeof(AllianceJoinList) ? "Prefabs/Alliance/AllianceJoinList"
			: row == typeof(MailList) ? "Prefabs/Mail/MailList"
			: row == typeof(ItemSingle) ? "Prefabs/Items/ItemSingle"
			: row == typeof(AllianceTowerResOptList) ? "Prefabs/Alliance/AllianceTowerResOptList"
			: row == typeof(AllianceTowerDoanteRankUI) ? "Prefabs/Alliance/AllianceTowerDoanteRankUI"
			: row == typeof(UILabel) ? "Prefabs/Alliance/AllianceTowerTechRecordList"
			: "Prefabs/" + row.Name;
	}

	/// <summary>
	/// What the city scene gives the screens: the UI camera (layer MyUI), the main screen
	/// (WorldUIMain) that opens windows and panels, with its top bar's pirate button and no
	/// world-only objects or bottom buttons, the scene's objects that it shows and hides (WorldInit,
	/// World), and the prefabs of the backdrop behind the windows and of the confirm box; gives the camera.
	/// </summary>
	private static GameObject CityScreens()
	{
		GameObject camera = new GameObject("UICamera");
		camera.AddComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("MyUI");
		camera.AddComponent<UICamera>();
		camera.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 2, typeof(WorldUIMain));
		WorldUIMain ui = main.GetComponent<WorldUIMain>();
		StandInScene.FillReferences(ui.WorldTopUI.FindPirateBtn, 1);
		ui.UIObjects = new GameObject[0];
		ui.BottomUI.FunctionBtn = new UIRadioButton[0];
		GameObject init = StandInScene.CreateRoot("WorldInit", 1, typeof(WorldInit));
		GameObject world = StandInScene.CreateRoot("World", 1, typeof(World));
		GameObject box = StandInScene.CreateRoot("MessageBox", 1, typeof(MessageBoxMgr));
		GameAssetCache.CachePrefabs["Prefabs/TipBox/MessageBox"] = box;
		main.SetActive(true);
		init.SetActive(true);
		world.SetActive(true);
		box.SetActive(true);
		_Made.AddRange(new[] { camera, main, init, world, box });
		return camera;
	}

	/// <summary>The confirm box (MessageCase's) that the last press opened, on the UI camera or the main screen.</summary>
	private static MessageBoxMgr Box()
	{
		MessageBoxMgr box = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).GetComponentInChildren<MessageBoxMgr>();
		return box != null ? box : WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>();
	}

	/// <summary>The leave box (AllianceLeaveOrDismissS, as the alliance screen's leave button opens it), its OK pressed.</summary>
	private static void Leave()
	{
		AllianceLeaveOrDismissS leave = Screen<AllianceLeaveOrDismissS>();
		leave.CreateAllianceLeaveOrDismissS(0);
		leave.gameObject.SendMessage(leave.OkBtn.functionName);
	}

	/// <summary>The mail screen (MailUI, as a group's click opens it) of one group, with its rows' prefab.</summary>
	private static MailUI Mails(int group, long arg)
	{
		MailUI list = Screen<MailUI>(m => m.MailListParents.AddComponent<UITable>(), typeof(MailList));
		list.Init(0, group, arg);
		return list;
	}

	/// <summary>Another role's attribute screen (RoleOtherAttrbute, as a name's click opens it), shown for the role.</summary>
	private static RoleOtherAttrbute OtherAttributes(long roleId)
	{
		RoleOtherAttrbute screen = Screen<RoleOtherAttrbute>(s =>
		{
			s.RoleOtherStatsParents.AddComponent<UITable>();
			s.RoleOtherStatsParents.transform.parent.gameObject.AddComponent<UIScrollView>();
		}, typeof(RoleAttrbuteList));
		screen.InitOtherAttrbute(roleId);
		Assert.True(Frames(() => screen.roleName.text == "Commander" + roleId));
		return screen;
	}

	/// <summary>The screens made in a test, taken down when the player switches to another account and at its end.</summary>
	private static readonly List<GameObject> _Made = new List<GameObject>();

	public override void Dispose()
	{
		TakeDown();
		base.Dispose();
	}

	/// <summary>The screens made in the test taken down (as the player switches to another account, or its play beside ends).</summary>
	protected override void TakeDown()
	{
		_Made.ForEach(UnityEngine.Object.DestroyImmediate);
		_Made.Clear();
	}

	/// <summary>
	/// The player logs in with another account (the screens taken down, the client's chat and
	/// mail and alliance state left behind, the passport address again, which the frames' start-up reset).
	/// </summary>
	protected override long Switch(string device)
	{
		TakeDown();
		Game.ChatMgr.Init();
		Game.MailMgr.MailGroupList.Clear();
		Game.AlliancesMgr.AllianceInfo = new PBAlliance();
		Game.AlliancesMgr.AllianceState = false;
		return base.Switch(device);
	}

	/// <summary>What the chat screen's prefab gives: its title bar's script, its list's table.</summary>
	private static void ChatPrefab(ChatRoomChat chat)
	{
		chat.chattitle.AddComponent<ChatTitle>();
		chat.ListParent.AddComponent<UITable>();
	}

	/// <summary>What the search screen's prefab gives: its lists' tables in scroll views.</summary>
	private static void ListPrefab(PlayerAddAllianceSearchPanel search)
	{
		search.AllianceParents.AddComponent<UITable>();
		search.AllianceParents.transform.parent.gameObject.AddComponent<UIScrollView>();
	}

	/// <summary>What the applicants tab's prefab gives: its title bar, its list's table.</summary>
	private static void ApplicantsPrefab(AllianceManageApplicants applicants)
	{
		CommonUITitleSmall title = new GameObject("Title").AddComponent<CommonUITitleSmall>();
		title.transform.SetParent(applicants.transform, false);
		StandInScene.FillReferences(title, 1);
		applicants.ApplicantsParents.AddComponent<UITable>();
	}

	/// <summary>What the information screen's prefab gives: the active score's label in a row of its own.</summary>
	private static void InformationPrefab(AllianceInformation information)
	{
		GameObject row = new GameObject("ActiveRow");
		row.transform.SetParent(information.transform, false);
		information.ActiveLab.transform.SetParent(row.transform, false);
	}

	/// <summary>What the ranking screen's prefab gives: its title bar, its lists' tables in scroll views.</summary>
	private static void RankingPrefab(RankingUI ranking)
	{
		new GameObject("Title").AddComponent<CommonUITitleSmall>().transform.SetParent(ranking.transform, false);
		ranking.worldTalbe.AddComponent<UITable>();
		ranking.allianceTable.AddComponent<UITable>();
		ranking.gameObject.AddComponent<UIScrollView>();
	}

	/// <summary>
	/// Two players meet: a letter written in one's thread with the other
	/// (MailPlayerInboxPlayer.OnClickMailSendBtn), one from the compose form to the other's name
	/// (MailSend's send button), a world line (ChatRoom.ClickSend) and a private line
	/// (ChatRoomChat.ClickSend) reach the other, who was away: the letters are new in its mailbox,
	/// the world line in the kingdom list and the private line under the writer.
	/// </summary>
	[Fact]
	public void LetterWorldAndPrivateLinesReachTheOtherRole()
	{
		long b = EnterGame("device-b");
		long a = EnterGame("device-a");
		// a commander names himself before he writes to another (ChatRoomChat.ClickSend)
		Assert.True(GameSendMsg.C2SChangeName("Alfa"));
		Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.change_name_count == 1));
		CityScreens();
		Thread(b, "a letter");
		Assert.True(Frames(() => Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, b) == 1));
		Compose(MailSendType.MailPlayerSend, "Commander" + b, "sail at dawn");
		Assert.True(Frames(() => Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, b) == 2));

		ChatRoom chat = Screen<ChatRoom>();
		chat.InitChatRoom((int)ResChat.KingDom, string.Empty);
		chat.input.value = "a world line";
		chat.ClickSend();
		Assert.True(Frames(() => Game.ChatMgr.KingdomChatList.Exists(m => m.content == "a world line")));

		ChatRoomChat contact = Screen<ChatRoomChat>(ChatPrefab);
		contact.InitChatRoom(chat.gameObject, (int)ChatType.CHAT_TYPE_FRIEND, "Commander" + b, b);
		contact.input.value = "a private line";
		contact.gameObject.SendMessage("ClickSend");
		Assert.True(Frames(() => Game.ChatMgr.ChatList.ContainsKey(b) && Game.ChatMgr.ChatList[b].Exists(m => m.content == "a private line")));

		// the other comes in: the lines were kept for him, the letter is new in his thread with the writer
		Assert.Equal(b, Switch("device-b"));
		Assert.True(Pump(() => Game.ChatMgr.KingdomChatList.Exists(m => m.content == "a world line" && m.role_id == a)
			&& Game.FriendMgr.FriendChatList.ContainsKey(a) && Game.FriendMgr.FriendChatList[a].Exists(m => m.content == "a private line")));
		Assert.True(GameSendMsg.MailInit(0));
		Assert.True(Pump(() => Game.MailMgr.GetGroupNotCountByType(SocialHandlers.PLAYER_GROUP, a) == 2));
	}

	/// <summary>A thread with a role (MailPlayerInboxPlayer), a letter written in it and sent.</summary>
	private static void Thread(long with, string letter)
	{
		MailPlayerInboxPlayer thread = Screen<MailPlayerInboxPlayer>(t => t.PlayerMailTable.AddComponent<UITable>(), typeof(MailPlayerInboxPlayerList), typeof(UpdateForbid));
		thread.InitSendPlayer("Commander" + with, string.Empty, with);
		thread.MailSendInput.value = letter;
		thread.OnClickMailSendBtn();
	}

	/// <summary>The compose form (MailSend, as the mail screen's write button opens it) filled in and sent.</summary>
	private static void Compose(MailSendType type, string to, string body)
	{
		MailSend compose = Screen<MailSend>();
		compose.InitMailSend(type, to);
		compose.SubLab.value = "orders";
		compose.DecLab.value = body;
		compose.gameObject.SendMessage("ClickMailSendBtn");
	}

	/// <summary>
	/// A letter from the compose form to a name that no role has is refused: the error tip shows
	/// the refusal's Cue text, and no letter is kept.
	/// </summary>
	[Fact]
	public void LetterToAnUnknownNameShowsTheRefusal()
	{
		CityScreens();
		Compose(MailSendType.MailPlayerSend, "Nobody", "anyone there?");
		Assert.True(Frames(() => ErrorText() != null));
		Assert.Equal(ExlDataMgr.GetTranslation(ExlDataMgr.Cue.GetRowById(SocialHandlers.NO_SUCH_ROLE).GetRowField(ExlField_Cue.CueText).ToString()), ErrorText());
		Assert.Equal(0, Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, 0));
	}

	/// <summary>
	/// One player's alliance is found by another's search (PlayerAddAllianceSearchPanel's find
	/// button), its row's click opens its information (AllianceInformation) showing its power (its
	/// one member's), and it is joined from there (the join button); its leader
	/// promotes him while he plays (AllianceManageMemberList's button), which his client is told,
	/// and demotes him, then hands the alliance over to him (its notice) and leaves it (the leave
	/// box's OK, its notice), which the new leader's client is told; he disbands it
	/// (AllianceLeaveOrDismissS, its second OK): gone for both.
	/// </summary>
	[Fact]
	public void AllianceJoinedDemotedHandedOverAndDisbanded()
	{
		long b = EnterGame("device-b");
		Assert.True(GameSendMsg.C2SCreatAlliance("Blue Fleet", "BF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.name == "Blue Fleet"));
		Dictionary<int, long> data = Singleton<Game>.Instance.RoleData;
		Assert.True(Pump(() => data[RoleDatas.BUILDING_POWER] > 0 && data[RoleDatas.PLANE_POWER] > 0));
		long power = data[35] + data[36] + data[37] + data[38] + data[39];
		long a = Switch("device-a");
		CityScreens();
		PlayerAddAllianceSearchPanel search = Screen<PlayerAddAllianceSearchPanel>(ListPrefab, typeof(AllianceItem), typeof(AllianceMainUI), typeof(AllianceInformation));
		InformationPrefab(((GameObject)GameAssetCache.CachePrefabs[PrefabPath(typeof(AllianceInformation))]).GetComponent<AllianceInformation>());
		search.AllianceInput.value = "Blue";
		search.gameObject.SendMessage("ClickFindAllianceBtn");
		AllianceItem found = null;
		Assert.True(Frames(() => (found = search.AllianceParents.GetComponentInChildren<AllianceItem>()) != null));
		// the found alliance's row, clicked, asks for its information, which opens its window (AllianceInformation)
		found.gameObject.SendMessage("OnClick");
		AllianceInformation information = null;
		Assert.True(Frames(() => (information = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<AllianceInformation>()) != null));
		Assert.Equal(GameCoinUtil.ToQianFenHaoString(power), information.PowerLab.text);
		information.gameObject.SendMessage("ClickJoinBtn");
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.name == "Blue Fleet"));
		Assert.Equal("You have joined Blue Fleet.", ErrorText());

		// the leader, in the game at the same time, sees him among the members and ranks him up
		Func<PBAllianceMember> member = () => Game.AlliancesMgr.AllianceInfo.members.Find(m => m.role_id == a);
		Beside("device-b", () =>
		{
			Assert.True(Pump(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.isInMyAlliance(a)));
			Manage(ManageMemberType.Promote, a);
			Assert.True(Frames(() => member().rank == 2));
		});
		Assert.True(Pump(() => Game.AlliancesMgr.SelfRank == 2));

		// then down
		Assert.Equal(b, Switch("device-b"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState && member().rank == 2));
		Manage(ManageMemberType.Downgrade, a);
		Assert.True(Frames(() => member().rank == 1));
		Manage(ManageMemberType.ChangeLeader, a);
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceInfo.role_id == a && member().rank == SocialHandlers.LEADER_RANK));
		Assert.Equal("Commander" + a + " is now the leader of Blue Fleet.", ErrorText());
		Assert.Equal(1, Game.AlliancesMgr.SelfRank);

		// the old leader leaves (AllianceLeaveOrDismissS, its OK) while the new one plays, whose list drops him
		Assert.Equal(a, Switch("device-a"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.role_id == a && Game.AlliancesMgr.isInMyAlliance(b)));
		Beside("device-b", () =>
		{
			Assert.True(Pump(() => Game.AlliancesMgr.AllianceState));
			CityScreens();
			Leave();
			Assert.True(Frames(() => !Game.AlliancesMgr.AllianceState));
			Assert.Equal("You have left Blue Fleet.", ErrorText());
		});
		Assert.True(Pump(() => !Game.AlliancesMgr.isInMyAlliance(b)));
		Assert.Equal("Commander" + b + " has left the alliance.", ErrorText());
		Assert.Single(Game.AlliancesMgr.AllianceInfo.members);

		// the new leader disbands it
		AllianceLeaveOrDismissS dismiss = Screen<AllianceLeaveOrDismissS>();
		dismiss.CreateAllianceLeaveOrDismissS(1);
		dismiss.gameObject.SendMessage(dismiss.OkBtn.functionName);
		dismiss.gameObject.SendMessage(dismiss.OkBtn.functionName);
		Assert.True(Frames(() => !Game.AlliancesMgr.AllianceState));
		Assert.Equal(b, Switch("device-b"));
		Assert.False(Game.AlliancesMgr.AllianceState);
		Assert.True(GameSendMsg.C2SSearchAlliance("Blue"));
		Assert.True(Pump(() => !Game.AlliancesMgr.AllianceList.Exists(f => f.name == "Blue Fleet")));
	}

	/// <summary>
	/// The build screen (BuildRequirementUI, as an empty land's click opens it) for a building on
	/// the city's empty land 3, its gold button pressed.
	/// </summary>
	private static void GoldBuild(BuildingType type)
	{
		Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject screen = StandInScene.CreateRoot("BuildingRequirementUI", 3, typeof(BuildRequirementUI));
		GameObject[] rows = { StandInScene.CreateRoot("BuildingRequirementItemRes", 2, typeof(CityBUildingRequireItemMgr)), StandInScene.CreateRoot("BuildingRewardItemRes", 2, typeof(BuildingRewardItem)), StandInScene.CreateRoot("CommonCostGold", 2, typeof(CommonCostGold)) };
		_Made.AddRange(new[] { main, screen, rows[0], rows[1], rows[2] });
		BuildRequirementUI ui = screen.GetComponent<BuildRequirementUI>();
		ui.TopRequireGrid.AddComponent<UITable>();
		ui.CenterRewardGrid.AddComponent<UITable>();
		GameAssetCache.CachePrefabs["Prefabs/CityUI/BuildingRequirementItemRes"] = rows[0];
		GameAssetCache.CachePrefabs["Prefabs/CityUI/BuildingRewardItemRes"] = rows[1];
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/CommonCostGold"] = rows[2];
		_Made.ForEach(o => o.SetActive(true));
		ui.Init(new S2CBuildingInfo { id = 3, type = (int)type, is_empty = true, state = 1 }, BuildingCreateOrUpgradeState.ENormal);
		ui.BuildingUI.OnLeftButtonClick();
	}

	/// <summary>The manage screen's row for a member (its type, role and name), its button pressed.</summary>
	private static void Manage(ManageMemberType type, long roleId)
	{
		AllianceManageMemberList row = Screen<AllianceManageMemberList>();
		row.Type = (int)type;
		row.RoleId = roleId;
		row.Name.text = Game.AlliancesMgr.GetAllianceMemberName(roleId);
		row.gameObject.SendMessage("ClickChangeBtn");
	}

	/// <summary>
	/// Each role's city gives it its building power, told to its client. One who builds an aircraft
	/// factory with gold (the build screen's gold button, BuildingRequirementUpUI.OnLeftButtonClick)
	/// gains the power of the factory's level row: the ranking screen (RankingUI) lists the first of
	/// each stat in its rows (RankingDetailClick); the building stat's detail panel
	/// (RankingDetailShow, as a row's click opens it) ranks every role of the server by its power,
	/// the builder first, with the asking role's place; the alliances' list ranks the alliances. The
	/// role screen (RoleAttrbute) asks for the role's own places as it opens, which its statistics
	/// tab shows.
	/// </summary>
	[Fact]
	public void RankingsFollowABuild()
	{
		long b = EnterGame("device-b");
		Assert.True(Pump(() => Singleton<Game>.Instance.RoleData[RoleDatas.BUILDING_POWER] > 0));
		long city = Singleton<Game>.Instance.RoleData[RoleDatas.BUILDING_POWER];
		long a = Switch("device-a");
		Assert.True(Pump(() => Singleton<Game>.Instance.RoleData[RoleDatas.BUILDING_POWER] == city));
		GoldBuild(BuildingType.AircraftFactory);
		Assert.True(Pump(() => Singleton<Game>.Instance.RoleData[RoleDatas.BUILDING_POWER] > city));
		long built = Singleton<Game>.Instance.RoleData[RoleDatas.BUILDING_POWER];
		CityScreens();
		RankingUI ranking = Screen<RankingUI>(RankingPrefab, typeof(RankingDetailClick));
		ranking.InitUI();
		Assert.True(Frames(() => Game.RankingMgr.userDict.Count == SocialHandlers.RANKED_STATS.Length && ranking.worldTalbe.GetComponentInChildren<RankingDetailClick>() != null));

		Screen<RankingDetailShow>().Init(1, RoleDatas.BUILDING_POWER, Game.RankingMgr.userDict[RoleDatas.BUILDING_POWER]);
		Assert.True(Frames(() => Game.RankingMgr.rankDetail != null && Game.RankingMgr.rankDetail.ranker.Count == 3));
		List<PBRanker> ranked = Game.RankingMgr.rankDetail.ranker;
		Assert.Equal(a, ranked[0].role_id);
		Assert.Equal(built, ranked[0].value);
		Assert.Equal(city, ranked.Find(r => r.role_id == b).value);
		Assert.Equal(1, Game.RankingMgr.rankDetail.myRanking);

		// the alliances' list holds the alliances, the role in none has no place in it
		S2CRankingDetail roles = Game.RankingMgr.rankDetail;
		Screen<RankingDetailShow>().Init(2, SocialHandlers.RANKED_STATS[0], null);
		Assert.True(Frames(() => Game.RankingMgr.rankDetail != roles));
		Assert.Contains(Game.RankingMgr.rankDetail.ranker, r => r.allianceId == SocialHandlers.OLD_ALLIANCE_ID && r.aliance_name == "Harbor Guard");
		Assert.Equal(0, Game.RankingMgr.rankDetail.myRanking);

		// the role screen (RoleAttrbute) asks for the role's places as it opens; its statistics tab shows them
		Game.RankingMgr.userRanking.Clear();
		RoleAttrbute role = Screen<RoleAttrbute>(r =>
		{
			StandInScene.FillReferences(r.UITip, 1);
			r.StatsParents.AddComponent<UITable>();
			r.AttributePanel.AddComponent<UIScrollView>();
			r.Buttons = Array.ConvertAll(new int[3], i => new GameObject("Tab").AddComponent<UIRadioButton>());
			// its rows are the other role screen's
			GameAssetCache.CachePrefabs["Prefabs/RoleAttrbutePrefab/RoleAttrbuteList"] = GameAssetCache.CachePrefabs[PrefabPath(typeof(RoleAttrbuteList))];
		}, typeof(RoleAttrbuteList));
		Assert.True(Frames(() => Game.RankingMgr.userRanking.Count == SocialHandlers.RANKED_STATS.Length));
		Assert.Equal(0, Game.RankingMgr.userRanking[RoleDatas.BUILDING_POWER]);
		role.gameObject.SendMessage("ClickStatistics");
		RoleAttrbuteList place = Array.Find(role.StatsParents.GetComponentsInChildren<RoleAttrbuteList>(), r => r.gameObject.name == "Stats2" + RoleDatas.BUILDING_POWER);
		Assert.Equal("1", place.AttrbuteNum.text);
	}

	/// <summary>
	/// Another role's attribute screen (RoleOtherAttrbute, as a name's click opens it) shows that
	/// role's name, power (the sum of its powers) and each stat of its role data, its building power
	/// among them.
	/// </summary>
	[Fact]
	public void AnotherRolesAttributesShown()
	{
		long b = EnterGame("device-b");
		Dictionary<int, long> data = Singleton<Game>.Instance.RoleData;
		Assert.True(Pump(() => data[RoleDatas.BUILDING_POWER] > 0 && data[RoleDatas.PLANE_POWER] > 0));
		long power = data[35] + data[36] + data[37] + data[38] + data[39];
		long building = data[RoleDatas.BUILDING_POWER];
		Switch("device-a");
		CityScreens();
		RoleOtherAttrbute screen = OtherAttributes(b);
		Assert.Equal(GameCoinUtil.ToQianFenHaoString(power), screen.powerLab.text);
		RoleAttrbuteList row = Array.Find(screen.RoleOtherStatsParents.GetComponentsInChildren<RoleAttrbuteList>(), r => r.gameObject.name == "Stats112");
		Assert.Equal(GameCoinUtil.ToQianFenHaoString(building), row.AttrbuteNum.text);
	}

	/// <summary>
	/// A room one player creates (ChatCreatRoom's button) is joined by another by its name
	/// (ChatJoinRoom's button), who writes in it (ChatRoomChat.ClickSend) while the owner plays;
	/// the owner's fresh room screen, holding no line yet, reads its record (ChatRoomChat's record
	/// request) and shows the line; its manage button (ChatRoomManage) lists the members; he changes
	/// its welcome and deletes it.
	/// </summary>
	[Fact]
	public void ChatRoomJoinedWrittenAndRead()
	{
		long b = EnterGame("device-b");
		CityScreens();
		long room = Room("Harbor Room", "welcome aboard", out _);

		long a = 0;
		Beside("device-a", () =>
		{
			a = Singleton<Game>.Instance.ClientRoleInfo.role_id;
			Assert.True(GameSendMsg.C2SChangeName("Alfa"));
			Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.change_name_count == 1));
			CityScreens();
			ChatJoinRoom join = Screen<ChatJoinRoom>();
			join.input.value = "Harbor Room";
			join.gameObject.SendMessage("ClickJoin");
			Assert.True(Frames(() => Game.ChatMgr.ChatRoomList.Exists(r => r.id == room && r.welcomeMessage == "welcome aboard")));
			ChatRoomChat chat = Screen<ChatRoomChat>(ChatPrefab, typeof(Chating));
			chat.InitChatRoom(join.gameObject, (int)ChatType.CHAT_TYPE_ROOM, "Harbor Room", room);
			chat.input.value = "a room line";
			chat.gameObject.SendMessage("ClickSend");
			Assert.True(Frames(() => Game.ChatMgr.ChatList.ContainsKey(room) && Game.ChatMgr.ChatList[room].Exists(m => m.content == "a room line")));
		});
		// what reached the owner meanwhile (the join, the line) is handled before his screen opens
		AnsweredSoFar();
		CityScreens();
		ChatRoomChat owner = Screen<ChatRoomChat>(ChatPrefab, typeof(Chating), typeof(ChatMember), typeof(ChatRoomManage));
		owner.InitChatRoom(owner.gameObject, (int)ChatType.CHAT_TYPE_ROOM, "Harbor Room", room);
		owner.gameObject.SendMessage("GetRecord");
		Assert.True(Frames(() => Array.Exists(owner.ListParent.GetComponentsInChildren<Chating>(), c => c.Message.text == "a room line" && c.Person.text == "Alfa")));

		// the room's manage button (ChatRoomManage, as it opens) lists its members: the owner, who may edit it, and the one who joined
		ChatRoomManage prefab = ((GameObject)GameAssetCache.CachePrefabs[PrefabPath(typeof(ChatRoomManage))]).GetComponent<ChatRoomManage>();
		prefab.chattitle.AddComponent<ChatTitle>();
		prefab.Table1.AddComponent<UITable>();
		prefab.Table2.AddComponent<UITable>();
		owner.ClickChatRoomManage();
		ChatRoomManage members = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ChatRoomManage>();
		Assert.True(Frames(() => members.UsersCount.text == "(1)"));
		Assert.Equal("(1)", members.OwnerCount.text);
		Assert.Equal("Alfa", members.Users.GetComponentInChildren<ChatMember>().NameLab.text);
		Assert.True(members.ButtonEdit.activeSelf);

		// the owner changes the welcome (ChatEditWelcome), then deletes the room (ChatRoomDelete): gone for the other too
		ChatEditWelcome welcome = Screen<ChatEditWelcome>(w => w.chattitle.AddComponent<ChatTitle>());
		welcome.InitEditWelcome(owner.gameObject, room);
		welcome.input.value = "new welcome";
		welcome.gameObject.SendMessage("ClickRename");
		Assert.True(Frames(() => Game.ChatMgr.ChatRoomList.Exists(r => r.id == room && r.welcomeMessage == "new welcome")));
		ChatRoomDelete delete = Screen<ChatRoomDelete>(d => d.chattitle.AddComponent<ChatTitle>());
		delete.Init(owner.gameObject, SocialHandlers.ROOM_RESET, room, "Harbor Room");
		delete.gameObject.SendMessage("ClickDelete");
		Assert.True(Frames(() => !Game.ChatMgr.ChatRoomList.Exists(r => r.id == room)));
		Assert.Equal(a, Switch("device-a"));
		AnsweredSoFar();
		Assert.DoesNotContain(Game.ChatMgr.ChatRoomList, r => r.id == room);
	}

	/// <summary>
	/// A player found by name (ChatInvites' search) is invited (ChatSearchResult's button); the
	/// inviter takes it back (his row of it, ChatYaoqing's revoke) and invites again; the
	/// invitation reaches him, kept while he was away, once, and his refusal (ChatYaoqing) takes it off
	/// the inviter's list; a third invitation he accepts makes them friends on both sides; the
	/// inviter deletes him (the contact chat's manage button, ChatDeleteContact's delete, its
	/// confirm box naming him): no friends on either side.
	/// </summary>
	[Fact]
	public void FriendInvitationRevokedRefusedAcceptedAndDeleted()
	{
		long b = EnterGame("device-b");
		long a = Switch("device-a");
		CityScreens();
		Invite("Commander" + b);
		Assert.True(Frames(() => Game.FriendMgr.YaoqingList.Exists(i => i.invite_id == b)));
		ChatYaoqing sent = Screen<ChatYaoqing>();
		sent.Init(Game.FriendMgr.YaoqingList.Find(i => i.invite_id == b));
		sent.gameObject.SendMessage("ClickRevoke");
		Assert.True(Frames(() => !Game.FriendMgr.YaoqingList.Exists(i => i.invite_id == b)));
		Invite("Commander" + b);
		Assert.True(Frames(() => Game.FriendMgr.YaoqingList.Exists(i => i.invite_id == b)));

		Assert.Equal(b, Switch("device-b"));
		Assert.True(Pump(() => Game.FriendMgr.BeiyaoqingList.Exists(i => i.invite_id == a)));
		Assert.Single(Game.FriendMgr.BeiyaoqingList, i => i.invite_id == a);
		Answer(a, "ClickRefuse");
		Assert.True(Pump(() => !Game.FriendMgr.BeiyaoqingList.Exists(i => i.invite_id == a)));

		Assert.Equal(a, Switch("device-a"));
		Assert.True(Pump(() => !Game.FriendMgr.YaoqingList.Exists(i => i.invite_id == b)));
		CityScreens();
		Invite("Commander" + b);
		Assert.True(Frames(() => Game.FriendMgr.YaoqingList.Exists(i => i.invite_id == b)));
		Assert.Equal(b, Switch("device-b"));
		Assert.True(Pump(() => Game.FriendMgr.BeiyaoqingList.Exists(i => i.invite_id == a)));
		Answer(a, "ClickAccept");
		Assert.True(Pump(() => Game.FriendMgr.FriendList.Exists(f => f.role_id == a)));
		Assert.Equal(a, Switch("device-a"));
		Assert.True(Pump(() => Game.FriendMgr.FriendList.Exists(f => f.role_id == b)));

		CityScreens();
		ChatRoomChat contact = Screen<ChatRoomChat>(ChatPrefab, typeof(ChatDeleteContact));
		((GameObject)GameAssetCache.CachePrefabs[PrefabPath(typeof(ChatDeleteContact))]).GetComponent<ChatDeleteContact>().chattitle.AddComponent<ChatTitle>();
		contact.InitChatRoom(contact.gameObject, (int)ChatType.CHAT_TYPE_FRIEND, "Commander" + b, b);
		contact.ClickChatRoomManage();
		// its delete button's handler, the ClickDelete without argument (the one with an argument is the confirm's OK)
		typeof(ChatDeleteContact).GetMethod("ClickDelete", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
			.Invoke(WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ChatDeleteContact>(), null);
		MessageBoxMgr confirm = Box();
		Assert.Equal("Remove Commander" + b + " from your friends?", confirm.m_LabelMessage.text);
		confirm.gameObject.SendMessage("OnClickOK");
		Assert.True(Frames(() => !Game.FriendMgr.FriendList.Exists(f => f.role_id == b)));
		Assert.Equal(b, Switch("device-b"));
		AnsweredSoFar();
		Assert.DoesNotContain(Game.FriendMgr.FriendList, f => f.role_id == a);
	}

	/// <summary>The invitation screen's search for a name, and the invite button of the one found.</summary>
	private static void Invite(string name)
	{
		ChatInvites invites = Screen<ChatInvites>(i => i.ListParent.AddComponent<UITable>(), typeof(ChatSearchResult));
		// a found player's row drags the list
		((GameObject)GameAssetCache.CachePrefabs[PrefabPath(typeof(ChatSearchResult))]).AddComponent<UIDragScrollView>();
		invites.input.value = name;
		invites.gameObject.SendMessage("ClickSearch");
		Assert.True(Frames(() => invites.ListParent.GetComponentInChildren<ChatSearchResult>() != null));
		invites.ListParent.GetComponentInChildren<ChatSearchResult>().gameObject.SendMessage("ClickInvite");
	}

	/// <summary>The invited player's row of an invitation, its button pressed.</summary>
	private static void Answer(long inviter, string button)
	{
		ChatYaoqing row = Screen<ChatYaoqing>();
		row.Init(Game.FriendMgr.BeiyaoqingList.Find(i => i.invite_id == inviter));
		row.gameObject.SendMessage(button);
	}

	/// <summary>
	/// The mail screen's read-and-claim-all button (MailUI.OnClickBtnGetAllAndOpenAll) reads the welcome mail and
	/// claims its reward: no unread mail is left, and its items are in the bag.
	/// </summary>
	[Fact]
	public void ChosenMailsAreReadAndClaimed()
	{
		Assert.True(GameSendMsg.MailInit(0));
		Assert.True(Pump(() => Game.MailMgr.InboxCount == 1));
		CityScreens();
		MailUI list = Mails(SocialHandlers.SYSTEM_GROUP, 0);
		Assert.True(Frames(() => list.MailListParents.GetComponentInChildren<MailList>() != null));
		PBReward item = Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.SYSTEM_GROUP, 0)].GroupMail.mails[0].accessory.rewards.rewards[0];
		list.OnClickBtnGetAllAndOpenAll();
		Assert.True(Frames(() => Game.MailMgr.InboxCount == 0 && Game.ItemsMgr.ItemOwnCount((int)item.arg1) == item.arg2));
	}

	/// <summary>
	/// A group's mail screen holding fewer mails than the group has (its first page) loads the rest (its load-more,
	/// MailUI.ClickLoadMore): the older letter is listed too.
	/// </summary>
	[Fact]
	public void LoadMoreListsAGroupsOlderMails()
	{
		long self = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		CityScreens();
		Thread(self, "first");
		Assert.True(Frames(() => Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, self) == 2));
		Assert.True(GameSendMsg.MailGroupOpen(SocialHandlers.PLAYER_GROUP, self));
		AnsweredSoFar();
		// the screen's first page: the oldest mail not yet loaded
		List<S2CMaillInfo> mails = Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.PLAYER_GROUP, self)].GroupMail.mails;
		mails.RemoveAt(mails.Count - 1);
		MailUI list = Mails(SocialHandlers.PLAYER_GROUP, self);
		Assert.True(Frames(() => list.MailListParents.GetComponentsInChildren<MailList>().Length == 1));
		list.gameObject.SendMessage("ClickLoadMore");
		Assert.True(Frames(() => list.MailListParents.GetComponentsInChildren<MailList>().Length == 2));
		Assert.Equal(2, mails.Count);
	}

	/// <summary>A report's share button (MailInfoWar.OnClickShareBtn) puts a line naming the mail in the alliance's chat.</summary>
	[Fact]
	public void ReportSharedWithTheAlliance()
	{
		JoinOldAlliance();
		Assert.True(GameSendMsg.MailGroupOpen(SocialHandlers.SYSTEM_GROUP, 0));
		Assert.True(Pump(() => Game.MailMgr.GetGroupIsOpenedByType(SocialHandlers.SYSTEM_GROUP, 0) == 1));
		long mail = Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.SYSTEM_GROUP, 0)].GroupMail.mails[0].id;
		CityScreens();
		MailInfoWar report = Screen<MailInfoWar>();
		report.MailId = mail;
		report.OnClickShareBtn();
		Assert.True(Frames(() => Game.ChatMgr.AllianceChatList.Exists(m => m.mail_id == mail)));
	}

	/// <summary>A letter's translate button (MailPlayerInboxPlayerList.OnClickTranslation) shows its text, the one language's.</summary>
	[Fact]
	public void LetterTranslatedIntoItsOwnText()
	{
		long self = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		CityScreens();
		Thread(self, "fair winds");
		Assert.True(Frames(() => Game.MailMgr.GetGroupCountByType(SocialHandlers.PLAYER_GROUP, self) == 2));
		S2CMaillInfo letter = Game.MailMgr.MailGroupList[Game.MailMgr.GetGroupKey(SocialHandlers.PLAYER_GROUP, self)].CurShowInfo;
		MailPlayerInboxPlayerList row = Screen<MailPlayerInboxPlayerList>();
		row.InitPlayerMail(letter);
		row.DesLabel.text = string.Empty;
		row.OnClickTranslation();
		Assert.True(Frames(() => row.DesLabel.text == "fair winds"));
	}

	/// <summary>The flag panel's OK (RoleAttrbutFlagPanel.OnClickOk) with a flag chosen gives the role that flag.</summary>
	[Fact]
	public void CountryFlagChosen()
	{
		CityScreens();
		// the panel's rows and flags, as its prefabs hold them
		GameObject line = new GameObject("RoleAttrbutFlagRowLine");
		GameObject item = StandInScene.CreateRoot("RoleAttrbutFlagItem", 1, typeof(RoleAttrbutFlagItem));
		item.SetActive(true);
		_Made.AddRange(new[] { line, item });
		GameAssetCache.CachePrefabs["Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagRowLine"] = line;
		GameAssetCache.CachePrefabs["Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagItem"] = item;
		RoleAttrbutFlagPanel panel = Screen<RoleAttrbutFlagPanel>(p => p.SV.AddComponent<UIPanel>());
		panel.InitFlag();
		Array.Find(panel.ListTable.GetComponentsInChildren<RoleAttrbutFlagItem>(), f => f.CurContryCode == "US").gameObject.SendMessage("OnClick");
		panel.OnClickOk();
		Assert.True(Frames(() => Singleton<Game>.Instance.ClientRoleInfo.countryFlag == "US"));
	}

	/// <summary>The rate prompt's later button (CommentUI.ClickLaterBtn): the server puts the next prompt a day later.</summary>
	[Fact]
	public void RatePromptAsksAgainLater()
	{
		CityScreens();
		CommentUI prompt = Screen<CommentUI>();
		prompt.ClickLaterBtn();
		Assert.True(Frames(() => Singleton<Game>.Instance.ClientRoleInfo.criticizeLaterCD > Game.GetServerTimeMilliseconds() / 1000));
		Assert.Equal(SocialHandlers.COMMENT_LATER, Singleton<Game>.Instance.ClientRoleInfo.criticize);
	}

	/// <summary>Another role's commander button (RoleOtherAttrbute.ClickHeroBtn) opens its commander panel (RoleOtherHero) with its level and its avatar's portrait.</summary>
	[Fact]
	public void AnotherCommanderShown()
	{
		long b = EnterGame("device-b");
		Switch("device-a");
		CityScreens();
		RoleOtherAttrbute screen = OtherAttributes(b);
		GameObject prefab = StandInScene.CreateRoot("RoleOtherHero", 1, typeof(RoleOtherHero));
		prefab.SetActive(true);
		_Made.Add(prefab);
		GameAssetCache.CachePrefabs["Prefabs/RoleAttrbutePrefab/RoleOtherHero"] = prefab;
		screen.gameObject.SendMessage("ClickHeroBtn");
		RoleOtherHero hero = null;
		Assert.True(Frames(() => (hero = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<RoleOtherHero>()) != null && hero.Level.text == "1"));
		// the portrait of the role's avatar (a HeroImage row: its commander's name and place)
		Assert.Equal(ExlDataMgr.HeroImage.GetRowById(1).GetRowField(ExlField_HeroImage.HeroName).ToString(), hero.HeroName.text);
		Assert.Equal(10, hero.photo.transform.localPosition.y);
	}

	/// <summary>
	/// The track button of another role's city popup on the map (WorldLandCityUIInfo.OnTracking) finds the city
	/// and opens the tracker's window (ItemSingle), whose button tracks it for the item's gold: the watch tower
	/// lists the track at the city.
	/// </summary>
	[Fact]
	public void TrackedCityListedInTheWatchTower()
	{
		long b = EnterGame("device-b");
		PBPoint city = Singleton<Game>.Instance.ClientRoleInfo.point;
		Switch("device-a");
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		CityScreens();
		WorldLandCityUIInfo popup = Screen<WorldLandCityUIInfo>(p => p.RallyBtn.AddComponent<UIButton>(), typeof(ItemSingle));
		popup.InitNet(new PBRss { point = city, type = 5, roleId = b, roleName = "Commander" + b });
		popup.OnTracking();
		ItemSingle tracker = null;
		Assert.True(Frames(() => (tracker = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ItemSingle>()) != null));
		long gold = role.gold - int.Parse(tracker.CostNum.text.Replace(",", string.Empty));
		tracker.gameObject.SendMessage("ClickUseItem");
		S2CWatchInfo watch = null;
		Assert.True(Frames(() => (watch = Game.MyMarchListMgr.GetWatchTowerInfoByIdAndType(b, SocialHandlers.WATCH_TRACK)) != null));
		Assert.Equal(city.x, watch.track.point.x);
		Assert.Equal("Commander" + b, watch.track.name);
		Assert.Equal(gold, role.gold);
	}

	/// <summary>
	/// The popup of the role's own city on the map (WorldLandCityUIInfo) keeps its enter-city button, and shows no
	/// scout or attack, when an update of the city's land (S2CLandResChange) comes while it is open.
	/// </summary>
	[Fact]
	public void OwnCityPopupKeepsItsButtonsOnALandUpdate()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		CityScreens();
		WorldLandCityUIInfo popup = Screen<WorldLandCityUIInfo>(p => p.RallyBtn.AddComponent<UIButton>());
		PBRss land = new PBRss { point = role.point, type = 5, roleId = role.role_id, roleName = role.city_name };
		popup.InitNet(land);
		Assert.True(popup.EnterCityBtn.activeSelf);
		Game.S2CLandResChange(land);
		Assert.True(popup.EnterCityBtn.activeSelf);
		Assert.False(popup.ScoutBtn.activeSelf);
		Assert.False(popup.AttackBtn.activeSelf);
	}

	/// <summary>
	/// The leader's block button on a player's row (AllianceManageInvitesList, as the block screen lists a found
	/// player) blocks him: the block screen (AllianceBlackManage) lists him, and his join is refused.
	/// </summary>
	[Fact]
	public void BlockedPlayerListedAndKeptOut()
	{
		long b = EnterGame("device-b");
		Switch("device-a");
		Assert.True(GameSendMsg.C2SCreatAlliance("Iron Fleet", "IF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.name == "Iron Fleet"));
		long id = Game.AlliancesMgr.AllianceInfo.id;
		CityScreens();
		AllianceManageInvitesList found = Screen<AllianceManageInvitesList>();
		found.InitManageInvitesList(new PBPlayerInfo { role_id = b, role_name = "Commander" + b }, (int)ManageInviteListType.ManageBlack);
		found.gameObject.SendMessage("ClickOkBtn");
		AnsweredSoFar();
		GameObject row = StandInScene.CreateRoot("AllianceManageInvitesList", 1, typeof(AllianceManageInvitesList), typeof(UIDragScrollView));
		row.SetActive(true);
		_Made.Add(row);
		GameAssetCache.CachePrefabs["Prefabs/Alliance/AllianceManageInvitesList"] = row;
		AllianceBlackManage blocks = Screen<AllianceBlackManage>(m =>
		{
			new GameObject("Title").AddComponent<CommonUITitleSmall>().transform.SetParent(m.transform, false);
			m.BlackPlayerParents.AddComponent<UITable>();
			m.BlackPlayerParents.transform.parent.gameObject.AddComponent<UIScrollView>();
		});
		Assert.True(Frames(() => Array.Exists(blocks.BlackPlayerParents.GetComponentsInChildren<AllianceManageInvitesList>(), r => r.RoleId == b)));

		Beside("device-b", () =>
		{
			Assert.True(GameSendMsg.C2SAllianceJoin(id));
			AnsweredSoFar();
			Assert.False(Game.AlliancesMgr.AllianceState);
		});
	}

	/// <summary>
	/// The leader's invite button on a found player's row (AllianceManageInvitesList) invites him: the leader's sent
	/// invitations hold him; the invited player's join screen (AllianceJoinUI, its invitations tab) lists the
	/// alliance, which he joins at once although it recruits by approval.
	/// </summary>
	[Fact]
	public void InvitedPlayerJoinsAtOnce()
	{
		long b = EnterGame("device-b");
		Switch("device-a");
		Assert.True(GameSendMsg.C2SCreatAlliance("Gold Fleet", "GF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.name == "Gold Fleet"));
		long id = Game.AlliancesMgr.AllianceInfo.id;
		Assert.True(GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_RECRUIT_STATUS_CHANGE));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.recruit_state == 1));
		CityScreens();
		AllianceManageInvitesList found = Screen<AllianceManageInvitesList>();
		found.InitManageInvitesList(new PBPlayerInfo { role_id = b, role_name = "Commander" + b }, (int)ManageInviteListType.SearchAPlayer);
		found.gameObject.SendMessage("OnClickInviteBtn");
		AnsweredSoFar();
		Assert.True(GameSendMsg.AllianceGetSentInvitedList());
		Assert.True(Pump(() => Game.AlliancesMgr.SentInvites.Exists(p => p.role_id == b)));

		Switch("device-b");
		CityScreens();
		AllianceJoinUI join = JoinScreen();
		// the join tab's list, as it opens, then the invitations tab
		join.Initial();
		Assert.True(Frames(() => join.JoinListParents.GetComponentInChildren<AllianceJoinList>() != null));
		join.gameObject.SendMessage("SelectInvitesBtn");
		Assert.True(Frames(() => Array.Exists(join.InviteParents.GetComponentsInChildren<AllianceJoinList>(), r => r.gameObject.activeSelf)));
		Assert.True(GameSendMsg.C2SAllianceJoin(id));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == id));
	}

	/// <summary>Another alliance's information (AllianceInformation) lists its members (its members button): the other window (AllianceMemberOther) shows its leader.</summary>
	[Fact]
	public void AnotherAlliancesMembersListed()
	{
		CityScreens();
		AllianceInformation information = Screen<AllianceInformation>(InformationPrefab);
		information.InitAllianceInfo(new PBAlliance { id = SocialHandlers.OLD_ALLIANCE_ID, name = "Harbor Guard" }, 1);
		// the members window's prefab: its rank sections' toggles and tables
		GameObject prefab = StandInScene.CreateRoot("AllianceMemberOther", 2, typeof(AllianceMember));
		AllianceMember window = prefab.GetComponent<AllianceMember>();
		Array.ForEach(new[] { window.Rank1MoreMember, window.Rank2MoreMember, window.Rank3MoreMember, window.Rank4MoreMember, window.Rank5MoreMember }, t => t.AddComponent<UIPlayTween>());
		Array.ForEach(new[] { window.MemberList1Parents, window.MemberList2Parents, window.MemberList3Parents, window.MemberList4Parents }, t => t.AddComponent<UITable>());
		_Made.Add(prefab);
		GameAssetCache.CachePrefabs["Prefabs/Alliance/AllianceMemberOther"] = prefab;
		information.gameObject.SendMessage("ClickMember");
		AllianceMember members = null;
		Assert.True(Frames(() => (members = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<AllianceMember>()) != null && members.Rank5NumLabel.text == "1"));
		Assert.Equal("Admiral", members.MemberLeader.NameLab.text);
	}

	/// <summary>
	/// An alliance's statistics (AllianceSummaryStats, as its information's stats button opens it) sum its
	/// members' stats (the joined role's building power among them) and give its places among the alliances.
	/// </summary>
	[Fact]
	public void AllianceStatisticsSumTheMembers()
	{
		JoinOldAlliance();
		Dictionary<int, long> data = Singleton<Game>.Instance.RoleData;
		Assert.True(Pump(() => data[RoleDatas.BUILDING_POWER] > 0));
		CityScreens();
		AllianceSummaryStats stats = Screen<AllianceSummaryStats>(s => s.UIGrideObj.AddComponent<UITable>(), typeof(RoleAttrbuteList));
		stats.InitAllianceStatInfo(SocialHandlers.OLD_ALLIANCE_ID, 0, 1);
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceRanking.Count > 0));
		Assert.Equal(0, Game.AlliancesMgr.AllianceRanking[RoleDatas.BUILDING_POWER]);
		Assert.Equal(data[RoleDatas.BUILDING_POWER], Game.AlliancesMgr.AllianceSummaryStats[RoleDatas.BUILDING_POWER]);
	}

	/// <summary>
	/// A comment posted on an alliance's wall (AllianceLeaveMessageInput's button) closes the input, and the open
	/// wall (AllianceLeaveMessage) lists it under the poster's name.
	/// </summary>
	[Fact]
	public void CommentPostedOnTheWall()
	{
		CityScreens();
		AllianceLeaveMessage wall = Screen<AllianceLeaveMessage>(w =>
		{
			new GameObject("Title").AddComponent<CommonUITitleSmall>().transform.SetParent(w.transform, false);
			w.LeaveMessageParents.AddComponent<UITable>();
			w.LeaveMessageParents.transform.parent.gameObject.AddComponent<UIScrollView>();
		}, typeof(AllianceLeaveMessageList));
		AllianceLeaveMessageInput input = Screen<AllianceLeaveMessageInput>();
		input.InitInfo(SocialHandlers.OLD_ALLIANCE_ID, wall.gameObject);
		input.LeaveMessageInput.value = "fair seas to you";
		input.gameObject.SendMessage("ClickMessageBtnBtn");
		Assert.True(Frames(() => wall.AllianceComment.Exists(c => c.message == "fair seas to you")));
		Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.city_name, wall.AllianceComment[0].save_role_name);
	}

	/// <summary>The alliance's event panel (AllianceEvent, as the alliance screen's toggle opens it) lists the role's join, its AllianceInfo text with his name.</summary>
	[Fact]
	public void EventLogListsTheJoin()
	{
		JoinOldAlliance();
		CityScreens();
		AllianceEvent events = Screen<AllianceEvent>(e => e.EventMessageParent.AddComponent<UIWrapContent>(), typeof(AllianceEventMsgList));
		events.InitC2SGetCommrnList(SocialHandlers.OLD_ALLIANCE_ID, null);
		Assert.True(Frames(() => events.AllianceEventList.Exists(e => e.event_id == SocialHandlers.EVENT_JOINED)));
		Assert.Equal(Singleton<Game>.Instance.ClientRoleInfo.city_name + " joined the alliance.", string.Format(ExlField_AllianceInfo.GetText(SocialHandlers.EVENT_JOINED), events.AllianceEventList[0].@params[0]));
	}

	/// <summary>The alliance join screen (AllianceJoinUI) with its lists' tables, its rows' prefab made.</summary>
	private static AllianceJoinUI JoinScreen()
	{
		return Screen<AllianceJoinUI>(j =>
		{
			j.InviteParents.AddComponent<UITable>();
			j.JoinListParents.AddComponent<UITable>();
			j.JoinListParents.transform.parent.gameObject.AddComponent<UIScrollView>();
		}, typeof(AllianceJoinList));
	}

	/// <summary>The join screen's quick join (AllianceJoinUI.OnClickQuickJoinButton) joins the alliance open to all.</summary>
	[Fact]
	public void QuickJoinFindsAnOpenAlliance()
	{
		CityScreens();
		AllianceJoinUI join = JoinScreen();
		join.OnClickQuickJoinButton();
		Assert.True(Frames(() => Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == SocialHandlers.OLD_ALLIANCE_ID));
	}

	/// <summary>
	/// A gift one member claims (its row's button, AllianceGiftsList) raises the alliance's gift experience, which
	/// the other member in the game is told; his own claim of it, from the row he still shows, is refused with its tip.
	/// </summary>
	[Fact]
	public void ClaimedGiftToldToTheOthersWhoseClaimIsRefused()
	{
		JoinOldAlliance();
		Assert.True(GameSendMsg.C2SGetAlliacnePartList(SocialHandlers.PART_GIFTS));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.gifts.Exists(g => g.state == (int)GiftState.CAN_GET)));
		PBAllianceGift gift = Game.AlliancesMgr.AllianceInfo.gifts.Find(g => g.state == (int)GiftState.CAN_GET);
		Beside("device-a", () =>
		{
			Assert.True(GameSendMsg.C2SAllianceJoin(SocialHandlers.OLD_ALLIANCE_ID));
			Assert.True(Pump(() => Game.AlliancesMgr.AllianceState));
			CityScreens();
			AllianceGiftsList claim = Screen<AllianceGiftsList>();
			claim.InitAllianceGiftsList(gift);
			claim.gameObject.SendMessage("ClickStateBtn");
			Assert.True(Frames(() => Game.AlliancesMgr.AllianceInfo.gift_exp > 0));
		});
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.gift_exp > 0 && Game.AlliancesMgr.AllianceInfo.gift_level == 2));
		CityScreens();
		AllianceGiftsList row = Screen<AllianceGiftsList>();
		row.InitAllianceGiftsList(gift);
		row.gameObject.SendMessage("ClickStateBtn");
		string refused = ExlDataMgr.GetTranslation(ExlDataMgr.Cue.GetRowById(SocialHandlers.GIFT_GONE).GetRowField(ExlField_Cue.CueText).ToString());
		Assert.True(Frames(() => ErrorText() == refused));
	}

	/// <summary>
	/// The popup of another role's city inside the alliance tower's range (WorldResInfo) asks for its power and
	/// logout time, then builds its buttons: the role is in the game, so the expel button stays hidden.
	/// </summary>
	[Fact]
	public void TowerPopupAsksForACityNearIt()
	{
		long b = EnterGame("device-b");
		PBPoint city = Singleton<Game>.Instance.ClientRoleInfo.point;
		Switch("device-a");
		Assert.True(GameSendMsg.C2SCreatAlliance("Watch Fleet", "WF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.name == "Watch Fleet"));
		Assert.True(GameSendMsg.C2SAllianceOperate(SocialHandlers.TOWER_PLACE, 0L, string.Empty, string.Empty, null, string.Empty, new PBPoint { x = city.x, y = city.y + 1 }));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.towerPoint != null));
		CityScreens();
		WorldResInfo popup = Screen<WorldResInfo>(w => w.ButtonTP = Array.ConvertAll(new int[35], i =>
		{
			TweenPosition button = new GameObject("Button").AddComponent<TweenPosition>();
			button.transform.SetParent(w.transform, false);
			return button;
		}));
		PBRss land = new PBRss { point = city, type = 5, roleId = b, roleName = "Commander" + b };
		popup.gameObject.SetActive(true);
		popup.InitResInfo(new WorldLandData { xIndex = (short)city.x, yIndex = (short)city.y, res = land }, land);
		Assert.True(Frames(() => Array.Exists(popup.ButtonTP, t => t.gameObject.activeSelf)));
		Assert.False(popup.ButtonTP[30].gameObject.activeSelf);
	}
}
