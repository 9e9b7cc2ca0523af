/*
 * Drives one row of an exchange shop list. InitRew copies the row's config into private state and
 * shows the matching reward sub-view. It then sets the cost label, the purchase-limit counter and
 * the button state, and hides the buttons when the CVBase building is below the row's ShowLevel.
 * When FillUp is 1, a refill countdown in seconds is computed from the last purchase time, and
 * Update lowers it about once per real second. OnclickShowItem opens ItemCostUI with ClickOK as
 * its confirm callback. ClickOK restarts the countdown only when refill is on, no countdown is
 * running and enough of the item with id GroupID is owned.
 */
using UnityEngine;
using System;

public class ExchangeItem : MonoBehaviour
{
    /// <summary>
    /// Sub-view for item type 1; ShowShouldItem activates it only for that type, and Airinfo only
    /// for type 2.
    /// </summary>
    public ExchangeCVItemInfo CVinfo;
    public ExchangeAirItemInfo Airinfo;
    /// <summary>
    /// 物资商店物品类型
    /// </summary>
    public enum MunitionsShopGoodsType : int
    {
        /// <summary>
        /// 航母
        /// </summary>
        AircraftCarrier = 1,
        /// <summary>
        /// 飞机
        /// </summary>
        Air = 2,
        /// <summary>
        /// 道具或者装备
        /// </summary>
        ItemOrEquip = 3,
        /// <summary>
        /// 天才
        /// </summary>
        Genius = 4
    }
    /// <summary>
    /// One sub-view shared by item types 3 and 4; the type is passed to InitItem so it can choose
    /// which icon to show.
    /// </summary>
    public ExchangeItemInfo Iteminfo;
    public GameObject ExchangeBtn;
    public UITexture ItemIcon;
    public UILabel ItemNum;
    public GameObject RedeemedObj;
    public GameObject GetChangeBtn;
    public UILabel LabBuyLimitTips;
    public UILabel RestrictLab;
    /// <summary>
    /// A value of 1 turns on the purchase cap; RestrictNumber is the cap and buyNum the count
    /// already bought.
    /// </summary>
    private int Restrict = 0;
    private int RestrictNumber = 0;
    private int UsedNum = 0;
    public UILabel ExchangeTimeLab;
    /// <summary>
    /// Seconds per hour; FillTime is in hours, so FillTime * OneHour is the refill period in
    /// seconds.
    /// </summary>
    private int OneHour = 3600;
    /// <summary>
    /// Seconds left until refill; any value of 0 or below means no countdown is running.
    /// </summary>
    private int ExchangeTime = -1;
    private int ItemType;
    private int ConsumeNumber;
    private int GroupID;
    private ExlRow Row;
    private int buyNum;
    private int FillUp = 0;
    private int FillTime;
    /// <summary>
    /// realtimeSinceStartup value after which Update ticks the countdown again.
    /// </summary>
    private float nextTime = 0;
    public void InitRew(ExlRow row, int Group,int BuyNum,int BuyTime)
    {
        // Reset first, so a reused row with FillUp 0 or no recorded purchase does not keep an
        // earlier countdown.
        this.ExchangeTime = 0;
       this.buyNum = BuyNum;
        GroupID = Group;
        Row = row;
        if (row != null)
        {
            ItemType = (int)row.GetRowField(ExlField_ExchangeConfig.ItemType);

            ConsumeNumber = (int)row.GetRowField(ExlField_ExchangeConfig.ConsumeNumber);
            Restrict = (int)row.GetRowField(ExlField_ExchangeConfig.Restrict);
            RestrictNumber = (int)row.GetRowField(ExlField_ExchangeConfig.RestrictNumber);
            FillUp = (int)row.GetRowField(ExlField_ExchangeConfig.FillUp);
            FillTime = (int)row.GetRowField(ExlField_ExchangeConfig.FUTime);
            if (FillUp == 1)
            {
                if (ExchangeTimeLab != null)
                {
                    this.ExchangeTimeLab.gameObject.SetActive(true);
                }
                // A BuyTime of 0 or below means no purchase is recorded, so the label shows the
                // full refill period instead of a countdown.
                if(BuyTime<=0)
                {
                    if (ExchangeTimeLab != null)
                    {
                        this.ExchangeTimeLab.text = string.Format(ExlDataMgr.GetText(2001320), ((FillTime * OneHour).ToDayHourMinuteSecondString()));
                    }
                }
                else
                {
                    // BuyTime is in seconds, and server milliseconds are divided by 1000 to match.
                    // Example: BuyTime 1000 and FillTime 2 give a refill at 8200; at server time
                    // 5000 s, ExchangeTime is 3200.
                    this.ExchangeTime = (int)((BuyTime + (FillTime * OneHour)) - (Game.GetServerTimeMilliseconds() / 1000L));
                    if (this.ExchangeTime <= 0)
                    {
                        if (ExchangeTimeLab != null)
                        {
                            this.ExchangeTimeLab.text = string.Format(ExlDataMgr.GetText(2001320), ((FillTime * OneHour).ToDayHourMinuteSecondString()));
                        }
                    }
                    else
                    {
                        if (ExchangeTimeLab != null)
                        {
                            this.ExchangeTimeLab.text = string.Format(ExlDataMgr.GetText(2001259), (this.ExchangeTime.ToDayHourMinuteSecondString()));
                        }
                    }
                }
            }
            else
            {
                if (this.ExchangeTimeLab != null)
                {
                    this.ExchangeTimeLab.gameObject.SetActive(false);
                }
            }
            // Choose the visible sub-view before the chosen one is initialised.
            ShowShouldItem();
            switch (ItemType)
            {
                case 1:
                    CVinfo.InitCV(row);
                    break;
                case 2:
                    Airinfo.InitAir(row);
                    break;
                case 3:
                case 4:
                    Iteminfo.InitItem(row, ItemType);
                    break;
                default:
                    break;
            }
            SetBtnShow();
            AllianceBossHelper.SetLableText(this.LabBuyLimitTips, string.Empty);

            // This check runs after SetBtnShow, so the level gate overrides any enabled state set
            // there. Example: ShowLevel 5 with CVBase level 3 hides both buttons and formats the
            // tip with 5.
            int buildLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
            int showLevel = row.GetRowFieldInt(ExlField_ExchangeConfig.ShowLevel);
            if (showLevel > buildLevel)
            {
                ExchangeBtn.gameObject.SetActive(false);
                GetChangeBtn.gameObject.SetActive(false);
                AllianceBossHelper.SetLableText(this.LabBuyLimitTips, string.Format(ExlDataMgr.GetText(2001426), showLevel));
            }
        }
    }
    void Update()
    {
        // Rows without refill do no per-frame work.
        if (FillUp == 0)
        {
            return;
        }
        // After the countdown ends, this branch rewrites the period text and shows the counter as
        // full (cap/cap) on every frame.
        if (this.ExchangeTime <= 0)
        {
            if (ExchangeTimeLab != null)
            {
                this.ExchangeTimeLab.text = string.Format(ExlDataMgr.GetText(2001320), ((FillTime * OneHour).ToDayHourMinuteSecondString()));
            }
            this.RestrictLab.text = RestrictNumber + "/" + RestrictNumber;
        }
        else
        {
            // Each tick subtracts exactly one second, however long it has been since the previous
            // tick.
            if (UnityEngine.Time.realtimeSinceStartup>nextTime)
            {
                this.nextTime = (UnityEngine.Time.realtimeSinceStartup + 1);
                this.ExchangeTime--;
                // The label is not updated when the count reaches 0; the next frame's ended branch
                // replaces it.
                if (this.ExchangeTime > 0 && ExchangeTimeLab != null)
                {
                    this.ExchangeTimeLab.text = string.Format(ExlDataMgr.GetText(2001259), (this.ExchangeTime.ToDayHourMinuteSecondString()));
                }
            }
        }
    }
    public void OnclickShowItem()
    {
        // Returns null when the window cannot be opened, in which case nothing happens; GroupID is
        // passed to it as the tab id.
        ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/MunitionStore/ItemCostUI", 0, 0);
        if (cb == null)
        {
            return;
        }
        ((ItemCostUI)cb).InitUI(Row, GroupID, new System.Action(ClickOK));
    }
    private void ClickOK()
    {
        if (FillUp == 0)
        {
            return;
        }
        // A countdown that is already running is never restarted.
        if (ExchangeTime > 0)
        {
            return;
        }
        int count = (int)Row.GetRowField(ExlField_ExchangeConfig.ConsumeNumber);

        int owncount = 0;

        // Items of type code 66 are counted through CVMgr equipment; all others through ItemsMgr.
        if (ExlField_Item.GetItemType(GroupID) == 66)
        {
            owncount = Game.CVMgr.GetOwnEquipmentNum(GroupID);
        }
        else
        {
            owncount = Game.ItemsMgr.ItemOwnCount(GroupID);
        }
        if (count > owncount)
        {
            return;
        }

        // Only restarts the local countdown to the full period; nothing is sent from here.
        this.ExchangeTime = FillTime * OneHour;

    }
    private void SetBtnShow()
    {
        ItemNum.text = ConsumeNumber.ToString();
        this.RestrictLab.gameObject.SetActive(Restrict == 1);
        if (this.RestrictLab.gameObject.activeSelf)
        {
            // Shows remaining over cap. Example: cap 5 with 2 bought gives "3/5".
            this.RestrictLab.text = ((RestrictNumber - buyNum).ToString() + "/" + RestrictNumber);
        }
        ExlRow currRow = ExlDataMgr.ActivityTab.GetRowById(GroupID);
        if (currRow != null)
        {
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(currRow.GetRowField(ExlField_ActivityTab.SmallIcon).ToString(), true, true, true, true, true);
        }

        UIButton buyBtnCollider = ExchangeBtn.GetComponent<UIButton>();
        if (Restrict == 1)
        {
            // At the cap: the buy button is disabled, the cost is hidden and the redeemed mark is
            // shown; without refill, the time label is reused for a fixed text.
            if (buyNum >= RestrictNumber)
            {
                buyBtnCollider.isEnabled = false;
                this.ItemNum.gameObject.SetActive(false);
                RedeemedObj.SetActive(true);
                if (FillUp == 0)
                {
                    this.ExchangeTimeLab.gameObject.SetActive(true);
                    this.ExchangeTimeLab.text = ExlDataMgr.GetText(2001260);
                }
            }
            else
            {
                buyBtnCollider.isEnabled = true;
                this.ItemNum.gameObject.SetActive(true);
                RedeemedObj.SetActive(false);
            }
        }
        else
        {
            buyBtnCollider.isEnabled = true;
            this.ItemNum.gameObject.SetActive(true);
            RedeemedObj.SetActive(false);
        }
    }
    private void ShowShouldItem()
    {
        // Item types outside 1–4 leave all three sub-views hidden.
        CVinfo.gameObject.SetActive(ItemType == 1);
        Airinfo.gameObject.SetActive(ItemType == 2);
        Iteminfo.gameObject.SetActive(ItemType == 3 || ItemType == 4);
    }
}
