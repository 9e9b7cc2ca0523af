/*
 * Shows a score as text on a rank marker label.
 */
using UnityEngine;

public class WorldLittleDiTuRankMark : MonoBehaviour {

    public UILabel RankLabel;

    //初始化
    public void InitRankMark(int score)
    {
        RankLabel.text = score.ToString();
    }

}
