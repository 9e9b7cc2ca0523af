/*
 * Shows a ranking badge. The sprite name is built from the rank, for example "paihang" + 2 gives
 * paihang2, and FormatNum supplies the label text.
 */
using UnityEngine;

public class PayGetRankItemControl : MonoBehaviour
{
    public UILabel RankLab;

    public UISprite RankSpr;

    public void Init(int rankIndex)
    {
        RankSpr.spriteName = "paihang" + rankIndex;
        RankLab.text = FormatNum(rankIndex); 
    }

    public string FormatNum(int rank)
    {
        string tmpLstr = string.Empty;
        // Ranks 1, 2 and 3 each use their own text entry (133, 134, 135), and every other rank
        // uses 136. Rank 7 gives GetText(136) with 7 filling its first placeholder.
        if (rank == 1)
        {
            tmpLstr = string.Format(ExlDataMgr.GetText(133), rank);
        }
        else if (rank == 2)
        {
            tmpLstr = string.Format(ExlDataMgr.GetText(134), rank);
        }
        else if (rank == 3)
        {
            tmpLstr = string.Format(ExlDataMgr.GetText(135), rank);
        }
        else
        {
            tmpLstr = string.Format(ExlDataMgr.GetText(136), rank);
        }
        return tmpLstr;
    }
}
