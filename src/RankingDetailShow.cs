/*
 * Records which statistic is shown and displays the top entry's alliance name for flag 2, or the
 * role name for any other flag. It always requests the full list, which
 * RankingMgr.InitRankingDetail stores in rankDetail.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 排行榜详情面板：显示一项统计的第一名，并向服务器要这一项的榜单（回来后在 RankingMgr.rankDetail）
/// </summary>
public class RankingDetailShow : ComponentBase
{
    public UILabel TopNameLab;
    public int TypeFlag;
    public int TypeId;

    /// <summary>typeFlag 1 玩家榜, 2 联盟榜；typeId 统计 id；top 这一项的第一名</summary>
    public void Init(int typeFlag, int typeId, PBRanker top)
    {
        TypeFlag = typeFlag;
        TypeId = typeId;
        if (TopNameLab != null && top != null)
            TopNameLab.text = typeFlag == 2 ? top.aliance_name : top.role_name;
        GameSendMsg.C2SSendRankingDetail(typeFlag, typeId);
    }
}
