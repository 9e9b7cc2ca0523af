/*
 * Shows a reward popup for a mail. OpenRewardPanel closes all UI panels, opens the panel prefab
 * and calls InitReward, which sets title and description by gift-bag kind, hides every cell under
 * ItemParents and fills one Paypackage_info per non-null reward, reusing inactive cells from
 * totalinfoList before creating new ones. lingqu sends the mail reward request for mailID, runs
 * the item update for the stored rewards, closes the popup and clears PayMsg's return-reward data.
 * Btn_ClickClosePayToPopup closes the window and lets PopupControlMgr go on to its next popup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 返回玩家的奖励
/// </summary>
public class ReturnToTheReward : ComponentBase {
    /// <summary>
    /// 领取界面
    /// </summary>
    public GameObject PayRewarsUI;

    /// <summary>
    /// 父节点
    /// </summary>
    public GameObject ItemParents;

    /// <summary>
    /// 资源预载
    /// </summary>
    private GameObject ItemListPrefab;

    /// <summary>
    /// 滚动视图，需要初始化位置
    /// </summary>
    private UIScrollView sView;

    /// <summary>
    /// 邮箱Id，获取
    /// </summary>
    public long mailID;

    /// <summary>
    /// 奖励
    /// </summary>
    public List<net_pb.PBReward> Reward;

    /// <summary>
    /// 奖励的标题
    /// </summary>
    public UILabel Title;
    /// <summary>
    /// 道具描述文字
    /// </summary>
    public UILabel Describe;

    private ReturnGiftBag returnGiftBag = ReturnGiftBag.Normal;

    private List<Paypackage_info> totalinfoList = new List<Paypackage_info>();

    /// <summary>
    /// 添加奖励
    /// </summary>
    private void InitReward(List<net_pb.PBReward> Reward, long mailID, ReturnGiftBag returnGiftBag)
    {

        // The cell prefab is loaded on the first call and kept for later ones.
        if (ItemListPrefab == null)
        {
            ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList", false, true);
        }
        this.mailID = mailID;
        this.Reward = Reward;
        this.returnGiftBag = returnGiftBag;
        // Normal hides the description; the two other kinds show it with their own texts. A kind
        // not listed keeps the previous title and description.
        switch (returnGiftBag)
        {
            case ReturnGiftBag.Normal:
                this.Describe.gameObject.SetActive(false);
                this.Title.text = ExlDataMgr.GetText(2000134);
                break;
            case ReturnGiftBag.ReturnToThePlayer:
                this.Describe.gameObject.SetActive(true);
                this.Title.text = ExlDataMgr.GetText(2000977);
                this.Describe.text = ExlDataMgr.GetText(2000978);
                break;
            case ReturnGiftBag.TheNovicePlayers:
                this.Describe.gameObject.SetActive(true);
                this.Title.text = ExlDataMgr.GetText(2000979);
                this.Describe.text = ExlDataMgr.GetText(2000980);
                break;
        }
        
        // All cells are hidden first so GetFreeList can reuse them; cells left over from a longer
        // earlier list stay hidden.
        for (int i = 0; i < ItemParents.transform.childCount; i++)
        {
            ItemParents.transform.GetChild(i).gameObject.SetActive(false);
        } 
      
        for (int i = 0; i < Reward.Count; i++)
        {
            // A null entry is skipped and takes no cell.
            if (Reward[i]!=null)
            {
                GetFreeList(Reward[i]).InitItemList(Reward[i], null);
            }
        }

        ItemParents.GetComponent<UITable>().Reposition();
        
    }
    /// <summary>
    /// 获取物品
    /// </summary>
    /// <param name="reward"></param>
    private Paypackage_info GetFreeList(net_pb.PBReward reward)
    {
        // Reuse goes by active state alone, so a cell hidden for any reason counts as free.
        for (int i = 0; i < totalinfoList.Count; i++)
        {
            if (totalinfoList[i] != null && !totalinfoList[i].gameObject.activeSelf)
            {
                 
                totalinfoList[i].gameObject.SetActive(true);
                return totalinfoList[i];
            }
        }

        GameObject temp = NGUITools.AddChild(ItemParents, ItemListPrefab);
        // The name carries the count padded to three digits, e.g. arg2 5 gives "PayRewardList005".
        temp.name = "PayRewardList" + string.Format("{0:d3}", reward.arg2);
        Paypackage_info info = temp.GetComponent<Paypackage_info>();
        totalinfoList.Add(info);
        return info;


    }

    /// <summary>
    /// 得到奖励
    /// </summary>
    public static void OpenRewardPanel(List<net_pb.PBReward> Reward, long mailID, ReturnGiftBag returnGiftBag = ReturnGiftBag.Normal)
    {
       
       WorldUIMain.Instance.CloseAllUIPanel();  

       ComponentBase cPanel =  WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/ReturnToTheRewardPanel");

         // If the panel does not open, nothing is initialised.
         if (cPanel == null)
        {
            return;
        }
        ((ReturnToTheReward)cPanel).InitReward(Reward, mailID, returnGiftBag);
        
    
    }

    public void lingqu()
    {
        LittleLoading.Open (10f);
        GameSendMsg.MailDeliverReward(mailID);
        Singleton<Game>.Instance.IsOpenByLevelUp = false;
        // ItemUpDate runs right after the send call, with the rewards stored by InitReward.
        Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(Reward, 0f, false);
        Btn_ClickClosePayToPopup();

		//成功领取回归礼包，一些相关数据进行清除
		if(Game.PayMsg.ReturnRewardInfoList != null)
		{
			// The list is emptied and its mail ID set to -1 only when the list exists.
			Game.PayMsg.ReturnRewardInfoList.Clear();
			Game.PayMsg.ReturnRewardMailId = -1;
		}
    }

    /// <summary>
    /// 领取界面弹窗关闭
    /// </summary>
    public void Btn_ClickClosePayToPopup()
    {
        // The window closes only when PayRewarsUI is assigned; the popup manager, if present, is
        // told to go on in either case.
        if (PayRewarsUI != null)
        {

            WorldUIMain.Instance.CloseUIWindow();
        }

        if (Game.PopupControlMgr != null)
        {
            Game.PopupControlMgr.NowOpen = false;
            Game.PopupControlMgr.OverCallNext();
        }

    }

}
