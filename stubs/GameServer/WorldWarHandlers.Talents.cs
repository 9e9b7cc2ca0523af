// Stands in for the game server's talents of the power area (not rebuilt), a piece of the world
// part (WorldWarHandlers) that keeps the power area's buildings: finding a talent (the day's first
// free, else the gold of the RecruitNew row), appointing one to a building's post,
// training one (a level each GeniusLevel CostTime step, up to the building's level) and its
// speed-up (its items), firing (its level's items given), fusing two of one kind (its
// GeniusIntegration cost), the appraisal (its item, else its gold: GameConfig 215; its module
// and the fuse's switched on), the clone (GameConfig 224's count of the item chosen; the talent
// left as it is), the daily refresh and the power area's show (any role's that came
// for its talents), the talent ranking (every role's talents, by talent then level, a page at a time)
// and a building's unlock (kept, so the next entry shows it open); items are the events part's bag's (AddItems).
// Talent(request id, body, role) gives the replies.
using System;
using System.Collections.Generic;
using net_pb;
using static GameServer.Replies;

namespace GameServer
{
	public partial class WorldWarHandlers
	{
		/// <summary>The level and talent of a talent found.</summary>
		public const int FOUND_LEVEL = 1, FOUND_TALENT = 1;

		/// <summary>
		/// Takes (count below 0) or gives items in the events part's bag (EventsShopHandlers.AddItems, joined by
		/// StandInServer): the replies, or null when the bag holds too few.
		/// </summary>
		public Func<int, int, List<KeyValuePair<int, object>>> AddItems;

		public static readonly int[] TalentRequests =
		{
			C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FIND_NEW,
			C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_GEN_NEW,
			C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_AUTHENTICATE,
			C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_CLONE,
			C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FUSE,
			C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FIRE,
			C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_INFO,
			C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_NEW,
			C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_UP,
			C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_REFRESH,
			C2S_ActionEnumEnum.C2S_PECULIAR_SHOW,
			C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_RANKING,
			C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_UNLOCK,
		};

