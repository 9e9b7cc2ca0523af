/*
 * Client-side store and rules for the player's special-building area: it keeps the buildings and
 * their members as received from the server, applies each kind of server push to that list, and
 * answers questions the UI asks. Every handler finds the building in _BuildingList by buildId,
 * overwrites its fields from the message, merges or removes members, and re-sorts the member list
 * with SortMember. After updating, most handlers call a Game notification so open windows can
 * redraw. Update must be called every frame with the elapsed time, because it drives the daily
 * refresh timer and the per-building experience timers. The per-building timers are set in
 * ExperienceAHero and SpeedUp. Lazily read config values are cached in fields that use -1 to mean
 * "not loaded yet".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// Holds one player's area state. Everything derives from _BuildingList, which InitBuildings fills
/// and the S2C handlers patch in place. The mutable parts are the member lists, geniusIds, the
/// new-member sets and the countdown dictionary.
/// </summary>
public class PowerAreaMgr
{
    /// <summary>
    /// Raised through CloseWindowsObjEvent. isClose is passed straight through to every subscriber.
    /// </summary>
    public delegate void OnCloseWindowsObjEvent(bool isClose);
    /// <summary>
    /// A static event, so subscribers are shared across all instances and stay attached until they
    /// unsubscribe.
    /// </summary>
    public static event OnCloseWindowsObjEvent _closeWindowsObjEvent;

    /// <summary>
    /// Signature for OnHideOtherObjEvent, carrying the building id and a close flag, both raised
    /// unchanged by HideOtherObj.
    /// </summary>
    public delegate void OnHideOtherObj(int buildingId, bool isClose);
    public static event OnHideOtherObj OnHideOtherObjEvent;

    /// <summary>
    /// 该UI界面数据基本全部都在这里面
    /// </summary>
    private List<PBPeculiarBuildInfo> _BuildingList = new List<PBPeculiarBuildInfo>();
    /// <summary>
    /// Exposes the same list object that the handlers mutate. Assigning it replaces the store, and
    /// InitBuildings will then clear and refill that new list.
    /// </summary>
    public List<PBPeculiarBuildInfo> BuildingList
    {
        get
        {
            return _BuildingList;
        }
        set
        {
            _BuildingList = value;
        }

    }
    private int _Buildingid;
    /// <summary>
    /// Written by getAHero with the building of the most recently found member. Nothing else in
    /// this class reads it.
    /// </summary>
    public int Buildingid
    {
        get
        {
            return _Buildingid;
        }
        set
        {
            _Buildingid = value;
        }
    }
    /// <summary>
    /// 关闭该UI的入口，在外部获取唤醒界面后调用该方法
    /// </summary>
    /// <param name="isClose"></param>
    public static void CloseWindowsObjEvent(bool isClose)
    {
        // The null check keeps the raise from throwing when no window has subscribed.
        if (_closeWindowsObjEvent != null)
        {
            _closeWindowsObjEvent(isClose);
        }
    }

    public static void HideOtherObj(int buildingId, bool isClose)
    {
        // With no subscribers the call does nothing.
        if (OnHideOtherObjEvent != null)
        {
            OnHideOtherObjEvent(buildingId, isClose);
        }
    }

    /// <summary>
    /// Destroys and unloads every area window prefab by path. Resources.UnloadUnusedAssets runs
    /// last, so that textures and meshes the destroyed prefabs held are no longer referenced and
    /// can be freed. Calling it before the destroys would leave them loaded.
    /// </summary>
    public void CloseAndUnloadAll()
    {
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaAppointHeroUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaOtherUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaOtherHeroDetailUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaBuildingUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaOperationHeroUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaHeroDetailUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaHeroUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaHandbookUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaHandbookDetailUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaSpeedUpUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaGetAHeroUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaFuseUI");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaPandectGeniusMenuItem");
        GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaOtherAppointDetailUI");
        Resources.UnloadUnusedAssets();
    }

    public void InitBuildings(S2CPeculiarInfo infos)
    {
        // Data for another role's area is ignored here, so viewing someone else's area cannot
        // overwrite the local player's list.
        if (infos.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            // Clear and AddRange replace the contents but keep the same list instance, so holders
            // of BuildingList see the new data.
            if (_BuildingList.Count != 0)
            {
                _BuildingList.Clear();
            }
            _BuildingList.AddRange(infos.buildInfos);
            // Restarts the daily refresh timer from the server clock, so it counts down to the
            // next configured reset hour rather than a full 86400 seconds.
            RefreshCountDown= GetCountDown();
            for (int i = 0; i < _BuildingList.Count;i++ )
            {
                // Members arrive unsorted. Each building is ordered by talent, then level, then
                // geniusId, all descending, before any UI reads it.
                _BuildingList[i].members.Sort( SortMember);
            } 
            // Stamps each member with its building id, because later lookups such as CanFuse and
            // AppraiseHero read info.BulidId from the member.
            RefreshMemberInfosBulidId();
            Game.S2CUpdataPowerAreaBuildings();
            // Runs last because it needs the building and member data to be in place. It asks the
            // server to settle any trainee whose level is below its building's level.
            JudgeGetHeroLevelUpWhenInit();
        }

    }
    /// <summary>
    /// True when at least two members of the member's own building are at or above the fuse level
    /// and share its geniusId. If info itself is in that building it counts as one of them. For
    /// example, two level-eligible members with geniusId 7 give a count of 2, so the result is
    /// true. A lone one gives 1, so the result is false.
    /// </summary>
    public bool CanFuse(PBPeculiarMemberInfo info)
    {
        if (info == null)
        {
            return false;
        }
        if (CanFuseLevel(info.level))
        {
            int sameGeniusCount = 0;
            // Finds the building through the member's stamped BulidId, so this depends on
            // RefreshMemberInfosBulidId or SetBulidId having run for this member.
            PBPeculiarBuildInfo pBPeculiarBuildInfo = _BuildingList.Find((PBPeculiarBuildInfo item) => 
            {
                return item.buildId == info.BulidId;
            });
            if (pBPeculiarBuildInfo != null)
            {
                for (int i = 0; i < pBPeculiarBuildInfo.members.Count; i++)
                {
                    if (CanFuseLevel(pBPeculiarBuildInfo.members[i].level) && pBPeculiarBuildInfo.members[i].geniusId == info.geniusId)
                    {
                        sameGeniusCount++;
                    }
                }
            }
            // A building that cannot be found leaves the count at 0, so the result is false.
            return sameGeniusCount > 1;
        }
        return false;
    }
    /// <summary>
    /// The first call parses the minimum fuse level from config and caches it in minFuselevel.
    /// int.Parse throws if the config text is not an integer. The minimum is inclusive.
    /// </summary>
    public bool CanFuseLevel(int level)
    {
        if(minFuselevel==-1)
        {
            minFuselevel = int.Parse(ExlField_GameConfig.GetArg3(174));
        }
        return level >= minFuselevel;
    }
    /// <summary>
    /// Upper bound of the appraisable level range. It stays -1 until InitialAppriseLevel has loaded
    /// the range, and CanAppraiseLevel triggers that load.
    /// </summary>
    public int AppraiseLevelMax
    {
        get
        {
            return appraiseLevelMax;
        }
    }
    /// <summary>
    /// Half-open range check, min &lt;= level &lt; max. With a range of 10 and 20, level 10 passes
    /// and level 20 fails. While the range is unloaded both bounds are -1, so every level fails.
    /// </summary>
    public bool CanAppraiseLevel(int level)
    {
        InitialAppriseLevel();
        return level < appraiseLevelMax && !(level < appraiseLevelMin);
    }
    /// <summary>
    /// Reads a "min|max" pair from config. Empty segments are dropped. If the text does not yield
    /// exactly two parts, both bounds stay -1 and the load is attempted again on the next call.
    /// </summary>
    public void InitialAppriseLevel()
    {
        if (appraiseLevelMax == -1)
        {
            string arg3 = ExlField_GameConfig.GetArg3(215);
            string[] levelRange = arg3.Split(new char[]
			{
				'|'
			}, StringSplitOptions.RemoveEmptyEntries);
            if (levelRange != null && levelRange.Length == 2)
            {
                appraiseLevelMin = int.Parse(levelRange[0]);
                appraiseLevelMax = int.Parse(levelRange[1]);
            }
        }
    }
    /// <summary>
    /// A member counts as appraised only when its state is 1. AppraiseResult writes that state from
    /// the server reply.
    /// </summary>
    public bool IsAppraise(PBPeculiarMemberInfo info)
    {
        if (info == null)
        {
            return false;
        }
        if (info.state == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Each of these caches uses -1 to mean "not read from config yet". Reading a real value of -1
    /// from config would cause a re-read on every call.
    /// </summary>
    private int minFuselevel = -1;
    private int appraiseLevelMin = -1;
    private int appraiseLevelMax = -1;
    private int appraiseItemId = -1;
    private int appraiseItemCount = -1;

    /// <summary>
    /// Returns a boost taken from the appointed member of building 41. The building's geniusId
    /// holds a member id, and the member's geniusId is the Genius row key. The value is
    /// GetBoostValue(valueID, talent, level) times Arg_2, truncated to int. For example, 150 × 0.5
    /// gives 75. The result is 0 when no building qualifies.
    /// </summary>
    public int GetNum()
    {
        int boostValue = 0;
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            PBPeculiarBuildInfo pBPeculiarBuildInfo = _BuildingList[i];
            // A geniusId of 0 means no member is set, so the building is skipped.
            if (pBPeculiarBuildInfo.buildId == 41 && pBPeculiarBuildInfo.geniusId != 0)
            {
                for (int j = 0; j < pBPeculiarBuildInfo.members.Count; j++)
                {
                    if (pBPeculiarBuildInfo.members[j].memberId == pBPeculiarBuildInfo.geniusId)
                    {
                        int level = pBPeculiarBuildInfo.members[j].geniusId;
                        ExlRow rowById = ExlDataMgr.Genius.GetRowById(level);
                        if (rowById != null)
                        {
                            int boostID = (int)rowById.GetRowField(ExlField_Genius.BonusID_2);
                            int valueID = (int)rowById.GetRowField(ExlField_Genius.ValueID_2);
                            int talent = (int)pBPeculiarBuildInfo.members[j].talent;
                            int level2 = pBPeculiarBuildInfo.members[j].level;
                            float f = (float)rowById.GetRowField(ExlField_Genius.Arg_2);
                            int scaledBoost = (int)(ExlField_GeniusValue.GetBoostValue(valueID, talent, level2) * f);
                            // Only a nonzero boost whose boost type has value type 0 is taken.
                            if (scaledBoost != 0 && ExlField_RoleBoosts.GetValueType(boostID) == 0)
                            {
                                boostValue = scaledBoost;
                                // The break leaves only the member loop. The outer loop keeps
                                // scanning buildings.
                                break;
                            }
                        }
                    }
                }
            }
        }
        return boostValue;
    }
    /// <summary>
    /// Requires a non-null member, the appraise module to be switched on, and a level inside the
    /// configured appraise range. The module check runs before the level range is loaded.
    /// </summary>
    public bool CanAppraise(PBPeculiarMemberInfo info)
    {
        if (info == null)
        {
            return false;
        }
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.AppraiseHero))
        {
            return false;
        }
        return CanAppraiseLevel(info.level);
    }
    /// <summary>
    /// Lazily parsed and cached from config. It is used by both AppraiseHero and
    /// SetCostResAppraise, so the two always agree on the item id.
    /// </summary>
    public int GetAppraiseItemId()
    {
        if (appraiseItemId == -1)
        {
            appraiseItemId = int.Parse(ExlField_GameConfig.GetArg1(215));
        }
        return appraiseItemId;
    }
    /// <summary>
    /// The required item count is cached the same way, from the same config row as the item id.
    /// </summary>
    public int GetAppraiseItemCount()
    {
        if (appraiseItemCount == -1)
        {
            appraiseItemCount = int.Parse(ExlField_GameConfig.GetArg2(215));
        }
        return appraiseItemCount;
    }
    /// <summary>
    /// Sends the appraise request for a member. If the player holds enough appraise items, a
    /// confirm box is shown first. Otherwise it falls back to the item's gold price. That path
    /// pushes an error when gold is short, or sends the request, with a confirm box first only when
    /// RoleData[209] is nonzero. The request is sent only from these paths, and nothing local
    /// changes until AppraiseResult arrives.
    /// </summary>
    public void AppraiseHero(PBPeculiarMemberInfo info)
    {
        if (info == null)
        {
            return;
        }
        // The count is taken before any branching, so the item-or-gold choice here matches what
        // SetCostResAppraise shows.
        int ownedCount = Game.ItemsMgr.ItemOwnCount(GetAppraiseItemId());
        if (ownedCount < GetAppraiseItemCount())
        {
            ExlRow rowById = ExlDataMgr.Item.GetRowById(GetAppraiseItemId());
            // An item id missing from the table ends the call silently, with no message and no
            // request.
            if (rowById == null)
            {
                return;
            }
            int itemCost = ExlField_Item.GetItemCost(GetAppraiseItemId());
            // Compares the item's unit cost with gold, because the request stands in for a single
            // item.
            if (itemCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false, new object[0]);
            }
            else
            {
                if (Singleton<Game>.Instance.RoleData[209] != 0L)
                {
                    MessageCase goldCostBox = new MessageCase();
                    goldCostBox.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(itemCost)), WorldUIMain.Instance.CenterCityUI, delegate( object obj)
                    {
                        GameSendMsg.C2SPeculiarGeniusAuthenticate(info.BulidId, info.memberId);
                    }, null, null, null, string.Empty, 0);
                }
                else
                {
                    GameSendMsg.C2SPeculiarGeniusAuthenticate(info.BulidId, info.memberId);
                }
            }
        }
        else
        {
            // The confirm text is formatted with the literal 1, the number of items the request
            // shows it will use.
            string confirmFormat = ExlDataMgr.GetText(2001103);
            MessageCase useItemBox = new MessageCase();
            useItemBox.Show(string.Format(confirmFormat, GameCoinUtil.ToQianFenHaoString(1L)), WorldUIMain.Instance.CenterCityUI, delegate(object obj)
            {
                GameSendMsg.C2SPeculiarGeniusAuthenticate(info.BulidId, info.memberId);
            }, null, null, null, string.Empty, 0);
        }
    }
    /// <summary>
    /// Decides whether the area is open on the player's server. An empty value, "-1" or "0" means
    /// open everywhere. Otherwise the value is a ';'-separated list of single ids or inclusive
    /// "a-b" ranges. With "1-10;15", servers 5 and 15 are open and server 12 is not.
    /// </summary>
    public bool GetIfOpen()
    {
        string arg = ExlField_GameConfig.GetArg2(171);
        if (string.IsNullOrEmpty(arg) || arg == "-1" || arg == "0")
        {
            return true;
        }
        string[] entries = arg.Split(new char[]
		{
			';'
		});
        if (entries != null)
        {
            string[] bounds = null;
            for (int i = 0; i < entries.Length; i++)
            {
                // Empty entries, such as the one after a trailing ';', are skipped. int.Parse
                // throws on any other non-numeric entry.
                if (!string.IsNullOrEmpty(entries[i]))
                {
                    bounds = entries[i].Split(new char[]
					{
						'-'
					});
                    if (bounds != null)
                    {
                        // An entry with more than one '-' splits into three or more parts and
                        // matches neither branch, so it is ignored.
                        if (bounds.Length == 1)
                        {
                            if (Singleton<Game>.Instance.ClientRoleInfo.serverId == int.Parse(bounds[0]))
                            {
                                return true;
                            }
                        }
                        else if (bounds.Length == 2 && Singleton<Game>.Instance.ClientRoleInfo.serverId >= int.Parse(bounds[0]) && Singleton<Game>.Instance.ClientRoleInfo.serverId <= int.Parse(bounds[1]))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Seconds until the next daily reset at the configured hour, read from the formatted server
    /// time. If the current hour has reached the reset hour, the target moves to tomorrow. Example:
    /// reset at 5 and now 22:30:00 gives 29 − 22.5 = 6.5 hours, or 23400 s. At 03:15:00 it gives
    /// 1.75 hours, or 6300 s.
    /// </summary>
    private float GetCountDown()
    {
        int resetHour = int.Parse(ExlField_GameConfig.GetArg1(172));
        string time = Game.FormatTime(Game.GetServerTimeMilliseconds(), "yy/MM/dd HH:mm:ss");
        // Takes the third '/'-part, "dd HH:mm:ss", from the "yy/MM/dd HH:mm:ss" format, then the
        // part after the space. The parse depends on that exact format string.
        string[] dateParts = time.Split(new char[]
		{
			'/'
		});
        string[] dayAndTime = dateParts[2].Split(new char[]
		{
			' '
		});
        string[] timeParts = dayAndTime[1].Split(new char[]
		{
			':'
		});
        int hour = int.Parse(timeParts[0]);
        int minute = int.Parse(timeParts[1]);
        int second = int.Parse(timeParts[2]);
        // Using >= means that at exactly the reset hour the target is tomorrow's reset, so the
        // result stays positive.
        if (hour >= resetHour)
        {
            resetHour += 24;
        }
        float hourOfDay = hour + minute / 60f + second / 3600f;
        return (float)(resetHour - hourOfDay) * 3600f;
    }
    /// <summary>
    /// Handles the reply to viewing another role's area. The loading indicator closes first so it
    /// is dismissed on both outcomes. An empty reply shows a message instead of opening the window.
    /// </summary>
    public void GetOtherRolePowerInfo(S2CPeculiarShowInfo infos)
    {
        LittleLoading.Close();
        if (infos.showInfos.Count == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127076, false, new object[0]);
            return;
        }
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaOtherUI", 0);
        if (componentBase != null)
        {
            // OpenWindowsBase returns the base type, so the component is cast to the concrete
            // window before it is initialised.
            PowerAreaOtherUI powerAreaOtherUI = (PowerAreaOtherUI)componentBase;
            powerAreaOtherUI.InitPowerAreaOtherUI(infos);
        }
    }
    /// <summary>
    /// Patches only the local player's buildings. S2CRefreshGetAHero is notified even for another
    /// role's data.
    /// </summary>
    public void RefreshPowerAreaHero(S2CPeculiarBuildRefresh info)
    {
        if (info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            for (int i = 0; i < info.refreshInfos.Count; i++)
            {
                RefreshBuilding(info.refreshInfos[i]);
            }
        }
        Game.S2CRefreshGetAHero();
    }
    /// <summary>
    /// Copies every field carried by the refresh onto the matching building and replaces geniusIds
    /// wholesale. The upgrading member is stamped with the building id, then merged by
    /// UpdateMember, which ignores null members and non-positive ids. The loop does not stop at the
    /// first match.
    /// </summary>
    private void RefreshBuilding(PBPeculiarBuildRefresh info)
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == info.buildId)
            {
                _BuildingList[i].buildLevel = info.buildLevel;
                _BuildingList[i].findDayFree = info.findDayFree;
                _BuildingList[i].findDayTotal = info.findDayTotal;
                _BuildingList[i].findGeniusId = info.findGeniusId;
                _BuildingList[i].findGeniusLine = info.findGeniusLine;
                _BuildingList[i].findMustCount = info.findMustCount;
                _BuildingList[i].findRefreshTime = info.findRefreshTime;
                _BuildingList[i].geniusId = info.geniusId;
                if (_BuildingList[i].geniusIds.Count != 0)
                {
                    _BuildingList[i].geniusIds.Clear();
                }
                _BuildingList[i].geniusIds.AddRange(info.geniusIds);
                _BuildingList[i].surplusTime = info.surplusTime;
                _BuildingList[i].upgradeId = info.upgradeId;
                _BuildingList[i].upgradeTime = info.upgradeTime;
                _BuildingList[i].upgSpeedUpTime = info.upgSpeedUpTime;
                if (info.upgradeMember != null)
                {
                    info.upgradeMember.SetBulidId(info.buildId);
                }
                UpdateMember(_BuildingList[i].members, info.upgradeMember);
            }
        }
    }


    /// <summary>
    /// Applies a fuse result. From the matching building it removes the consumed down member, the
    /// old up member and any stale copy of the result. It then adds the server's result member and
    /// re-sorts. On success the result window opens. On failure a message is pushed after
    /// Game.PowerAreaGeniusFuse has been notified.
    /// </summary>
    public void GeniusFuse(S2CPeculiarMemberFuse info)
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == info.buildId)
            {
                PBPeculiarMemberInfo pBPeculiarMemberInfo = null;
                // Walks backwards so that Remove does not shift elements that are still to be
                // visited. A forward loop would skip the element after each removal.
                for (int j = _BuildingList[i].members.Count - 1; j >= 0; j--)
                {
                    pBPeculiarMemberInfo = _BuildingList[i].members[j];
                    // info.upMemberInfo is dereferenced here, so the message must always carry it.
                    if (pBPeculiarMemberInfo.memberId == info.downMemberId || pBPeculiarMemberInfo.memberId == info.upMemberId || pBPeculiarMemberInfo.memberId == info.upMemberInfo.memberId)
                    {
                        _BuildingList[i].members.Remove(pBPeculiarMemberInfo);
                    }
                }
                PBPeculiarMemberInfo upMemberInfo = info.upMemberInfo;
                // Stamped before insertion so CanFuse and AppraiseHero can find this member's
                // building.
                upMemberInfo.SetBulidId(info.buildId);
                _BuildingList[i].members.Add(info.upMemberInfo);
                _BuildingList[i].members.Sort(SortMember);

                if (info.integResult)
                {
                    ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaGetAHeroUI", 0);
                    if (componentBase != null)
                    {
                        PowerAreaGetAHeroUI powerAreaGetAHeroUI = (PowerAreaGetAHeroUI)componentBase;
                        powerAreaGetAHeroUI.InitCurrentHero(info.upMemberInfo, null, true);
                    }
                }
                // Building ids are unique in the list, so the scan stops at the first match.
                break;
            }
        }
        Game.PowerAreaGeniusFuse(info);

        if (!info.integResult)
        {
            
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127139, false, new object[0]);
        }
    }
    #region 特别处理的一些方法
    /// <summary>
    /// Member ids found through an item (findSrc non-zero) that are still flagged new. Kept apart
    /// from BuildingNewMemberID so the item path can be cleared on its own.
    /// </summary>
    private List<int> MemberIDFromItem = new List<int>();
    /// <summary>
    /// Applies a found member. It adds the member and the find counters to the matching building
    /// and re-sorts, then flags the member as new in BuildingNewMemberID. A free find (findSrc 0)
    /// notifies through Game. An item find closes the loading indicator, also records the id in
    /// MemberIDFromItem and opens the result window directly. Both paths end with
    /// S2CGetEventAPowerAreaHero.
    /// </summary>
    public void getAHero(S2CPeculiarMemberFind info)
    {
        _Buildingid = info.buildId;
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == info.buildId)
            {
                _BuildingList[i].members.Add(info.member);
                _BuildingList[i].findDayFree = info.findDayFree;
                _BuildingList[i].findDayTotal = info.findDayTotal;
                _BuildingList[i].findGeniusId = info.findGeniusId;
                _BuildingList[i].findGeniusLine = info.findGeniusLine;
                _BuildingList[i].findMustCount = info.findMustCount;
                _BuildingList[i].findFree = info.findFree;
                _BuildingList[i].findDayCost = info.findDayCost;
                _BuildingList[i].members.Sort(SortMember);
            }
        }
        // These writes go to the member object that was just added to the building list, so the
        // stored entry carries IsNew and its building id.
        info.member.IsNew = true;
        info.member.SetBulidId(info.buildId);
        // The per-building list is created on first use. Finding the same member id twice adds it
        // twice.
        if (!BuildingNewMemberID.ContainsKey(info.buildId))
        {
            BuildingNewMemberID.Add(info.buildId, new List<int>());
        }
        BuildingNewMemberID[info.buildId].Add(info.member.memberId);
        if (info.findSrc == 0)
        {
            Game.S2CGetAPowerAreaHero(info.member);
        }
        else
        {
            LittleLoading.Close();
            MemberIDFromItem.Add(info.member.memberId);
            WorldUIMain.Instance.OpenGetAPowerAreaGenius(info.member);
        }
        Game.S2CGetEventAPowerAreaHero(info.member);
    }
    /// <summary>
    /// Applies an appraise result. It writes the new state onto the stored member, then shows the
    /// result window with a temporarily boosted view. The level is set to one above the appraise
    /// maximum and talent to the grow line's QuaTier. The real values are restored right after the
    /// window reads them, so the stored member keeps its true level and talent.
    /// </summary>
    public void AppraiseResult(S2CPeculiarGeniusAuthenticate info)
    {
        PBPeculiarBuildInfo pBPeculiarBuildInfo = _BuildingList.Find((PBPeculiarBuildInfo item) => 
        {
            return item.buildId == info.buildId;
        });
        if (pBPeculiarBuildInfo != null)
        {
            PBPeculiarMemberInfo pBPeculiarMemberInfo = pBPeculiarBuildInfo.members.Find((PBPeculiarMemberInfo item) => 
            {
                return item.memberId == info.memberId;
            });
            if (pBPeculiarMemberInfo != null)
            {
                pBPeculiarMemberInfo.state = info.state;
                ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaGetAHeroUI", 0);
                ExlRow rowByLine = ExlField_GeniusGrow.GetRowByLine(pBPeculiarMemberInfo.geniusLine);
                // The window is opened before this check, so when the grow line is missing the
                // window is left open but not initialised.
                if (componentBase != null && rowByLine != null)
                {
                    int level = pBPeculiarMemberInfo.level;
                    double talent = pBPeculiarMemberInfo.talent;
                    // Uses the instance held by Game.PowerAreaMgr, not necessarily this one, for
                    // AppraiseLevelMax. It is only meaningful once the appraise range has been
                    // loaded.
                    pBPeculiarMemberInfo.level = Game.PowerAreaMgr.AppraiseLevelMax + 1;
                    pBPeculiarMemberInfo.talent = (int)rowByLine.GetRowField(ExlField_GeniusGrow.QuaTier);
                    PowerAreaGetAHeroUI powerAreaGetAHeroUI = (PowerAreaGetAHeroUI)componentBase;
                    powerAreaGetAHeroUI.InitCurrentHero(pBPeculiarMemberInfo, null, false);
                    powerAreaGetAHeroUI.ShowAppraise(true);
                    pBPeculiarMemberInfo.level = level;
                    pBPeculiarMemberInfo.talent = talent;
                }
                Game.S2CEventAppraiseHero(pBPeculiarMemberInfo);
            }
        }
    }
    /// <summary>
    /// Per-building lists of member ids flagged new from finds. Entries are removed one at a time
    /// by SetNewMemberFalse(building, member) or all at once by SetNewMemberFalse().
    /// </summary>
    private Dictionary<int, List<int>> BuildingNewMemberID = new Dictionary<int, List<int>>();
    /// <summary>
    /// Linear scan of that building's list. An unknown building returns false.
    /// </summary>
    public bool IfIsNew(int buildingid, int memberid)
    {
        if (BuildingNewMemberID.ContainsKey(buildingid))
        {
            for (int i = 0; i < BuildingNewMemberID[buildingid].Count; i++)
            {
                if (BuildingNewMemberID[buildingid][i] == memberid)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Clears only the per-building flags. Item-sourced flags in MemberIDFromItem survive, so
    /// HaveNewMemberFromItem can still be true afterwards.
    /// </summary>
    public void SetNewMemberFalse()
    {
        BuildingNewMemberID.Clear();
    }
    /// <summary>
    /// New if flagged either from an item or in its building's list. Both checks go through
    /// Game.PowerAreaMgr rather than this instance.
    /// </summary>
    public bool IsNewHero(PBPeculiarMemberInfo info)
    {
        bool isNew = Game.PowerAreaMgr.IfISNewFromItem(info.memberId);
        if (!isNew)
        {
            isNew = Game.PowerAreaMgr.IfIsNew(info.BulidId, info.memberId);
        }
        return isNew;
    }
    /// <summary>
    /// Clears one member's new flag in both collections. Contains followed by Remove deletes only
    /// the first occurrence of a duplicated id.
    /// </summary>
    public void SetNewMemberFalse(int buildingid, int memberId)
    {
        if (MemberIDFromItem.Contains(memberId))
        {
            MemberIDFromItem.Remove(memberId);
        }
        if (BuildingNewMemberID.ContainsKey(buildingid) && BuildingNewMemberID[buildingid].Contains(memberId))
        {
            BuildingNewMemberID[buildingid].Remove(memberId);
        }
    }
    /// <summary>
    /// Removes the first matching id. The break stops the loop before the index shift from Remove
    /// can matter.
    /// </summary>
    private void RemoveNewFromItem(int memberid)
    {
        for (int i = 0; i < MemberIDFromItem.Count; i++)
        {
            if (MemberIDFromItem[i] == memberid)
            {
                MemberIDFromItem.Remove(MemberIDFromItem[i]);
                break;
            }
        }
    }
    public bool IfISNewFromItem(int memberid)
    {
        for (int i = 0; i < MemberIDFromItem.Count; i++)
        {
            if (MemberIDFromItem[i] == memberid)
            {
                return true;
            }
        }
        return false;
    }
    public void SetNewMemberFromItemFalse()
    {
        if (MemberIDFromItem.Count != 0)
        {
            MemberIDFromItem.Clear();
        }
    }
    /// <summary>
    /// True if any item-sourced id remains or any building still has a flagged member. Empty
    /// per-building lists count as no new member.
    /// </summary>
    public bool HaveNewMemberFromItem()
    {
        if (MemberIDFromItem.Count != 0)
        {
            return true;
        }
        foreach (int buildingId in BuildingNewMemberID.Keys)
        {
            if (BuildingNewMemberID[buildingId] != null && BuildingNewMemberID[buildingId].Count != 0)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    /// <summary>
    /// Applies an appoint result. It copies the building's level, timers and geniusId, then
    /// compares the old appointed ids with the new ones. Message 249 is pushed when the new list is
    /// longer or once for each index whose id changed. The list is then replaced. An empty old list
    /// is simply filled. A further 249 is pushed whenever the message's geniusId is nonzero.
    /// </summary>
    public void AppointAHero(S2CPeculiarMemberGen info)
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == info.buildId)
            {
                _BuildingList[i].buildLevel = info.buildLevel;
                _BuildingList[i].geniusId = info.geniusId;
                _BuildingList[i].surplusTime = info.surplusTime;
                _BuildingList[i].upgradeId = info.upgradeId;
                _BuildingList[i].upgradeTime = info.upgradeTime;
                _BuildingList[i].upgSpeedUpTime = info.upgSpeedUpTime;
                if (_BuildingList[i].geniusIds.Count != 0)
                {
                    if (info.geniusIds.Count > _BuildingList[i].geniusIds.Count)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(249, false, new object[0]);
                    }
                    else
                    {
                        // Compares only indexes present in both lists, so a shorter new list is
                        // checked up to its own length.
                        for (int j = 0; j < _BuildingList[i].geniusIds.Count; j++)
                        {
                            if (j >= info.geniusIds.Count)
                            {
                                break;
                            }
                            if (_BuildingList[i].geniusIds[j] != info.geniusIds[j])
                            {
                                Singleton<MessageTotalMgr>.Instance.PushMessage(249, false, new object[0]);
                            }
                        }
                    }
                    _BuildingList[i].geniusIds.Clear();
                }
                _BuildingList[i].geniusIds.AddRange(info.geniusIds);
            }
        }
        Game.S2CAppointAPowerAreaHero();
        // Runs after the notification, whether or not a matching building was found.
        if (info.geniusId != 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(249, false, new object[0]);
        }
    }
    /// <summary>
    /// Stamps every member with its building's id. The loop goes through BuildingList, which
    /// returns the same list as _BuildingList.
    /// </summary>
    public void RefreshMemberInfosBulidId()
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            for (int j = 0; j < _BuildingList[i].members.Count; j++)
            {
                BuildingList[i].members[j].SetBulidId(BuildingList[i].buildId);
            }
        }
    }
    /// <summary>
    /// Comparison for List.Sort: higher talent first, then higher level, then higher geniusId.
    /// Members equal on all three compare as 0, and List.Sort may order such ties in any way.
    /// </summary>
    private int SortMember(PBPeculiarMemberInfo a, PBPeculiarMemberInfo b)
    {
        if (a.talent > b.talent)
        {
            return -1;
        }
        if (a.talent < b.talent)
        {
            return 1;
        }
        if (a.talent == b.talent)
        {
            if (a.level > b.level)
            {
                return -1;
            }
            if (a.level < b.level)
            {
                return 1;
            }
            if (a.level == b.level)
            {
                if (a.geniusId > b.geniusId)
                {
                    return -1;
                }
                if (a.geniusId < b.geniusId)
                {
                    return 1;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Applies a training update. Message 250 is pushed when the trainee changes to a different
    /// nonzero member. geniusId is overwritten only when hasGeniusId is set. The trained member is
    /// merged and, if it has just reached the building level, announced. The experience countdown
    /// is then reset from the trainee's level.
    /// </summary>
    public void ExperienceAHero(S2CPeculiarMemberUpg info, bool hasGeniusId)
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == info.buildId)
            {
                if (_BuildingList[i].upgradeId != info.upgradeId && info.upgradeId != 0)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(250, false, new object[0]);
                }
                if (hasGeniusId)
                {
                    _BuildingList[i].geniusId = info.geniusId;
                }
                // geniusIds is replaced from the message here and again after the timer fields.
                // Both times it ends with the same contents.
                if (_BuildingList[i].geniusIds.Count != 0)
                {
                    _BuildingList[i].geniusIds.Clear();
                }
                _BuildingList[i].geniusIds.AddRange(info.geniusIds);
                _BuildingList[i].upgradeId = info.upgradeId;
                _BuildingList[i].upgradeTime = info.upgradeTime;
                _BuildingList[i].upgSpeedUpTime = info.upgSpeedUpTime;
                _BuildingList[i].surplusTime = info.surplusTime;
                if (_BuildingList[i].geniusIds.Count != 0)
                {
                    _BuildingList[i].geniusIds.Clear();
                }
                _BuildingList[i].geniusIds.AddRange(info.geniusIds);
                if (info.member != null)
                {
                    info.member.SetBulidId(info.buildId);
                    // Must run before UpdateMember. It compares the stored member's old level with
                    // the incoming one, and that old entry is gone once UpdateMember replaces it.
                    JudgePushMessage(_BuildingList[i], info);
                    UpdateMember(_BuildingList[i].members, info.member);
                }
                // 1000 is the default when no member came with the message. GetExperienceCountDown
                // then returns -1 for any building level up to 1000, which drops the building's
                // countdown.
                int traineeLevel = 1000;
                if (info.member != null)
                {
                    for (int j = 0; j < _BuildingList[i].members.Count; j++)
                    {
                        // Looks up the level of whoever is now training, after the merge, so it
                        // reflects the updated member.
                        if (_BuildingList[i].upgradeId == _BuildingList[i].members[j].memberId)
                        {
                            traineeLevel = _BuildingList[i].members[j].level;
                        }
                    }
                }
                JudgeCountdownWhenHeroLevelUp(traineeLevel, _BuildingList[i]);
                break;
            }
        }
        // Runs after the loop so every member, including any just merged, carries its building id
        // before S2CExperienceAHero lets the UI read them.
        RefreshMemberInfosBulidId();
        Game.S2CExperienceAHero();
    }
    /// <summary>
    /// Stores a fresh experience countdown for the building, or removes its entry when
    /// GetExperienceCountDown returns -1. Update then decrements the stored value and asks the
    /// server once it goes negative.
    /// </summary>
    private void JudgeCountdownWhenHeroLevelUp(int memberlevel, PBPeculiarBuildInfo buildinginfo)
    {
        if (buildinginfo == null)
        {
            return;
        }
        float experienceCountDown = GetExperienceCountDown(memberlevel, buildinginfo);
        if (experienceCountDown != -1f)
        {
            if (!ExperienceBuildingidCountDown.ContainsKey(buildinginfo.buildId))
            {
                ExperienceBuildingidCountDown.Add(buildinginfo.buildId, experienceCountDown);
            }
            else
            {
                ExperienceBuildingidCountDown[buildinginfo.buildId] = experienceCountDown;
            }
        }
        else if (ExperienceBuildingidCountDown.ContainsKey(buildinginfo.buildId))
        {
            ExperienceBuildingidCountDown.Remove(buildinginfo.buildId);
        }
    }
    /// <summary>
    /// Returns -1 when the member is already at or above the building level, since there is nothing
    /// left to train. Otherwise it returns the seconds left on the current level step, floored at
    /// 10 so that Update does not fire a request at once.
    /// </summary>
    private float GetExperienceCountDown(int memberlevel, PBPeculiarBuildInfo buildinginfo)
    {
        float result = -1f;
        if (buildinginfo.buildLevel <= memberlevel)
        {
            return result;
        }
        int surplusTime = buildinginfo.surplusTime;
        int upgradeTime = buildinginfo.upgradeTime;
        int upgSpeedUpTime = buildinginfo.upgSpeedUpTime;
        // Elapsed seconds on the current step: now, minus the start time upgradeTime, plus time
        // removed by speed-ups (upgSpeedUpTime) and plus surplusTime. All are in seconds, with the
        // server time converted from milliseconds.
        double AllUpgradeTime = Game.GetServerTimeMilliseconds() / 1000L - (double)upgradeTime + upgSpeedUpTime + surplusTime;
        result = GetCountDownDetail(memberlevel, buildinginfo, AllUpgradeTime);
        if (result < 10f)
        {
            result = 10f;
        }
        return result;
    }


    /// <summary>
    /// Remaining seconds equal the step's base duration, divided by the speed factor, minus the
    /// elapsed time. The base duration is the cost time of the next level minus that of the current
    /// level. Example: rate 2500 gives factor 1.25; a 1000 s step becomes 800 s, and with 300 s
    /// elapsed the result is 500.
    /// </summary>
    public float GetCountDownDetail(int geniusLv, PBPeculiarBuildInfo BuildingInfo, double AllUpgradeTime)
    {
        int experenceRate = ExlField_AbilityArea.GetExperenceRate(BuildingInfo.buildId, BuildingInfo.buildLevel);
        float speedFactor = 1f + experenceRate / 10000f;
        int stepSeconds = ExlField_GeniusLevel.GetCostTime(geniusLv + 1) - ExlField_GeniusLevel.GetCostTime(geniusLv);

        // The cast truncates toward zero, so fractional seconds are dropped before the elapsed
        // time is subtracted.
        stepSeconds = (int)(stepSeconds / speedFactor);

        return (float)(stepSeconds - AllUpgradeTime);
    }
    /// <summary>
    /// buildId mapped to the seconds left before the next experience request. Only
    /// JudgeCountdownWhenHeroLevelUp adds or removes entries. Update decrements them.
    /// </summary>
    private Dictionary<int, float> ExperienceBuildingidCountDown = new Dictionary<int, float>();
    /// <summary>
    /// Pushes message 251 with the genius name when the stored copy of the incoming member was
    /// below the new level and the new level equals the building level. It needs the stored
    /// member's pre-update level, so it must run before UpdateMember.
    /// </summary>
    private void JudgePushMessage(PBPeculiarBuildInfo buildinginfo, S2CPeculiarMemberUpg info)
    {
        for (int i = 0; i < buildinginfo.members.Count; i++)
        {
            if (buildinginfo.members[i].memberId == info.member.memberId && buildinginfo.members[i].level < info.member.level && buildinginfo.members[i].level < info.member.level && info.member.level == buildinginfo.buildLevel)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(251, false, new object[]
				{
					ExlField_Genius.GetGeniusNameBYID(info.member.geniusId)
				});
            }
        }
    }
    /// <summary>
    /// Merges one member into a building's list. The old entry with the same memberId, if any, is
    /// removed, the new one is appended and the list is re-sorted. Null members and non-positive
    /// memberId or geniusId values are ignored, so an empty placeholder member in a message cannot
    /// enter the list.
    /// </summary>
    private void UpdateMember(List<PBPeculiarMemberInfo> members, PBPeculiarMemberInfo member)
    {
        if (member == null || member.memberId <= 0 || member.geniusId <= 0)
        {
            return;
        }
        for (int i = 0; i < members.Count; i++)
        {
            if (members[i].memberId == member.memberId)
            {
                members.Remove(members[i]);
                break;
            }
        }
        members.Add(member);
        members.Sort(SortMember);
    }
    /// <summary>
    /// Linear lookup by buildId. Returns the first match, or null when the building is not in the
    /// list.
    /// </summary>
    public PBPeculiarBuildInfo GetBuildingInfo(int buildingid)
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == buildingid)
            {
                return _BuildingList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the member with this geniusId and the strictly highest talent. On a tie the earlier
    /// member in list order is kept. Returns null when the building or any matching member is
    /// missing.
    /// </summary>
    public PBPeculiarMemberInfo GetMaxTalentGeniusInBuilding(int buildingid, int geniusid)
    {
        PBPeculiarBuildInfo buildingInfo = GetBuildingInfo(buildingid);
        if (buildingInfo != null)
        {
            PBPeculiarMemberInfo pBPeculiarMemberInfo = null;
            for (int i = 0; i < buildingInfo.members.Count; i++)
            {
                if (buildingInfo.members[i].geniusId == geniusid)
                {
                    if (pBPeculiarMemberInfo == null || pBPeculiarMemberInfo.talent < buildingInfo.members[i].talent)
                    {
                        pBPeculiarMemberInfo = buildingInfo.members[i];
                    }
                }
            }
            return pBPeculiarMemberInfo;
        }
        return null;
    }
    /// <summary>
    /// Applies a fire result. The refund is shown before the member is removed, because
    /// ShowRemoveHeroReward needs the member's level. If the removed member was the trainee,
    /// upgradeId is cleared and the experience view is notified. S2CFireAPowerAreaHero runs whether
    /// or not a match was found.
    /// </summary>
    public void RemoveAHero(S2CPeculiarMemberFire info)
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == info.buildId)
            {
                for (int j = 0; j < _BuildingList[i].members.Count; j++)
                {
                    if (_BuildingList[i].members[j].memberId == info.memberId)
                    {
                        ShowRemoveHeroReward(info, _BuildingList[i].members[j]);
                        // The break right after Remove means the index shift does not matter.
                        _BuildingList[i].members.Remove(_BuildingList[i].members[j]);
                        if (_BuildingList[i].upgradeId == info.memberId)
                        {
                            _BuildingList[i].upgradeId = 0;
                            Game.S2CExperienceAHero();
                        }
                        break;
                    }
                }
                break;
            }
        }
        Game.S2CFireAPowerAreaHero();
    }
    /// <summary>
    /// Builds the refund for a fired member from its GeniusLevel row. ConvertItemId and
    /// ConvertItemNum are parallel comma-separated lists, so "1,2" with "5,10" yields two rewards
    /// of 5 and 10. Mismatched list lengths end the call with nothing shown. int.Parse throws on a
    /// non-numeric entry.
    /// </summary>
    public void ShowRemoveHeroReward(S2CPeculiarMemberFire info, PBPeculiarMemberInfo memberInfo)
    {
        if (info == null || memberInfo == null)
        {
            return;
        }
        ExlRow rowById = ExlDataMgr.GeniusLevel.GetRowById(memberInfo.level);
        if (rowById == null)
        {
            return;
        }
        string itemIdsText = rowById.GetRowField(ExlField_GeniusLevel.ConvertItemId).ToString();
        string itemCountsText = rowById.GetRowField(ExlField_GeniusLevel.ConvertItemNum).ToString();
        string[] itemIds = itemIdsText.Split(new char[]
		{
			','
		});
        string[] itemCounts = itemCountsText.Split(new char[]
		{
			','
		});
        if (itemIds.Length > 0 && itemIds.Length != itemCounts.Length)
        {
            return;
        }
        List<PBReward> list = new List<PBReward>(itemIds.Length);
        for (int i = 0; i < itemIds.Length; i++)
        {
            int arg = int.Parse(itemIds[i]);
            int arg2 = int.Parse(itemCounts[i]);
            PBReward pBReward = new PBReward();
            // Each entry becomes a PBReward with type 7, the item id in arg1 and the count in
            // arg2.
            pBReward.type = 7;
            pBReward.arg1 = arg;
            pBReward.arg2 = arg2;
            list.Add(pBReward);
        }
        Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(list, 0f, false,1f);
    }
    /// <summary>
    /// Applies a speed-up. It updates the building's timers and merges and announces the returned
    /// member in the same order as ExperienceAHero. The countdown is recomputed from the returned
    /// member's own level, or from 1000 when none came, which clears the countdown.
    /// </summary>
    public void SpeedUp(S2CPeculiarMemberUpg info)
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == info.buildId)
            {
                _BuildingList[i].surplusTime = info.surplusTime;
                _BuildingList[i].upgradeId = info.upgradeId;
                _BuildingList[i].upgradeTime = info.upgradeTime;
                _BuildingList[i].upgSpeedUpTime = info.upgSpeedUpTime;
                if (info.member != null)
                {
                    info.member.SetBulidId(info.buildId);
                    JudgePushMessage(_BuildingList[i], info);
                    UpdateMember(_BuildingList[i].members, info.member);
                }
                int memberLevel = 1000;
                if (info.member != null)
                {
                    memberLevel = info.member.level;
                }
                JudgeCountdownWhenHeroLevelUp(memberLevel, _BuildingList[i]);
                break;
            }
        }
        Game.S2CExperienceAHero();
    }
    /// <summary>
    /// Applies a building level-up. It copies the new level and timers, replaces geniusIds and
    /// merges the upgrading member. It notifies, then checks whether the trainee now sits below the
    /// new level and needs an experience request.
    /// </summary>
    public void UpdateBuilding(S2CPeculiarBuildUpLevel info)
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (_BuildingList[i].buildId == info.buildId)
            {
                _BuildingList[i].buildLevel = info.buildLevel;
                _BuildingList[i].geniusId = info.geniusId;
                _BuildingList[i].surplusTime = info.surplusTime;
                _BuildingList[i].upgradeId = info.upgradeId;
                _BuildingList[i].upgradeTime = info.upgradeTime;
                _BuildingList[i].upgSpeedUpTime = info.upgSpeedUpTime;
                if (_BuildingList[i].geniusIds.Count != 0)
                {
                    _BuildingList[i].geniusIds.Clear();
                }
                _BuildingList[i].geniusIds.AddRange(info.geniusIds);
                if (info.upgMember != null)
                {
                    info.upgMember.SetBulidId(info.buildId);
                    UpdateMember(_BuildingList[i].members, info.upgMember);
                }
                Game.S2CUpdataPowerAreaBuildings();
                JudgeGetHeroLevelUpWhenInitBuildingInfo(_BuildingList[i]);
                break;
            }
        }
    }
    /// <summary>
    /// Scratch row reused by Update on each iteration. It holds nothing between calls.
    /// </summary>
    private ExlRow buildingline;
    /// <summary>
    /// Seconds until the daily refresh request. It starts at a full day and is set to the real time
    /// left by InitBuildings.
    /// </summary>
    private float RefreshCountDown = 86400f;
    /// <summary>
    /// Per-frame tick; interval is the elapsed seconds. When the daily timer runs out, it restarts
    /// at 86400 and asks for the refresh. Every building row in the AbilityAreaBuiding table with a
    /// stored experience countdown is decremented, and a negative value sends C2SGetExperenceHero.
    /// The entry is not reset here, so the request repeats on later ticks until the entry is
    /// replaced or removed.
    /// </summary>
    public void Update(float interval)
    {
        if (RefreshCountDown > 0f)
        {
            RefreshCountDown -= interval;
        }
        else
        {
            RefreshCountDown = 86400f;
            GameSendMsg.C2SGetRefreshHero();

        }
        for (int i = 0; i < ExlDataMgr.AbilityAreaBuiding.GetRowCount(); i++)
        {
            buildingline = ExlDataMgr.AbilityAreaBuiding.GetRowByIndex(i);
            if (buildingline != null)
            {
                int buildingId = (int)buildingline.GetRowField(ExlField_AbilityAreaBuiding.BuildingId);
                if (ExperienceBuildingidCountDown.ContainsKey(buildingId))
                {
                    ExperienceBuildingidCountDown[buildingId] -= interval;
                    float countDown = ExperienceBuildingidCountDown[buildingId];
                    if (countDown < 0f)
                    {
                        GameSendMsg.C2SGetExperenceHero(buildingId);
                    }
                }
            }
        }
    }
    /// <summary>
    /// buildingid is not used. Every building gets the shared daily refresh countdown.
    /// </summary>
    public float GetCountDown(int buildingid)
    {
        return RefreshCountDown;
    }
    /// <summary>
    /// Fixed color for quality 1 to 5. Any other value, including 0, gives white.
    /// </summary>
    public Color GetQualityColor(int quality)
    {
        switch (quality)
        {
            case 1:
                return new Color(0.79607844f, 0.79607844f, 0.79607844f, 1f);
            case 2:
                return new Color(0.36862746f, 1f, 0.37254903f, 1f);
            case 3:
                return new Color(0.003921569f, 0.84313726f, 1f, 1f);
            case 4:
                return new Color(0.8901961f, 0.21568628f, 0.8901961f, 1f);
            case 5:
                return new Color(1f, 0.7176471f, 0f, 1f);
            default:
                return Color.white;
        }
    }
    /// <summary>
    /// Name for quality 1 to 5 from the text table, and "???" for 0. Any other value returns an
    /// empty string.
    /// </summary>
    public string GetQualityText(int quality)
    {
        string result = string.Empty;
        switch (quality)
        {
            case 0:
                result = "???";
                break;
            case 1:
                result = ExlDataMgr.GetText(2000503);
                break;
            case 2:
                result = ExlDataMgr.GetText(2000502);
                break;
            case 3:
                result = ExlDataMgr.GetText(2000501);
                break;
            case 4:
                result = ExlDataMgr.GetText(2000500);
                break;
            case 5:
                result = ExlDataMgr.GetText(2000499);
                break;
        }
        return result;
    }
    /// <summary>
    /// Same scheme as GetQualityText but with a second set of text ids, so the two sets can be
    /// worded differently.
    /// </summary>
    public string GetQualityText2(int quality)
    {
        string result = string.Empty;
        switch (quality)
        {
            case 0:
                result = "???";
                break;
            case 1:
                result = ExlDataMgr.GetText(2000471);
                break;
            case 2:
                result = ExlDataMgr.GetText(2000472);
                break;
            case 3:
                result = ExlDataMgr.GetText(2000473);
                break;
            case 4:
                result = ExlDataMgr.GetText(2000474);
                break;
            case 5:
                result = ExlDataMgr.GetText(2000475);
                break;
        }
        return result;
    }
    /// <summary>
    /// Quality 1 and unknown values both get the default color set before the switch.
    /// </summary>
    public Color GetQualityTextColor(int quality)
    {
        Color result = new Color(0.80784315f, 0.9137255f, 1f, 1f);
        switch (quality)
        {
            case 1:
                result = new Color(0.80784315f, 0.9137255f, 1f, 1f);
                break;
            case 2:
                result = new Color(0.60784316f, 1f, 0.4862745f, 1f);
                break;
            case 3:
                result = new Color(0.48235294f, 0.8117647f, 1f, 1f);
                break;
            case 4:
                result = new Color(1f, 0.47843137f, 0.89411765f, 1f);
                break;
            case 5:
                result = new Color(1f, 0.90588236f, 0.27058825f, 1f);
                break;
        }
        return result;
    }
    /// <summary>
    /// Runs the level-up check on every building. InitBuildings calls it after loading the list.
    /// </summary>
    private void JudgeGetHeroLevelUpWhenInit()
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            JudgeGetHeroLevelUpWhenInitBuildingInfo(_BuildingList[i]);
        }
    }
    /// <summary>
    /// If the building has a trainee whose level is below the building level, asks the server for
    /// its experience. If the trainee id matched more than one member, the request would be sent
    /// once per match.
    /// </summary>
    private void JudgeGetHeroLevelUpWhenInitBuildingInfo(PBPeculiarBuildInfo info)
    {
        if (info.upgradeId != 0 && info.members != null && info.members.Count != 0)
        {
            PBPeculiarMemberInfo pBPeculiarMemberInfo = null;
            for (int i = 0; i < info.members.Count; i++)
            {
                pBPeculiarMemberInfo = info.members[i];
                if (info.upgradeId == pBPeculiarMemberInfo.memberId && pBPeculiarMemberInfo.level < info.buildLevel)
                {
                    GameSendMsg.C2SGetExperenceHero(info.buildId);
                }
            }
        }
    }
    /// <summary>
    /// True as soon as any building can do a new find. Each building check parses the config
    /// threshold again.
    /// </summary>
    public bool JudgeCanFindNew()
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (AbuildingCanFindNew(_BuildingList[i]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// A find is available when the free-find counter is below the configured threshold, or when
    /// findDayFree is 0 or less. int.Parse throws if the config value is not numeric.
    /// </summary>
    public bool AbuildingCanFindNew(PBPeculiarBuildInfo info)
    {
        if (info.findFree < int.Parse(ExlField_GameConfig.GetArg4(172)))
        {
            return true;
        }
        if (info.findDayFree <= 0)
        {
            return true;
        }
        return false;
    }
    public bool JudgeCanAppointHero()
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (AbuildingCanAppointHero(_BuildingList[i]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Counts used slots as the trainee, if any, plus each positive appointed id, and compares them
    /// with the slot count for the building's level. True when a slot is free and there are more
    /// members than used slots. Example: 3 slots, a trainee and appointed ids [5, 0] make 2 used,
    /// so 3 members give true and 2 give false.
    /// </summary>
    public bool AbuildingCanAppointHero(PBPeculiarBuildInfo info)
    {
        int appointCount = ExlField_AbilityArea.GetAppointCount(info.buildId, info.buildLevel);
        int usedSlots = 0;
        if (info.upgradeId != 0)
        {
            usedSlots++;
        }
        for (int i = 0; i < info.geniusIds.Count; i++)
        {
            if (info.geniusIds[i] > 0)
            {
                usedSlots++;
            }
        }
        if (usedSlots < appointCount && info.members.Count > usedSlots)
        {
            return true;
        }
        return false;
    }
    public bool JudgeCanExperenceHero()
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (AbuildingCanExperenceHero(_BuildingList[i]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// False below the configured minimum building level, or while the current trainee is still
    /// below the building level. Otherwise true if any other, non-appointed member is below the
    /// building level and could start training.
    /// </summary>
    public bool AbuildingCanExperenceHero(PBPeculiarBuildInfo info)
    {
        if (info.buildLevel < int.Parse(ExlField_GameConfig.GetArg1(177)))
        {
            return false;
        }
        for (int i = 0; i < info.members.Count; i++)
        {
            if (info.members[i].memberId == info.upgradeId && info.members[i].level < info.buildLevel)
            {
                return false;
            }
        }
        for (int i = 0; i < info.members.Count; i++)
        {
            if (info.members[i].memberId != info.upgradeId && !IsAppointed(info.members[i].memberId, info) && info.members[i].level < info.buildLevel)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns -1 when the building is not in the list.
    /// </summary>
    public int GetCurrLevel(int BuildId)
    {
        int result = -1;
        for (int i = 0; i < BuildingList.Count; i++)
        {
            if (BuildId == BuildingList[i].buildId)
            {
                result = BuildingList[i].buildLevel;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// A building is open when its prerequisite building has reached the required level. A
    /// prerequisite missing from the list gives -1, so it passes only when the required level is -1
    /// or lower.
    /// </summary>
    public bool ifOpen(int BuildId)
    {
        int prepositionIDByBuildingID = ExlField_AbilityAreaBuiding.GetPrepositionIDByBuildingID(BuildId);
        int prepositionLvByBuildingID = ExlField_AbilityAreaBuiding.GetPrepositionLvByBuildingID(BuildId);

        if (GetCurrLevel(prepositionIDByBuildingID) >= prepositionLvByBuildingID)
        {
            return true;
        }
        return false;
    }
    public bool JudgeBuildingsCanLevelUP()
    {
        for (int i = 0; i < _BuildingList.Count; i++)
        {
            if (ABuildingCanLevelUP(_BuildingList[i]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Needs at least one appointed id, and a table row for the next level. A missing row, as at
    /// max level, returns false. The row's five requirements are then checked.
    /// </summary>
    public bool ABuildingCanLevelUP(PBPeculiarBuildInfo buildinfo)
    {
        if (buildinfo.geniusIds.Count == 0)
        {
            return false;
        }
        int buildId = buildinfo.buildId;
        int buildLevel = buildinfo.buildLevel;
        int level = buildLevel + 1;
        ExlRow buildingLinebyIDAndLevel = ExlField_AbilityArea.GetBuildingLinebyIDAndLevel(buildId, level);
        if (buildingLinebyIDAndLevel == null)
        {
            return false;
        }
        return JudgeCanLevelUPDetail(buildingLinebyIDAndLevel);
    }
    /// <summary>
    /// Reads the five type, id and value requirement slots from the next-level row. All must pass,
    /// and checking stops at the first one that fails.
    /// </summary>
    private bool JudgeCanLevelUPDetail(ExlRow line)
    {
        int needtype = (int)line.GetRowField(ExlField_AbilityArea.Types_1);
        int needtype2 = (int)line.GetRowField(ExlField_AbilityArea.Types_2);
        int needtype3 = (int)line.GetRowField(ExlField_AbilityArea.Types_3);
        int needtype4 = (int)line.GetRowField(ExlField_AbilityArea.Types_4);
        int needtype5 = (int)line.GetRowField(ExlField_AbilityArea.Types_5);
        int needid = (int)line.GetRowField(ExlField_AbilityArea.ID_1);
        int needid2 = (int)line.GetRowField(ExlField_AbilityArea.ID_2);
        int needid3 = (int)line.GetRowField(ExlField_AbilityArea.ID_3);
        int needid4 = (int)line.GetRowField(ExlField_AbilityArea.ID_4);
        int needid5 = (int)line.GetRowField(ExlField_AbilityArea.ID_5);
        int value = (int)line.GetRowField(ExlField_AbilityArea.Value_1);
        int value2 = (int)line.GetRowField(ExlField_AbilityArea.Value_2);
        int value3 = (int)line.GetRowField(ExlField_AbilityArea.Value_3);
        int value4 = (int)line.GetRowField(ExlField_AbilityArea.Value_4);
        int value5 = (int)line.GetRowField(ExlField_AbilityArea.Value_5);
        bool requirementMet = this.InitLevelUpDetail(needtype, needid, value);
        if (!requirementMet)
        {
            return false;
        }
        requirementMet = this.InitLevelUpDetail(needtype2, needid2, value2);
        if (!requirementMet)
        {
            return false;
        }
        requirementMet = this.InitLevelUpDetail(needtype3, needid3, value3);
        if (!requirementMet)
        {
            return false;
        }
        requirementMet = this.InitLevelUpDetail(needtype4, needid4, value4);
        if (!requirementMet)
        {
            return false;
        }
        requirementMet = this.InitLevelUpDetail(needtype5, needid5, value5);
        return requirementMet;
    }
    /// <summary>
    /// A slot with type -1 is unused and passes. Types 1 to 4 compare the current value with the
    /// required one: building level, academy level, items owned, or local resource. Any other type
    /// passes.
    /// </summary>
    private bool InitLevelUpDetail(int needtype, int needid, int value)
    {
        if (needtype == -1)
        {
            return true;
        }
        long currentValue = 0L;
        switch (needtype)
        {
            case 1:
                currentValue = Game.CityMgr.BuildLevel((BuildingType)needid);
                if (currentValue < value)
                {
                    return false;
                }
                break;
            case 2:
                currentValue = Game.AcademyMgr.GetLevel(needid);
                if (currentValue < value)
                {
                    return false;
                }
                break;
            case 3:
                currentValue = Game.ItemsMgr.ItemOwnCount(needid);
                if (currentValue < value)
                {
                    return false;
                }
                break;
            case 4:
                {
                    ResourceType resType = ResourceType.EStone;
                    // For resource requirements the id selects the resource: 4 is stone, 3 is
                    // wood, and any other id is checked against silver.
                    if (needid == 4)
                    {
                        resType = ResourceType.EStone;
                        currentValue = Game.LocalResMgr.GetLocalStone();
                    }
                    else if (needid == 3)
                    {
                        resType = ResourceType.EWood;
                        currentValue = Game.LocalResMgr.GetLocalWood();
                    }
                    else
                    {
                        resType = ResourceType.ESilver;
                        currentValue = Game.LocalResMgr.GetLocalSilver();
                    }
                    if (currentValue < value)
                    {
                        return false;
                    }
                    break;
                }
        }
        return true;
    }
    private Color Green = new Color(0.23921569f, 0.85882354f, 0.16078432f, 1f);
    /// <summary>
    /// Shows the appraise cost the same way AppraiseHero charges it: the item and its count when
    /// enough are owned, otherwise the item's gold price with the type-1 icon. A missing item row
    /// leaves the widgets unchanged.
    /// </summary>
    public void SetCostResAppraise(UITexture ResIcon, UILabel CostRes)
    {
        int ownedCount = Game.ItemsMgr.ItemOwnCount(GetAppraiseItemId());
        if (ownedCount >= GetAppraiseItemCount())
        {
            SetCostRes(GetAppraiseItemId(), GetAppraiseItemCount(), ResIcon, CostRes);
        }
        else
        {
            ExlRow rowById = ExlDataMgr.Item.GetRowById(GetAppraiseItemId());
            if (rowById == null)
            {
                return;
            }
            int itemCost = ExlField_Item.GetItemCost(GetAppraiseItemId());
            SetCostMoneyRes(1, itemCost, ResIcon, CostRes);
        }
    }
    /// <summary>
    /// Shows the fuse cost for a member, looked up by its genius type and talent. A null member
    /// shows "0". A missing table row leaves both widgets as they were, and a resource type outside
    /// 1 to 4 changes only the label.
    /// </summary>
    public void SetCostRes(PBPeculiarMemberInfo info, UITexture ResIcon, UILabel CostRes)
    {
        if (info == null)
        {
            CostRes.text = "0";
        }
        else
        {
            int geniusType = ExlField_Genius.GetGeniusType(info.geniusId);
            // talent is cast to int for the lookup, so any fraction is dropped.
            ExlRow percentLine = ExlField_GeniusIntegration.GetPercentLine(geniusType, (int)info.talent);
            if (percentLine != null)
            {
                int resourceType = (int)percentLine.GetRowField(ExlField_GeniusIntegration.ResourceType);
                int baseCost = (int)percentLine.GetRowField(ExlField_GeniusIntegration.ResourceBaseNum);
                CostRes.text = GameCoinUtil.ToQianFenHaoString((long)baseCost);
                switch (resourceType)
                {
                    case 1:
                        ResIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-gold", true, true, true, true, true, null, null);
                        break;
                    case 2:
                        ResIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-uranium", true, true, true, true, true, null, null);
                        break;
                    case 3:
                        ResIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-electric", true, true, true, true, true, null, null);
                        break;
                    case 4:
                        ResIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-oil", true, true, true, true, true, null, null);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// type selects the icon, 1 to 4. Any other type leaves the icon as it was. Unlike SetCostRes,
    /// money is shown without thousand separators.
    /// </summary>
    public void SetCostMoneyRes(int type, int money, UITexture ResIcon, UILabel CostRes)
    {
        CostRes.text = money.ToString();
        switch (type)
        {
            case 1:
                ResIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-gold", true, true, true, true, true, null, null);
                break;
            case 2:
                ResIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-uranium", true, true, true, true, true, null, null);
                break;
            case 3:
                ResIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-electric", true, true, true, true, true, null, null);
                break;
            case 4:
                ResIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-oil", true, true, true, true, true, null, null);
                break;
        }
    }
    /// <summary>
    /// Shows an item's icon and required count. The load callback reloads the texture when the
    /// asset named itemRes arrives, so an icon requested before it finished loading gets filled in.
    /// An unknown item id leaves both widgets unchanged.
    /// </summary>
    public void SetCostRes(int itemId, int itemCount, UITexture ResIcon, UILabel CostRes)
    {
        ExlRow rowById = ExlDataMgr.Item.GetRowById(itemId);
        if (rowById == null)
        {
            return;
        }
        string itemRes = ExlField_Item.GetItemRes(itemId);
        ResIcon.mainTexture = GameAssetCache.LoadTexture(itemRes, true, true, true, true, true, null, 
            delegate(string strName) 
            {
                if (strName == itemRes && !string.IsNullOrEmpty(itemRes))
                {
                    ResIcon.mainTexture = GameAssetCache.LoadTexture(itemRes, true, true, true, true, true, null, null);
                }
            });
        int ownedCount;
        if (ExlField_Item.GetItemType(itemId) == 66)
        {
            ownedCount = Game.CVMgr.GetOwnEquipmentNum(itemId);
        }
        else
        {
            ownedCount = Game.ItemsMgr.ItemOwnCount(itemId);
        }
        CostRes.text = itemCount.ToString();
    }
    /// <summary>
    /// geniusIds holds appointed member ids, so membership here means the member sits in an appoint
    /// slot.
    /// </summary>
    private bool IsAppointed(int memberid, PBPeculiarBuildInfo info)
    {
        for (int i = 0; i < info.geniusIds.Count; i++)
        {
            if (info.geniusIds[i] == memberid)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Bounds-checked: an index past the end means the slot is empty rather than an error, and a 0
    /// entry is also empty.
    /// </summary>
    public bool IfHaveAppoint(PBPeculiarBuildInfo info, int index)
    {
        return index < info.geniusIds.Count && info.geniusIds[index] != 0;
    }
    /// <summary>
    /// Public form of the same membership test as IsAppointed.
    /// </summary>
    public bool IfAppointByGeniusId(PBPeculiarBuildInfo info, int memberid)
    {
        for (int i = 0; i < info.geniusIds.Count; i++)
        {
            if (info.geniusIds[i] == memberid)
            {
                return true;
            }
        }
        return false;
    }
}
