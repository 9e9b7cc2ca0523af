/*
 * Displays the contents of an opened egg: item icon, count, quality frame, a first-prize marker
 * and opening effects. EggBoxItem creates it and calls InitItem, and calls HideEffect right after
 * creation when the box was already open. EffectObj is switched on in Awake and off whenever the
 * object is disabled.
 */
using UnityEngine;

public class EggOpenBox : MonoBehaviour
{
    private int ItemId;
    private string IconName;
    public UITexture Icon;
	public UITexture IconQuaDiSpr;
    public GameObject EffectObj;
    public UILabel NumLabel;

    public GameObject FirstEffectObj;
    public GameObject FirstOpenEffect;

    private void Awake()
    {
        if(null != EffectObj)
        {
            EffectObj.SetActive(true);
        }
    }

    private void OnDisable()
    {
        if (null != EffectObj)
        {
            EffectObj.SetActive(false);
        }
    }

    public void InitItem(NewEggBean eggBean,bool isNewOpen)
    {
        ItemId = eggBean.GetItemId();
        IconName = ExlField_Item.TryToGetItemRes(eggBean.GetItemId());
        NumLabel.text = string.Format("x {0}", eggBean.GetItemNum());
        if (FirstEffectObj.activeSelf != eggBean.IsFirstPrize())
        {
            FirstEffectObj.SetActive(eggBean.IsFirstPrize());
        }

        if (FirstOpenEffect != null)
        {
            FirstOpenEffect.gameObject.SetActive (false);
        }
        if (null != Icon)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconName, true, true, true, true, true, null, DownLoadAssetCallback);
        }

		// Only item types 3, 4 and 5 use the item's own quality frame; every other type gets the
		// frame for quality 3 through SetBgIcon(-1).
		if (eggBean.GetItemType () == 3 || eggBean.GetItemType () == 4 || eggBean.GetItemType () == 5) {
			//兵种，卡牌
			int quality = ExlField_Item.GetItemQua (eggBean.GetItemId ());
			SetBgIcon (quality);
		} else {
			//其他
			SetBgIcon (-1);
		}

		// A newly opened first prize plays FirstOpenEffect, when assigned, and leaves EffectObj as
		// it is; in every other case EffectObj follows isNewOpen.
		if (eggBean.IsFirstPrize () && FirstOpenEffect != null && isNewOpen) {
			FirstOpenEffect.gameObject.SetActive (true);
		} else if (EffectObj.activeSelf != isNewOpen) {
			EffectObj.SetActive (isNewOpen);
		}
    }
	private void SetBgIcon(int pinzhi)
	{
		if (pinzhi == -1) {
			//无底框
			if (IconQuaDiSpr != null) {
				IconQuaDiSpr.gameObject.SetActive (true);
                // Frames load with no download callback, so unlike the icon they are not reloaded
                // when the asset arrives later.
                IconQuaDiSpr.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath (3), true, true, true, true, true, null, null);
			}
		} else {
			if (IconQuaDiSpr != null) {
				IconQuaDiSpr.gameObject.SetActive (true);
				IconQuaDiSpr.mainTexture = GameAssetCache.LoadTexture (GameAssetCache.GetQualityPath (pinzhi), true, true, true, true, true, null, null);
			}
		}
	}

	private void DownLoadAssetCallback(string assetName)
	{
		if (string.IsNullOrEmpty (assetName))
			return;

		if(IconName.ToLower() == assetName.ToLower())
		{
			Icon.mainTexture = GameAssetCache.LoadTexture(IconName, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}

    public void HideEffect()
    {
        if (EffectObj.activeSelf)
        {
            EffectObj.SetActive(false);
        }
    }
}
