/*
 * Shows one reward item as an icon, a count label and a quality frame, darkened when isHad is
 * true, and reports clicks with the stored item id and count to Game.ResupplyMgr.
 */
using UnityEngine;

public class EggItem : MonoBehaviour
{
    int ItemID;
    int ItemCount;
    public UILabel Content;
	public UITexture Icon;
	public UITexture Bg;
	private string iconStr;
	private string iconQua;
    public void InitData(int itemid,int itemcount,int itemType,bool isHad)
    {
        this.ItemID = itemid;
		// For type 2 the icon and quality are looked up one id lower, while the click still
		// reports the id passed in: itemid 5001 loads the resources for 5000.
		if (itemType == 2)
		{
			itemid -= 1;
		}
        this.ItemCount = itemcount;
        this.Content.text = string.Format("x {0}", itemcount);
		iconStr = ExlField_Item.GetItemRes(itemid);
		Icon.mainTexture = GameAssetCache.LoadTexture(iconStr,true,true,true,true,true,null,DownLoadAssetCallback);
		if (isHad)
		{
			Icon.color = Color.black;
			Bg.color = Color.black;
		}
		else
		{
			Icon.color = Color.white;
			Bg.color = Color.white;
		}
		int quality = ExlField_Item.GetItemQua(itemid);
		SetBgIcon(quality);
    }
	/// <summary>
	/// 设置底框
	/// </summary>
	/// <param name="pinzhi"></param>
	private void SetBgIcon(int pinzhi)
	{
		if (Bg != null)
		{
			Bg.gameObject.SetActive (true);
			iconQua = GameAssetCache.GetQualityPath (pinzhi);
			Bg.mainTexture = GameAssetCache.LoadTexture (iconQua, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	/// <summary>
	/// Called when a download finishes. The name is compared without regard to case, and each
	/// texture whose path matches is reloaded, so one asset can refresh both.
	/// </summary>
	private void DownLoadAssetCallback(string assetName)
	{
		if (string.IsNullOrEmpty (assetName))
			return;

		assetName = assetName.ToLower ();
		if (iconStr.ToLower () == assetName) {
			Icon.mainTexture = GameAssetCache.LoadTexture (iconStr, true, true, true, true, true, null, DownLoadAssetCallback);
		}
		if (iconQua.ToLower () == assetName) {
			Bg.mainTexture = GameAssetCache.LoadTexture (iconQua, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
    public void OnClick()
    {
        Game.ResupplyMgr.ClickItem(ItemID, ItemCount, gameObject);
    }
}
