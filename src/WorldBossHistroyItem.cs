/*
 * Fills one row of a boss history list with three texts. A row is used either as a plain or header
 * row, or as a cross-server row with a rank sprite and a highlight for the player's own entry. Odd
 * index values show the Back stripe and other values hide it.
 */
using UnityEngine;


public class WorldBossHistroyItem : MonoBehaviour 
{
	public UILabel Dec1;
	public UILabel Dec2;
    public UILabel Dec3;

    public GameObject Back;
    public UISprite RankSpr;
	/// <summary>
	/// index defaults to -1, which marks the header. In C#, -1 % 2 is -1, so the header's
	/// background stays hidden. Only the header gets the fixed tint and a centered Dec3.
	/// </summary>
	public void InitWorldBossHistroyItem(string dec1,string dec2,string dec3,int index= -1)
	{
        Dec1.text = dec1;
        Dec2.text = dec2;
        Dec3.text = dec3;

        if (index % 2 == 1)
            Back.SetActive(true);
        else
            Back.SetActive(false);

        if (index == -1)
        {
            Color tempcolor = new Color(186.0f / 255.0f, 202.0f / 255.0f, 230.0f / 255.0f);
            Dec1.color = tempcolor;
            Dec2.color = tempcolor;
            Dec3.color = tempcolor;
            Dec3.pivot = UIWidget.Pivot.Center;
        }

	}

    /// <summary>
    /// index is 0-based and SetRankSpr receives index + 1, so index 0 shows "paihang1". The
    /// player's row gets the header-style tint and a centered Dec3, unless IsFromCrossServer, which
    /// gives a different tint and always shows Back. Other rows get a third tint.
    /// </summary>
    public void InitCrossWorldHistroyItem(string dec1, string dec2, string dec3, int index = -1,bool IsFromCrossServer = false,bool ismine = false)
    {
        Dec1.text = dec1;
        Dec2.text = dec2;
        Dec3.text = dec3;

        if (index % 2 == 1)
            Back.SetActive(true);
        else
            Back.SetActive(false);

        if (ismine)
        {
            if (!IsFromCrossServer)
            {
                Color tempcolor = new Color(186.0f / 255.0f, 202.0f / 255.0f, 230.0f / 255.0f);
                Dec1.color = tempcolor;
                Dec2.color = tempcolor;
                Dec3.color = tempcolor;
                Dec3.pivot = UIWidget.Pivot.Center;
            }
            else
            {
                Color tempcolor = new Color(255.0f / 255.0f, 152.0f / 255.0f, 83.0f / 255.0f);
                Dec1.color = tempcolor;
                Dec2.color = tempcolor;
                Dec3.color = tempcolor;
                Back.SetActive(true);
            }
        }
        else
        {
            Color tempcolor = new Color(206.0f / 255.0f, 233.0f / 255.0f, 255.0f / 255.0f);
            Dec1.color = tempcolor;
            Dec2.color = tempcolor;
            Dec3.color = tempcolor;
        }
        SetRankSpr(index + 1);
    }

    /// <summary>
    /// Sets only the texts. Colors, background and rank sprite keep whatever an earlier call left
    /// on this reused row.
    /// </summary>
    public void InitCrossWorldItem(string dec1, string dec2, string dec3)
    {
        Dec1.text = dec1;
        Dec2.text = dec2;
        Dec3.text = dec3;
    }

    /// <summary>
    /// Does nothing when RankSpr is unassigned. rank has no lower bound: index -1 from
    /// InitCrossWorldHistroyItem gives rank 0 and the name "paihang0".
    /// </summary>
    public void SetRankSpr(int rank)
    {
        if (RankSpr != null)
        {
            if (rank <=3)
            {
                RankSpr.gameObject.SetActive(true);
                RankSpr.spriteName = "paihang" + rank;
            }
            else
            {
                RankSpr.gameObject.SetActive(false);
            }
        }
    }
}
