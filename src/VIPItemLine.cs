/*
 * Shows one VIP reward row with an icon, a description, an amount, a quality frame and an optional
 * effect. Init fills the labels and requests the icon texture. SetItemShow then reads VipShow to
 * set the frame, the effect and the object name. Both texture loads register
 * DownLoadAssetCallback. When a download ends, it reloads whichever of the icon or frame matches
 * the finished asset name. PressIcon and RelaseIcon show and hide this item's tip.
 */
using System;
using UnityEngine;

public class VIPItemLine : MonoBehaviour
{
	public UITexture Icon;

	public UILabel Detail;

	public UILabel Num;

	public UITexture Kuang;

	public GameObject Effect;

	private string Tips;

	private string _CurrIcon;

	private string _CloorIcon;

	private Vector3 TipsPosition = new Vector3(10f, 0f, 0f);

	public void Init(int lv, int id, string des = "", string nums = "", bool changcolor = false)
	{
		this.Effect.SetActive(false);
		this.Detail.text = des;
		this._CurrIcon = ExlField_VIPRes.GetRes(id);
		this.Icon.mainTexture = GameAssetCache.LoadTexture(this._CurrIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.Num.text = nums;
		this.Tips = ExlField_VIPRes.GetTips(id);
		if (changcolor)
		{
			this.Num.color = Color.white;
		}
		else
		{
			// Unless changcolor is set, the amount uses a fixed green; changcolor switches it to
			// white.
			this.Num.color = new Color(0.23921569f, 0.85882354f, 0.16078432f, 1f);
		}
		this.SetItemShow(id, lv);
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// Names are compared case-insensitively, and an empty name matches neither texture.
		if (!string.IsNullOrEmpty(assetName) && this._CurrIcon.ToLower() == assetName.ToLower())
		{
			this.Icon.mainTexture = GameAssetCache.LoadTexture(this._CurrIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
		if (!string.IsNullOrEmpty(assetName) && !string.IsNullOrEmpty(this._CloorIcon) && this._CloorIcon.ToLower() == assetName.ToLower())
		{
			this.Kuang.mainTexture = GameAssetCache.LoadTexture(this._CloorIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
	}

	private void SetItemShow(int id, int lv)
	{
		// Without a VipShow table, the frame and the effect object keep their previous state.
		if (ExlDataMgr.VipShow == null)
		{
			return;
		}
		ExlRow rowById = ExlDataMgr.VipShow.GetRowById(id);
		if (rowById != null)
		{
			int vip_level = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
			int quality = ExlField_VIPShow.GetQuality(id, lv);
			int effect = ExlField_VIPShow.GetEffect(id, lv);
			int sort = ExlField_VIPShow.GetSort(id, lv);
			// Sort is zero-padded to three digits, so 7 gives "VIPItemLine007" and names compare
			// in numeric order as strings.
			base.gameObject.name = "VIPItemLine" + sort.ToString("000");
			this.Effect.gameObject.SetActive(effect > 0);
			this._CloorIcon = GameAssetCache.GetQualityPath(quality);
			this.Kuang.mainTexture = GameAssetCache.LoadTexture(this._CloorIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
	}

	public void PressIcon()
	{
		DesTipMgr.OnenTip(string.Empty, this.Tips, base.gameObject, this.TipsPosition, false, true);
	}

	public void RelaseIcon()
	{
		DesTipMgr.CloseTip();
	}
}
