/*
 * Shows the build screen for one plane chip. Init reads the chip's make row and the made plane's
 * row. It fills the title, icon, quality frame, stars, boosted build time, material slots and
 * uranium cost, counts satisfied materials into TagIndex and sets up the sell, make, buy and
 * decompose buttons. The click handlers check TagIndex, the forging queue and the plane opt value
 * before sending a make or purchase request. SetSale must follow Init, because Init clears the
 * sale state. The attribute tab previews the same plane type at another quality and level, and
 * item updates re-run Init for the shown chip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_pb;

public class AirChipMakeUI : ComponentBase
{
    public UILabel title;//标题
    public UILabel pathway;//合成路径
    public UITexture chipicon;//飞机图标贴图
    public GameObject PlayerPos;//原飞机模型对象
    public GameObject putong;
    public GameObject bojin;
    public GameObject heijin;
    private string chipiconStr;
    public UILabel TimeLab;//特惠剩余时间
    public UIButton AirChipSellBtn;//出售按钮
    public UIButton AriChipBtn;
    public UIButton AriChipBtn_BUY;
    public GameObject DisCountObj;//折扣,打折显示王冠走这个面板
    public GameObject PriceObj;//真实价格面板
    public UIButton SaleChipBtn_BUY;
    public UILabel OldCost;
    public UILabel NowCost;//现价
    public UILabel Price;//真实价格
    public UISprite[] CostTypeSprs;
    public UILabel SellLab;
    public UILabel MakeLab;
    public UILabel LockLabel;

    public AirUpgradeMaterItem[] Materials;//所需要的材料

    public GameObject AirInfoObj;
    public AttrDiagramMgr AirDiagramObj;

    public GameObject ObjsScore;
    public GameObject ObjsDec;
    public GameObject ObjsPlaneInfo;
    public AirPlaneAttributeNode AirPlaneAttribute;
    public UIRadioButton BtnScore;
    public UIRadioButton BtnDesc;
    public AirAddAndSubSlider AirSlider;
    public AirSelectQuality AirSelectQual;

    /// <summary>
    /// Make-table row of the chip shown. The click handlers and RefreshPlaneAttribute read it, so
    /// Init must run before any of them.
    /// </summary>
    private ExlRow row = null;
    private ExlRow itemrow = null;
    public AirInfo Airinfo;
    Color Red = new Color(0.7607843f, 0.05490196f, 0.0627451f);
    Color Green = new Color(0.23921569f, 0.85882354f, 0.16078432f);
    /// <summary>
    /// Chip item passed to Init. Init replaces its plane record with the made plane at level 1.
    /// </summary>
    private net_pb.PBItem Item = null;
    /// <summary>
    /// Number of required materials the player holds enough of. Making needs it to equal
    /// Materials.Length.
    /// </summary>
    private int TagIndex;

    private string PlaneTipName;
    private string PlaneTipLabel;//战机测试名称和描述

    public UISprite centertbg;//中间实体背景的颜色图
    public CVSortSpColor centertbgColor;
    MessageCase mb = new MessageCase();
    //图标和油
    public UILabel OilLa;
    public UILabel OilLa_BUY;
    public UISprite OilSp;

    public UILabel DecomposeLabel;
    public UIButton DecomposeButton;

    public UILabel PlaneTypeLabel;

    /// <summary>
    /// Gold price used by the confirm dialogs and the gold checks. It holds the item Cost in buy
    /// mode, the sale price after SetSale, or the uranium top-up price set by AirMakeClick.
    /// </summary>
    int costGold = 0;

    bool IsContent = true;
    /// <summary>
    /// Set by SetSale. While true, the buy confirmation sends a promotion purchase for SaleItemID
    /// instead of a make request.
    /// </summary>
    bool IsSale = false;
    int SaleItemID = 0;

    private bool isClickSlider = false;
    /// <summary>
    /// Tab currently shown, 1 for score and 2 for attributes. OnEnable resets it to 0, so the first
    /// SetUIGroupInfo after enabling always applies its group.
    /// </summary>
    private int _groupIndex = 0;
    /// <summary>
    /// Chip id sent with make requests, and used by the sell window when Item is null.
    /// </summary>
    private int ChipID;

    void OnEnable()
    {
        _groupIndex = 0;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
    }

    /// <summary>
    /// Unsubscribes and returns the buttons to plain make mode, so the next opening starts from the
    /// default layout.
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        AriChipBtn.gameObject.SetActive(true);
        AriChipBtn_BUY.gameObject.SetActive(false);
        SaleChipBtn_BUY.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reacts only to ids of 20110 and above that match the shown chip, so Init must have set Item
    /// first. If the chip is still in AirChipList, Init re-runs with its new count. Otherwise it
    /// re-runs with a placeholder item of count 0, which leaves the sell button disabled. Both
    /// paths keep the current row and pass no buy type or lock text.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {
        if (itemId < 20110)
            return;

        if(itemId == Item.item_id)
        {
            foreach(var item in Game.AirPlaneMgr.AirChipList)
            {
                if (itemId == item.item_id)
                {
                    Init(item,this.row,item.num, itemId);
                    return;
                }
            }

            PBItem tempItem = new PBItem();
            tempItem.item_id = 0;
            tempItem.num = 0;
            Init(tempItem,this.row, 0 , itemId);

        }
    }

    /// <summary>
    /// num is the chip count held. A type above 0 switches to buy mode priced from the item table.
    /// A non-empty locktext shows a lock message.
    /// </summary>
    public void Init(net_pb.PBItem Item, ExlRow row, int num,int id , int type = 0, string locktext = "")
    {
        int q = 1;
        int l = 1;

        // Clears any sale state from an earlier SetSale before the layout is rebuilt.
        IsSale = false;

        AriChipBtn_BUY.gameObject.SetActive(false);
        SaleChipBtn_BUY.gameObject.SetActive(false);
        SaleItemID = 0;
        TimeLab.transform.parent.gameObject.SetActive(IsSale);

        TagIndex = 0;

        // Default state: make enabled, sell disabled and greyed, uranium cost grey until the
        // checks below.
        AriChipBtn.isEnabled = true;
        AirChipSellBtn.isEnabled = false;
        SellLab.GetComponent<UIWidget>().color = Color.grey;
        MakeLab.GetComponent<UIWidget>().color = Color.white;

        OilSp.color = Color.gray;
        OilLa.color = Color.grey;

        if (num <= 0)
        {
            IsContent = false;
        }

        this.Item = Item;
        this.row = row;
        ChipID = id;

        title.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlaneMake.ChipName).ToString());
        int planeid = (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
        // Overwrites the passed item's plane record with the made plane at level 1, so Airinfo and
        // the decompose window see the plane this chip builds.
        PBPlaneInfo t = new PBPlaneInfo();
        t.plane_id = (planeid);
        Item.plane = t;
        Item.plane.level = 1;
        ExlRow planerow = ExlDataMgr.AirPlane.GetRowById(planeid);
        chipiconStr = planerow.GetRowField(ExlField_AirPlane.Res).ToString();
        // DownLoadAssetCallback is handed in so the icon is loaded again once an asset with this
        // name is reported as downloaded.
        chipicon.mainTexture = GameAssetCache.LoadTexture(chipiconStr,
                     true,true,true,true,true, null, DownLoadAssetCallback);

        chipicon.MakePixelPerfect();

        if (PlaneTypeLabel != null)
        {
            PlaneTypeLabel.text = ExlDataMgr.GetTranslation(planerow.GetRowField(ExlField_AirPlane.PlaneTypeName).ToString());
        }

        string[] Poss = ExlField_AirPlane.GetDesShowPos(planeid);
        // Position and scale are applied only when the table gives exactly two values; otherwise
        // the previous ones stay.
        if (Poss.Length == 2)
        {
            PlayerPos.transform.localPosition = new Vector3(float.Parse(Poss[0]), float.Parse(Poss[1]), 0);
        }

        string[] Scas = ExlField_AirPlane.GetDesShow(planeid);
        if (Scas.Length == 2)
        {
            PlayerPos.transform.localScale = new Vector3(float.Parse(Scas[0]), float.Parse(Scas[1]), 1);
        }

        int quality = (int)planerow.GetRowField(ExlField_AirPlane.EvolutionaryQuality);
        // A quality outside 1 to 3 leaves the frames of the previous chip as they were.
        switch (quality)
        {
            case 1:
                putong.SetActive(true);
                bojin.SetActive(false);
                heijin.SetActive(false);
                break;
            case 2:
                putong.SetActive(false);
                bojin.SetActive(true);
                heijin.SetActive(false);
                break;
            case 3:
                putong.SetActive(false);
                bojin.SetActive(false);
                heijin.SetActive(true);
                break;
        }

        int starNum = (int)planerow.GetRowField(ExlField_AirPlane.PlaneStart);
        // Stars are placed at a fixed offset on the icon's grandparent object.
        PlaneStarsManager.AddPlanStars(starNum, 28, chipicon.transform.parent.parent.gameObject, new Vector2(-260, 325), 0.7f);

        ExlRow row1 = ExlDataMgr.AirPlane.GetRowById(planeid); 
        Airinfo.Init(Item, Item.plane, row1 ,false);

        if (row1 != null)
        {
            int qua = (int)row1.GetRowField(ExlField_AirPlane.PlaneQuality);
            SetCentertbg(qua);
        }

        // Build time is shortened by the make boost in units of 1/10000. An original time of 3600
        // with a boost total of 2500 shows 3600 × 10000 / 12500 = 2880. SetSale's countdown later
        // overwrites this label.
        long newtime = (int)row.GetRowField(ExlField_AirPlaneMake.OriginalTime);
        TimeLab.text = ((int)(newtime * 10000 / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsType.AIR_MAKE)))).ToSmartTimeFormatString();

        pathway.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlaneMake.WayText).ToString());//合成路径替换 改中文字符

        //改变为可读表
        string Material = row.GetRowField(ExlField_AirPlaneMake.Need_Material).ToString();
        string Num = row.GetRowField(ExlField_AirPlaneMake.Material_Num).ToString();

        string[] Mates = Material.Split(',');
        string[] Nums = Num.Split(',');

        // Fills every material slot from the comma lists, which need at least Materials.Length
        // entries for int.Parse to succeed. Each required id is looked up in AirMaterialList and
        // counts toward TagIndex when held in the needed amount. With needs 5,2,1 and holdings
        // 6,1,1, TagIndex ends at 2.
        for (int i = 0; i < Materials.Length; i++)
        {
            Materials[i].InitAirUpgradeMaterItem(int.Parse(Mates[i]), int.Parse(Nums[i]));

            foreach (var item in Game.AirPlaneMgr.AirMaterialList)
            {
                if (item.item_id == int.Parse(Mates[i]))
                {
                    if (item.num >= int.Parse(Nums[i]))
                    {
                        TagIndex++;
                    }
                    break;
                }
            }

        }
        int Uranium = (int)row.GetRowField(ExlField_AirPlaneMake.NeedUranium);
        // A negative uranium requirement is shown as 0.
        if (Uranium < 0)
        {
            this.OilLa.text = "0";
        }
        else
        {
            this.OilLa.text = GameCoinUtil.ToQianFenHaoString(Uranium);
        }

        if (num >= 1)
        {
            AirChipSellBtn.isEnabled = true;
            SellLab.GetComponent<UIWidget>().color = new Color(1, 1, 1);
        }

        // The uranium cost turns white only when the chip is held, all materials are met and
        // uranium covers the cost. If uranium alone falls short it turns red; otherwise it stays
        // grey.
        if (num >= 1 && TagIndex >= Materials.Length && Singleton<Game>.Instance.ClientRoleInfo.uranium >= Uranium)
        {
            AriChipBtn.isEnabled = true;
            MakeLab.color = new Color(1, 1, 1);

            OilLa.color = new Color(1, 1, 1);
            OilSp.color = new Color(1, 1, 1);
        }
        else if (Singleton<Game>.Instance.ClientRoleInfo.uranium < Uranium)
        {
            OilLa.color = new Color(1, 0.3254902f, 0.3254902f);
        }

        // Read for the tooltip and for the starting quality and level of the attribute preview. q
        // and l stay 1 if the plane row is missing.
        ExlRow planerow2 = ExlDataMgr.AirPlane.GetRowById((int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID));
        if (planerow2 != null)
        {
            PlaneTipName = ExlDataMgr.GetTranslation(planerow2.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            PlaneTipLabel = ExlDataMgr.GetTranslation(planerow2.GetRowField(ExlField_AirPlane.EquipTip).ToString());//proper 武器展示框部分

            q = (int)planerow2.GetRowField(ExlField_AirPlane.PlaneQuality);
            l = (int)planerow2.GetRowField(ExlField_AirPlane.PlaneLevel);
        }

        // Buy mode replaces the make button with a buy button priced from the item table. A cost
        // of 0 or less is shown as 0, but costGold keeps the table value.
        if (type > 0)
        {
            AriChipBtn.gameObject.SetActive(false);
            AriChipBtn_BUY.gameObject.SetActive(true);
            SaleChipBtn_BUY.gameObject.SetActive(false);
            ExlRow itemrow = ExlDataMgr.Item.GetRowById(Item.item_id);

            costGold = int.Parse(itemrow.GetRowField(ExlField_Item.Cost).ToString());
            if (costGold > 0)
            {
                OilLa_BUY.text = costGold.ToString();
            }
            else
            {
                OilLa_BUY.text = 0.ToString();
            }
        }

        // Any non-empty lock text hides both the make and the buy button, even in buy mode.
        LockLabel.text = locktext;
        LockLabel.gameObject.SetActive(locktext != string.Empty);
        if (locktext != string.Empty)
        {
            AriChipBtn_BUY.gameObject.SetActive(false);
            AriChipBtn.gameObject.SetActive(false);
        }

        // The quality and level preview is set before the tab is chosen, so the
        // RefreshPlaneAttribute run by SetUIGroupInfo uses this chip's values. When ISGuideforExit
        // is true, the attribute tab opens first.
        InitialChangeQualNode(q,l);
        if(UIGuideMgr.Instance.ISGuideforExit())
        {
            BtnScore.Set(false);
            BtnDesc.Set(true);
            SetUIGroupInfo(2);
        }
        else
        {
            SetUIGroupInfo(1);
            BtnScore.Set(true);
            BtnDesc.Set(false);
        }
        SetDecomposeBtnState(row1);
		
		
    }

    /// <summary>
    /// The button is always shown. It is enabled with text 2001155 only when the decompose module
    /// is switched on and the plane type allows decomposing. Otherwise it is disabled, with text
    /// 2000818 in grey.
    /// </summary>
    private void SetDecomposeBtnState(ExlRow AirRow)
    {
        int planeTypeID = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
        bool isResolveAir = ExlField_PlaneInfo.GetIfResolve(planeTypeID);

        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.DecomposeAir))
        {
            DecomposeButton.gameObject.SetActive(true);
            DecomposeLabel.text = ExlDataMgr.GetText(2000818);
            DecomposeButton.isEnabled = false;
            DecomposeLabel.color = new Color(142 / 255f, 142 / 255f, 142 / 255f);
            return;
        }

        if (isResolveAir)
        {
            DecomposeButton.gameObject.SetActive(true);
            DecomposeLabel.text = ExlDataMgr.GetText(2001155);
            DecomposeButton.isEnabled = true;
            DecomposeLabel.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            DecomposeButton.gameObject.SetActive(true);
            DecomposeLabel.text = ExlDataMgr.GetText(2000818);
            DecomposeButton.isEnabled = false;
            DecomposeLabel.color = new Color(142 / 255f, 142 / 255f, 142 / 255f);
        }
    }

    /// <summary>
    /// Compares names case-insensitively; downloads of other assets are ignored.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }

        assetName = assetName.ToLower();

        if (chipiconStr.ToLower() == assetName)
        {
            chipicon.mainTexture = GameAssetCache.LoadTexture(chipiconStr,
          true, true, true, true, true, null, DownLoadAssetCallback);
            chipicon.MakePixelPerfect();
            return;
        }
    }
	
    /// <summary>
    /// Score tab content: sets up the attribute diagram for the plane made from the current chip.
    /// </summary>
    void setDiagram(bool active)
    {
        if (AirDiagramObj != null)
        {
            AirDiagramObj.gameObject.SetActive(active);
            if (active)
            {
                AirDiagramObj.Init((int)AirType.ChangeAirMake, 72);
                int planeId=ExlField_AirPlaneMake.GetMakePlaneID(Item.item_id);
                AirDiagramObj.SetDiagram((int)DiagramType.AirInfo,planeId);
            }
        }
    }

    private void setAttrDiagramOrInfo(bool isactive)
    {
        if (AirInfoObj != null)
        {
            AirInfoObj.SetActive(isactive);

        }
    }

    /// <summary>
    /// Group 1 shows the score tab and diagram. Group 2 shows the attribute tab with quality
    /// selector, level slider and info panel, and moves the plane info down to y -140. Asking for
    /// the group already shown does nothing unless isForceRefresh is set.
    /// </summary>
    public void SetUIGroupInfo(int groupIndex, bool isForceRefresh = false)
    {
        // 强制刷新
        if ((_groupIndex != groupIndex) || isForceRefresh)
        {
            _groupIndex = groupIndex;
        }
        else
        {
            return;
        }
        ObjsDec.SetActive(groupIndex == 2);
        ObjsScore.SetActive(groupIndex == 1);
        AirSelectQual.gameObject.SetActive(groupIndex == 2);
        AirSlider.gameObject.SetActive(groupIndex == 2);
        setAttrDiagramOrInfo(groupIndex == 2);
        setDiagram(groupIndex == 1);
        if (groupIndex == 2)
        {
            ObjsPlaneInfo.transform.localPosition = new Vector3(0, -140, 0);
        }
        else
        {
            ObjsPlaneInfo.transform.localPosition = new Vector3(0, -20, 0);
        }
        this.RefreshPlaneAttribute();
    }

    // 属性
    public void OnClickDec()
    {
        // Unlike OnClickScore, this sets no radio buttons and does not advance the guide.
        SetUIGroupInfo(2);
    }

    // 评分
    public void OnClickScore()
    {
        SetUIGroupInfo(1);

        BtnScore.Set(true);
        BtnDesc.Set(false);
        // During the guide, the score click also moves the guide on a step.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            Game.C2CGuide();
        }
    }

    /// <summary>
    /// Qualities 1 to 6 each map to their own tint, applied to the background sprite and to both
    /// colors of centertbgColor. Any other value leaves the tint unchanged.
    /// </summary>
    void SetCentertbg(int quality)
    {
        switch (quality)
        {
            case 1:
                Color bcolor = new Color(0.64705884f, 0.7529412f, 0.83137256f);
                centertbg.color = bcolor;
                centertbgColor.SetPinColor(bcolor);
                centertbgColor.SetDiColor(bcolor);
                break;
            case 2:
                Color bcolor1 = new Color(0.6313726f, 0.9411765f, 0.62352943f);
                centertbg.color = bcolor1;
                centertbgColor.SetPinColor(bcolor1);
                centertbgColor.SetDiColor(bcolor1);
                break;
            case 3:
                Color bcolor2 = new Color(0.52156866f, 0.7254902f, 0.972549f);
                centertbg.color = bcolor2;
                centertbgColor.SetPinColor(bcolor2);
                centertbgColor.SetDiColor(bcolor2);
                break;
            case 4:
                Color bcolor3 = new Color(0.7294118f, 0.5686275f, 0.95686275f);
                centertbg.color = bcolor3;
                centertbgColor.SetPinColor(bcolor3);
                centertbgColor.SetDiColor(bcolor3);
                break;
            case 5:
                Color bcolor4 = new Color(1f, 0.8117647f, 0.47843137f);
                centertbg.color = bcolor4;
                centertbgColor.SetPinColor(bcolor4);
                centertbgColor.SetDiColor(bcolor4);
                break;
            case 6:
                Color bcolor5 = new Color(1f, 0.5294118f, 0.5294118f);
                centertbg.color = bcolor5;
                centertbgColor.SetPinColor(bcolor5);
                centertbgColor.SetDiColor(bcolor5);
                break;
        }
    }

    /// <summary>
    /// Returns the corner sprite name for qualities 1 to 4, and null for any other value.
    /// </summary>
    string ShowMatQualitySpr(int qualityId)
    {
        string spr = null;
        switch (qualityId)
        {
            case 1:
                spr = "FJ-lvsejiao_01";
                break;
            case 2:
                spr = "FJ-lansejiao_01";
                break;
            case 3:
                spr = "FJ-zisejiao_01";
                break;
            case 4:
                spr = "FJ-jinsejiao_01";
                break;
        }
        return spr;
    }

    /// <summary>
    /// Opens the sell window for a chip, not a plane, falling back to ChipID when no item was set.
    /// </summary>
    public void AirSellClick()//芯片出售按钮
    {
        ComponentBase comB = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirChipSellUI");
        AirChipSellUI sell = (AirChipSellUI)comB;
        if (Item != null)
        {
            sell.Init(Item.item_id, row, false, false);
        }
        else
        {
            sell.Init(ChipID, row, false, false);
        }
    }

    public void AirMakeClick()//战机制造按钮
    {
        // Needs every material. Uranium is checked here, not through the button state from Init.
        if (TagIndex == Materials.Length)
        {
            //铀不足时花费金币补足
            long curUranium = (int)this.row.GetRowField(ExlField_AirPlaneMake.NeedUranium) - Singleton<Game>.Instance.ClientRoleInfo.uranium;
            // A shortfall is paid in gold instead. A need of 5000 with 3200 held gives 1800,
            // priced by GetCostGold and confirmed through BuyRes.
            if (curUranium > 0)
            {
                costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (int)curUranium);
                mb.Show(string.Format(ExlDataMgr.GetText(2000114), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes);
                return;
            }

            // 304黄金直升机，芯片制造投入工厂限制
            PBQueueTimeInfo queInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING);
            // A running forging queue blocks making, and so does a non-zero plane opt value.
            if (queInfo != null)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(PromptType.WORN_FACTORY_WORKING);
                return;
            }
            if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                // 上浮错误提示
                Singleton<MessageTotalMgr>.Instance.PushMessage(PromptType.ADD_UP_FLOAT_ERROR_PROMPT);

            }
            else
            {
                // 关闭当前UI
                WorldUIMain.Instance.CloseAllUIPanel();

                // 发送制造请求
                GameSendMsg.C2SSendComBinAirItem(this.ChipID);
            }
            // Reached after either opt branch, so the chip window closes whether or not the
            // request was sent.
            WorldUIMain.Instance.CloseUIWindow(UI_INDEX.AIR_CHIP_FORM_INFO_UI);

        }
        else
        {
            // Not enough materials: shows a prompt and opens the item window in use-item query
            // mode.
            Singleton<MessageTotalMgr>.Instance.PushMessage(PromptType.NO_ENOUGH_RESEARCH_ITEM);

            // 开启道具合成面板
            ComponentBase comB = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", UI_ID.CenterCity, UI_INDEX.ITEM_COMMOM);
            if (comB == null)
                return;
            ItemCommon itemmon = (ItemCommon)comB;
            itemmon.InitItemCommon((int)CommonTableType.COMM_USE_ITEM_QUERY);
        }
    }

    /// <summary>
    /// Confirm callback for the uranium top-up. It repeats the queue and opt checks at confirm
    /// time, then sends the plain make request.
    /// </summary>
    public void BuyRes(System.Object obj)
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.gold >= costGold)
        {
            PBQueueTimeInfo queInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING);
            if (queInfo != null)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(PromptType.WORN_FACTORY_WORKING);
                return;
            }
            if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(PromptType.ADD_UP_FLOAT_ERROR_PROMPT);
                return;
            }
            GameSendMsg.C2SSendComBinAirItem(this.ChipID);
            WorldUIMain.Instance.CloseUIWindow(UI_INDEX.AIR_CHIP_FORM_INFO_UI);
        }
        else
        {
            //提示金币不足
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }
    }


    /// <summary>
    /// Buy-mode counterpart of AirMakeClick, with no uranium check. After the queue and opt checks
    /// it shows a gold confirmation for costGold and closes the chip window while the dialog stays
    /// open. RemoveAllianceBuilding then sends the request.
    /// </summary>
    public void AirMakeClick_BUY()//特卖买入按钮
    {

        if (TagIndex == Materials.Length)
        {
            // 304黄金直升机，芯片制造投入工厂限制
            PBQueueTimeInfo queInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING);
            if (queInfo != null)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(PromptType.WORN_FACTORY_WORKING);
                return;
            }

            if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                // 上浮错误提示
                Singleton<MessageTotalMgr>.Instance.PushMessage(PromptType.ADD_UP_FLOAT_ERROR_PROMPT);

            }
            else
            {
                MessageCase m = new MessageCase();
                m.Show(string.Format(ExlDataMgr.GetText(222), costGold.ToString()), WorldUIMain.Instance.CenterCityUI, RemoveAllianceBuilding);
                WorldUIMain.Instance.CloseUIWindow(UI_INDEX.AIR_CHIP_FORM_INFO_UI);
            }

        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(PromptType.NO_ENOUGH_RESEARCH_ITEM);

            // 开启道具合成面板
            ComponentBase comB = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", UI_ID.CenterCity, UI_INDEX.ITEM_COMMOM);
            if (comB == null)
                return;
            ItemCommon itemmon = (ItemCommon)comB;
            itemmon.InitItemCommon((int)CommonTableType.COMM_USE_ITEM_QUERY);
        }

    }
    /// <summary>
    /// Confirm callback for buy and sale mode, priced by costGold from Init or SetSale. Sale mode
    /// sends a promotion purchase for SaleItemID. Otherwise it sends a make request with a second
    /// argument of 1, which the plain make path leaves out.
    /// </summary>
    public void RemoveAllianceBuilding(System.Object obj)
    {

        if (Singleton<Game>.Instance.ClientRoleInfo.gold >= costGold)
        {
            if (IsSale)
            {
                GameSendMsg.SendC2SPromotionBuy(SaleItemID);

            }
            else
            {
                // 发送制造请求
                GameSendMsg.C2SSendComBinAirItem(this.ChipID, 1);
            }
        }
        else
        {
            //提示金币不足
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }
    }

    public void PressIconDown()
    {
        // Shows the name and description read in Init, 150 units above this object, while the icon
        // is held.
        DesTipMgr.OnenTip(PlaneTipName, PlaneTipLabel, this.gameObject, new Vector3(0, 150, 0), true, true);
    }

    public void PressIconUp()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Confirm-callback signature that closes every panel and sends the plain make request without
    /// any of the checks in AirMakeClick.
    /// </summary>
    void TrueMake(System.Object arg)
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        // 发送制造请求
        GameSendMsg.C2SSendComBinAirItem(this.ChipID);
    }
    /// <summary>
    /// 有无已上浮的同类飞机
    /// </summary>
    private bool CheckCommonPlane(int planeId)
    {
        ExlRow makeRow = ExlDataMgr.AirPlaneMake.GetRowById(planeId);
        int makeChipId = (int)makeRow.GetRowField(ExlField_AirPlaneMake.MakePlaneID);

        ExlRow airChipRow = ExlDataMgr.AirPlane.GetRowById(makeChipId);
        int typeID = (int)airChipRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
        // Finds the made plane's type, then returns true on the first plane from ShowAirByType(0)
        // with that type. A null or empty list gives false.
        List<PBItem> _travelPlane = Game.AirPlaneMgr.ShowAirByType(0);
        if (_travelPlane == null || _travelPlane.Count <= 0)
        {
            return false;
        }

        for (int i = 0; i < _travelPlane.Count; i++)
        {
            ExlRow tempRow = ExlDataMgr.AirPlane.GetRowById(_travelPlane[i].plane.plane_id);
            if (tempRow != null && (int)tempRow.GetRowField(ExlField_AirPlane.PlaneTypeID) == typeID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 战机制造界面的指示，战机芯片相关页面用
    /// </summary>
    /// <param name="Item"></param>
    /// <returns></returns>
    public static bool CanMakeAir(PBItem Item)
    {
        // A chip count of 0 or less, or a missing make row, gives false.
        if (Item.num <= 0)
            return false;

        ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(Item.item_id);

        if (row != null)
        {
            int TagIndex = 0;

            //改变为可读表
            string Material = row.GetRowField(ExlField_AirPlaneMake.Need_Material).ToString();
            string Num = row.GetRowField(ExlField_AirPlaneMake.Material_Num).ToString();

            string[] Mates = Material.Split(',');
            string[] Nums = Num.Split(',');

            bool IsOnAC = false;
            int planeId = (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID);

            // Unlike Init, this loops over every listed material rather than a slot count.
            for (int i = 0; i < Mates.Length; i++)
            {
                foreach (var item in Game.AirPlaneMgr.AirMaterialList)
                {
                    if (item.item_id == int.Parse(Mates[i]))
                    {
                        if (item.num >= int.Parse(Nums[i]))
                        {
                            TagIndex++;
                        }
                        break;
                    }
                }
            }

            // Any plane from GetPlaneOnAC with the same type as the made plane makes the result
            // false. IsOnAC itself is false on every path.
            if (AirPlaneMgr.GetPlaneOnAC() == null || AirPlaneMgr.GetPlaneOnAC().Count <= 0)
            {
                IsOnAC = false;
            }
            else
            {
                ExlRow tempPlaneRow = ExlDataMgr.AirPlane.GetRowById(planeId);
                int typeId = 0;
                if (tempPlaneRow != null)
                {
                    typeId = (int)tempPlaneRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
                }
                for (int i = 0; i < AirPlaneMgr.GetPlaneOnAC().Count; i++)
                {
                    ExlRow tempRow = ExlDataMgr.AirPlane.GetRowById(AirPlaneMgr.GetPlaneOnAC()[i].plane.plane_id);
                    int tempTypeId = (int)tempRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
                    if (tempTypeId == typeId)
                    {
                        return false;
                    }
                }
                IsOnAC = false;
            }
            // Needs at least three satisfied materials whatever the list length, plus uranium
            // covering NeedUranium.
            if (TagIndex >= 3 && Item.num > 0 && Singleton<Game>.Instance.ClientRoleInfo.uranium >= (int)row.GetRowField(ExlField_AirPlaneMake.NeedUranium) && !IsOnAC)//40110，优化战机芯片IsOnAC
            {
                return true;
            }
        }
        return false;
    }

    public void ClickToGuide()
    {
        Game.C2CGuide();
    }

    //mustSelect for guide
    public void ClickAirInfo()
    {
    }
	
	    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(UI_INDEX.AIR_CHIP_FORM_INFO_UI);
    }
    /// <summary>
    /// Switches to sale mode and must be called after Init. costGold becomes the sale price, and
    /// the sale buy button replaces the buy button. A differing old price shows the discount panel
    /// with both prices; an equal one shows the plain price panel. Each call starts another
    /// countdown.
    /// </summary>
    public void SetSale(int itemid, int cost, int oldcost, int costtype)
    {
        IsSale = true;
        costGold = cost;
        SaleItemID = itemid;
        AriChipBtn_BUY.gameObject.SetActive(false);
        SaleChipBtn_BUY.gameObject.SetActive(true);
        if (costGold > 0)
        {
            OilLa_BUY.text = costGold.ToString();
        }
        else
        {
            OilLa_BUY.text = 0.ToString();
        }
        TimeLab.transform.parent.gameObject.SetActive(IsSale);
        if (cost != oldcost)
        {
            DisCountObj.SetActive(true);
            PriceObj.SetActive(false);
            NowCost.text = GameCoinUtil.ToQianFenHaoString(cost);
            OldCost.text = GameCoinUtil.ToQianFenHaoString(oldcost);
        }
        else
        {
            DisCountObj.SetActive(false);
            PriceObj.SetActive(true);
            Price.text = GameCoinUtil.ToQianFenHaoString(cost);
        }
        for (int i = 0; i < CostTypeSprs.Length; i++)
        {
            CostTypeSprs[i].spriteName = Game.StoreMgr.GetResSprName(costtype);
        }
        StartCoroutine(CountSeconds());
    }
    /// <summary>
    /// Counts down from the store's remaining time by RealTime.deltaTime each frame and shows the
    /// whole seconds in TimeLab. Once the time goes negative, the window is closed a single time,
    /// guarded by CloseThis. The loop has no exit and ends only when Unity stops the coroutine,
    /// such as when its GameObject is deactivated or destroyed.
    /// </summary>
    IEnumerator CountSeconds()
    {
        float seconds = Game.StoreMgr.GetCountDown();
        bool CloseThis = false;
        while (true)
        {
            if (seconds >= 0)
            {
                seconds -= RealTime.deltaTime;
            }
            else if (!CloseThis)
            {

                CloseThis = true;
                CloseWindow();
            }
            if (TimeLab)
            {
                TimeLab.text = ((int)seconds).ToSmartTimeFormatString();
            }
            yield return 0;
        }
    }


    /// <summary>
    /// Stores the starting quality and level. The selector and slider get their callbacks only on
    /// the first call; later calls just move them to the new values.
    /// </summary>
    void InitialChangeQualNode(int qual, int level)
    {
        tempPlaneQual = qual;
        tempPlaneLeve = level;

        if (!AirSelectQual.IsInitialItems)
        {
            var qualList = Game.AirPlaneMgr.GetAllQuals();
            AirSelectQual.Initial(qualList, EventRefreshQual);
            AirSlider.Initial(level, Game.AirPlaneMgr.GetMaxLevelPlane(), EventRefreshLevel);
        }

        AirSelectQual.SelectQual(qual,false);
        AirSlider.RefreshSlider(level);
    }

    /// <summary>
    /// Quality and level currently chosen in the attribute preview, changed by the selector and
    /// slider callbacks.
    /// </summary>
    private int tempPlaneLeve = 0;
    private int tempPlaneQual = 0;

    void EventRefreshLevel(int level)
    {
        tempPlaneLeve = level;
        RefreshPlaneAttribute();
    }

    void EventRefreshQual(int qual)
    {
        tempPlaneQual = qual;
        RefreshPlaneAttribute();
    }

    /// <summary>
    /// Previews the made plane's type at the chosen quality. It finds that type's row for
    /// tempPlaneQual and, if one exists, updates the level label, attribute node, background tint
    /// and Airinfo; if not, nothing changes. Needs row and Item from Init.
    /// </summary>
    void RefreshPlaneAttribute()
    {
        int planeId = (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
        ExlRow planeRow = ExlDataMgr.AirPlane.GetRowById(planeId);
        if (planeRow == null)
            return;
        int typeId = (int)planeRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
        ExlRow tempRow = ExlField_AirPlane.GetPlaneRowByTypeIdAndQuality(typeId, tempPlaneQual);
        if (tempRow == null)
            return;
        AirSlider.LabNumber.text = tempPlaneLeve.ToString();
        AirPlaneAttribute.Initial(tempRow, tempPlaneLeve);

        SetCentertbg(tempPlaneQual);
        Airinfo.Init(Item, Item.plane, tempRow, false);
    }

    public void OnDecomposeButtonClick()
    {
        // Opens the decompose window for the chip item, whose plane record Init set to the made
        // plane.
        ComponentBase tempUIcomponent=WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirDecomposeUI");
        AirDecomposeUI airDecomposeUI = (AirDecomposeUI)tempUIcomponent;
        airDecomposeUI.InitDecomposeUI(Item,false);
    }

}
