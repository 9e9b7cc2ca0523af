using UnityEngine;

/// <summary>
/// Label pair over a cross-server land: the rank ("T1-3") and the score left; InitScoreHeight lifts it above
/// a land picture of the given height.
/// </summary>
public class WorldCrossServerScoreAndRank : MonoBehaviour
{
    public UILabel RankLabel;
    public UILabel ScoreLabel;
    public Transform Content;

    public void InitRank(string rank)
    {
        SetLabel(RankLabel, rank);
    }

    public void InitScroe(string score)
    {
        SetLabel(ScoreLabel, score);
    }

    public void InitScoreHeight(int height)
    {
        Transform t = Content != null ? Content : transform;
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3(p.x, height / 2f, p.z);
    }

    private static void SetLabel(UILabel label, string text)
    {
        if (label == null) return;
        label.gameObject.SetActive(!string.IsNullOrEmpty(text));
        label.text = text;
    }
}