		/// <summary>
		/// The switches of the talents' modules that this part serves, the fuse, the appraisal and the clone (module id, 1 on),
		/// as the enter-game answers carry them.
		/// </summary>
		public static S2CFunctionSwitch TalentSwitches()
		{
			S2CFunctionSwitch switches = new S2CFunctionSwitch { funcSwitchs = new PBIntMap() };
			switches.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.FuseGenius, value = 1 });
			switches.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.AppraiseHero, value = 1 });
			switches.funcSwitchs.entry.Add(new PBIntKeyValue { key = (int)FunctionSwitchType.GeniusClone, value = 1 });
			return switches;
		}

		private int _LastMember;
		private readonly Random _Random = new Random();

		public List<KeyValuePair<int, object>> Talent(int request, byte[] body, PBRoleInfo role)
		{
			List<KeyValuePair<int, object>> replies = new List<KeyValuePair<int, object>>();
			lock (_Lock)
			{
				switch (request)
				{
					case C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FIND_NEW:
						FindTalent(Read<C2SPeculiarMemberFind>(body).buildId, role, replies);
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_GEN_NEW:
						// grid 1..n of the building's posts; a talent holds one post
						C2SPeculiarMemberGen gen = Read<C2SPeculiarMemberGen>(body);
						PBPeculiarBuildInfo post = Building(gen.buildId);
						if (post != null && gen.gridId > 0 && post.members.Exists(m => m.memberId == gen.memberId))
						{
							for (int i = 0; i < post.geniusIds.Count; i++)
							{
								if (post.geniusIds[i] == gen.memberId)
								{
									post.geniusIds[i] = 0;
								}
							}
							while (post.geniusIds.Count < gen.gridId)
							{
								post.geniusIds.Add(0);
							}
							post.geniusIds[gen.gridId - 1] = gen.memberId;
							post.geniusId = post.geniusIds[0];
							S2CPeculiarMemberGen appointed = new S2CPeculiarMemberGen { buildId = post.buildId, buildLevel = post.buildLevel, geniusId = post.geniusId, upgradeId = post.upgradeId, upgradeTime = post.upgradeTime, surplusTime = post.surplusTime, upgSpeedUpTime = post.upgSpeedUpTime };
							appointed.geniusIds.AddRange(post.geniusIds);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaApointHeroNew, appointed));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_INFO:
						PBPeculiarBuildInfo asked = Building(Read<C2SPeculiarMemberUpgInfo>(body).buildId);
						if (asked != null)
						{
							// the answer, then the training's update (PowerAreaMgr.ExperienceAHero), which sets the
							// talent's level and the client's countdown to its next
							S2CPeculiarMemberUpg now = Training(asked);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerGetAreaExperenceHero, now));
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaExperenceHero, now));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_NEW:
						C2SPeculiarMemberUpgrade train = Read<C2SPeculiarMemberUpgrade>(body);
						PBPeculiarBuildInfo school = Building(train.buildId);
						if (school != null && school.members.Exists(m => m.memberId == train.memberId))
						{
							Training(school);
							school.upgradeId = train.memberId;
							school.upgradeTime = Now();
							school.surplusTime = 0;
							school.upgSpeedUpTime = 0;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaExperenceHeroNew, Training(school)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_UPG_UP:
						// an item of time (Item Arg1 seconds each) brings the training forward
						C2SPeculiarMemberUpgUp speed = Read<C2SPeculiarMemberUpgUp>(body);
						PBPeculiarBuildInfo sped = Building(speed.buildId);
						if (sped != null && sped.upgradeId != 0 && TakeItems(AddItems, new int[] { speed.itemId, Math.Max(speed.itemNum, 1) }, NO_ITEMS, replies))
						{
							sped.upgSpeedUpTime += ExlField_Item.GetItemTime(speed.itemId) * Math.Max(speed.itemNum, 1);
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerHeroUpSpeedUp, Training(sped)));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FIRE:
						C2SPeculiarMemberFire fire = Read<C2SPeculiarMemberFire>(body);
						PBPeculiarBuildInfo left = Building(fire.buildId);
						PBPeculiarMemberInfo fired = left == null ? null : left.members.Find(m => m.memberId == fire.memberId);
						if (fired != null && left.members.Remove(fired))
						{
							// the fired talent leaves the items of its level's GeniusLevel row
							// (ConvertItemId, ConvertItemNum), as the client shows them
							ExlRow reward = ExlDataMgr.GeniusLevel.GetRowById(fired.level);
							string[] ids = reward == null ? new string[0] : reward.GetRowField(ExlField_GeniusLevel.ConvertItemId).ToString().Split(',');
							string[] nums = reward == null ? new string[0] : reward.GetRowField(ExlField_GeniusLevel.ConvertItemNum).ToString().Split(',');
							for (int i = 0; AddItems != null && i < ids.Length && ids.Length == nums.Length; i++)
							{
								replies.AddRange(AddItems(int.Parse(ids[i]), int.Parse(nums[i])));
							}
							for (int i = 0; i < left.geniusIds.Count; i++)
							{
								if (left.geniusIds[i] == fire.memberId)
								{
									left.geniusIds[i] = 0;
								}
							}
							left.geniusId = left.geniusIds.Count > 0 ? left.geniusIds[0] : 0;
							if (left.upgradeId == fire.memberId)
							{
								left.upgradeId = 0;
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaFireHero, new S2CPeculiarMemberFire { buildId = fire.buildId, memberId = fire.memberId }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_MEMBER_FUSE:
						// two talents of one kind, both at the fuse level (GameConfig 174 Arg3), for the cost
						// the fuse window shows (the GeniusIntegration row of the kind's GeniusType and the
						// higher talent: ResourceType 1 gold, 2 uranium, 3 electricity, 4 oil, ResourceBaseNum):
						// the upper one gains talent in the row's Add_NUM range ("a|b"), the lower one goes
						C2SPeculiarMemberFuse fuse = Read<C2SPeculiarMemberFuse>(body);
						PBPeculiarBuildInfo forge = Building(fuse.buildId);
						PBPeculiarMemberInfo up = forge == null ? null : forge.members.Find(m => m.memberId == fuse.upMemberId);
						PBPeculiarMemberInfo down = forge == null ? null : forge.members.Find(m => m.memberId == fuse.downMemberId);
						int fuseLevel;
						int.TryParse(ExlField_GameConfig.GetArg3(174), out fuseLevel);
						ExlRow fuseRow = up == null || down == null ? null : ExlField_GeniusIntegration.GetPercentLine(ExlField_Genius.GetGeniusType(up.geniusId), (int)Math.Max(up.talent, down.talent));
						if (fuseRow != null && up != down && up.geniusId == down.geniusId && up.level >= fuseLevel && down.level >= fuseLevel
							&& PayFuse(role, (int)fuseRow.GetRowField(ExlField_GeniusIntegration.ResourceType), (int)fuseRow.GetRowField(ExlField_GeniusIntegration.ResourceBaseNum), replies))
						{
							string[] gain = fuseRow.GetRowField(ExlField_GeniusIntegration.Add_NUM).ToString().Split('|');
							up.talent += _Random.Next(int.Parse(gain[0]), int.Parse(gain[gain.Length - 1]) + 1);
							forge.members.Remove(down);
							if (forge.upgradeId == down.memberId)
							{
								forge.upgradeId = 0;
							}
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPeculiarMemberFuse, new S2CPeculiarMemberFuse { integResult = true, buildId = forge.buildId, upMemberId = up.memberId, downMemberId = down.memberId, upMemberInfo = up }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_AUTHENTICATE:
						// the appraisal takes its item (GameConfig 215: item, count) when the bag holds
						// them (the screen then asks for the item), else their gold
						C2SPeculiarGeniusAuthenticate appraise = Read<C2SPeculiarGeniusAuthenticate>(body);
						PBPeculiarBuildInfo home = Building(appraise.buildId);
						PBPeculiarMemberInfo judged = home == null ? null : home.members.Find(m => m.memberId == appraise.memberId);
						int item, items;
						int.TryParse(ExlField_GameConfig.GetArg1(215), out item);
						int.TryParse(ExlField_GameConfig.GetArg2(215), out items);
						List<KeyValuePair<int, object>> appraisal = judged == null || judged.state == 1 || AddItems == null ? null : AddItems(item, -Math.Max(items, 1));
						if (appraisal != null)
						{
							replies.AddRange(appraisal);
						}
						if (judged != null && judged.state != 1 && (appraisal != null || PayGold(role, ExlField_Item.GetItemCost(item) * Math.Max(items, 1), replies)))
						{
							judged.state = 1;
							replies.Add(Reply(S2C_ActionEnumEnum.S2CPeculiarGeniusAuthenticate, new S2CPeculiarGeniusAuthenticate { buildId = home.buildId, memberId = judged.memberId, state = judged.state }));
						}
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_CLONE:
						// a talent's clone takes GameConfig 224's Arg2 of the item chosen (the clone screen
						// checks that count); the bag's change is the answer, the talent stays as it is
						C2SPeculiarGeniusClone clone = Read<C2SPeculiarGeniusClone>(body);
						PBPeculiarBuildInfo lab = Building(clone.buildId);
						int cost;
						int.TryParse(ExlField_GameConfig.GetArg2(224), out cost);
						if (lab != null && lab.members.Exists(m => m.memberId == clone.memberId))
						{
							TakeItems(AddItems, new int[] { clone.itemId, cost }, NO_ITEMS, replies);
						}
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_REFRESH:
						// the day's finds start again
						S2CPeculiarBuildRefresh refresh = new S2CPeculiarBuildRefresh { roleId = role.role_id };
						foreach (PBPeculiarBuildInfo building in _PowerArea.buildInfos)
						{
							building.findDayFree = 0;
							building.findDayCost = 0;
							building.findDayTotal = 0;
							S2CPeculiarMemberUpg training = Training(building);
							PBPeculiarBuildRefresh day = new PBPeculiarBuildRefresh { buildId = building.buildId, buildLevel = building.buildLevel, geniusId = building.geniusId, upgradeId = building.upgradeId, upgradeTime = building.upgradeTime, surplusTime = building.surplusTime, upgSpeedUpTime = building.upgSpeedUpTime, findRefreshTime = building.findRefreshTime, findDayFree = building.findDayFree, findMustCount = building.findMustCount, findDayTotal = building.findDayTotal, findGeniusId = building.findGeniusId, findGeniusLine = building.findGeniusLine, upgradeMember = training.member };
							day.geniusIds.AddRange(building.geniusIds);
							refresh.refreshInfos.Add(day);
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2CRefreshPowerAreaHero, refresh));
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_SHOW:
						// a role's power area (another role's attribute screen asks), as that role keeps it;
						// one whose role never unlocked it shows empty
						C2SPeculiarShowInfo show = Read<C2SPeculiarShowInfo>(body);
						S2CPeculiarShowInfo shown = new S2CPeculiarShowInfo { roleId = show.showRoleId };
						S2CPeculiarInfo area;
						if (_World.PowerAreas.TryGetValue(show.showRoleId, out area))
						{
							foreach (PBPeculiarBuildInfo building in area.buildInfos)
							{
								PBPeculiarBuildShow one = new PBPeculiarBuildShow { buildId = building.buildId, buildLevel = building.buildLevel, geniusId = building.geniusId };
								one.members.AddRange(building.members);
								one.geniusIds.AddRange(building.geniusIds);
								shown.showInfos.Add(one);
							}
						}
						replies.Add(Reply(S2C_ActionEnumEnum.S2COtherRolePowerArea, shown));
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_GENIUS_RANKING:
						replies.Add(Reply(S2C_ActionEnumEnum.S2CGetGeniusRanking, Ranking(Read<C2SPeculiarGeniusRanking>(body))));
						break;
					case C2S_ActionEnumEnum.C2S_PECULIAR_BUILD_UNLOCK:
						// the building's item opens it once its AbilityAreaBuiding prerequisite (PrepositionID,
						// PrepositionLv) stands; kept for the next entry, no answer (the item shows it open)
						PBPeculiarBuildInfo opened = Building(Read<C2SPeculiarBuildUnlock>(body).buildId);
						int before = opened == null ? -1 : ExlField_AbilityAreaBuiding.GetPrepositionIDByBuildingID(opened.buildId);
						PBPeculiarBuildInfo prerequisite = Building(before);
						if (opened != null && (before == -1 || prerequisite != null && prerequisite.buildLevel >= ExlField_AbilityAreaBuiding.GetPrepositionLvByBuildingID(opened.buildId)))
						{
							opened.buildState = 1;
						}
						break;
				}
			}
			return replies;
		}

		/// <summary>
		/// The talent ranking's page (PowerAreaPandectUI: page from 1, pageCount talents a page): the
		/// talents of every role's power area, by talent, then level, each with its role's name and
		/// alliance; pageCount goes back as the page's size, from which the screen counts the ranks.
		/// </summary>
		private S2CPeculiarGeniusRanking Ranking(C2SPeculiarGeniusRanking asked)
		{
			List<PBPeculiarGeniusRanker> all = new List<PBPeculiarGeniusRanker>();
			foreach (KeyValuePair<long, S2CPeculiarInfo> area in _World.PowerAreas)
			{
				WorldWarHandlers owner;
				_World.Cities.TryGetValue(area.Key, out owner);
				PBRoleInfo who = owner == null || owner._Role == null ? new PBRoleInfo() : owner._Role;
				PBAlliance alliance = owner == null || owner.Alliance == null ? null : owner.Alliance();
				alliance = alliance ?? new PBAlliance();
				foreach (PBPeculiarBuildInfo building in area.Value.buildInfos)
				{
					foreach (PBPeculiarMemberInfo member in building.members)
					{
						all.Add(new PBPeculiarGeniusRanker
						{
							roleId = area.Key, memberId = member.memberId, buildId = building.buildId, geniusId = member.geniusId, geniusLine = member.geniusLine, level = member.level, talent = member.talent,
							roleName = who.city_name, avater = who.avatar, avatarCustom = who.avatarCustom,
							allianceId = alliance.id, allianceTag = alliance.tag, allianceName = alliance.name, allianceIcon = alliance.symbol,
						});
					}
				}
			}
			all.Sort((a, b) => a.talent != b.talent ? b.talent.CompareTo(a.talent) : b.level.CompareTo(a.level));
			int size = Math.Max(asked.pageCount, 1), page = Math.Max(asked.page, 1);
			S2CPeculiarGeniusRanking ranking = new S2CPeculiarGeniusRanking { page = page, pageCount = size };
			for (int i = (page - 1) * size; i < all.Count && i < page * size; i++)
			{
				ranking.ranking.Add(all[i]);
			}
			return ranking;
		}

		/// <summary>The fuse's cost: gold (resource 1), else the resource (Pay's ids), refused with the lacking one's code.</summary>
		private static bool PayFuse(PBRoleInfo role, int resource, int amount, List<KeyValuePair<int, object>> replies)
		{
			if (resource == 1)
			{
				return PayGold(role, amount, replies);
			}
			return TakeResources(role, new long[] { Kind(resource), amount }, replies);
		}

		private PBPeculiarBuildInfo Building(int buildId)
		{
			return _PowerArea.buildInfos.Find(b => b.buildId == buildId);
		}

		/// <summary>
		/// A find: free while the building has free finds left today, else the gold the RecruitNew row
		/// (VIP 0) asks for the day's next paid find; a Genius row of the building (AbilityAreaID), by
		/// its Weight, becomes a new talent of the building.
		/// </summary>
		private void FindTalent(int buildId, PBRoleInfo role, List<KeyValuePair<int, object>> replies)
		{
			PBPeculiarBuildInfo building = Building(buildId);
			if (building == null)
			{
				return;
			}
			// as the find screen tells it: free below GameConfig 172's Arg4 free finds, or while the
			// day's free find (findDayFree, finds made free today) is not used
			int firstFree;
			int.TryParse(ExlField_GameConfig.GetArg4(172), out firstFree);
			bool free = building.findFree < firstFree || building.findDayFree <= 0;
			int gold = free ? 0 : ExlField_RecruitNew.GetCostGold(ExlField_RecruitNew.GetCurrentLine(0), building.findDayCost + 1);
			List<ExlRow> kinds = new List<ExlRow>();
			int weights = 0;
			for (int i = 0; ExlDataMgr.Genius != null && i < ExlDataMgr.Genius.GetRowCount(); i++)
			{
				ExlRow row = ExlDataMgr.Genius.GetRowByIndex(i);
				if ((int)row.GetRowField(ExlField_Genius.AbilityAreaID) == buildId)
				{
					kinds.Add(row);
					weights += Math.Max(1, Convert.ToInt32(row.GetRowField(ExlField_Genius.Weight)));
				}
			}
			if (kinds.Count == 0 || !PayGold(role, gold, replies))
			{
				return;
			}
			int pick = _Random.Next(weights);
			ExlRow kind = kinds.Find(k => (pick -= Math.Max(1, Convert.ToInt32(k.GetRowField(ExlField_Genius.Weight)))) < 0);
			PBPeculiarMemberInfo member = new PBPeculiarMemberInfo { memberId = ++_LastMember, geniusId = (int)kind.GetRowField(ExlField_Genius.GeniusID), geniusLine = 1, level = FOUND_LEVEL, talent = FOUND_TALENT };
			building.members.Add(member);
			building.findDayTotal++;
			if (free)
			{
				building.findFree++;
				building.findDayFree++;
			}
			else
			{
				building.findDayCost++;
			}
			replies.Add(Reply(S2C_ActionEnumEnum.S2CPowerAreaFindHero, new S2CPeculiarMemberFind { buildId = buildId, member = member, findDayFree = building.findDayFree, findDayTotal = building.findDayTotal, findMustCount = building.findMustCount, findGeniusId = building.findGeniusId, findGeniusLine = building.findGeniusLine, findFree = building.findFree, findDayCost = building.findDayCost }));
		}

		/// <summary>
		/// The building's training now: the talent in training goes up a level for each step of the
		/// GeniusLevel table's CostTime (shortened by the building's AbilityArea rate) that has passed,
		/// speed-ups counted, up to the building's level.
		/// </summary>
		private S2CPeculiarMemberUpg Training(PBPeculiarBuildInfo building)
		{
			PBPeculiarMemberInfo member = building.members.Find(m => m.memberId == building.upgradeId);
			if (member != null)
			{
				float rate = 1f + ExlField_AbilityArea.GetExperenceRate(building.buildId, building.buildLevel) / 10000f;
				while (member.level < building.buildLevel)
				{
					int step = (int)((ExlField_GeniusLevel.GetCostTime(member.level + 1) - ExlField_GeniusLevel.GetCostTime(member.level)) / rate);
					int passed = Now() - building.upgradeTime + building.upgSpeedUpTime + building.surplusTime;
					if (step <= 0 || passed < step)
					{
						break;
					}
					member.level++;
					building.upgradeTime = Now();
					building.surplusTime = passed - step;
					building.upgSpeedUpTime = 0;
				}
			}
			S2CPeculiarMemberUpg upg = new S2CPeculiarMemberUpg { buildId = building.buildId, upgradeId = building.upgradeId, upgradeTime = building.upgradeTime, surplusTime = building.surplusTime, upgSpeedUpTime = building.upgSpeedUpTime, member = member, geniusId = building.geniusId };
			upg.geniusIds.AddRange(building.geniusIds);
			return upg;
		}
	}
}
