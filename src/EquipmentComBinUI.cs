/*
 * Drives the equipment forging screen: a six-column grid of owned equipment, a main slot with four
 * material slots, and the silver and gold prices for forging. On enable it subscribes to the
 * game's equipment and queue events and rebuilds the grid. It then takes the one-shot selection
 * the equipment manager hands over, fills the slots and prices from that table row, and finally
 * checks for a running forging queue. While a forge is queued the close button stays disabled and
 * the slots show the queued item; when that queue finishes the slots are reset. Material ids
 * placed in slots are written back to the equipment manager, where the material info buttons read
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class EquipmentComBinUI : MonoBehaviour
{

    /// <summary>
    /// Runs once before the first OnEnable, so the effect prefabs, the grid item prefab and the
    /// zeroed price labels exist before OnEnable fills them. The small effect is played on
    /// immediate forging, the long one while a forge is queued.
    /// </summary>
    void Awake()
    {
        ifForge = false;
        EffectFang.SetActive(false);
        EffectQuan.SetActive(true);
        m_EffectExplosion = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentSmallEffect");
        m_EffectExplosion2 = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentLongEffect");
        YinBiCount.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
        SetLabBtnState();
        GameObject CommonUITitleSmall = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        NGUITools.AddChild(gameObject, CommonUITitleSmall).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3223), ExlField_StrategyId.GetUIToStrategyId("ForgeUI"), true);

        EquipItemListStr = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipItemList");
    }

    #region Unity回调

    /// <summary>
    /// Order matters here: EquipCraft must run before CraftEquipMaterial and InitSilverGold,
    /// because it stores the row they read into Line. CheakQueueTime runs last, so a queued forge
    /// refills the slots that were just filled from that row.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.EquipmentAdd += AddEquipMethod;
        Singleton<Game>.Instance.EquipmentDelete += EquipmentDelete;
        Singleton<Game>.Instance.EquipmentUpdate += UpdateEquipMent;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueFinish;
        InitEquipmentComBin();
        EquipCraft();
        CraftEquipMaterial();
        InitSilverGold();
        CheakQueueTime();
        // The guide step fires only on later enables; on the first enable m_IfFristin is still
        // true and is cleared just below.
        if (UIGuideMgr.gettype() && !m_IfFristin)
        {
            Game.C2CGuide();
        }
        if (m_IfFristin)
        {
            m_IfFristin = false;
        }
    }

    /// <summary>
    /// True until the first OnEnable has run.
    /// </summary>
    private bool m_IfFristin = true;

    /// <summary>
    /// Removes the same five handlers OnEnable added, so a hidden screen no longer rebuilds on
    /// equipment or queue events.
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.EquipmentAdd -= AddEquipMethod;
        Singleton<Game>.Instance.EquipmentUpdate -= UpdateEquipMent;
        Singleton<Game>.Instance.EquipmentDelete -= EquipmentDelete;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueFinish;
    }

    #endregion

    #region 事件处理

    /// <summary>
    /// 队列时间更新
    /// </summary>
    private void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
    {
        // The silver count refreshes on each queue tick, but the forge scan runs only while no
        // forge is known, so the long effect is added once rather than on every tick.
        YinBiCount.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
        if (!ifForge)
        {
            CheakQueueTime();
        }
    }
    /// <summary>
    /// 检测是否存在打造队列
    /// </summary>
    private void CheakQueueTime()
    {
        // Each entry of the forging type sets ifForge, loads its data into the slots, adds a long
        // effect under explosionParent and locks the close button; other queue types are ignored.
        foreach (net_pb.PBQueueTimeInfo qTimeInfo in Game.QueTimeMgr.QueueTimeList)
        {
            if (qTimeInfo.type == (int)QueueTimeType.QUEUE_FORGING)
            {
                ifForge = true;
                Equipinfo = qTimeInfo;
                InitMaterial();
                NGUITools.AddChild(explosionParent, m_EffectExplosion2);
                DealButtons(ifForge);
            }
        }
    }
    /// <summary>
    /// 打造完成
    /// </summary>
    private void QueueFinish(QueueTimeType type)
    {
        // Only the forging queue matters here: its effects are removed, the close button is
        // unlocked and the slots are cleared through ClickEliminate.
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            ifForge = false;
            NGUITools.ClearChildren(explosionParent.transform, false);
            DealButtons(ifForge);
            ClickEliminate();
        }
    }
    /// <summary>
    /// 按钮处理
    /// </summary>
    private void DealButtons(bool isForge)
    {
        // The close button is disabled exactly while a forge is running, and QueueFinish
        // re-enables it.
        if (isForge)
        {
            closeBtn.isEnabled = false;
        }
        else
        {
            closeBtn.isEnabled = true;
        }
    }
    #endregion

    #region 其它界面处理装备



    //装备添加
    private void AddEquipMethod(net_pb.PBItem Equip)
    {
        // Adding, deleting or updating any equipment rebuilds the whole grid rather than patching
        // a single item.
        InitEquipmentComBin();
    }

    //删除
    private void EquipmentDelete(int EquipId)
    {
        InitEquipmentComBin();
    }
    //刷新单个装备
    private void UpdateEquipMent(net_pb.PBItem Equip)
    {
        InitEquipmentComBin();
    }

    #endregion

    #region 装备打造
    /// <summary>
    /// Takes the selection left in the equipment manager (info id, table row, icon path) and then
    /// nulls those manager fields, so each hand-over is consumed by one OnEnable. A later enable
    /// without a new hand-over leaves Line null and the material slots empty.
    /// </summary>
    private void EquipCraft()
    {
        InfoID = Game.EquipmentMgr.EquipInfoID;
        Line = Game.EquipmentMgr.LineRow;
        strRes = Game.EquipmentMgr.IconRes;
        RequIpRes = strRes;

        EquipInfoID = Game.EquipmentMgr.EquipInfoID;
        // With an icon, the main slot shows it, the forge is treated as a combine rather than an
        // upgrade, and the quality later passed to the info window defaults to 1.
        if (strRes != null)
        {
            backdroptexture1.mainTexture = null;
            Isupgrade = false;

            UpQualityUID = 1;
            texture1.mainTexture = GameAssetCache.LoadTexture(strRes);
            EffectFang.SetActive(true);
        }
        Game.EquipmentMgr.EquipInfoID = 0;
        Game.EquipmentMgr.LineRow = null;
        Game.EquipmentMgr.IconRes = null;

    }
    #endregion

    #region 打造

    //初始化装备submitBin
    private void InitEquipmentComBin()
    {
        // The grid is rebuilt from scratch, and each item is placed by hand from its running index
        // i.
        NGUITools.ClearChildren(grid.transform, false);
        int i = 0;
        foreach (var equip in Game.EquipmentMgr.EquipmentList)
        {
            var eInfo = Game.GetEquipInfo(equip);
            var Line = ExlDataMgr.Equipment.GetRowById(eInfo.equip_id);

            if (Line != null)
            {
                GameObject icon = NGUITools.AddChild(grid, EquipItemListStr);
                // Six columns 104 units apart, starting at x = -260, y = 52. For i = 7 (column 1,
                // row 1): x = 104 - 208 - 52 = -156 and y = -104 + 52 = -52. Only equipment with
                // an Equipment row advances i, so equipment without one leaves no gap.
                icon.transform.localPosition = new Vector3(i % 6 * Width - 2 * Width - 52, i / 6 * -Height + Height / 2, 0);
                i++;
                UIDragScrollView drag = icon.GetComponent<UIDragScrollView>();
                drag.scrollView = scrowview;
                EquipItemList items = icon.GetComponent<EquipItemList>();
                // isAdd is the manager's answer for this equipment id and quality; it only takes
                // effect once the level requirement is met.
                bool isAdd = Game.EquipmentMgr.IsContentMaterial(eInfo.equip_id, eInfo.quality);

                int quality = eInfo.quality;
                int level = eInfo.level;
                //转职等级限制
                var limitRow = ExlDataMgr.LevelLimit.GetRowById(quality);
                if (limitRow == null)
                {
                    continue;
                }
                // The requirement is met when level >= PromoteLevel in the LevelLimit row of the
                // item's quality.
                var promoteLevel = (int)limitRow.GetRowField(ExlField_LevelLimit.PromoteLevel);

                // Init gets two flags: level requirement met, and requirement met with materials
                // available; the second is never true without the first.
                if (level >= promoteLevel && isAdd)
                {
                    items.Init(equip, eInfo, true, true, gameObject);
                }
                else if (level >= promoteLevel)
                {
                    items.Init(equip, eInfo, true, false, gameObject);
                }
                else
                {
                    items.Init(equip, eInfo, false, false, gameObject);
                }
            }
        }
        scrowview.RepositionLate();
    }



    /// <summary>
    /// 配方表
    /// </summary>
    public void ClickRecipeBtn()
    {
        GameObject EquipMnetUIstr = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentRecipesUI");
    }

    /// <summary>
    /// Clears slot images, zeroes prices, disables both buttons and drops EquipInfoID so ClickInfo
    /// does nothing. Unlike ClearEliminate it leaves the manager's material ids and the grid as
    /// they are.
    /// </summary>
    public void ClickEliminate()
    {
        SetImageState();
        SetLabBtnState();
        EquipInfoID = 0;
        EffectFang.SetActive(false);//打造前没有几个砖

    }

    /// <summary>
    /// Full reset: besides what ClickEliminate does, zeroes the four material ids the info buttons
    /// read and rebuilds the grid.
    /// </summary>
    public void ClearEliminate()
    {
        EquipInfoID = 0;
        Game.EquipmentMgr._EquipMaterialID5 = 0;
        Game.EquipmentMgr._EquipMaterialID4 = 0;
        Game.EquipmentMgr._EquipMaterialID3 = 0;
        Game.EquipmentMgr._EquipMaterialID2 = 0;

        SetImageState();

        SetLabBtnState();

        EffectFang.SetActive(false);

        InitEquipmentComBin();
    }

    //材料显示
    private void CraftEquipMaterial()
    {
        // Material ids are zeroed first so slots this row leaves empty open no info window.
        Game.EquipmentMgr._EquipMaterialID5 = 0;
        Game.EquipmentMgr._EquipMaterialID4 = 0;
        Game.EquipmentMgr._EquipMaterialID3 = 0;
        Game.EquipmentMgr._EquipMaterialID2 = 0;

        SetImageState();

        SetLabBtnState();

        EffectFang.SetActive(false);//打造前没有几个砖
        if (Line != null)
        {
            texture1.gameObject.SetActive(true);
            texture2.gameObject.SetActive(true);
            texture3.gameObject.SetActive(true);
            texture4.gameObject.SetActive(true);
            texture5.gameObject.SetActive(true);
            EffectFang.SetActive(true);
            List<int> ItemList = new List<int>();
            // Reads table fields 5, 7, 9 and 11, the four material ids of the row; fields 6, 8 and
            // 10 are skipped.
            for (int i = 5; i < 12; i += 2)
            {
                string str = Line.GetRowField(i).ToString();
                ItemList.Add(int.Parse(str));
            }
            int index = 0;
            foreach (var itemId in ItemList)//不通用的字段
            {
                var item = ExlDataMgr.Material.GetRowById(itemId);
                if (item != null)
                {
                    // index counts only ids that have a Material row, so if the first id has none
                    // the second fills slot 1. Tone quality 0 becomes 1 in SelectMaterialTone.
                    index++;
                    string str = item.GetRowField(ExlField_EquipMaterial.Res).ToString();
                    GetmaterilIcon(index, str);
                    SelectMaterialTone(index, itemId, 0);
                }
            }
        }
    }

    //初始化材料
    private void InitMaterial()
    {
        // Shows the queued forge from Equipinfo instead of from Line.
        SetImageState();

        EffectFang.SetActive(false);
        if (Equipinfo != null)
        {
            texture1.gameObject.SetActive(true);
            texture2.gameObject.SetActive(true);
            texture3.gameObject.SetActive(true);
            texture4.gameObject.SetActive(true);
            texture5.gameObject.SetActive(true);
            EffectFang.SetActive(true);

            string equipid = null;
            // args holds the equipment id at 0, quality at 1 and level at 3. Each loop reads its
            // one entry and stops, reading nothing when args is shorter; entry 0 must exist, since
            // equipid is parsed below.
            var args = Equipinfo.args.values;
            for (int i = 0; i < args.Count; i++)
            {
                equipid = args[i];
                EquipInfoID = int.Parse(args[i]);
                break;
            }
            for (int i = 1; i < args.Count; i++)
            {
                Quality = int.Parse(args[i]);
                // Also stored in the manager, where OpenMateaialProperty passes it to the material
                // info window.
                Game.EquipmentMgr._MaterialQualityId = Quality;
                break;
            }
            for (int i = 3; i < args.Count; i++)
            {
                Game.EquipmentMgr.EquipLevel = int.Parse(args[i]);
                break;
            }
            texture1.mainTexture = GameAssetCache.LoadTexture(ExlField_EquipMent.GetRes(int.Parse(equipid)));
            // Material ids come from fields 5, 7, 9 and 11 of the equipment's EquipmentMake row;
            // without a row the list stays empty and no material slot is filled.
            var row = ExlDataMgr.EquipmentMake.GetRowById(int.Parse(equipid));

            List<int> ItemList = new List<int>();
            if (row != null)
            {
                for (int i = 5; i < 12; i += 2)
                {
                    string str = row.GetRowField(i).ToString();
                    ItemList.Add(int.Parse(str));
                }
            }
            int index = 0;
            GetMaterialResOrQuality(index, ItemList);
        }
    }
    /// <summary>
    /// Zero prices and both forge buttons disabled; InitSilverGold re-enables them only when a row
    /// is selected.
    /// </summary>
    private void SetLabBtnState()
    {
        YinBiMoneyLab.text = "0";
        JinBiMoneyLab.text = "0";
        LeftBtn.isEnabled = false;
        RightBtn.isEnabled = false;
    }

    /// <summary>
    /// Hides all five slot textures and the four jinzhi overlays and clears all five backdrops;
    /// callers re-activate the slots they fill.
    /// </summary>
    private void SetImageState()
    {
        jinzhitexture2.gameObject.SetActive(false);
        jinzhitexture3.gameObject.SetActive(false);
        jinzhitexture4.gameObject.SetActive(false);
        jinzhitexture5.gameObject.SetActive(false);
        texture1.gameObject.SetActive(false);
        texture2.gameObject.SetActive(false);
        texture3.gameObject.SetActive(false);
        texture4.gameObject.SetActive(false);
        texture5.gameObject.SetActive(false);
        backdroptexture1.mainTexture = null;
        backdroptexture2.mainTexture = null;
        backdroptexture3.mainTexture = null;
        backdroptexture4.mainTexture = null;
        backdroptexture5.mainTexture = null;
    }

    //材料工作
    private void SelectMaterialTone(int index, int itemid, int _qualityid)
    {
        // 0 is replaced by 1 before the lookup; a quality outside the six cases leaves str null.
        if (_qualityid == 0)
        {
            _qualityid = 1;
        }
        string str = null;
        switch (_qualityid)
        {
            case (int)EquipgradeTpye.WHITE:
                str = "Textures/CommonIcons/DJ-ditu01";
                break;
            case (int)EquipgradeTpye.GREEN:
                str = "Textures/CommonIcons/DJ-ditu02";
                break;
            case (int)EquipgradeTpye.BLUE:
                str = "Textures/CommonIcons/DJ-ditu03";
                break;
            case (int)EquipgradeTpye.RADYGREEN:
                str = "Textures/CommonIcons/DJ-ditu04";
                break;
            case (int)EquipgradeTpye.PURPLE:
                str = "Textures/CommonIcons/DJ-ditu05";
                break;
            case (int)EquipgradeTpye.RADYORANGE:
                str = "Textures/CommonIcons/DJ-ditu06";
                break;
        }
        // Slot indexes 1 to 3 map to slots 2 to 4 and any other index to slot 5. The item id goes
        // into the matching manager field used by the info buttons.
        if (index == 1)
        {
            backdroptexture2.mainTexture = GameAssetCache.LoadTexture(str);
            Game.EquipmentMgr._EquipMaterialID2 = itemid;
        }
        else if (index == 2)
        {
            backdroptexture3.mainTexture = GameAssetCache.LoadTexture(str);
            Game.EquipmentMgr._EquipMaterialID3 = itemid;
        }
        else if (index == 3)
        {
            backdroptexture4.mainTexture = GameAssetCache.LoadTexture(str);
            Game.EquipmentMgr._EquipMaterialID4 = itemid;
        }
        else
        {
            backdroptexture5.mainTexture = GameAssetCache.LoadTexture(str);
            Game.EquipmentMgr._EquipMaterialID5 = itemid;
        }
    }

    //材料显示工作
    private void GetmaterilIcon(int index, string MaterialRes)
    {
        // Indexes 1 to 4 map to textures 2 to 5; any other value changes nothing.
        switch (index)
        {
            case 1:
                texture2.mainTexture = GameAssetCache.LoadTexture(MaterialRes);
                break;
            case 2:
                texture3.mainTexture = GameAssetCache.LoadTexture(MaterialRes);
                break;
            case 3:
                texture4.mainTexture = GameAssetCache.LoadTexture(MaterialRes);
                break;
            case 4:
                texture5.mainTexture = GameAssetCache.LoadTexture(MaterialRes);
                break;
        }
    }

    //银币金条处理
    private void InitSilverGold()
    {
        // Only a selected row sets prices; without one the zeroed labels and disabled buttons from
        // SetLabBtnState remain.
        if (Line != null)
        {
            LeftBtn.isEnabled = true;
            RightBtn.isEnabled = true;
            var needsilver = Line.GetRowField(ExlField_EquipMentMaking.NeedSilver).ToString();
            var time = (int)Line.GetRowField(ExlField_EquipMentMaking.OriginalTime);

            int totalboost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostForType.BOOST_FORGING);
            // Time is scaled by 10000 / (10000 + boost). For example, time 600 with boost 2000
            // gives 600 * 10000 / 12000 = 500.
            int needTime = (int)(time * 1.0 * 10000 / (10000 + totalboost));
            YinBiMoneyLab.text = GameCoinUtil.ToQianFenHaoString(long.Parse(needsilver));
            // cost is gold looked up from the boosted time; goldCost is gold looked up for the
            // needed silver amount.
            int cost = ExlField_ItemInstantCost.GetCostGoldByTime(needTime);
            int buyNum = ExlField_AccelerateDiscounts.GetDisCount(cost);
            int goldCost = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, int.Parse(needsilver));
            // When silver falls short, RightBtn is disabled and the gold price adds goldCost to
            // cost (30 + 20 shows 50). In both branches LeftBtn stays enabled only if the player's
            // gold covers the shown total.
            if (int.Parse(needsilver) > Game.LocalResMgr.GetLocalSilver())//不足时初始化金条
            {
                RightBtn.isEnabled = false;
                JinBiMoneyLab.text = (cost + goldCost).ToString();
                CommonCostGold.AddCostGold(JinBiMoneyLab, (goldCost + cost), goldCost + buyNum, Vector3.zero);
                if (int.Parse(JinBiMoneyLab.text) > Singleton<Game>.Instance.ClientRoleInfo.gold)
                {
                    LeftBtn.isEnabled = false;
                }
            }
            else
            {
                JinBiMoneyLab.text = cost.ToString();
                CommonCostGold.AddCostGold(JinBiMoneyLab, cost, buyNum, Vector3.zero);
                if (int.Parse(JinBiMoneyLab.text) > Singleton<Game>.Instance.ClientRoleInfo.gold)
                {
                    LeftBtn.isEnabled = false;
                }
            }
        }
    }
    #endregion

    #region 材料表工作
    //初始化图片
    private void GetMaterialResOrQuality(int index, List<int> ItemList)
    {
        // Each id's Material row is read without a null check, so every id here must exist in the
        // table. Slots fill in order, with the queued quality as their tone.
        for (int i = 0; i < ItemList.Count; i++)
        {
            var item = ExlDataMgr.Material.GetRowById(ItemList[i]);
            //不通用
            var MaterlistId = item.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
            index++;
            string str = item.GetRowField(ExlField_EquipMaterial.Res).ToString();
            GetmaterilIcon(index, str);
            SelectMaterialTone(index, ItemList[i], Quality);
        }
    }
    #endregion

    #region 确定工作

    /// <summary>
    /// Does nothing until an equipment id is set. A known queued quality overrides UpQualityUID,
    /// which otherwise keeps the 1 from EquipCraft or its earlier value.
    /// </summary>
    public void ClickInfo()
    {
        if (EquipInfoID != 0)
        {
            if (Quality != 0)
            {
                UpQualityUID = Quality;
            }
            //打开确认信息界面
            GameObject EquipMentInFormation = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentInforMation");
            GameObject SureBtn = NGUITools.AddChild(gameObject, EquipMentInFormation);
            EquipMentInforMation Equip = SureBtn.GetComponent<EquipMentInforMation>();
            Equip.InitEquipMentInforMation(EquipInfoID, Game.EquipmentMgr.EquipLevel, UpQualityUID);
        }
    }
    //普通打造
    public void ClickNormalCraft()
    {
        // An upgrade sends an advance request for EquipmentID, otherwise a combine request for
        // InfoID; the second argument is 0 here and 1 in ClickNowCraft.
        if (Isupgrade)
        {
            GameSendMsg.C2SEquipmentAdvance(EquipmentID, 0);
        }
        else
        {
            GameSendMsg.SendC2S_EQUIP_CONBINE(InfoID, 0);
        }
        // Buttons and prices are cleared right after sending, so a second press does nothing until
        // the buttons are enabled again.
        LeftBtn.isEnabled = false;
        RightBtn.isEnabled = false;
        JinBiMoneyLab.text = "0";
        YinBiMoneyLab.text = "0";
    }
    //立即打造
    public void ClickNowCraft()
    {
        if (Isupgrade)
        {
            GameSendMsg.C2SEquipmentAdvance(EquipmentID, 1);
        }
        else
        {
            GameSendMsg.SendC2S_EQUIP_CONBINE(InfoID, 1);
        }
        // Immediate forging plays the small effect and clears the slots straight away.
        NGUITools.AddChild(explosionParent, m_EffectExplosion);
        ClickEliminate();

    }
    /// <summary>
    /// 打开说明界面
    /// </summary>
    public void ClickMoreInformation()
    {
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(3216), ExlDataMgr.GetText(3214));
    }
    #endregion

    #region 材料属性
    /// <summary>
    /// The four info buttons map to material slots 2 to 5, through the manager fields that
    /// SelectMaterialTone fills.
    /// </summary>
    public void MaterailProperty1()
    {
        OpenMateaialProperty(Game.EquipmentMgr._EquipMaterialID2);
    }

    public void MaterailProperty2()
    {
        OpenMateaialProperty(Game.EquipmentMgr._EquipMaterialID3);
    }

    public void MaterailProperty3()
    {
        OpenMateaialProperty(Game.EquipmentMgr._EquipMaterialID4);
    }
    public void MaterailProperty4()
    {
        OpenMateaialProperty(Game.EquipmentMgr._EquipMaterialID5);
    }

    private void OpenMateaialProperty(int _materialID)
    {
        // 0 marks an empty slot. A missing Material row still opens the window, with a null name
        // and description.
        if (_materialID != 0)
        {
            ExlRow row = ExlDataMgr.Material.GetRowById(_materialID);
            string describe = null;
            string butityName = null;
            if (row != null)
            {
                describe = row.GetRowField(ExlField_EquipMaterial.Describe).ToString();
                butityName = row.GetRowField(ExlField_EquipMaterial.Name).ToString();
            }
            var mateUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/GemMaterial/GemMateralInformation");
            if (mateUI == null)
            {
                return;
            }
            ((GemMateralInformation)mateUI).Init(_materialID, ExlDataMgr.GetText(3233),
                butityName, describe, Game.EquipmentMgr._MaterialQualityId);
        }
    }
    #endregion

    #region ui绑定

    #region ui总UI界面
    public UILabel YinBiMoneyLab;//银币
    public UILabel JinBiMoneyLab;//金币
    public UILabel YinBiCount;

    public UIButton LeftBtn;
    public UIButton RightBtn;
    public GameObject grid;
    public UIScrollView scrowview;

    public UITexture texture1;
    public UITexture texture2;
    public UITexture texture3;
    public UITexture texture4;
    public UITexture texture5;

    public UITexture backdroptexture1;
    public UITexture backdroptexture2;
    public UITexture backdroptexture3;
    public UITexture backdroptexture4;
    public UITexture backdroptexture5;

    public UITexture jinzhitexture2;
    public UITexture jinzhitexture3;
    public UITexture jinzhitexture4;
    public UITexture jinzhitexture5;
    public UIButton closeBtn;
    public UIButton RecipesBtn;
    public GameObject EffectFang;
    public GameObject EffectQuan;
    public GameObject explosionParent;

    private GameObject m_EffectExplosion;
    private GameObject m_EffectExplosion2;
    #endregion
    #region 批量装备
    /// <summary>
    /// Sent with advance requests when Isupgrade is true.
    /// </summary>
    public int EquipmentID = 0;//装备ID
    int EquipIndex;
    /// <summary>
    /// Equipment shown in the main slot; 0 means none and disables ClickInfo.
    /// </summary>
    public int EquipInfoID = 0;//额外ID
    /// <summary>
    /// Sent with combine requests.
    /// </summary>
    public int InfoID = 0;//信息ID
    /// <summary>
    /// Quality handed to the info window.
    /// </summary>
    public int UpQualityUID = 0;
    //材料表
    string strRes;
    string RequIpRes;
    /// <summary>
    /// Making row taken from the manager hand-over; null when nothing was handed over.
    /// </summary>
    ExlRow Line;
    /// <summary>
    /// Chooses an advance request over a combine request in both forge handlers.
    /// </summary>
    public bool Isupgrade;
    #endregion
    #region 列表
    /// <summary>
    /// Grid cell spacing used by InitEquipmentComBin.
    /// </summary>
    private const int Height = 104;
    private const int Width = 104;
    #endregion
    #region 材料
    GameObject EquipItemListStr;
    /// <summary>
    /// Quality of the queued forge; 0 until InitMaterial reads one.
    /// </summary>
    private int Quality;

    #endregion

    #endregion

    /// <summary>
    /// True from finding a forging queue entry until QueueFinish.
    /// </summary>
    public bool ifForge = false;
    /// <summary>
    /// Queue entry whose args InitMaterial reads.
    /// </summary>
    private net_pb.PBQueueTimeInfo Equipinfo;
}
