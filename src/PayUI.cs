/*
 * Shows the player's gold and progress toward the next recharge reward tier, and can build a list
 * of recharge item rows from the Pay table. GetGold_ClientRoleInfo reads gold and total charged
 * gold from the client role info, and GetGoldForLevel turns the total into slider_index and two
 * labels. Update copies slider_index into the slider every frame, so the slider changes only
 * through that field. While bol is set, Update also counts times down and, at zero, hides the gold
 * panel and lays out the list again. CreatMyItemList assigns sView, which InitItem and Update then
 * use.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PayUI : MonoBehaviour {

    public GameObject PayUIPrefab;
    public GameObject ItemParents;
    /// <summary>
    /// Row prefab loaded once in Awake and cloned for every item CreatMyItemList adds.
    /// </summary>
    private GameObject ItemListPrefab;
    private UIScrollView sView;
    public UILabel Player_Moneys;
    public UILabel GetMoreMoney;
    public UILabel LevelforMoney;
    public UILabel timeTxt;
    public UILabel priceTxt;
    public UISlider slider;
    /// <summary>
    /// Target slider value worked out by GetGoldForLevel and applied each frame by Update.
    /// </summary>
    private float slider_index;
    public GameObject Pay_ListPrefabs;
    public GameObject Pay_GetGoldPrefabs;
    public UILabel Get_GoldLabel;
    public UILabel Get_GoldActivityLabel;
    /// <summary>
    /// Seconds left on the countdown; Update counts it down only while bol is true.
    /// </summary>
    private float times;
    private string timeStr;
    private bool bol;
    private int moneycount;
    /// <summary>
    /// Item rows created by CreatMyItemList, kept in creation order.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();

    void Awake()
    {
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/payList");
    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

    #region 增刪棄用代碼
    void Pay_Get_Charge_Activity_Resp() { }
    /// <summary>
    /// 充值活动信息返回
    /// </summary>
    /// <param name="ChargeActivity">List Pb term</param>
    void Instance_Pay_Get_Charge_Activity_Resp(List<PBChargeActivity> ChargeActivity) { }

    /// <summary>
    /// 充值返回
    /// </summary>
    void Instance_Pay_total_charge_gold()
    {
        // Refreshes the gold labels and tier progress from the latest client role info.
        GetGold_ClientRoleInfo();
    }

    void S2C_PayChestInfo(net_pb.S2CGotPayChest payChest)
    {
    }
    #endregion

    

    void Update()
    {
        slider.value = slider_index;
        if (bol)
        {
            // RealTime.deltaTime is used rather than scaled time, so the countdown keeps running
            // even if the game's time scale changes.
            times -= RealTime.deltaTime;
            timeStr = DateTimeExtend.ToSmartTimeFormatString((int)times);
            timeTxt.text = string.Format(ExlDataMgr.GetText(2905), timeStr);
            // The cast truncates toward zero, so this fires once times drops below 1 rather than
            // at exactly 0, and then it runs once because bol is cleared.
            if ((int)times == 0)
            {
                Pay_GetGoldPrefabs.SetActive(false);
                // With the gold panel hidden, the list panel's top anchor is moved and the anchors
                // are recomputed before the table and scroll view are laid out again.
                Pay_ListPrefabs.GetComponent<UIPanel>().topAnchor.absolute = -274;
                Pay_ListPrefabs.GetComponent<UIPanel>().ResetAnchors();
                Pay_ListPrefabs.GetComponent<UIPanel>().UpdateAnchors();
                ItemParents.GetComponent<UITable>().Reposition();
                sView.ResetPosition();
                bol = false;
            }
        }
    }

    void GetGold_ClientRoleInfo()
    {
        Player_Moneys.text = Singleton<Game>.Instance.ClientRoleInfo.gold.ToString();
        moneycount = (int)Singleton<Game>.Instance.ClientRoleInfo.total_charge_gold;
        GetGoldForLevel(moneycount);
    }
    /// <summary>
    /// Walks PayReward rows in table order and stops at the first whose Pay threshold is above
    /// goldcount; that row is the next tier. If goldcount meets every threshold, neither the labels
    /// nor the slider change.
    /// </summary>
    void GetGoldForLevel(int goldcount)
    {
        for(int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++)
        {
            ExlRow it = ExlDataMgr.PayReward.GetRowByIndex(i);
            if (it == null)
            {
                continue;
            }
            int vipGold = (int)it.GetRowField(ExlField_PayReward.Pay);
            string level = it.GetRowField(ExlField_PayReward.PayID).ToString();
            if (goldcount < vipGold)
            {
                // This reads the moneycount field, not the goldcount parameter; they match only
                // when the call comes from GetGold_ClientRoleInfo.
                int nowPayGold = moneycount;
                int daPayGold = vipGold - goldcount;
                if (nowPayGold == 0)
                {
                    slider_index = 0;
                }
                else if(nowPayGold > 0 && nowPayGold < 900)
                {
                    // Below 900 the slider shows progress from zero toward this tier; for example,
                    // 300 charged against a 600 threshold gives 0.5.
                    slider_index = float.Parse((nowPayGold / (float)vipGold).ToString());
                }
                else
                {
                    // From 900 up, the slider shows progress within the band from the previous
                    // tier to this one; for example, previous 1000, this 3000 and charged 2000
                    // give 0.5. On the first row there is no previous row, so slider_index keeps
                    // its old value.
                    int tmp = i-1;
                    ExlRow rt = ExlDataMgr.PayReward.GetRowByIndex(tmp);
                    if (rt != null)
                    {
                        int tmpGet = (int)rt.GetRowField(ExlField_PayReward.Pay);
                        
                        slider_index = float.Parse(((nowPayGold-tmpGet)/(float)(vipGold-tmpGet)).ToString());
                    }
                }
                GetMoreMoney.text = string.Format(ExlDataMgr.GetText(2902), daPayGold.ToString());
                LevelforMoney.text = string.Format(ExlDataMgr.GetText(2903), level.ToString());
                return;
            }
        }
    }

    #region 充值处理

    /// <summary>
    /// 初始化充值页面列表
    /// </summary>
    void InitItem()
    {
        int i = 0;
        // The starting value is always replaced by GamePlayerConfig.Platform on the next line.
        int platform = 2;
        platform = GamePlayerConfig.Platform;

        for (int tmp = 0; tmp <= ExlDataMgr.Pay.GetRowCount(); tmp++)
        {
            ExlRow it = ExlDataMgr.Pay.GetRowByIndex(tmp);
            if (it == null)
                continue;

            // Rows whose DealType equals the current platform are left out.
            if(platform == (int)it.GetRowField(ExlField_Pay.DealType))
            {
                continue;
            }

            int PayId = (int)it.GetRowField(ExlField_Pay.PayID);
            // Rows are created while the count made so far is below the row's PayID, and the loop
            // stops at the first row that fails this. For example, with PayIDs 1, 2, 3 and then 2,
            // three rows are made and the loop ends.
            if (i < PayId)
            {
                CreatMyItemList(PayId);
                i++;
            }
            else {
                break;
            }

        }
        ItemParents.GetComponent<UITable>().Reposition();
        sView.ResetPosition();
    }

    void CreatMyItemList(int PayId)
    {
        GameObject go = NGUITools.AddChild(ItemParents, ItemListPrefab);
        // Four-digit zero padding, such as Pay0007 for id 7, makes the string order of the names
        // match numeric order.
        go.name = "Pay" + string.Format("{0:d4}", PayId);
        itemList.Add(go);
        UIDragScrollView dragView = go.GetComponent<UIDragScrollView>();
        // The scroll view is the parent of ItemParents, and it is cached here for InitItem and
        // Update.
        sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        dragView.scrollView = sView;

        payInfo p_payInfo = go.GetComponent<payInfo>();
        p_payInfo.InitItemList(PayId);
    }

    public void Btn_PayForMoney()
    {
    }

    public void Btn_Pay_PayInformation()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/Pay_Information", 0, 0);
    }

    public void Btn_PayToPopuForWindow()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/PayPopupPayUI", 0, 0);
    }
    #endregion
    
}
