/*
 * Shows one reward item slot in a mail: quality frame, icon, name coloured by quality, count, and
 * a description tip on click. SetData and SetItemID both store the item id that SetQuality and
 * OnClick read, so the id must be set before those run; an id of 0 counts as empty and makes both
 * return early. Icons load through GameAssetCache with a download callback that reloads the
 * texture when the matching asset arrives. OnDisable clears the id and swaps the boost object back
 * to the normal item object, undoing SetBoostEffect.
 */
using System;
using net_pb;
using UnityEngine;

public class MailRewardItem : MonoBehaviour
{
    public UITexture _Icon;
    public UITexture BgIcon;
    public UILabel _Name;
    public UILabel _Count;

    public GameObject ItemObj;
    public GameObject BoostObj;

    private string _CurrItemIcon;
    // 0默认为空，因为0物品不存在
    private int ItemId = 0;

    /// <summary>
    /// Restores the default look so a re-enabled slot keeps neither the boost state nor the
    /// previous item's click behaviour.
    /// </summary>
    void OnDisable()
    {
        ItemId = 0;
        if (ItemObj != null && BoostObj != null)
        {
            if (!ItemObj.activeSelf)
            {
                ItemObj.SetActive(true);
            }
            if (BoostObj.activeSelf)
            {
                BoostObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides the normal item object and shows the boost object instead; if either reference is
    /// unassigned nothing changes.
    /// </summary>
    public void SetBoostEffect()
    {
        if (ItemObj != null && BoostObj != null)
        {
            if (!BoostObj.activeSelf)
            {
                BoostObj.SetActive(true);
            }
            if (ItemObj.activeSelf)
            {
                ItemObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 数据源初始化
    /// </summary>
    public void SetData(int itemId, int count)
    {
        ItemId = itemId;
        //设置物品品质
        SetQuality();

        ExlRow tempRow = ExlDataMgr.Material.GetRowById(itemId);
        if (tempRow == null)
        {
            // An id missing from the material table leaves icon, name and count unset, though the
            // quality frame has already been applied.
            return;
        }
        //图标
        string res = tempRow.GetRowField(ExlField_Material.Res).ToString();
        SetIcon(res);
        //名称
        string name = ExlDataMgr.GetTranslation(tempRow.GetRowField(ExlField_Material.Name).ToString());
        // int.Parse throws if the level field is not a number.
        int quality = int.Parse(tempRow.GetRowField(ExlField_Material.MaterialLevel).ToString());
        SetName(name, quality);
        //数量
        SetCount(count);
    }

    /// <summary>
    /// 按物品ID设置
    /// </summary>
    /// <param name="id"></param>
    public void SetItemID(int id)
    {
        ItemId = id;
        string res = ExlField_Item.TryToGetItemRes(id);

        SetIcon(res);

        //设置物品品质
        SetQuality();
    }

    public void SetIcon(string name)
    {
        if (_Icon == null)
        {
            return;
        }
        _CurrItemIcon = name;
        // Storing the name first lets DownLoadItemIconCallback tell whether a finished download is
        // still the icon this slot wants.
        _Icon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, downLoadEndCallback: DownLoadItemIconCallback);
    }

    private void DownLoadItemIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrItemIcon))
        {
            // Compared case-insensitively; downloads for an icon that has since been replaced are
            // ignored, and a match reloads the now-available texture with the same callback.
            if (_CurrItemIcon.ToLower() == assetName.ToLower())
            {
                _Icon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, downLoadEndCallback: DownLoadItemIconCallback);
            }
        }
    }


    private void SetQuality()
    {
        if (ItemId == 0)
        {
            return;
        }

        int qua = ExlField_Item.GetItemQua(ItemId);
        SetBgIcon(qua);
    }

    /// <summary>
    /// 设置背景图标
    /// </summary>
    /// <param name="pinzhi"></param>
    public void SetBgIcon(int pinzhi)
    {
        if (BgIcon==null)
        {
            return;
        }
        // -1 hides the frame; any other value loads the frame texture for that quality.
        if (pinzhi == -1)
        {
            BgIcon.gameObject.SetActive(false);
        }
        else
        {
            BgIcon.gameObject.SetActive(true);
            if (BgIcon != null)
            {
                BgIcon.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityFrameTexture(pinzhi));
            }
        }
    }

    /// <summary>
    /// 名称
    /// </summary>
    /// <param name="name"></param>
    /// <param name="qua"></param>
    public void SetName(string name, int qua)
    {
        if (_Name == null)
        {
            return;
        }

        _Name.text = name;
        // Qualities outside 1 to 6 leave the label's previous colour.
        switch (qua)
        {
            case 1: _Name.color = Color.white; break;
            case 2: _Name.color = new Color(155f / 255f, 1f, 124f / 255f); break;
            case 3: _Name.color = new Color(123f / 255f, 207f / 255f, 1f); break;
            case 4: _Name.color = new Color(1f, 122f / 255f, 228f / 255f); break;
            case 5: _Name.color = new Color(1f, 231f / 255f, 69f / 255f); break;
            case 6: _Name.color = new Color(1f, 130f / 255f, 130f / 255f); break;
        }
    }

    public void SetCount(int count)
    {
        if (_Count == null)
        {
            return;
        }

        // E.g. a count of 5 shows "x5".
        _Count.text = "x" + count.ToString();
    }

    void OnClick()
    {
        if (ItemId == 0)
        {
            return;
        }

        // If the tip manager handles this item itself, no description tip is opened here.
        if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemId))
        {
            return;
        }

        string desc = string.Empty;
        string noIcondec = string.Empty;

        ExlRow exlRow = ExlDataMgr.Item.GetRowById(ItemId);
        if (exlRow != null)
        {
            try
            {
                // Random-science items fill the description's placeholders with a genius name and
                // two more arguments; if formatting throws, the catch puts the unformatted
                // translated description in noIcondec instead.
                if (ExlField_Item.GetItemType(ItemId) == (int)ItemType.ScienceRandom)
                {
                    desc = string.Format(ExlDataMgr.GetTranslation(exlRow.GetRowField(ExlField_Item.ItemDescription).ToString()), ExlField_Genius.GetGeniusNameBYID(ExlField_Item.GetItemArg1(ItemId)), ExlField_Item.GetItemArg2(ItemId), ExlField_Item.GetItemArg3(ItemId));
                }
                else
                {
                    desc = ExlDataMgr.GetTranslation(exlRow.GetRowField(ExlField_Item.ItemDescription).ToString());
                }
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: " + ItemId);
                noIcondec = ExlDataMgr.GetTranslation(exlRow.GetRowField(ExlField_Item.ItemDescription).ToString());
            }

            // A description of "0" is cleared so the checks below treat it as empty.
            if (noIcondec == "0")
            {
                noIcondec = string.Empty;
            }
        }


        // With no fallback text, a description other than "0" opens a titled tip and "0" opens a
        // tip showing only the item name; an id missing from the item table leaves desc empty,
        // giving a titled tip with no body.
        if (noIcondec == string.Empty)
        {
            if (desc != "0")
            {
                DesTipMgr.OnenTip(_Name.text, desc, gameObject, new Vector3(0, 123, 0));
            }
            else
            {
                DesTipMgr.OnenTip(string.Empty, _Name.text, gameObject, new Vector3(0, 123, 0), false);
            }
        }
        else
        {
            DesTipMgr.OnenTip(_Name.text, noIcondec, gameObject, new Vector3(0, 123, 0));
        }
    }
}
