/*
 * Fills one row of a boss damage ranking list: a header row, a world boss row or an alliance boss
 * row. Each mode writes the three labels Dec1–Dec3, the rank sprite MyBack and the background
 * object Back. Rows are reused, so each init call sets everything it touches. The prefab's label
 * and background colors are captured once, before any tint is applied, and only the world boss row
 * restores them.
 */
using UnityEngine;


public class WorldBossDamageItem : MonoBehaviour 
{
    public GameObject Back;
    public UISprite MyBack;
	public UILabel Dec1;
	public UILabel Dec2;
    public UILabel Dec3;

    /// <summary>
    /// Text tints for alliance boss rows: the first for the player's own row, the second for every
    /// other row.
    /// </summary>
    private Color TextcolorAllianceBossMine = new Color(253.0f / 255.0f, 149.0f / 255.0f, 48.0f / 255.0f);
    private Color TextcolorAllianceBossOther = new Color(142.0f / 255.0f, 232.0f / 255.0f, 1.0f );
    /// <summary>
    /// Set by the first SaveDefaultColors call, so later calls cannot overwrite the saved prefab
    /// colors with tints applied since then.
    /// </summary>
    private bool defaultColorsSaved;
    private Color defaultDec1Color;
    private Color defaultDec2Color;
    private Color defaultDec3Color;
    private Color defaultBackColor;

    /// <summary>
    /// Each init method calls this before changing any color, so the saved values are the colors
    /// the row had when it was first shown.
    /// </summary>
    private void SaveDefaultColors()
    {
        if (defaultColorsSaved)
            return;
        defaultColorsSaved = true;
        defaultDec1Color = Dec1.color;
        defaultDec2Color = Dec2.color;
        defaultDec3Color = Dec3.color;
        // The background color is read from Back's UISprite component, not from MyBack.
        defaultBackColor = Back.GetComponent<UISprite>().color;
    }
    /// <summary>
    /// Header row: the texts go straight into the labels, the rank sprite is hidden, the background
    /// is shown and all three labels get one fixed tint.
    /// </summary>
    public void InitWorldBossDamageTitle(string dec1,string dec2,string dec3)
	{
        Dec1.text = dec1;
        Dec2.text = dec2;
        Dec3.text = dec3;
        SaveDefaultColors();
        MyBack.gameObject.SetActive(false);
        Back.SetActive(true);
        Color tempcolor = new Color(94.0f/255.0f,131.0f/255.0f,141.0f/255.0f);
        Dec1.color = tempcolor;
        Dec2.color = tempcolor;
        Dec3.color = tempcolor;         

	}

    /// <summary>
    /// index is the rank. Dec1 shows the number, and dec1 and dec2 go into Dec2 and Dec3.
    /// </summary>
    public void InitWorldBossDamageItem(string dec1, string dec2, int index,bool isMine = false)
    {
        SaveDefaultColors();
        Dec1.text = index.ToString();
        // The cap is only textual: rank 10001 shows "10000+", while rank 10000 still shows
        // "10000".
        if (index > 10000)
            Dec1.text = "10000+";
        // Ranks 1–3 swap the number for the sprite "paihang" plus the rank. Rank 0 or a negative
        // rank falls to the else branch and shows the number.
        if (index <= 3 && index > 0)
        {
            // Dec1 is hidden here and shown again in the else branch.
            Dec1.gameObject.SetActive(false);
            MyBack.gameObject.SetActive(true);
            MyBack.spriteName = "paihang" + index.ToString();
        }
        else
        {
            MyBack.gameObject.SetActive(false);
            Dec1.gameObject.SetActive(true);
        }
       
        Dec2.text = dec1;
        Dec3.text = dec2;
        // Even ranks show the background and odd ones hide it, giving striped rows: rank 4 is
        // shown and rank 5 is hidden.
        if (index%2 ==0)
        {
            Back.SetActive(true);
        }
        else
        {
            Back.SetActive(false);
        }
        // The player's own row always shows the background, overriding the stripe, and gets its
        // own color and tint. Other rows get the saved defaults back, which clears a tint left by
        // an earlier isMine call on this reused row.
        if (isMine)
        {
            Back.SetActive(true);
            Back.GetComponent<UISprite>().color = new Color( 2f/255f,68f/255f,102f/255f,230f/255f);
            Color tempcolor = new Color(253.0f / 255.0f, 149.0f / 255.0f, 48.0f / 255.0f);
            Dec1.color = tempcolor;
            Dec2.color = tempcolor;
            Dec3.color = tempcolor; 
        }
        else
        {
            Back.GetComponent<UISprite>().color = defaultBackColor;
            Dec1.color = defaultDec1Color;
            Dec2.color = defaultDec2Color;
            Dec3.color = defaultDec3Color;
        }
    }

    /// <summary>
    /// Same layout as InitWorldBossDamageItem, but the cap comes from maxIndex: with maxIndex 50,
    /// rank 51 shows "50+".
    /// </summary>
    public void InitAllianceBossTimeItem(string dec1, string dec2, int index,int maxIndex, bool isMine = false)
    {
        SaveDefaultColors();
        Dec1.text = index.ToString();
        if (index > maxIndex)
            Dec1.text = maxIndex + "+";

        if (index <= 3 && index > 0)
        {
            Dec1.gameObject.SetActive(false);
            MyBack.gameObject.SetActive(true);
            MyBack.spriteName = "paihang" + index.ToString();
        }
        else
        {
            MyBack.gameObject.SetActive(false);  
            Dec1.gameObject.SetActive(true);
        }

        Dec2.text = dec1;
        Dec3.text = dec2;
        if (index % 2 == 0)
        {
            Back.SetActive(true);
        }
        else
        {
            Back.SetActive(false);
        }
        // Both branches end with Back active, so on alliance rows the stripe above is always
        // overridden. Only the color tells the player's row apart, and the saved defaults are not
        // restored here.
        if (isMine)
        {
            Back.SetActive(true);
            Back.GetComponent<UISprite>().color = new Color(2f / 255f, 68f / 255f, 102f / 255f, 230f / 255f);
            Dec1.color = TextcolorAllianceBossMine;
            Dec2.color = TextcolorAllianceBossMine;
            Dec3.color = TextcolorAllianceBossMine; 
        }else
        {
            Back.GetComponent<UISprite>().color = new Color(62f / 255f, 171f / 255f, 250f / 255f,87f/255f);
            Back.SetActive(true);
            Dec1.color = TextcolorAllianceBossOther;
            Dec2.color = TextcolorAllianceBossOther;
            Dec3.color = TextcolorAllianceBossOther; 
        }
    }
}
