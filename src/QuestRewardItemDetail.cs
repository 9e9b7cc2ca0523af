/*
 * Fills one reward detail row and, when tapped, shows a tooltip for the item behind it.
 * InitQuestRewardItemDetail clears the icon and sprite first, so a reused row never keeps the
 * previous reward's images. An item id other than 0 turns on the frame and loads a quality
 * background.
 */
using UnityEngine;
using net_pb;

public class QuestRewardItemDetail : MonoBehaviour
{
    public GameObject Bg;
    public GameObject Kuang;
    public UITexture Icon;
    public UITexture IconBack;
    public UISprite Sprite;
    public UILabel ResName;
    public UILabel Num;
    /// <summary>
    /// 0 means the row is not an item, and OnClick then does nothing.
    /// </summary>
    int ItemId = 0;
    public void InitQuestRewardItemDetail(string resname, string num, string icon, string SpriteName, bool showBg = true, int itemid = 0)
    {
        Icon.mainTexture = null;
        Sprite.spriteName = string.Empty;

        if (!string.IsNullOrEmpty(icon))
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(icon, true, true, true, true, true);
        }

        if (!string.IsNullOrEmpty(SpriteName))
        {
            Sprite.spriteName = SpriteName;
        }

        ResName.text = resname;
        Num.text = num;
        Bg.SetActive(showBg);
        this.ItemId = itemid;

        if (itemid != 0)
        {
            Kuang.SetActive(true);

            int Qua = ExlField_Item.GetItemQua(itemid);
            IconBack.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(Qua), true, true, true, true, true);
        }
        else
        {
            Kuang.SetActive(false);
        }
    }

    public void OnClick()
    {
        if(ItemId == 0)
        {
            return;
        }

        string descText = string.Empty;
        string comtext = string.Empty;

        ExlRow item = ExlDataMgr.Item.GetRowById(ItemId);

        if(item != null)
        {
            // The description is formatted with the owned count. A bad format string is logged and
            // descText stays empty.
            try
            {
                descText = string.Format(ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: " + ItemId);
            }

            // The same translated description without formatting; a value of "0" counts as none.
            comtext = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemDescription).ToString());

            if(comtext == "0")
            {
                comtext = string.Empty;
            }
        }

        // Without a description the tooltip shows descText, or the row's name when descText is
        // "0", with no title at a 20-pixel offset. Otherwise the name is the title and the
        // formatted text is preferred, falling back to the raw text when formatting failed.
        if(comtext == string.Empty)
        {
            if (descText != "0")
            {
                DesTipMgr.OnenTip(string.Empty, descText, this.gameObject, new Vector3(0f, 20, 0f), false, true);
            }
            else
            {
                DesTipMgr.OnenTip(string.Empty, ResName.text, this.gameObject, new Vector3(0f, 20, 0f), false, true);
            }
        }
        else
        {
            DesTipMgr.OnenTip(ResName.text, string.IsNullOrEmpty(descText) ? comtext : descText, this.gameObject, new Vector3(0f, 123, 0f), true, true);
        }
    }
}
