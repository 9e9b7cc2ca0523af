/*
 * Shows a reward window for a purchase delivered by mail, and lets the player claim the reward or
 * gift it. The static OpenRewardPanel closes other UI, opens the window prefab and passes the
 * rewards, gold and purchase details to InitReward. InitReward stores those details in fields and
 * fills a table of pooled item rows. It hides every child of ItemParents, and GetFreeList then
 * reactivates a hidden row or creates a new one. lingqu later uses the stored mail id and rewards,
 * and ClickSendBtn hands the stored goods id, time window, channel and OS on to the member picker.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;


//================================商城充值================================
//=============================================================================================
    public class PayRewardUI : ComponentBase
    {
        public GameObject PayRewarsUI;
        /// <summary>
        /// 领取元宝数量lable
        /// </summary>
        public UILabel Get_GoldLabel;
        /// <summary>
        /// 领取的物品挂点区
        /// </summary>
        public GameObject ItemParents;
        /// <summary>
        /// 领取物品prefab
        /// </summary>
        private GameObject ItemListPrefab;
        /// <summary>
        /// 领取物品窗口
        /// </summary>
        private UIScrollView sView;
        /// <summary>
        /// 领取是通过邮件条目传入的值
        /// </summary>
        public long mailID;
        /// <summary>
        /// 领取奖励物品集合
        /// </summary>
        private List<Paypackage_info> totalinfoList = new List<Paypackage_info>();
        /// <summary>
        /// 充值商品ID
        /// </summary>
        private string Goodsid;
        /// <summary>
        /// 充值商品领取时间［开始］
        /// </summary>
        private int StartTime;
        /// <summary>
        /// 充值商品领取时间［结束］
        /// </summary>
        private int EndTime;
        /// <summary>
        /// 渠道号 为iOS的puid
        /// </summary>
        private int Chanel;
        /// <summary>
        /// 1 代表iOS 2 代表Android 3PC
        /// </summary>
        private int Os;

        /// <summary>
        /// 领取物品集合
        /// </summary>
        public List<net_pb.PBReward> Reward;

        public CVDesPanel CVDesObj;

        public GameObject SendBtnObj;

        void Start()
        {

        }

        /// <summary>
        /// 领取奖励  添item
        /// </summary>
        /// <param name="Reward"></param>
        /// <param name="gold"></param>
        private void InitReward(List<PBReward> Reward, int gold, long mailID, string goodsid, int StartTime, int EndTime,int chanel,int os)
        {
            // The row prefab is loaded lazily on the first call and reused for every later call on
            // this instance.
            if (ItemListPrefab == null)
                ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList", false, true);

            Get_GoldLabel.text = gold.ToString();
            this.mailID = mailID;
            this.Reward = Reward;
            this.Goodsid = goodsid;
            this.StartTime = StartTime;
            this.EndTime = EndTime;
            this.Chanel = chanel;
            this.Os = os;
            // Hiding every existing child first returns all pooled rows to the inactive state that
            // GetFreeList looks for, so rows from an earlier open don't stay visible.
            for (int i = 0; i < ItemParents.transform.childCount; i++)
            {
                ItemParents.transform.GetChild(i).gameObject.SetActive(false);
            }

            // Null entries are skipped, so a list of three rewards with one null fills two rows.
            for (int i = 0; i < Reward.Count; i++)
            {
                if (Reward[i] != null)
                    GetFreeList(Reward[i]).InitItemList(Reward[i], null);
            }


            //赠送按钮

            SetSendBtnObj();

            // Reposition runs last so the UITable lays out only the rows left active.
            ItemParents.GetComponent<UITable>().Reposition();
        }

        /// <summary>
        /// Returns the first pooled row whose GameObject is inactive, after activating it. Only
        /// when no row is free is a new child added under ItemParents and appended to the pool. The
        /// reward's arg2 only names a new row: arg2 7 gives PayRewardList007, while a reused row
        /// keeps its earlier name.
        /// </summary>
        Paypackage_info GetFreeList(PBReward reward)
        {
            for (int i = 0; i < totalinfoList.Count; i++)
            {
                if (totalinfoList[i] != null && !totalinfoList[i].gameObject.activeSelf)
                {
                    totalinfoList[i].gameObject.SetActive(true);
                    return totalinfoList[i];
                }
            }

            GameObject obj = NGUITools.AddChild(ItemParents, ItemListPrefab);
            obj.name = "PayRewardList" + string.Format("{0:d3}", reward.arg2);
			Paypackage_info info = obj.GetComponent<Paypackage_info>();
			totalinfoList.Add(info);
            return info;
        }

        /// <summary>
        /// 打开领取奖励界面
        /// </summary>
        /// <param name="Reward"></param>
        /// <param name="gold"></param>
        /// <param name="BoxType"></param>
        public static void OpenRewardPanel(List<PBReward> Reward, int gold, int BoxType, long mailID, string goodsid, int StartTime, int EndTime,int chanel, int os)
        {
			// When a current pay reward exists and its gift-push close flag is set, only the base
			// window is closed; otherwise all UI panels are closed before the reward window opens.
			if (Game.UpgradeGiftMgr.CurPayReward !=  null && ExlField_GiftPush.GetClose(Game.UpgradeGiftMgr.CurPayReward.id))
			{
				WorldUIMain.Instance.CloseWindowsBase();
			}
			else
			{
				WorldUIMain.Instance.CloseAllUIPanel();
			}
			
				

            ComponentBase rewardWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/PayRewardUI", 0);

            // If the window fails to open, nothing is initialised.
            if (rewardWindow == null)
            {
                return;
            }
            PayRewardUI info = (PayRewardUI)rewardWindow;

            info.InitReward(Reward, gold, mailID, goodsid, StartTime, EndTime, chanel, os);
        }

        /// <summary>
        /// 点击领取
        /// </summary>
        public void lingqu()
        {
            // The loading overlay opens before the delivery request is sent. The fly-in animation
            // and the closing of this window then run at once, without waiting for a reply.
            LittleLoading.Open(10f);
            GameSendMsg.MailDeliverReward(mailID);  //发送领取邮件的消息
            Singleton<Game>.Instance.IsOpenByLevelUp = false;
            //动画飞补充物品
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(Reward, 0f, false, int.Parse("1"));

            Btn_ClickClosePayToPopup();
        }

        /// <summary>
        /// 关闭领取对话框
        /// </summary>
        public void Btn_ClickClosePayToPopup()
        {
            // The window is closed only while the PayRewarsUI reference is set.
            if (PayRewarsUI != null)
            {
                WorldUIMain.Instance.CloseUIWindow(0);
            }
        }

        private void SetSendBtnObj()
        {
            // A missing button reference skips the visibility check entirely.
            if (SendBtnObj == null)
            {
                return;
            }

            // The button shows only when the pay manager reports the stored goods id as sendable
            // within the stored start and end times.
            if (Game.PayMsg.GoodsCanSend(Goodsid, StartTime, EndTime))
            {
                SendBtnObj.gameObject.SetActive(true);
            }
            else
            {
                SendBtnObj.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 赠送按钮
        /// </summary>
        public void ClickSendBtn()
        {
            // Gifting requires alliance membership; outside an alliance a message is pushed
            // instead of opening the picker.
            if (!Game.AlliancesMgr.AllianceState)//判断是否还在联盟中
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-15024);
            }
            else
            {
                UnityEngine.Component memberPicker = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayChoooseMemberUI", 0);

                if (memberPicker != null)
                {
                    PayChoooseMemberUI info = (PayChoooseMemberUI)memberPicker;
                    // The picker receives the values stored by InitReward, so InitReward must have
                    // run on this instance first.
                    info.InitPayChoooseMemberUI(mailID, Goodsid, StartTime, EndTime, Chanel, Os);
                }
            }
        }
    }
//=============================================================================================
