/*
 * Drives the locked-state panel for one warship type in the ship factory UI: it lists what an
 * unlock row requires, prices an instant unlock in gold and sends unlock requests. Init resolves
 * the ship type and unlock row, then SetNecessary rebuilds pooled requirement items and calls
 * SetButton, whose resource check records shortfalls later read by OnClickUnlockBtn. Game events
 * subscribed in Awake re-run SetNecessary on the stored row, so the list follows building, skill,
 * item, resource and queue changes. A running queue of the matching type hides both bottom panels
 * and drives a queue bar shared with ShipFactoryUI.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class ShipFactoryWarShipLock : MonoBehaviour 
{
    [HideInInspector]
    public ShipFactoryUI      ShipFactoryUIMain;
    public GameObject         LockNeedParent;
    public GameObject         UnLockBottomParent;
    public GameObject         LockBottomParent;
    public UILabel            BottomNeedTimeLabel;

    public UIButton           UnlockBtn;
       public UILabel            UnlockBtnLabel;
    public UIButton           UnlockNowBtn;
    public UISprite           UnlockNowKuang;
       public UILabel            UnlockNowBtnLabel;
    public UILabel            UnlockNowNeedGoldLab;
    public UISprite           UnlockNowNeedGoldLabText;

    /// <summary>
    /// Requirement item prefab, loaded on the first GetFreeItem call that finds no inactive item to
    /// reuse, and cached after that.
    /// </summary>
    private GameObject        needItem;
    /// <summary>
    /// Unlock row id taken from the ship row's NeedSkill field; every unlock request sends this id.
    /// </summary>
    private int               UnlockId;
    private int               shiptype;//种族类型 B C D
    private int               AllTime;
    private float             freeTime = 0;
    private float             lefttime = 0;
    private int               RealTimeNum;
    /// <summary>
    /// Last row given to SetNecessary; the event handlers re-run SetNecessary with it and do
    /// nothing while it is still null.
    /// </summary>
    private ExlRow            _curLine;

    #region  sort order data 

    private PBQueueTimeInfo    ResearchQueueTimeinfo;

    /// <summary>
    /// A value of -1 in the three requirement ids means the row has no such requirement;
    /// SetNecessary and CheckLevelIsOk both skip those slots.
    /// </summary>
    private int needBuildID_1 = 0;
    private int needBuildinglv_1 = 0;
    private int needUnlockId_2 = 0;
    private int needSkillLv_2 = 0;
    private int Need_3 = 0;
    private int need3_Lv = 0;
    private int NecessaryType3 = 0;
    private int needOil = 0;
    private int needEnergy = 0;
    private int needUranium =0;
    private bool LevelsOK    = true;
    private bool ResOk       = true;
    private int queuestate = -1;
    private bool TimeOk = true;
    /// <summary>
    /// Shortfall per resource (needed minus held), written by CheckResIsOk. Zero or negative means
    /// enough is held; OnClickUnlockBtn opens the purchase window when any of them is positive.
    /// </summary>
    private long LockneedEle = 0;
    private long LockneedOil = 0;
    private long LockneedU = 0;
    /// <summary>
    /// Gold for an instant unlock: discounted time cost plus gold for all three resources.
    /// SetNecessary computes it and OnClickUnlockNowBtn checks it against the player's gold.
    /// </summary>
    private int GoldCost = 0;
    /// <summary>
    /// Pool of requirement items under LockNeedParent; SetNecessary hides them all, then
    /// GetFreeItem hands out inactive ones before creating new ones.
    /// </summary>
    private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();
    /// <summary>
    /// Running counter for item names and background titles. It is never reset, so it keeps growing
    /// across refreshes.
    /// </summary>
    private int index = 101;
    
    #endregion
    /// <summary>
    /// Reads the VIP free-time limit again each time the panel becomes active.
    /// </summary>
    private void OnEnable()
    {
        freeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }
    
    void  Start()
    {
            
    }
    /// <summary>
    /// Handlers are added in Awake and removed in OnDestroy rather than on enable and disable, so
    /// they keep firing while the panel is hidden.
    /// </summary>
    void Awake()
    {
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Singleton<Game>.Instance.MainCityDataEvt += BuildingUpdate;
        Singleton<Game>.Instance.OnResourceUpdate += ResourceUpdate;
        Singleton<Game>.Instance.ItemUpdate += ItemUpdate;
        Singleton<Game>.Instance.AcademySkillUpdate += skillUpdate;
    }
    /// <summary>
    /// Drops the ShipFactory resource-gift entries that SetNecessary registers, so they do not
    /// outlive the visible panel.
    /// </summary>
    private void OnDisable()
    {
         Game.UpgradeGiftMgr.ClearResDic(UpgradeGiftMgr.UpGiftOpenEnum.ShipFactory);
    }
    private void OnDestroy()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildingUpdate;
        Singleton<Game>.Instance.OnResourceUpdate -= ResourceUpdate;
        Singleton<Game>.Instance.ItemUpdate -= ItemUpdate;
        Singleton<Game>.Instance.AcademySkillUpdate -= skillUpdate;
    }

    /// <summary>
    /// Building, skill, item and resource handlers all rebuild the requirement list so counts and
    /// button states match current data.
    /// </summary>
    private void BuildingUpdate()
    {
        if (_curLine!=null)
        {
            SetNecessary(_curLine);
        }
    }

    private void skillUpdate(int id)
    {
        if (_curLine!=null)
        {
            SetNecessary(_curLine);
        }
    }

    private void UnlockOk(int id)
    {
        if (_curLine!=null)
        {
            SetNecessary(_curLine);
        }
    }

    private void ItemUpdate(int id)
    {
        if (_curLine!=null)
        {
            SetNecessary(_curLine);
        }
    }

    private void ResourceUpdate(int type)
    {
        if (_curLine!=null)
        {
            SetNecessary(_curLine);
        }
    }
    /// <summary>
    /// 更新队列时间
    /// </summary>
    private void QueueTimeUpdate( PBQueueTimeInfo qInfo )
    {
        // Reacts only to updates for the queue type paired with this ship type (1 with 7, 2 with
        // 11, 3 with 12). It hides both bottom panels because the queue bar replaces them while
        // research runs.
        if (shiptype == 1)//BB
        {
            if (qInfo.type == 7)
            {
                UnLockBottomParent.SetActive(false);
                LockBottomParent.SetActive(false);
                AddQueueTime();
            }
        }
        else if (shiptype == 2)//CC
        {
            if (qInfo.type == 11)
            {
                UnLockBottomParent.SetActive(false);
                LockBottomParent.SetActive(false);
                AddQueueTime();
            }
        }
        else  if (shiptype == 3)//DD
        {
            if (qInfo.type == 12)
            {
                UnLockBottomParent.SetActive(false);
                LockBottomParent.SetActive(false);
                AddQueueTime();
            }
        }
        // Refreshes on every queue update, matching or not, so the queue requirement item in the
        // list stays current.
        if (_curLine != null)
        {
            SetNecessary(_curLine);
        }
    }

    /// <summary>
    /// 时间队列数据完成时
    /// </summary>
    private void OnQueueTimeFinish(QueueTimeType type)
    {
        // When this ship type's queue finishes, the lock panel comes back and the shared bar is
        // re-initialised.
        if (shiptype == 1)//BB
        {
            if (type == QueueTimeType.QUEUE_BBSHIP)
            {
                LockBottomParent.SetActive(true);
                UnLockBottomParent.SetActive(false);
                AddQueueTime();
            }
        }
        else if (shiptype == 2)//CC
        {
            if (type == QueueTimeType.QUEUE_CCSHIP)
            {
                LockBottomParent.SetActive(true);
                UnLockBottomParent.SetActive(false);
                AddQueueTime();
            }
        }
        else  if (shiptype == 3)//DD
        {
            if (type == QueueTimeType.QUEUE_DDSHIP)
            {
                LockBottomParent.SetActive(true);
                UnLockBottomParent.SetActive(false);
                AddQueueTime();
            }
        }
        if (_curLine!=null)
        {
            SetNecessary(_curLine);
        }
                
    }
           
    /// <summary>
    /// Creates the shared bottom queue bar lazily, as a sibling of this panel under its parent, and
    /// stores it on ShipFactoryUI for reuse. Both branches then initialise it for the queue
    /// matching shiptype; a shiptype outside 1–3 leaves it uninitialised.
    /// </summary>
    private void AddQueueTime()
    {
        if (ShipFactoryUIMain.QueueTimeBottom == null)
        {
            GameObject item   = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI", false, true);
            // Parented to this object's parent, not to this object, so it sits beside the panel.
            GameObject   obj       = NGUITools.AddChild(gameObject.transform.parent.gameObject, item);
            ShipFactoryUIMain.QueueTimeBottom = obj.GetComponent<QueueTimeBuildList>();
            ShipFactoryUIMain.QueueTimeBottom.SetPosition();
            if (shiptype == 1)//BB
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BBSHIP, 0);
            }
            else if (shiptype == 2)//CC
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_CCSHIP, 0);
            }
            else if (shiptype == 3)//DD
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_DDSHIP, 0);   
            }
        }
        else
        {
            if (shiptype == 1)//BB
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BBSHIP, 0);
            }
            else if (shiptype == 2)//CC
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_CCSHIP, 0);
            }
            else if (shiptype == 3)//DD
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_DDSHIP, 0);   
            }
        }
    }
    /// <summary>
    /// Entry point for showing a ship's lock state. The ship row's fields are parsed as integers,
    /// so a non-numeric ShipType or NeedSkill makes int.Parse throw.
    /// </summary>
    public void Init( int shipId,ExlRow shipline,bool nextIsUnLock)
    {
        if (ShipFactoryUIMain == null)
        {
            ShipFactoryUIMain = NGUITools.FindInParents<ShipFactoryUI>(gameObject);
        }
        GoldCost = 0;
        shiptype = int.Parse(shipline.GetRowField(ExlField_Ship.ShipType).ToString());
            // shiptype must be set before this call and before SetNecessary, since both choose the
            // queue type from it.
            AddQueueTime();
        UnlockId = int.Parse(shipline.GetRowField(ExlField_Ship.NeedSkill).ToString());
        ExlRow line = ExlDataMgr.Unlock.GetRowById(UnlockId);
        SetNecessary(line);
        // Default state is the lock panel; the loop below hides it when a queue of the matching
        // type is already in QueueTimeList.
        LockBottomParent.SetActive(true);
        UnLockBottomParent.SetActive(false);
        // Returns on the first matching queue, as one match is enough to hide both panels.
        foreach (PBQueueTimeInfo qInfo in Game.QueTimeMgr.QueueTimeList )
        {
            if (shiptype == 1)//BB
            {
                if (qInfo.type == 7)
                {
                    UnLockBottomParent.SetActive(false);
                    LockBottomParent.SetActive(false);
                    return;
                }
            }
            else if (shiptype == 2)//CC
            {
                if (qInfo.type == 11)
                {
                    UnLockBottomParent.SetActive(false);
                    LockBottomParent.SetActive(false);
                    return;
                }
            }
            else  if (shiptype == 3)//DD
            {
                if (qInfo.type == 12)
                {
                    UnLockBottomParent.SetActive(false);
                    LockBottomParent.SetActive(false);
                    return;
                }
            }
        }
        
        
    }

    /// <summary>
    /// Rebuilds the requirement list from an unlock row, then refreshes costs and buttons. With a
    /// null row only the queue item (if any) is shown, and the buttons and gold label keep their
    /// previous state.
    /// </summary>
    public void SetNecessary( ExlRow line)
    {
        _curLine = line;
        // Hiding every child first lets GetFreeItem reuse them; without it each refresh would add
        // new items.
        for (int i = 0; i < LockNeedParent.transform.childCount; i++)
        {
            LockNeedParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        // queueTimeType stays -1 and time stays null for a shiptype outside 1–3, so no queue item
        // is added.
        PBQueueTimeInfo time = null;
        int queueTimeType = -1;
        if (shiptype == 1)//BB
        {
            time = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP);
            queueTimeType = 7;
        }
        else if (shiptype == 2)//CC
        {
            time = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP);
            queueTimeType = 11;
        }
        else  if (shiptype == 3)//DD
        {
            time = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_DDSHIP);
            queueTimeType = 12;   
        }
        // The queue item calls SetBgTitle without SetName, so it shares the current index with the
        // next named item.
        if (time != null)
        {
            CityBUildingRequireItemMgr item =  GetFreeItem();
            item.InitQueueTimeRequire(time, queueTimeType);
            item.SetBgTitle(index);
        }
        if (line!=null)
        {
            BottomNeedTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)line.GetRowField(ExlField_Unlock.OriginalTime));
            needBuildID_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1ID).ToString());
            // SetName runs before SetBgTitle, so with index at 101 the item is named Item101 and
            // gets title 102.
            if (needBuildID_1!=-1)
            {
                needBuildinglv_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1_Lv).ToString());
                CityBUildingRequireItemMgr item =  GetFreeItem();
                SetName(item.gameObject);
                item.InitBuildingRequire(needBuildID_1, needBuildinglv_1);
                item.SetBgTitle(index);
            }
            needUnlockId_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2ID).ToString());
            if (needUnlockId_2!=-1)
            {
                needSkillLv_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2_Lv).ToString());
                CityBUildingRequireItemMgr item =  GetFreeItem();
                SetName(item.gameObject);
                item.InitNeedSkill(needUnlockId_2, needSkillLv_2, 1);
                item.SetBgTitle(index);
            }

            NecessaryType3 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3Type).ToString());
            Need_3 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
            need3_Lv = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
            // The third requirement has a type: 3 adds an item requirement using this icon, 4 adds
            // a skill requirement. Any other type shows nothing.
            ResourceType iconname = ResourceType.RallyBook;
            if (Need_3!=-1)
            {
                if (NecessaryType3 == 3)
                {
                    CityBUildingRequireItemMgr item =  GetFreeItem();
                    SetName(item.gameObject);
                    item.InitItemRequire(Need_3, need3_Lv, iconname, 0);
                    item.SetBgTitle(index);
                }
                else if (NecessaryType3 == 4)
                {
                    CityBUildingRequireItemMgr item =  GetFreeItem();
                    SetName(item.gameObject);
                    item.InitNeedSkill(Need_3, need3_Lv, 2);
                    item.SetBgTitle(index);
                }
            }

            // Cleared before the resource items re-register their gift entries, so only the
            // current row's needs remain.
            Game.UpgradeGiftMgr.ClearResDic(UpgradeGiftMgr.UpGiftOpenEnum.ShipFactory);

            needEnergy = (int)line.GetRowField(ExlField_Unlock.NeedEnergy);
            if (needEnergy != 0)
            {
                CityBUildingRequireItemMgr item =  GetFreeItem();
                SetName(item.gameObject);
                // InitResoureceRequire returns the amount held, which SetResGift compares with the
                // needed amount.
                long have = item.InitResoureceRequire(ResourceType.EWood, needEnergy, 0);
                item.SetBgTitle(index);
                Game.UpgradeGiftMgr.SetResGift(ResourceType.EWood, needEnergy, have, UpgradeGiftMgr.UpGiftOpenEnum.ShipFactory);
            }
                    
            needOil = (int)line.GetRowField(ExlField_Unlock.NeedOil);
            if (needOil != 0)
            {
                CityBUildingRequireItemMgr item =  GetFreeItem();
                SetName(item.gameObject);
                long have = item.InitResoureceRequire(ResourceType.EStone, needOil, 0);
                item.SetBgTitle(index);
                Game.UpgradeGiftMgr.SetResGift(ResourceType.EStone, needOil, have, UpgradeGiftMgr.UpGiftOpenEnum.ShipFactory);
            }
            needUranium = (int)line.GetRowField(ExlField_Unlock.NeedUranium);
            if (needUranium != 0)
            {
                CityBUildingRequireItemMgr item =  GetFreeItem();
                SetName(item.gameObject);
                long have=item.InitResoureceRequire(ResourceType.ESilver, needUranium, 0);
                item.SetBgTitle(index);
                Game.UpgradeGiftMgr.SetResGift(ResourceType.ESilver, needUranium, have, UpgradeGiftMgr.UpGiftOpenEnum.ShipFactory);
            }
            // Instant cost: each resource's gold price plus the time cost after discount. For
            // example, time gold 100 discounted to 80 with 20 resource gold gives GoldCost 100.
            int originalTime = (int)line.GetRowField(ExlField_Unlock.OriginalTime);
            int needGold = 0;
            needGold+=CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, needOil);
            needGold+=CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, needEnergy);
            needGold+=CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, needUranium);
            int TimeGold = ExlField_ItemInstantCost.GetCostGoldByTime(originalTime);
            int need  = ExlField_AccelerateDiscounts.GetDisCount(TimeGold);
            GoldCost = need + needGold;
            UnlockNowNeedGoldLab.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
            // Given the undiscounted total (120 in the example) and the actual cost (100), so both
            // amounts are available for display.
            CommonCostGold.AddCostGold(UnlockNowNeedGoldLab, TimeGold+needGold, GoldCost, Vector3.zero);
            SetButton();
        }
        // Runs on every call, with or without a row, so the table lays out whichever items stayed
        // active.
        LockNeedParent.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled item, reactivated with isSkill reset, or creates one from
    /// the cached prefab under LockNeedParent and adds it to the pool. Null entries, such as
    /// destroyed items, are skipped.
    /// </summary>
    private CityBUildingRequireItemMgr GetFreeItem()
    {
        
        foreach (CityBUildingRequireItemMgr VARIABLE in totalItem)
        {
            if (VARIABLE!=null)
            {
                if (VARIABLE.gameObject.activeSelf == false)
                {
                    VARIABLE.gameObject.SetActive(true);
                    VARIABLE.isSkill = false;
                    return VARIABLE;
                }    
            }
           
        }
        if (needItem == null)
        {
            needItem = (GameObject) GameAssetCache.LoadPrefab("Prefabs/CityUI/ShipRequireItem", false, true);      
        }
        GameObject go = NGUITools.AddChild(LockNeedParent, needItem);
        if (go == null)
        {
                        
            Debug.LogError("Load itemList is null...");
        }
        CityBUildingRequireItemMgr loader = go.GetComponent<CityBUildingRequireItemMgr>();
        totalItem.Add(loader);
        return loader;
    }

    /// <summary>
    /// Names the item from the current index, then advances it, so names are unique within this
    /// panel's lifetime.
    /// </summary>
    private void SetName( GameObject go)
    {
        go.name = "Item"+index;
        index++;
    }

    /// <summary>
    /// Buttons stay disabled and greyed while any building, unlock, item or skill requirement is
    /// unmet. Once those pass, both buttons are enabled with the same colours whatever the
    /// resources are.
    /// </summary>
    void SetButton()
    {
        if (!CheckLevelIsOk())
        {
            UnlockBtn.isEnabled = false;
            UnlockBtnLabel.color = new Color(142/(float)255, 142/(float)255, 142/(float)255);//灰
            UnlockNowBtn.isEnabled = false;
            UnlockNowNeedGoldLabText.color = new Color(0,0,0);//黑
            UnlockNowBtnLabel.color = new Color(142/(float)255, 142/(float)255, 142/(float)255);//灰
            UnlockNowNeedGoldLab.color = new Color(142 / (float)255, 142 / (float)255, 142 / (float)255);//灰
            UnlockNowKuang.color = new Color(0, 0, 0);//黑
            return;
        }
        // CheckResIsOk is reached only when the level check passes, and it is what refreshes the
        // Lockneed shortfalls used by OnClickUnlockBtn.
        if (CheckResIsOk() && CheckLevelIsOk()) 
        {
            UnlockBtn.isEnabled = true;
            UnlockNowBtn.isEnabled = true;
            UnlockBtnLabel.color = new Color(1, 1, 1);//白
            UnlockNowBtnLabel.color = new Color(1, 1, 1);//白
            UnlockNowNeedGoldLabText.color = new Color(1, 1, 1);//白
            UnlockNowNeedGoldLab.color = new Color(255/(float)255, 163/(float)255, 0/(float)255);//黄
            UnlockNowKuang.color = new Color(1, 1, 1);//白
            return;
        }
        UnlockBtn.isEnabled = true;
        UnlockNowBtn.isEnabled = true;
        UnlockBtnLabel.color = new Color(1, 1, 1);//白
        UnlockNowBtnLabel.color = new Color(1,1,1);//白
        UnlockNowNeedGoldLabText.color = new Color(1, 1, 1);//白
        UnlockNowNeedGoldLab.color = new Color(255/(float)255, 163/(float)255, 0/(float)255);//黄
        UnlockNowKuang.color = new Color(1, 1, 1);//白
    }

    /// <summary>
    /// Checks the requirements stored by the last SetNecessary in order and returns false at the
    /// first one that fails. A slot whose id is -1 counts as met.
    /// </summary>
    public bool CheckLevelIsOk()
    {
        bool result = true;
        if (needBuildID_1!=-1)
        {
            result = CityBuildNeedChecker.CheckNeedBuilding(needBuildID_1, needBuildinglv_1);
            if (!result)
            {
                return false;
            }
        }
        if ( needUnlockId_2 != -1 )
        {
            result = CityBuildNeedChecker.CheckNeedUnlock(needUnlockId_2);
            if (!result)
            {
                return false;
            }
        }
        if (Need_3!=-1&&NecessaryType3 == 3)
        {
            result = CityBuildNeedChecker.CheckNeedItem(Need_3, need3_Lv, 0);
            if (!result)
            {
                return false;
            }
        }
        if (Need_3!=-1&&NecessaryType3 == 4)
        {
            result = CityBuildNeedChecker.CheckNeedSkill(Need_3, need3_Lv);
            if (!result)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Looks the unlock row up directly, so the lock state can be checked without a panel instance.
    /// A missing row returns false. Only the building and unlock requirements decide the result,
    /// and ids of zero or less count as absent. warShipType is not read.
    /// </summary>
    public static bool CheckLevelIsOk(int lockId,int warShipType)
    {
        ExlRow line = ExlDataMgr.Unlock.GetRowById(lockId);
        if (line==null)
        {
            return false;
        }

        int needBuildID_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1ID).ToString());
        int needBuildinglv_1 = 0;
        if (needBuildID_1>0)
        {
          needBuildinglv_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1_Lv).ToString());  
        }
       
        int needUnlockId_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2ID).ToString());
        int needSkillLv_2 = 0;
        if (needUnlockId_2>0)
        {
          needSkillLv_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2_Lv).ToString()); 
        }

        int NecessaryType3 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3Type).ToString());
        int Need_3 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
        int need3_Lv = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
        ResourceType iconname = ResourceType.RallyBook;
        bool result = true;
        if (needBuildID_1 > 0) //建筑1
        {
            result = CityBuildNeedChecker.CheckNeedBuilding(needBuildID_1, needBuildinglv_1);
            if (!result)
            {
                return false;
            }
        }
        if (needUnlockId_2 > 0) //解开科技
        {
            result = CityBuildNeedChecker.CheckNeedUnlock(needUnlockId_2);
            if (!result)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// All three resources must be held in full. Example: needing 500 energy while holding 300
    /// records an energy shortfall of 200, and the result is false.
    /// </summary>
    private bool CheckResIsOk()
    {
        bool result1 =false;
        bool result2 = false;
        bool result3 = false;
        result1 = CityBuildNeedChecker.CheckNeedResource(ResourceType.ESilver, needUranium);
        result2 = CityBuildNeedChecker.CheckNeedResource(ResourceType.EStone, needOil);
        result3 = CityBuildNeedChecker.CheckNeedResource(ResourceType.EWood, needEnergy);
        SetNeedBuyRes(needEnergy - Game.LocalResMgr.GetLocalWood(), needOil - Game.LocalResMgr.GetLocalStone(), needUranium - Game.LocalResMgr.GetLocalSilver());
        if (result1 && result2 && result3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The parameter names follow the energy, oil and uranium order that CheckResIsOk passes for
    /// the wood, stone and silver values.
    /// </summary>
    private void SetNeedBuyRes(long ele = 0, long oil = 0, long u = 0)
    {
        LockneedEle = ele;
        LockneedOil = oil;
        LockneedU = u;
    }

    /// <summary>
    /// With a shortfall, the player goes through the resource purchase window first; otherwise the
    /// unlock request goes out directly, with 0 as its first argument.
    /// </summary>
    public void OnClickUnlockBtn()
    {
        if (LockneedEle  > 0 || LockneedOil  > 0 || LockneedU  > 0)
        {
            UnlcokBuyResBtn();
        }
        else
        {
            GameSendMsg.C2SUnlockSkill(0,UnlockId);
        }
    }

    /// <summary>
    /// Opens the shared get-resources window with the shortfalls cast to int and
    /// OnClickUnlockBuyResBtn as its callback.
    /// </summary>
    private void UnlcokBuyResBtn()
    {
        ComponentBase isShowCmn = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CommonPrefab/CommonGetResUI", 0);
        if (isShowCmn != null)
        {
            CommonGetResUI commonItemUI = (CommonGetResUI)isShowCmn;
            commonItemUI.InitCommonGetResUI((int)LockneedEle, (int)LockneedOil, (int)LockneedU, OnClickUnlockBuyResBtn, ExlDataMgr.GetText(2000514));
        }
    }

    /// <summary>
    /// Called back by the purchase window; it sends the unlock request for the same UnlockId with 3
    /// as its first argument.
    /// </summary>
    private void OnClickUnlockBuyResBtn()
    {
       GameSendMsg.C2SUnlockSkill(3,UnlockId);
    }

    /// <summary>
    /// Refuses with a message when GoldCost exceeds the player's gold. If role data entry 209 is
    /// nonzero it asks for confirmation and shows the cost first; otherwise it sends at once.
    /// </summary>
    public void OnClickUnlockNowBtn()
    {
        if (GoldCost>Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }
        if (Singleton<Game>.Instance.RoleData[209]!=0)
        {
            MessageCase msg = new MessageCase();
            msg.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, OnClickUnlockNowBtn2);
        }
        else
        {
            OnClickUnlockNowBtn2(null);
        }
    }

    /// <summary>
    /// Also the confirmation dialog's callback, which is why it takes an unused object; it sends
    /// the unlock request with 1 as its first argument.
    /// </summary>
    public void OnClickUnlockNowBtn2(object obj)
    {
        GameSendMsg.C2SUnlockSkill(1, UnlockId);
 
    }
}
