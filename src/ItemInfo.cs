/*
 * Fills one item row from the Item table and sets up its use or buy button. InitItemList loads the
 * quality background, icon, coloured name, count text, description and cost, and sets the button
 * for the given state. It then calls InitItemCount, which scans the player's item and material
 * lists to show the owned count, switches between use and buy mode, or hides the row. Button
 * clicks forward ItemId by SendMessage to FunctionSendMessage, after setting the shared gold
 * statics. A separate single-item path (InitSingleItem, InitSingleNum, SetUseBtn, GetItem,
 * ClickIcon) shows one item with an owned count, a purchase confirmation and a tooltip.
 */
using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// 道具 UI上GameObject绑定的脚本
/// </summary>
public class ItemInfo : MonoBehaviour
{

	/// <summary>
	/// RGB 61, 219, 41 scaled to 0–1; it marks owned counts above zero.
	/// </summary>
	UnityEngine.Color Green = new UnityEngine.Color(61.0f/255, 219.0f/255, 41.0f/255);
	
	public int ItemStyle = 0;	 //道具类型（优先级最高　），如果不为0则强制类型为该类型
	
	/// <summary>
	/// Stored by InitItemList; the forced-visible button check there reads the ext argument
	/// directly.
	/// </summary>
	public int ItemExt = 0;   //扩展项（如果值为1，则强制为可以使用），由调用者从外部传递进来
	
	public UITexture IconSpr;//类型
	
	public UILabel NameLab;//道具名字

	public UILabel RewardCount;//道具数量
	
	public UILabel DecLab;//描述
	
	public UILabel BtnLab; //按钮的label值
	
	public UILabel UseGold; //使用时候消耗金钱
	
	public UILabel OwnUnm; //拥有的数量

	public UIButton UseItemBtn;

	public GameObject CostGold;//背花金钱bg

	public GameObject ItemUIObj;//控制UI界面

	public GameObject FunctionSendMessage;//发送消息对象

	public string FunctionName;//功能入口

	public int ItemId = 0;
    public int ItemRank = 0;//道具品阶
	public int Index;//同时解锁几种兵种专用

    public UITexture Bg;

    public GameObject FreeBtn; //免费使用道具按钮

    /// <summary>
    /// Read from the Cost column and compared against the player's gold in ClickItemBtn and
    /// GetItem.
    /// </summary>
    private int GoldCost = 0;//消耗金币

    /// <summary>
    /// Set by ItemBtnBgSprChange: false in use mode (state 1), true otherwise. The gold check in
    /// ClickItemBtn only applies while this is true.
    /// </summary>
    private bool BuyItem = false;
    //速度加成的父UI
    private PowerAreaSpeedUpUI ParentUI;
	
	/// <summary>
	/// Icon asset name that DownLoadAssetCallback matches against. It starts empty, and the
	/// callback rejects empty names, so nothing matches before an icon is set.
	/// </summary>
	string _CurrIconSpr = string.Empty;
    /// <summary>
    /// namedes and Dec are filled by InitSingleItem and decide which tooltip ClickIcon opens.
    /// </summary>
    string namedes = string.Empty;
    string Dec = string.Empty;

    void Start()
    {
    }
    void Update()
    {
    }

