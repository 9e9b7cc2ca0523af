/*
 * Shows one carrier reward entry with a rank and lowest-count line, the carrier model, its name,
 * quality stars and a quality-tinted background, and opens a description panel when clicked. The
 * body resource is shown through a ResourceMgr attached to Cvobj rather than as a texture.
 * InitCommonCVItem stores the id that OnClickCVDes reads later.
 */
using UnityEngine;

public class CommonCVItem : MonoBehaviour
{
	[SerializeField]
	public GameObject Cvobj;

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

	private ResourceMgr _shipResMgr;

	private string _CurrCVIcon = string.Empty;

	public void InitCommonCVItem(int cvInfoId, int num, int RewardRank, int LowestCount)
	{
		// LowestCount goes through GameCoinUtil.ToQianFenHaoString before it is inserted.
		// RewardRank is inserted as it is.
		this.CVDesLab.text = string.Format(ExlDataMgr.GetText(2000842, null), RewardRank, GameCoinUtil.ToQianFenHaoString(LowestCount));
		this.curCVInfoId = cvInfoId;
		this._CurrCVIcon = ExlField_CVData.GetBodyRes(cvInfoId);
		this.setShipShowModel(this._CurrCVIcon);
		this.CVNameLab.text = ExlField_CVData.GetName(cvInfoId);
		int quality = ExlField_CVData.GetQuality(cvInfoId);
		this.SetStarByQualityOld(quality);
		// Only qualities 2 to 5 change the colors. Any other value keeps whatever colors the
		// background already had.
		if (quality == 2)
		{
			this.BgColorObj.gameObject.GetComponent<UISprite>().color = new Color(0.09411765f, 0.5529412f, 0.015686275f, 1f);
			this.BgColorObj.SetPinColor(new Color(0.42745098f, 0.9647059f, 0.23529412f, 1f));
			this.BgColorObj.SetDiColor(new Color(0.3882353f, 0.85882354f, 0.20392157f, 1f));
		}
		else if (quality == 3)
		{
			this.BgColorObj.gameObject.GetComponent<UISprite>().color = new Color(0.0627451f, 0.38039216f, 0.6784314f, 1f);
			this.BgColorObj.SetPinColor(new Color(0.4117647f, 0.78431374f, 0.9647059f, 1f));
			this.BgColorObj.SetDiColor(new Color(0.05882353f, 0.57254905f, 1f, 1f));
		}
		else if (quality == 4)
		{
			this.BgColorObj.gameObject.GetComponent<UISprite>().color = new Color(0.5372549f, 0.12156863f, 0.50980395f, 1f);
			this.BgColorObj.SetPinColor(new Color(0.9529412f, 0.4117647f, 0.9647059f, 1f));
			this.BgColorObj.SetDiColor(new Color(1f, 0.26666668f, 0.98039216f, 1f));
		}
		else if (quality == 5)
		{
			this.BgColorObj.gameObject.GetComponent<UISprite>().color = new Color(0.83137256f, 0.29411766f, 0f, 1f);
			this.BgColorObj.SetPinColor(new Color(1f, 0.5568628f, 0f));
			this.BgColorObj.SetDiColor(new Color(0.8392157f, 0.25882354f, 0f, 1f));
		}
	}

	private void setShipShowModel(string resId)
	{
		// The manager is created on the first call and then kept. Every call, including the first,
		// applies resId through SetRes. int.Parse throws if the body resource is not a plain
		// integer string.
		if (this._shipResMgr == null)
		{
			this._shipResMgr = ResourceAddMgr.AddRes(this.Cvobj, int.Parse(resId), 0, 2);
		}
		if (this._shipResMgr != null)
		{
			this._shipResMgr.SetRes(int.Parse(resId), 0, 2, EResourceState.E_Normal);
		}
	}

	private void SetStarByQualityOld(int qualityOld)
	{
		int starIndex = 0;
		if (this.StarGrid == null)
		{
			return;
		}
		// Clearing first keeps repeated initialization from stacking stars. The star prefab is
		// loaded once and cached.
		if (this.StarGrid.transform.childCount > 0)
		{
			NGUITools.ClearChildren(this.StarGrid.transform, false);
		}
		if (this._StarPrefab == null)
		{
			this._StarPrefab = (GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab", false, true, true, null) as GameObject);
		}
		// One star is added per quality point, named from star0 upward. A null result from
		// AddChild returns before Reposition.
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
		// Builds a level-1 record with zero experience and color quality 1 from the stored id, and
		// opens it in CVDesOtherPanel.
		global::net_pb.S2CAirCraftCarrier s2CAirCraftCarrier = new global::net_pb.S2CAirCraftCarrier();
		s2CAirCraftCarrier.exp = 0L;
		s2CAirCraftCarrier.infoId = this.curCVInfoId;
		s2CAirCraftCarrier.level = 1;
		s2CAirCraftCarrier.colorQuality = 1;
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel", 0);
		((CVDesOtherPanel)((object)componentBase)).Init(s2CAirCraftCarrier, true);
	}
}
