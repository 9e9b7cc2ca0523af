/*
 * Switches a day tile between its selected and unselected colours. Each part is recoloured only if
 * it is assigned, so a tile without some part still works.
 */
using UnityEngine;

/// <summary>
/// 天数控制
/// </summary>
public class PayGetDayItemControl : MonoBehaviour
{

    public UISprite DaySpr;

    public UILabel DayLab;

    public UISprite DayBgSpr1;
    public UISprite DayBgSpr2;
    public UISprite DayBgKuangSpr1;
    public UITexture DayBgKuangSpr2;
    public UISprite Bg;

    public UISprite BgLine1;
    public UISprite BgLine2;
    
    /// <summary>
    /// 设置是否被选中
    /// </summary>
    /// <param name="active"></param>
    public void SetIsActive(bool active)
    {
        // Unselected: most parts take grey, 144/255 (about 0.56) on each channel, and both lines
        // turn black. DayBgKuangSpr2 keeps alpha 130/255 (about 0.51) in both states, so it stays
        // translucent.
        if (active == false)
        {
            if (DaySpr != null)
            {
                DaySpr.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }

            if (DayLab != null)
            {
                DayLab.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
                // The label's effectColor is set together with its text colour, so the effect
                // greys too.
                DayLab.effectColor = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }
            if (DayBgSpr1 != null)
            {
                DayBgSpr1.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }
            if (DayBgSpr2 != null)
            {
                DayBgSpr2.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }
            if (DayBgKuangSpr1 != null)
            {
                DayBgKuangSpr1.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }
            if (DayBgKuangSpr2 != null)
            {
                DayBgKuangSpr2.color = new Color(144f / 255f, 144f / 255f, 144f / 255f,130f/255f);
            }
            if (Bg != null)
            {
                Bg.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }
            if (BgLine1 != null)
            {
                BgLine1.color = new Color(0, 0, 0);
            }
            if (BgLine2 != null)
            {
                BgLine2.color = new Color(0, 0, 0);
            }

        }
        else
        {
            // Selected: the fixed RGB values below are divided by 255 into Unity's 0–1 range, and
            // DaySpr and the label text return to white.
            if (DaySpr != null)
            {
                DaySpr.color = new Color(1, 1, 1);
            }
            if (DayLab != null)
            {
                DayLab.color = new Color(1, 1, 1);
                DayLab.effectColor = new Color(255f / 255f, 149f / 255f, 25f / 255f);
            }
            if (DayBgSpr1 != null)
            {
                DayBgSpr1.color = new Color(96f / 255f, 146f / 255f, 198f / 255f);
            }
            if (DayBgSpr2 != null)
            {
                DayBgSpr2.color = new Color(32f / 255f, 80f / 255f, 148f / 255f);
            }

            if (DayBgKuangSpr1 != null)
            {
                DayBgKuangSpr1.color = new Color(32f / 255f, 80f / 255f, 148f / 255f);
            }
            if (DayBgKuangSpr2 != null)
            {
                DayBgKuangSpr2.color = new Color(11f / 255f, 93f / 255f, 191f/255f, 130f / 255f);
            }
            if (Bg != null)
            {
                Bg.color = new Color(156f / 255f, 0, 29f / 255f);
            }
            if (BgLine1 != null)
            {
                BgLine1.color = new Color(255f / 255f, 73f / 255f, 130f / 255f);
            }
            if (BgLine2 != null)
            {
                BgLine2.color = new Color(255f / 255f, 73f / 255f, 130f / 255f);
            }
        }
    }
}
