/*
 * Switches a gold reward tile between its selected and unselected colours, recolouring each
 * assigned part and skipping any that are not assigned.
 */
using UnityEngine;
using net_pb;

public class PayGetGoldControl : MonoBehaviour
{
    public UITexture GoldIcon;
    public UILabel GoldNumSpr;


    public UISprite Bg;

    public UISprite BgLine1;
    public UISprite BgLine2;
    public UILabel ChengLab;
    
    /// <summary>
    /// 设置是否被选中
    /// </summary>
    /// <param name="active"></param>
    public void SetIsActive(bool active)
    {
        // Unselected: the icon, amount label and both lines go black, while the background and
        // ChengLab go grey (144/255 per channel).
        if (active == false)
        {
            if (GoldIcon != null) 
            {
                GoldIcon.color = new Color(0,0,0);
            }
            if (GoldNumSpr != null) 
            { 
                GoldNumSpr.color = new Color(0,0,0);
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
            if (ChengLab != null)
            {
                ChengLab.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }
           

        }
        else
        {
            // Selected: the icon, amount and ChengLab return to white. The background keeps alpha
            // 121/255 (about 0.47), so it stays partly see-through.
            if (GoldIcon != null)
            {
                GoldIcon.color = new Color(1, 1, 1);
            }
            if (GoldNumSpr != null)
            {
                GoldNumSpr.color = new Color(1, 1, 1);
            }

            if (Bg != null)
            {
                Bg.color = new Color(254f / 255f, 103f / 255f, 103f / 255f, 121f / 255f);
            }
            if (BgLine1 != null)
            {
                BgLine1.color = new Color(255f / 255f, 73f / 255f, 130f / 255f);
            }
            if (BgLine2 != null)
            {
                BgLine2.color = new Color(255f / 255f, 73f / 255f, 130f / 255f);
            }
            if (ChengLab != null)
            {
                ChengLab.color = new Color(1, 1, 1);
            }
        }
    }
}
