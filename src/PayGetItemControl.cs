/*
 * Switches a reward tile's background and its two lines between the selected and unselected
 * colours, skipping any that are not assigned.
 */
using UnityEngine;

public class PayGetItemControl : MonoBehaviour
{

    public UISprite Bg;

    public UISprite BgLine1;
    public UISprite BgLine2;
    
    /// <summary>
    /// 设置是否被选中
    /// </summary>
    /// <param name="active"></param>
    public void SetIsActive(bool active)
    {
        // Unselected greys the background (144/255 per channel) and blacks out the lines. Selected
        // uses the same background and line colours as the selected day tile.
        if (active == false)
        {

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
