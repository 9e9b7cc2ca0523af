/*
 * An item icon cell that shows an item's icon, quality background, coloured name, description and
 * owned count. InitItemList resets the counter, attaches or removes the new-item controller
 * depending on the state argument, reads the item's table row, and then InitItemCount fills the
 * owned number from either the equipment count or the player's item list. The icon reload callback
 * repaints the icon once its asset finishes downloading. Pressing the icon opens a description tip
 * and releasing it closes the tip.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 我的道具
/// </summary>
public class ItemBuyMoreIconItem : MonoBehaviour
{
    #region 组件成员变量
    public UITexture IconSpr;
    public UITexture Bg;
    public UILabel NameLab;
    public UILabel RewardCount;
    public UILabel UseGold;
    public UILabel OwnNum;

    public GameObject CostGold;
    public UILabel CostAlliance;

    public UIButton OwnUseBtn;
    public UIButton UseItemBtn;

    public UIButton AllianceItemBtn;
    public UIButton AllianceNotRankBtn;
    public UISprite AllianceSpeSpr;//特殊联盟道具
    public UITexture AllianceSpeSprNew;
    public UITexture AllianceSpeHuangBG;
    public UISprite AllianceSpeNameBG;
    public UISprite AllianceNorNameBG;
    public GameObject RedDot;
    public ItemInfoGroup Group;
    #endregion

    /// <summary>
    /// 道具的id，没有的用-1
    /// </summary>
    public int ItemId;
    public int ItemType;
    public int ItemGroup = -1;//-1是默认的，不是组，暂时只有蓝图用
    /// <summary>
    /// 道具描述
    /// </summary>
    private string Dec;
    private bool Unlock;
    private int GoldCost;
    private int LoyaltyCost;
    private Color Green = new Color(61f / 255, 219 / 255f, 41 / 255f, 1);

    /// <summary>
    /// Last state passed to InitItemList; only state 1 keeps a new-item controller on this cell.
    /// </summary>
    private int curItemState;

    private string _CurrIconSpr;

    public GameObject ItemPos;

    private int _allianceItemQua = 1;
    public int AllianceItemQua
    {
        get { return _allianceItemQua; }
        set { _allianceItemQua = value; }
    }
    private int equipNum;
    /// <summary>
    /// Text formatted with the owned count; used as the tip body when Dec is empty.
    /// </summary>
    private string namedes = string.Empty;

    /// <summary>
    /// Resets the counter before each init, so an item not found in the player's list keeps showing
    /// a white 0.
    /// </summary>
    private void Init()
    {
        OwnNum.text = "0";
        OwnNum.color = Color.white;
    }

    /// <summary>
    ///ItemState 道具状态标识    0：道具界面 1：装备界面 2：自定义组合(无数量)）
    /// </summary>
    /// <param name="itemId"></param>
    public void InitItemList(int itemId, int ItemState = 0, int allianceItemQua = 1)
    {
        Init();
        ItemId = itemId;
        curItemState = ItemState;
        // State 1 adds or reuses the new-item controller and checks this id; any other state
        // removes an existing one so a reused cell does not keep it.
        if(curItemState == 1)
        {
            ItemNewController newController = gameObject.GetComponent<ItemNewController>();
            if(newController == null)
            {
                newController = gameObject.AddComponent<ItemNewController>();
            }
            newController.ParentType = ItemNewController.RedDotParentType.ItemUI_Item;
            newController.CheckNewItem(ItemId);
        }
        else
        {
            ItemNewController newController = gameObject.GetComponent<ItemNewController>();
            if(newController != null)
            {
                GameObject.Destroy(newController);
            }
        }

        ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
        if (row != null)
        {
            _CurrIconSpr = ExlField_Item.GetItemRes(ItemId);
            ItemType = (int)row.GetRowField(ExlField_Item.ItemType);
            ItemGroup = (int)row.GetRowField(ExlField_Item.ItemGroup);
            // DownLoadAssetCallback is passed so the icon is reloaded when its asset arrives
            // later.
            IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);
            Bg.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath((int)row.GetRowField(ExlField_Item.ItemQuality)), true, true, true, true, true, null, null);
            Dec = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
            // When GetItemTypeState is true, the translated name is a format string taking the
            // owned count: namedes gets it through ToQianFenHaoString, the label through
            // CoinFormat.
            if (ExlField_Item.GetItemTypeState(ItemId))
            {
                string color = row.GetRowField(ExlField_Item.ItemColor).ToString();
                // ItemColor is a '|'-separated string whose first three parts are 0–255 channels,
                // e.g. "255|128|0" gives (1, 0.502, 0).
                NameLab.color = new Color(float.Parse(color.Split('|')[0]) / 255, float.Parse(color.Split('|')[1]) / 255, float.Parse(color.Split('|')[2]) / 255);
                namedes = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                NameLab.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(Game.ItemsMgr.ItemOwnCount(ItemId)));
                string des = row.GetRowField(ExlField_Item.ShowNum).ToString();
            }
            else
            {
                string color = row.GetRowField(ExlField_Item.ItemColor).ToString();
                NameLab.color = new Color(float.Parse(color.Split('|')[0]) / 255, float.Parse(color.Split('|')[1]) / 255, float.Parse(color.Split('|')[2]) / 255);
                NameLab.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
                // The description is used as a format string with the owned count; if formatting
                // throws, the exception is logged, Dec keeps the plain translation and namedes
                // keeps its previous value.
                try
                {
                    namedes = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                    Dec = namedes;
                }
                catch
                {
                    GameDebug.Log("有异常了     ItemId: " + ItemId);
                }
                
            }
            // A description of "0" means none, which makes ClickPhotoDown show namedes instead.
            if (Dec == "0")
            {
                Dec = string.Empty;
            }
        }

        // Runs even when the item has no table row, so the counter is still filled.
        InitItemCount(ItemState);
    }

    private void DownLoadAssetCallback(string assetName)
    {
        // Only a finished download whose name matches the current icon, compared
        // case-insensitively, reloads it, passing the callback again.
        if (!string.IsNullOrEmpty(assetName) && _CurrIconSpr.ToLower() == assetName.ToLower())
        {
            IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// 设置不同道具状态下 已拥有置
    /// </summary>
    /// <param name="ItemState"></param>
    private void InitItemCount(int ItemState)
    {
        // Type 66 counts owned equipment through the carrier manager; green from one upwards,
        // white at zero.
        if (ExlField_Item.GetItemType(ItemId) == 66)
        {
            equipNum = Game.CVMgr.GetOwnEquipmentNum(ItemId);
            if(equipNum == 0)
            {
                OwnNum.color = Color.white;
            }
            else
            {
                OwnNum.color = Green;
            }
            OwnNum.text = equipNum.ToString();
        }
        else
        {
            // Linear scan of the player's items; the first entry with this id sets the counter and
            // returns, and with no match the white 0 from Init stays.
            foreach (var item in Game.ItemsMgr.ItemAllList)
            {
                if (item.item_id == ItemId)
                {
                    // For these items the counter shows a fixed green 1 instead of item.num.
                    if (ExlField_Item.GetItemTypeState(ItemId))
                    {

                        OwnNum.text = "1";
                        OwnNum.color = Green;
                    }
                    else
                    {
                        OwnNum.text = item.num.ToString();
                        if (item.num == 0)
                        {
                            OwnNum.color = Color.white;
                        }
                        else
                        {
                            OwnNum.color = Green;
                        }
                    }
                    return;
                }
            }
        }
    }




    /// <summary>
    /// Returns a multiplier chosen by the player's alliance rank 1–5 from game-config entry 85's
    /// third argument, which must split into exactly five '|' parts; any other rank or part count
    /// gives 1.0. E.g. "1|0.9|0.8|0.7|0.6" with rank 3 gives 0.8.
    /// </summary>
    private float GetDiscount()
    {
        float discout = 1.0f;
        string[] discountlist = ExlField_GameConfig.GetArg3(85).Split('|');
        if (discountlist.Length == 5)
        {
            switch (Game.AlliancesMgr.SelfRank)
            {
                case 1:
                    discout = float.Parse(discountlist[0]);
                    break;
                case 2:
                    discout = float.Parse(discountlist[1]);
                    break;
                case 3:
                    discout = float.Parse(discountlist[2]);
                    break;
                case 4:
                    discout = float.Parse(discountlist[3]);
                    break;
                case 5:
                    discout = float.Parse(discountlist[4]);
                    break;
                default:
                    break;
            }
        }
        return discout;
    }


     static int EnergyItemId = 202;
    

    /// <summary>
    /// With no description, the tip shows namedes without a title at a smaller offset; otherwise
    /// the name label is the title and Dec the body.
    /// </summary>
    public void ClickPhotoDown()
    {
        if(Dec == string.Empty)
        {
            DesTipMgr.OnenTip(string.Empty, namedes, gameObject, new Vector3(10, -30, 0), false, true);

        }
        else
        {
            DesTipMgr.OnenTip(NameLab.text, Dec, gameObject, new Vector3(0, -50, 0),true,true);
        }
    }

    /// <summary>
    /// Closes whichever tip ClickPhotoDown opened.
    /// </summary>
    public void ClickPhotoUp()
    {
        DesTipMgr.CloseTip();
    }


}
