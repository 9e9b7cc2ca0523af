/*
 * Shows one carrier card with its body icon, name, one star per quality point and a background
 * tinted by quality, and opens a description panel when clicked. InitCV stores the id and icon
 * path that the download callback and OnClickCVDes read later. Stars are rebuilt from a prefab
 * that is loaded once and cached in _StarPrefab.
 */
using System;
using UnityEngine;

public class CommonCVInfo : MonoBehaviour
{
	[SerializeField]
	public UITexture CVIcon;

	[SerializeField]
	public UILabel CVNameLab;

	[SerializeField]
	public UILabel CVDesLab;

	[SerializeField]
	public UIGrid StarGrid;

	[SerializeField]
	public CVSortSpColor BgColorObj;

	private GameObject _StarPrefab;

	private int curCVInfoId;

	private string _CurrCVIcon = string.Empty;

	public void InitCV(int cvInfoId)
	{
		this.curCVInfoId = cvInfoId;
		this._CurrCVIcon = ExlField_CVData.GetBodyRes(cvInfoId);
		this.CVIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrCVIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.CVNameLab.text = ExlField_CVData.GetName(cvInfoId);
		int quality = ExlField_CVData.GetQuality(cvInfoId);
		this.SetStarByQualityOld(quality);
		// Each quality from 2 to 5 sets the sprite, pin and di colors and then stops. Any other
		// quality leaves the previous colors in place, which matters when the card is reused.
		if (quality == 2)
		{
			this.BgColorObj.gameObject.GetComponent<UISprite>().color = new Color(0.09411765f, 0.5529412f, 0.015686275f, 1f);
			this.BgColorObj.SetPinColor(new Color(0.42745098f, 0.9647059f, 0.23529412f, 1f));
			this.BgColorObj.SetDiColor(new Color(0.3882353f, 0.85882354f, 0.20392157f, 1f));
			return;
		}
		if (quality == 3)
		{
			this.BgColorObj.gameObject.GetComponent<UISprite>().color = new Color(0.0627451f, 0.38039216f, 0.6784314f, 1f);
			this.BgColorObj.SetPinColor(new Color(0.4117647f, 0.78431374f, 0.9647059f, 1f));
			this.BgColorObj.SetDiColor(new Color(0.05882353f, 0.57254905f, 1f, 1f));
			return;
		}
		if (quality == 4)
		{
			this.BgColorObj.gameObject.GetComponent<UISprite>().color = new Color(0.5372549f, 0.12156863f, 0.50980395f, 1f);
			this.BgColorObj.SetPinColor(new Color(0.9529412f, 0.4117647f, 0.9647059f, 1f));
			this.BgColorObj.SetDiColor(new Color(1f, 0.26666668f, 0.98039216f, 1f));
			return;
		}
		if (quality == 5)
		{
			this.BgColorObj.gameObject.GetComponent<UISprite>().color = new Color(0.83137256f, 0.29411766f, 0f, 1f);
			this.BgColorObj.SetPinColor(new Color(1f, 0.5568628f, 0f));
			this.BgColorObj.SetDiColor(new Color(0.8392157f, 0.25882354f, 0f, 1f));
		}
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// Only a download whose name matches the current icon, ignoring case, replaces the
		// texture, so late results for an earlier id are dropped.
		if (!string.IsNullOrEmpty(assetName) && this._CurrCVIcon.ToLower() == assetName.ToLower())
		{
			this.CVIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrCVIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
	}

	private void SetStarByQualityOld(int qualityOld)
	{
		int starIndex = 0;
		if (this.StarGrid == null)
		{
			return;
		}
		// Old stars are cleared first so that calling InitCV again does not stack rows. A quality
		// of 0 or less gives an empty grid that is still repositioned.
		if (this.StarGrid.transform.childCount > 0)
		{
			NGUITools.ClearChildren(this.StarGrid.transform, false);
		}
		if (this._StarPrefab == null)
		{
			this._StarPrefab = (GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab", false, true, true, null) as GameObject);
		}
		// Example: quality 3 adds children named star0, star1 and star2. If AddChild returns null,
		// the method returns before Reposition and leaves the stars added so far unlaid out.
		for (int i = 0; i < qualityOld; i++)
		{
			GameObject starObj = NGUITools.AddChild(this.StarGrid.gameObject, this._StarPrefab);
			if (starObj == null)
			{
				return;
			}
			UISprite starSprite = starObj.GetComponent<UISprite>();
			starSprite.gameObject.name = "star" + starIndex;
			starIndex++;
		}
		this.StarGrid.Reposition();
	}

	private void OnClickCVDes()
	{
		// The panel receives a new record built only from the stored id, at level 1 with zero
		// experience and color quality 1.
		global::net_pb.S2CAirCraftCarrier s2CAirCraftCarrier = new global::net_pb.S2CAirCraftCarrier();
		s2CAirCraftCarrier.exp = 0L;
		s2CAirCraftCarrier.infoId = this.curCVInfoId;
		s2CAirCraftCarrier.level = 1;
		s2CAirCraftCarrier.colorQuality = 1;
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesPanel", 0);
		((CVDesPanel)((object)componentBase)).Init(s2CAirCraftCarrier, true);
	}
}
