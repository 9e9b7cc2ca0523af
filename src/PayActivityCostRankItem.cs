/*
 * Fills one ranking row with rank, name and cost text, shades odd rows through Back, and gives
 * index -1 a header style with a grey-blue colour and a centred cost label.
 */
using UnityEngine;
using net_pb;

public class PayActivityCostRankItem : MonoBehaviour
{
    public GameObject Back;

    public UILabel RankLabel;

    public UILabel NameLabel;

    public UILabel CostLabel;

    public void Init(string dec1, string dec2, string dec3, int index = -1)
    {
        if (RankLabel != null)
        {
            RankLabel.text = dec1;
        }
        if (NameLabel != null)
        {
            NameLabel.text = dec2;
        }
        if (CostLabel != null)
        {
            CostLabel.text = dec3;
        }
        // Odd indices show Back for alternate shading. In C# -1 % 2 is -1, so a header row shows
        // none.
        Back.SetActive(index % 2 == 1);
        if (index == -1)
        {
            // Header colour, applied to each label that is present.
            Color color = new Color(94f/255f, 131f / 255f, 141 / 255f,255f/255f);
            if (RankLabel != null)
            {
                RankLabel.color = color;
            }
            if (NameLabel != null)
            {
                NameLabel.color = color;
            }
            if (CostLabel != null)
            {
                CostLabel.color = color;
            }
            // Only a header row centres its cost label.
            CostLabel.pivot = UIWidget.Pivot.Center;
        }
    }

    public void InitPowerRank(string dec1, string dec2, string dec3, int index = -1)
    {
        // Performs exactly the same steps as Init.
        if (RankLabel != null)
        {
            RankLabel.text = dec1;
        }
        if (NameLabel != null)
        {
            NameLabel.text = dec2;
        }
        if (CostLabel != null)
        {
            CostLabel.text = dec3;
        }
        Back.SetActive(index % 2 == 1);
        if (index == -1)
        {
            Color color = new Color(94f / 255f, 131f / 255f, 141 / 255f, 255f / 255f);
            if (RankLabel != null)
            {
                RankLabel.color = color;
            }
            if (NameLabel != null)
            {
                NameLabel.color = color;
            }
            if (CostLabel != null)
            {
                CostLabel.color = color;
            }
            CostLabel.pivot = UIWidget.Pivot.Center;
        }
    }
}
