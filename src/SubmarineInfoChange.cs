/*
 * Refresh window for submarine info. It holds an icon, a background, a star grid and three buff
 * slots. Close returns through WorldUIMain. SetStar shows as many of the grid's first five
 * children as the count it is given.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 潜艇信息 刷新
/// </summary>
public class SubmarineInfoChange : ComponentBase
{
    public UITexture SubIcon;
    public UISprite SubBg;
    public UIGrid StarGrid;

    public AirBufferItem[] _airBufferItems = new AirBufferItem[3];

    private void SetStar(int num)
    {
        for (int i = 0; i < 5; i++)
        {
            StarGrid.transform.GetChild(i).gameObject.SetActive(i < num);
        }
    }

    private void InitSkill()
    {
        for (int i = 0; i < _airBufferItems.Length; i++)
        {
        }
    }

    public void Close()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
