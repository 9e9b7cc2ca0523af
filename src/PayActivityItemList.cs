/*
 * Shows one reward item: its icon, quality frame, "x" count and an optional value label placed by
 * the item's format code. Init looks up the item config and starts texture loads, and
 * DownLoadAssetCallback reloads whichever texture finished downloading. SetIsActive switches
 * between bright and dimmed colors. OnClick opens a detail window for equipment or genius-point
 * items, and otherwise shows a name and description tip.
 */
using UnityEngine;

public class PayActivityItemList : MonoBehaviour
{

    /// <summary>
    /// The textures are loaded in Init and may arrive later through DownLoadAssetCallback.
    /// </summary>
    public UITexture ItemIcon;
    public UITexture ItemQuaSpr;
    public UISprite ItemKuangSpr;
    public UILabel CountLab;

    /// <summary>
    /// Shows the item's configured show-number, formatted or translated, and hidden when that value
    /// is "-1".
    /// </summary>
    public UILabel RewardCount;//表格里的奖励数
    string nameStr;
    string desStr;
    private int ItemID;

    /// <summary>
    /// Start empty so the callback's ToLower calls have a string before Init runs.
    /// </summary>
    private string _ItemIconStr = string.Empty;
    private string _ItemQuaStr = string.Empty;

    /// <summary>
    /// Names are matched case-insensitively. The icon is checked first and only one texture reloads
    /// per call.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (_ItemIconStr.ToLower() == assetName)
        {
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_ItemIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
        if (ItemQuaSpr != null && _ItemQuaStr.ToLower() == assetName)
        {
            ItemQuaSpr.mainTexture = GameAssetCache.LoadTexture(_ItemQuaStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    /// <summary>
    /// Stores the id for OnClick, loads both textures, sets the count text such as "x5" and
    /// switches to bright colors. It then decides whether RewardCount is shown.
    /// </summary>
    public void Init(int itemid, int num)
    {
        ItemID = itemid;
        _ItemIconStr = ExlField_Item.GetItemRes(itemid);

        if (ItemIcon != null)
        {
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_ItemIconStr, true,true,true,true,true, null, DownLoadAssetCallback);
        }
        if (ItemQuaSpr != null)
        {
            int quaInt = ExlField_Item.GetItemQua(itemid);
            _ItemQuaStr = GameAssetCache.GetQualityPath(quaInt);
            ItemQuaSpr.mainTexture = GameAssetCache.LoadTexture(_ItemQuaStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (CountLab != null)
        {
            CountLab.text = "x" + num;
        }


        SetIsActive(true);
        nameStr = ExlField_Item.GetItemName(itemid, num);
        desStr = ExlField_Item.GetItemDes(itemid);
        // When this branch is taken and the value is not "-1", RewardCount's visibility and text
        // are left as they were.
        if (ExlField_Item.GetItemTypeState(itemid))//函数返回true表示ptmConf节点中只有一个item_id
        {
            string ptmstr = ExlField_Item.GetItemShowNum(itemid);
            if (ptmstr == "-1")//开启活动的道具无用不显示，针对客户端没有添加，控件自己添加了
            {
                RewardCount.gameObject.SetActive(false);
            }
        }
        else
        {
            string ptmnum = ExlField_Item.GetItemShowNum(itemid);
            if (ptmnum == "-1")//开启活动的道具无用不显示
            {
                RewardCount.gameObject.SetActive(false);
            }
            else
            {
                // Values containing "%" are shown untranslated. All others go through the
                // translation table first.
                if (ptmnum.Contains("%") == false)
                {
                    ptmnum = ExlDataMgr.GetTranslation(ptmnum);
                }
                int resPtmValue = -1;
                SetRewardCountPosition(ExlField_Item.GetItemFormat(itemid));
                RewardCount.gameObject.SetActive(true);
                // A value that parses as an integer, such as "1500", is passed to
                // GameCoinUtil.ToQianFenHaoString. Other strings are shown as they are.
                if (int.TryParse(ptmnum, out resPtmValue))
                {
                    RewardCount.text = GameCoinUtil.ToQianFenHaoString(resPtmValue);
                }
                else
                {
                    RewardCount.text = ptmnum;
                }
            }


        }


    }

    /// <summary>
    /// Format codes 0 to 8 place the label at the center or offset by 30 horizontally and 25
    /// vertically, with the pivot on the side facing outward. Other codes leave the position and
    /// pivot unchanged.
    /// </summary>
    void SetRewardCountPosition(int position)
    {
        switch (position)
        {
            case 0://原始//
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 1://上//
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0, 25, 0);
                break;
            case 2://右上//
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, 25, 0);
                break;
            case 3://右//
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, 0, 0);
                break;
            case 4://右下//
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, -25, 0);
                break;
            case 5://下//
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0, -25, 0);
                break;
            case 6://左下//
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, -25, 0);
                break;
            case 7://左//
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, 0, 0);
                break;
            case 8://左上//
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, 25, 0);
                break;

        }
    }

    /// <summary>
    /// False dims every present widget to black or gray. True restores white art with colored
    /// labels. Unassigned widgets are skipped.
    /// </summary>
    public void SetIsActive(bool active)
    {
        if (!active)
        {
            if (ItemIcon != null)
            {
                ItemIcon.color = new Color(0, 0, 0);
            }
            if (ItemQuaSpr != null)
            {
                ItemQuaSpr.color = new Color(0, 0, 0);
            }
            if (ItemKuangSpr != null)
            {
                ItemKuangSpr.color = new Color(0, 0, 0);
            }
            if (CountLab != null)
            {
                CountLab.color = new Color(144.0f / 255.0f, 144.0f / 255.0f, 144.0f / 255.0f);
            }
            if (RewardCount != null)
            {
                RewardCount.color = Color.gray;
            }
        }
        else
        {
            if (ItemIcon != null)
            {
                ItemIcon.color = new Color(1, 1, 1);
            }
            if (ItemQuaSpr != null)
            {
                ItemQuaSpr.color = new Color(1, 1, 1);
            }
            if (ItemKuangSpr != null)
            {
                ItemKuangSpr.color = new Color(1, 1, 1);
            }
            if (CountLab != null)
            {
                CountLab.color = new Color(255.0f / 255.0f, 192.0f / 255.0f, 0.0f / 255.0f);
            }
            if (RewardCount != null)
            {
                RewardCount.color = new Color(0.0f, 254.0f / 255.0f, 251.0f / 255.0f);
            }
        }
    }

    void OnClick()
    {
        // CV equipment without an equipment row is not returned here, so it falls through to the
        // tip handling below.
        int itemType = ExlField_Item.GetItemType(ItemID);
        if (itemType == (int)ItemType.TYPE_CV_EQUIPMENT)
        {
            ExlRow row = ExlDataMgr.CVEquipment.GetRowById(ItemID);
            if (row != null)
            {
                ComponentBase tempcom = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeDec", 0);
                DecomposeDec panel = tempcom as DecomposeDec;
                panel.InitDecomposeDec(ItemID);
                return;
            }
        }
        else if ((itemType >= (int)ItemType.GENIUS_POINT_EXP && itemType <= (int)ItemType.GENIUS_POINT_EXP_ITEM) || (int)ItemType.TYPE_GENIUS_POINT == itemType)
        {
            ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroItemDetailUI", 0);
            PowerAreaOtherHeroDetailUI panel = com as PowerAreaOtherHeroDetailUI;
            int id = ExlField_Item.GetItemArg1(ItemID);
            int line = ExlField_Item.GetItemArg2(ItemID);
            int tier = ExlField_Item.GetItemArg3(ItemID);
            if ((int)ItemType.GENIUS_POINT_EXP_ITEM == itemType)
            {
                line = 40;
            }
            ExlRow tempheroRow = null;
            double point = 0;
            // The growth row is found by line for GENIUS_POINT_EXP, by tier for the exp and add
            // items, and by line for TYPE_GENIUS_POINT. Other types in the range keep a null row.
            if (itemType == (int)ItemType.GENIUS_POINT_EXP)
            {
                tempheroRow = ExlField_GeniusGrow.GetRowByLine(tier);
            }
            else if (itemType == (int)ItemType.GENIUS_POINT_EXP_ITEM || itemType == (int)ItemType.GENIUS_POINT_ADD_ITEM)
            {
                tempheroRow = ExlField_GeniusGrow.GetRowByQuaTier(tier);
            }
            else if (itemType == (int)ItemType.TYPE_GENIUS_POINT)
            {
                tempheroRow = ExlField_GeniusGrow.GetRowByQuaTier(line);
            }

            // With line forced to 40 and a row found, the point is the row's QuaTier value.
            // Otherwise GetPointByLevel computes it from the row and the line.
            if (line == 40 && tempheroRow != null)
            {
                point = (int)tempheroRow.GetRowField(ExlField_GeniusGrow.QuaTier);
            }
            else
            {
                point = ExlField_GeniusGrow.GetPointByLevel(tempheroRow, line);
            }
            panel.InitPowerAreaHeroDetailUI(id, line, point);
            if (itemType == (int)ItemType.GENIUS_POINT_EXP_ITEM || itemType == (int)ItemType.TYPE_GENIUS_POINT)
            {
                panel.ShowItemHero();
            }
            return;
        }

        //此处添加对聊天显示物资资源的判断
        if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemID))
            return;


        // With a description, the tip shows the name as title and the description as body. Without
        // one, the name becomes the body under an empty title.
        if (desStr != string.Empty)
        {
            DesTipMgr.OnenTip(nameStr, desStr, gameObject, new Vector3(50, -50, 0), true, true);
        }
        else
        {
            DesTipMgr.OnenTip(string.Empty, nameStr, gameObject, new Vector3(50, -50, 0), false, true);
        }

    }


}
