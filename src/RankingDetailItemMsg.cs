/*
 * Fills one leaderboard row. The rank comes from the caller rather than the ranker, the name and
 * raw value are written as text, and the self background follows isSelf. Unassigned labels are
 * skipped.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 排行榜里的一行：名次、名字、数值；自己那一行高亮
/// </summary>
public class RankingDetailItemMsg : MonoBehaviour
{
    public UILabel RankLab;
    public UILabel NameLab;
    public UILabel ValueLab;
    public GameObject SelfBg;

    public void Init(PBRanker ranker, int type, int rank, int valueType, bool isSelf)
    {
        if (RankLab != null)
            RankLab.text = rank.ToString();
        if (NameLab != null)
            NameLab.text = ranker.role_name;
        if (ValueLab != null)
            ValueLab.text = ranker.value.ToString();
        if (SelfBg != null)
            SelfBg.SetActive(isSelf);
    }
}