    void ClickItemUseBtn()
    {
        if(FunctionSendMessage != null)
        {
            FunctionSendMessage.SendMessage("ClickUseItem" , ItemId, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// In buy mode, a cost above the player's gold pushes message -10100 and stops. Otherwise the
    /// shared cost and the gold flag are written before the message is sent, so they hold this
    /// row's values when the receiver runs.
    /// </summary>
    void ClickItemBtn()
    {
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold && BuyItem == true)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(0 - 10100, false);
            return;
        }
        if(FunctionSendMessage != null)
        {
            ItemCommon.GoldCost = GoldCost;
            if (FunctionName == "ClickUseSpeedItem")
            {
                QueueTimeSpeedUp.UseGold = BuyItem;
            }	
            FunctionSendMessage.SendMessage(FunctionName , ItemId , SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Both branches assign the same sprite names. Only BuyItem differs: 1 selects use mode and any
    /// other value selects buy mode.
    /// </summary>
    void ItemBtnBgSprChange(int state)
    {
        //卖出按钮和使用按钮的图片格式相同
        if (state == 1)
        {
            UseItemBtn.normalSprite = "TY_anniu2_huang";
            UseItemBtn.hoverSprite = "TY_anniu2_huang";
            UseItemBtn.pressedSprite = "TY_anniu2_huang";
            BuyItem = false;
        }
        else
        {
            UseItemBtn.normalSprite = "TY_anniu2_huang";
            UseItemBtn.hoverSprite = "TY_anniu2_huang";
            UseItemBtn.pressedSprite = "TY_anniu2_huang";
            BuyItem = true;
        }
    }

    public void Initparent(PowerAreaSpeedUpUI ui)
    {
        ParentUI = ui;
    }

    void OnClick()
    {
        Game.ItemClick(ItemId);
    }

    /// <summary>
    /// Qualities 1 to 6 activate Bg and load its texture from the quality path. A quality of -1
    /// returns before the switch, and any other value leaves Bg as it was.
    /// </summary>
    public void InitItemList(int itemId, int ItemState = 0, int ext = 0)
    {
        //init bg tex
        ExlRow itemRow = ExlDataMgr.Item.GetRowById(itemId);
        if (itemRow != null)
        {
             int quality = (int)itemRow.GetRowField(ExlField_Item.ItemQuality);
             if (quality != -1)
             {
                 int ItemQua = quality;

                 string path = GameAssetCache.GetQualityPath(ItemQua);

                 switch (ItemQua)
                 {
                     case -1:
                         Bg.gameObject.SetActive(false);
                         break;
                     case 1:
                         Bg.gameObject.SetActive(true);
                         Bg.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, DownLoadAssetCallback);
                         break;
                     case 2:
                         Bg.gameObject.SetActive(true);
                         Bg.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, DownLoadAssetCallback);
                         break;
                     case 3:
                         Bg.gameObject.SetActive(true);
                         Bg.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, DownLoadAssetCallback);
                         break;
                     case 4:
                         Bg.gameObject.SetActive(true);
                         Bg.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, DownLoadAssetCallback);
                         break;
                     case 5:
                         Bg.gameObject.SetActive(true);
                         Bg.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, DownLoadAssetCallback);
                         break;
                     case 6:
                         Bg.gameObject.SetActive(true);
                         Bg.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, DownLoadAssetCallback);
                         break;
                     default:

                         break;
                 }
             }
        }

        if (UseItemBtn != null)
        {
            // Gives each row's button a distinct name; item 12 becomes "UseItemBtn12".
            UseItemBtn.gameObject.name = "UseItemBtn" + itemId;
        }
        ItemId = itemId;
        ItemStyle = ItemState;
        ItemExt = ext;
        
        ItemRank = ExlField_Item.GetItemRank(ItemId);
        // Reset here, then overwritten by InitItemCount if the item is found in a list.
        OwnUnm.text = "0";
        OwnUnm.color = UnityEngine.Color.white;
        //数量在InitItemCount里面
        ExlRow itemrow = ExlDataMgr.Item.GetRowById(ItemId);
        if (itemrow != null)
        {
        //init icon tex
                _CurrIconSpr = ExlField_Item.GetItemRes(ItemId);
            IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);
            // In this branch the translated name is a format string whose {0} receives the owned
            // count, and RewardCount shows that count. The other branch uses the ShowNum column.
            if (ExlField_Item.GetItemTypeState(ItemId))
            {
                string colorStr = itemrow.GetRowField(ExlField_Item.ItemColor).ToString();
                // ItemColor holds "r|g|b" in 0–255 with at least three parts, or parsing throws.
                // Example: "255|128|0" gives (1, 0.502, 0).
                NameLab.color = new UnityEngine.Color(  float.Parse(colorStr.Split('|')[0])/255, float.Parse(colorStr.Split('|')[1])/255,float.Parse(colorStr.Split('|')[2])/255);
                NameLab.text = string.Format(ExlDataMgr.GetTranslation(itemrow.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
              
	    		 LayoutFormat((int)itemrow.GetRowField(ExlField_Item.Format));

                 RewardCount.text = GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId));
            }
            else
            {
                string colorStr = itemrow.GetRowField(ExlField_Item.ItemColor).ToString();
                NameLab.color = new UnityEngine.Color(float.Parse(colorStr.Split('|')[0])/255, float.Parse(colorStr.Split('|')[1])/255,float.Parse(colorStr.Split('|')[2])/255);
                NameLab.text = ExlDataMgr.GetTranslation(itemrow.GetRowField(ExlField_Item.ItemName).ToString());
                string numShow = itemrow.GetRowField(ExlField_Item.ShowNum).ToString();
                if (numShow != "-1")
                {
                    if (!numShow.Contains("%"))
                    {
                        // Text without "%" is translated and then passed through GetAyu. Text with
                        // "%" is shown as is; for example "5%" skips translation, fails TryParse
                        // and is displayed raw.
                        numShow = ExlDataMgr.GetAyu(ExlDataMgr.GetTranslation(numShow));
                    }
                    int shownCount = -1;
                    RewardCount.gameObject.SetActive(true);
		             LayoutFormat((int)itemrow.GetRowField(ExlField_Item.Format));
                    if (int.TryParse(numShow, out shownCount))
                    {
                        RewardCount.text = GameCoinUtil.ToQianFenHaoString(shownCount);
                    }
                    else
                    {
                        RewardCount.text = numShow;
                    }
                }
                else
                {               
                    RewardCount.gameObject.SetActive(false);
		        }
            }

            //description text
            string demStr = ExlDataMgr.GetTranslation(itemrow.GetRowField(ExlField_Item.ItemDescription).ToString());
			 // A description of "0" means none, so the label is cleared.
			 if (demStr == "0")
			{
				 DecLab.text = string.Empty;
			}
			else
			{
				DecLab.text = demStr;
			}
            

            GoldCost = (int)itemrow.GetRowField(ExlField_Item.Cost);
            UseGold.text = GameCoinUtil.ToQianFenHaoString(GoldCost);

            // States 1 and 0 set use or buy mode here; state 3 only clears the label. State 2, and
            // the final look for state 3, are decided in InitItemCount.
            if (ItemState == 1) //使用状态
            {
                if (CostGold != null)
                {
                    CostGold.SetActive(false);
                }
                if (FreeBtn != null)
                {
                    FreeBtn.SetActive(false);
                }
                if (Game.ItemsMgr.TagIndex == 5)
                {
                    // Only on tab 5 does the count text decide whether FreeBtn shows, via
                    // GetMainCityLevel.
                    GetMainCityLevel(RewardCount.text);
                }
                ItemBtnBgSprChange(1);
                if (BtnLab != null)
                {
                    BtnLab.text = ExlDataMgr.GetText(8);
                }
            }
            else if (ItemState == 0)//购买状态
            {
                if (FreeBtn != null)
                {
                    FreeBtn.SetActive(false);
                }

                if (CostGold != null)
                {
                    CostGold.SetActive(true);
                }
                ItemBtnBgSprChange(0);
                if (BtnLab != null)
                {
                    BtnLab.text = string.Empty;
                }
            }

            else if (ItemState == 3)//制造道具按钮
            {
                if (BtnLab != null)
                {
                    BtnLab.text = string.Empty;
                }
            }

            //卖出按钮的话 显示隐藏由外部控制 IFUSE为0不能使用  IFUSE是1的开启使用按钮
            int IFuse = (int)itemrow.GetRowField(ExlField_Item.IFUse);
            UseItemBtn.gameObject.SetActive(true);
            //兵牌道具按钮不显示 
            if (IFuse == 0 && ItemState == 1)
            {
                UseItemBtn.gameObject.SetActive(false);
            }

            if (ext == 1)
            {
                UseItemBtn.gameObject.SetActive(true);
            }
        }

        // Runs even when the item row is missing, so the owned count and state handling still
        // apply.
        InitItemCount(ItemState);
    }
    void DownLoadAssetCallback(string assetName)
    {
        if (!String.IsNullOrEmpty(assetName) && _CurrIconSpr.ToLower() == assetName.ToLower())
        {
            IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
	/// <summary>
	/// The parameter hides the Index field. Values 0 to 8 set RewardCount's pivot and local
	/// position, -1 returns at once, and any other value changes nothing.
	/// </summary>
	public void LayoutFormat(int Index)
	{
		if(Index == -1) return;
	    switch (Index)
	    {     
                case 0://文字与数字 都居中对齐
	                RewardCount.pivot = UIWidget.Pivot.Center;

                    RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(-3, -2, 0);                
		            break;
	            case 1://数字在上面 文字在下面
		            RewardCount.pivot = UIWidget.Pivot.Center;
		            RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(-3,30,0);
		            break;
                case 2://数字在左 文字在右
                    RewardCount.pivot = UIWidget.Pivot.Right;
                    RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(25, 30, 0);
			        break;
                case 3://数字在左 文字在右  文字下四分之一
                    RewardCount.pivot = UIWidget.Pivot.Right;
                    RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(25, 0,0);
                    break;
                case 4://文字在左 数字在右
                    RewardCount.pivot = UIWidget.Pivot.Right;
                    RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(32, -25, 0);
                    break;
                case 5://资源为居中显示
                    RewardCount.pivot = UIWidget.Pivot.Center;
                    RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(-2, -30, 0);
                    break;
                case 6://材料居左显示
                    RewardCount.pivot = UIWidget.Pivot.Left;
                    RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(-40, -30, 0);
                    break;
                case 7://资源数量居左显示
                    RewardCount.pivot = UIWidget.Pivot.Left;
                    RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(-32, 0, 0);
                    break;
                case 8://资源数量居左显示
                    RewardCount.pivot = UIWidget.Pivot.Left;
                    RewardCount.gameObject.transform.localPosition = new UnityEngine.Vector3(-30, 30, 0);
                    break;
	   }
	 }
	
	/// <summary>
	/// A positive count of a usable item gives use mode and FunctionName "ClickUseItem"; otherwise
	/// buy mode and "ClickBuyItem". ClickItemBtn later sends whichever name was set.
	/// </summary>
	void ItemCommonState( int itemNum )
	{
		if( itemNum > 0 && CanUse(ItemId))
		{
			CostGold.SetActive(false);
			ItemBtnBgSprChange(1);
			BtnLab.text = ExlDataMgr.GetText(8);
			FunctionName = "ClickUseItem";
		}
		else
		{ 
			CostGold.SetActive(true);
			ItemBtnBgSprChange(0);
			BtnLab.text = string.Empty;
			FunctionName = "ClickBuyItem";
		}
	}

    /// <summary>
    /// Ids 30, 31 and 32 always return false. Any other id needs its row to exist and ItemBoxUse to
    /// be at least 1.
    /// </summary>
    bool CanUse(int ItemId)
    {
        if (ItemId == 30 || ItemId == 31 || ItemId == 32)
            return false;

        ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
        int itemBoxUse = (int)row.GetRowField(ExlField_Item.ItemBoxUse);
        if (itemBoxUse < 1)
        {
            return false;
        }
        return true;
    }
	
	/// <summary>
	/// Same look as ItemCommonState, but FunctionName is left unchanged.
	/// </summary>
	void ItemQueueTimeUpdate( int itemNum )
	{
		if( itemNum>0 )
		{
			CostGold.SetActive(false);
			ItemBtnBgSprChange(1);
			BtnLab.text = ExlDataMgr.GetText(8);
		}
		else
		{
			CostGold.SetActive(true);
			ItemBtnBgSprChange(0);
			BtnLab.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Activates the row first so a later SetActive(false) takes effect. Every matching entry in
	/// both lists overwrites the count, so the last match wins. Example: num 0 in ItemAllList and 4
	/// in AirMaterialList shows "4" in green.
	/// </summary>
	void InitItemCount(int ItemState)//初始化数量
	{
        gameObject.SetActive(true);
        bool HaveItem = false;

		foreach(net_pb.PBItem item in Game.ItemsMgr.ItemAllList)
		{
            if (item.item_id == ItemId)
            {
                HaveItem = true;
                // Items of this type always show "1" in green, whatever num holds.
                if (ExlField_Item.GetItemTypeState(ItemId))
                {
					OwnUnm.text = "1";				
					OwnUnm.color = Green;
                }
                else
                {
					OwnUnm.text = item.num.ToString();
					if(item.num == 0)
					{
						OwnUnm.color = UnityEngine.Color.white;
					}
					else
					{
						OwnUnm.color = Green;
					}
                }
                //道具界面的状态值2
                if (ItemState == 2)
                {
                    ItemCommonState(item.num);
                }
                //道具界面的状态值3
                if (ItemState == 3)
                {
                    ItemQueueTimeUpdate(item.num);
                }
            }
		}
		
		foreach(net_pb.PBItem item in Game.AirPlaneMgr.AirMaterialList)
		{
            if (item.item_id == ItemId)
            {
                HaveItem = true;
                if (ExlField_Item.GetItemTypeState(ItemId))
                {
					OwnUnm.text = "1";
					OwnUnm.color = Green;
                }
                else
                {
					OwnUnm.text = item.num.ToString();
					if(item.num == 0)
					{
						OwnUnm.color = UnityEngine.Color.white;
					}
					else
					{
						OwnUnm.color = Green;
					}
					
                }
                if (ItemState == 2)
                {
                    ItemCommonState(item.num);
                }
                if (ItemState == 3)
                {
                    ItemQueueTimeUpdate(item.num);
                }
            }
		}
        // Not found: state 1 hides the row and reports ItemDestroyTabel, state 2 hides it unless
        // IFSell is 1 and otherwise shows buy mode, and state 3 shows the buy look.
        if (!HaveItem)
        {
            if (ItemState == 1)
            {
                gameObject.SetActive(false);
                ItemUIObj.SendMessage("ItemDestroyTabel", ItemId, SendMessageOptions.DontRequireReceiver);
            }
            if (ItemState == 2)
            {
                ExlRow itemrow = ExlDataMgr.Item.GetRowById(ItemId);
                if (itemrow != null)
                {
                    int irow = (int)itemrow.GetRowField(ExlField_Item.IFSell);
                    if (irow != 1)
                    {
                        gameObject.SetActive(false);
                        return;
                    }
                }
                ItemCommonState(0);
            }
            if (ItemState == 3)
            {
                ItemQueueTimeUpdate(0);
            }
        }
	}
	
	public void LockClick()
	{
	}

    /// <summary>
    /// If Str contains either text, the characters after its first three must parse as an integer,
    /// or int.Parse throws. Example: a suffix of "15" with the base at level 12 shows FreeBtn; at
    /// level 15 or above it is hidden.
    /// </summary>
    void GetMainCityLevel(string Str)
    {
        if (Str.Contains(ExlDataMgr.GetText(2000173)) || Str.Contains(ExlDataMgr.GetText(2000051)))
        {
            CityBuildingMgr info = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.CVBase);
            int Level = int.Parse(Str.Substring(3));
            if (info.BuildingInfo.level < Level)
            {
                FreeBtn.SetActive(true);
            }
            else
            {
                FreeBtn.SetActive(false);
            }
        }
        else
        {
            FreeBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Dec starts as the plain translated description and is replaced by the version formatted with
    /// the owned count. If string.Format throws, the error is logged and the plain text is kept.
    /// "0" becomes empty.
    /// </summary>
    public void InitSingleItem(int itemid)
    {
        ItemId = itemid;
        ExlRow itemrow = ExlDataMgr.Item.GetRowById(ItemId);
        if (itemrow != null)
        {
            _CurrIconSpr = ExlField_Item.GetItemRes(ItemId);
            IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);

            string colorStr = itemrow.GetRowField(ExlField_Item.ItemColor).ToString();
            NameLab.color = new UnityEngine.Color(float.Parse(colorStr.Split('|')[0]) / 255, float.Parse(colorStr.Split('|')[1]) / 255, float.Parse(colorStr.Split('|')[2]) / 255);
            NameLab.text = ExlDataMgr.GetTranslation(itemrow.GetRowField(ExlField_Item.ItemName).ToString());
            string demStr = ExlDataMgr.GetTranslation(itemrow.GetRowField(ExlField_Item.ItemDescription).ToString());
            if (demStr == "0")
            {
                DecLab.text = string.Empty;
            }
            else
            {
                DecLab.text = demStr;
            }
            GoldCost = (int)itemrow.GetRowField(ExlField_Item.Cost);
            UseGold.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
            Dec = ExlDataMgr.GetTranslation(itemrow.GetRowField(ExlField_Item.ItemDescription).ToString());
            try
            {
                namedes = string.Format(ExlDataMgr.GetTranslation(itemrow.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                Dec = namedes;
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: " + ItemId);
            }
            if (Dec == "0")
            {
                Dec = string.Empty;
            }
        }
        InitSingleNum();
    }
    /// <summary>
    /// Unlike InitItemCount, this searches only ItemAllList and stops at the first match.
    /// </summary>
    public void InitSingleNum()
    {
        OwnUnm.text = "0";
        OwnUnm.color = UnityEngine.Color.white;
        foreach (net_pb.PBItem item in Game.ItemsMgr.ItemAllList)
        {
            if (item.item_id == ItemId)
            {
                OwnUnm.text = item.num.ToString();
                if (item.num > 0)
                {
                    OwnUnm.color = Green;
                }
                break;
            }
        }

        SetUseBtn();
    }

    /// <summary>
    /// Only item 207 is handled. Stock above zero gives use mode with the label shown; none gives
    /// buy mode with the label hidden.
    /// </summary>
    void SetUseBtn()
    {
        //如果是迷雾道具——空地重置
        if (ItemId == 207)
        {
            int SearchNum = Game.ItemsMgr.ItemOwnCount(ItemId);
            if (SearchNum > 0)
            {
                ItemBtnBgSprChange(1);
                BtnLab.gameObject.SetActive(true);
                CostGold.SetActive(false);
                BtnLab.text = ExlDataMgr.GetText(8);
            }
            else
            {
                ItemBtnBgSprChange(0);
                CostGold.SetActive(true);
                BtnLab.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Item 207 with stock is used instead of bought. Otherwise the gold check runs, and a non-zero
    /// RoleData[209] asks for confirmation, with GetItem2 as the dialog callback; a zero value buys
    /// at once.
    /// </summary>
    public void GetItem()
    {
        //如果是迷雾道具——空地重置
        if (ItemId == 207)
        {
            int SearchNum = Game.ItemsMgr.ItemOwnCount(ItemId);
            if (SearchNum > 0)
            {
                GameSendMsg.C2SItemUSe(ItemId, 1);
                return;
            }
        }
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(0 - 10100, false);
            return;
        }
        if (Singleton<Game>.Instance.RoleData[209] != 0L)
        {
            MessageCase mc = new MessageCase();
            mc.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, GetItem2);
        }
        else
        {
            GetItem2(null);
        }
    }

    /// <summary>
    /// Opens the loading overlay, then requests one unit. obj is ignored, so this also serves as
    /// the dialog callback.
    /// </summary>
    public void GetItem2(object obj)
    {
        LittleLoading.Open(10);
        GameSendMsg.C2SItemBuy(ItemId, 1);
    }

    /// <summary>
    /// An empty Dec opens an untitled tip showing namedes, or the name when namedes is "0".
    /// Otherwise the tip is titled with the name at a different offset. An empty namedes, as when
    /// formatting failed, gives an empty body.
    /// </summary>
    public void ClickIcon()
    {
        if (Dec == string.Empty)
        {
            if (namedes != "0")
            {
                DesTipMgr.OnenTip(string.Empty, namedes, this.gameObject, new UnityEngine.Vector3(10, 150, 0), false, true);
            }
            else
            {
                DesTipMgr.OnenTip(string.Empty, NameLab.text, this.gameObject, new UnityEngine.Vector3(10, 150, 0), false, true);
            }
        }
        else
        {
            DesTipMgr.OnenTip(NameLab.text, Dec, this.gameObject, new UnityEngine.Vector3(0, 130, 0), true, true);
        }
    }

}
