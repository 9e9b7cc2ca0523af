/*
 * Fills one reward row: type 2 and type 3 each get their own icon and name text, any other type
 * falls back to a third pair, and the count label shows num as plain digits.
 */
using UnityEngine;

public class GetItem : MonoBehaviour
{
	public UILabel Name;

	public UILabel Count;

	public UISprite SortSpr;

    public void InitItem(int type, int num)
    {
        ChangeSpr(type);
        this.Count.text = num.ToString();
        this.ChangeName(type);
    }

    private void ChangeSpr(int type)
    {
        if (type == 2)
        {
            this.SortSpr.spriteName = "ICON-DJ-you";
            return;
        }
        if (type == 3)
        {
            this.SortSpr.spriteName = "ICON-DJ-shiyou";
            return;
        }
        // Every type other than 2 and 3, including 0 or negative values, lands here, and
        // ChangeName mirrors this fallback.
        this.SortSpr.spriteName = "ICON-DJ-dianli";
        return;
    }

    private void ChangeName(int type)
    {
        if (type == 2)
        {
            this.Name.text = ExlDataMgr.GetText(14);
            return;
        }
        if (type == 3)
        {
            this.Name.text = ExlDataMgr.GetText(10);
            return;
        }
        this.Name.text = ExlDataMgr.GetText(11);
        return;
    }
}
