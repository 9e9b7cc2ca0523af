/*
 * Stores ranking data as the server sends it. Each Init method replaces its collection and fires
 * the matching Game event. Avatar updates are merged into the current detail list by role id.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// 排行榜管理器：各项统计的玩家榜首、联盟榜首、榜单详情和本人名次
/// </summary>
public class RankingMgr
{
    /// <summary>统计 id -> 玩家榜第一名</summary>
    public Dictionary<int, PBRanker> userDict = new Dictionary<int, PBRanker>();
    /// <summary>统计 id -> 联盟榜第一名</summary>
    public Dictionary<int, PBRanker> allianceDict = new Dictionary<int, PBRanker>();
    /// <summary>统计 id -> 本人名次</summary>
    public Dictionary<int, int> userRanking = new Dictionary<int, int>();
    public S2CRankingDetail rankDetail;
    /// <summary>排行榜界面是否由属性界面打开</summary>
    public bool IsOpenRank;

    static void Fill(Dictionary<int, PBRanker> dict, List<S2CRanking> list)
    {
        // Clearing first means a statistic missing from the new list disappears. When a dataType
        // appears twice, the last entry wins.
        dict.Clear();
        foreach (S2CRanking ranking in list)
            dict[ranking.dataType] = ranking.ranker;
    }

    public void InitUserRank(List<S2CRanking> list)
    {
        Fill(userDict, list);
        Game.OnS2CPlayerRankings();
    }

    public void InitAllianceRank(List<S2CRanking> list)
    {
        Fill(allianceDict, list);
        Game.OnS2CAllianceRanking();
    }

    public void InitRankingDetail(S2CRankingDetail detail)
    {
        // The whole detail is replaced, so avatars merged into the previous detail do not carry
        // over.
        rankDetail = detail;
        Game.OnS2CRankingDetail();
    }

    public void InitUserRanking(List<PBIntKeyValue> entry)
    {
        // Same replace-then-fill rule as Fill: duplicate keys keep the last value.
        userRanking.Clear();
        foreach (PBIntKeyValue kv in entry)
            userRanking[kv.key] = kv.value;
        Game.OnS2CUserRanking();
    }

    /// <summary>榜单详情里玩家的自定义头像</summary>
    public void InitRankingAvatars(S2CRoleAvatars msg)
    {
        // Avatars that arrive before any detail are dropped, but the event still fires.
        if (rankDetail != null)
        {
            foreach (PBRoleAvatar avatar in msg.showAvatars)
            {
                foreach (PBRanker ranker in rankDetail.ranker)
                {
                    if (ranker.role_id == avatar.roleId)
                    {
                        ranker.avatar = avatar.avatar;
                        ranker.avatarCustom = avatar.avatarCustom;
                    }
                }
            }
        }
        Game.S2CRankingAvatarCustoms();
    }
}
