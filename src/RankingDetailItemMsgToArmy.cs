using net_pb;
using UnityEngine;

/// <summary>
/// One alliance row of the league lists (cycle ranking, alliances that may sign up): rank, "[tag]name",
/// power and, where the list has them, points.
/// </summary>
public class RankingDetailItemMsgToArmy : MonoBehaviour
{
    public UILabel RankLab;
    public UILabel NameLab;
    public UILabel PowerLab;
    public UILabel PointLab;

    public void Init(S2CBattleCycleRankInfo info)
    {
        SetRow(info.rank, info.allianceTag, info.allianceName, info.power);
        SetPoint(true, ((long)info.point).ToString());
    }

    public void Init(S2CBattleAlliance info, int rank, bool showPoint)
    {
        SetRow(rank, info.allianceTag, info.allianceName, info.alliancePower);
        SetPoint(showPoint, info.battlePoint.ToString());
    }

    private void SetRow(int rank, string tag, string name, long power)
    {
        if (RankLab != null) RankLab.text = rank.ToString();
        if (NameLab != null) NameLab.text = string.Format("[{0}]{1}", tag, name);
        if (PowerLab != null) PowerLab.text = GameCoinUtil.ToQianFenHaoString(power);
    }

    private void SetPoint(bool show, string text)
    {
        if (PointLab == null) return;
        PointLab.gameObject.SetActive(show);
        PointLab.text = text;
    }
}
