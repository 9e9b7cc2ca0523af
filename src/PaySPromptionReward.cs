/*
 * Drives the promotion button and its countdown to the end of the current server day. Awake stores
 * this instance in a static accessor and hides the button. While the component is enabled, each
 * promotion event from the game stores the new id and restarts the countdown through
 * InitPromotionInfo. Update decrements the remaining seconds every frame while bol is set, and at
 * zero hides the button and repositions the table. A click opens the promotion window for the
 * stored id unless popups are pending.
 */
using net_pb;
using UnityEngine;

//================================优惠活动================================
//=============================================================================================
    public class PaySPromptionReward : MonoBehaviour
    {
        /// <summary>
        /// 优惠按钮
        /// </summary>
        public GameObject SalePromotionBtn;
        /// <summary>
        /// 优惠倒计时
        /// </summary>
        public UILabel TimeLabel;
        /// <summary>
        /// 优惠表格
        /// </summary>
        public UIGrid PayTable;
        /// <summary>
        /// 当前优惠际活动
        /// </summary>
        private int curPromotionId;

        /// <summary>
        /// Set only while a valid promotion countdown runs; it gates both Update and SetBtnActive.
        /// </summary>
        private bool bol;

        static PaySPromptionReward _instance;
        public static PaySPromptionReward Instance { get { return _instance; } }
        /// <summary>
        /// 倒计时
        /// </summary>
        private double times;

        void Awake()
        {
            _instance = this;
            SalePromotionBtn.SetActive(false);
        }

        void OnEnable()
        {
            Singleton<Game>.Instance.S2CPromotionEvent += S2CPromotionUpdate;
        }

        void OnDisable()
        {
            Singleton<Game>.Instance.S2CPromotionEvent -= S2CPromotionUpdate;
        }

        void Update()
        {
            if (bol)
            {
                // RealTime.deltaTime is subtracted each frame, and the label shows the value
                // truncated to whole seconds.
                times -= RealTime.deltaTime;

                TimeLabel.text = ((int)times).ToHourMinuteSecondString();
                if (times <= 0)
                {
                    bol = false;
                    if (SalePromotionBtn != null)
                    {
                        SalePromotionBtn.SetActive(false);
                    }
                    TableReset();
                }
            }
        }

        void S2CPromotionUpdate(int promotionId)
        {
            // The running countdown stops before the new id is applied, so an id of 0 or -1 leaves
            // it stopped.
            bol = false;
            curPromotionId = promotionId;
            InitPromotionInfo(promotionId);
        }

        void InitPromotionInfo(int promotionId)
        {
            TableReset();
            // Ids 0 and -1 mean there is no promotion: the button is hidden and no countdown
            // starts.
            if (promotionId == 0 || promotionId == -1)
            {
                SalePromotionBtn.SetActive(false);
                return;
            }

            // The button is shown here only outside the world view; SetBtnActive can change it
            // later.
            if (WorldUIMain.Instance.isInWorld == false)
            {
                SalePromotionBtn.SetActive(true);
            }
			
            // Server time is divided by 1000 to give whole seconds.
            long curTime = Game.GetServerTimeMilliseconds() / 1000;
            GameDebug.Log("SPromotionReward=====11===== curTime" + curTime);
            // The current date is joined with 23:59:59 and converted back to seconds. times is
            // then the seconds left until that moment: when curTime is 3599 seconds before it,
            // times starts at 3599.
            string curDate = DateTimeExtend.ToTimeFormatStringByQuan((int)curTime,1);
            GameDebug.Log("SPromotionReward====222===== curDate" + curDate);
            string targetTime = curDate + " 23:59:59";
            GameDebug.Log("SPromotionReward====333===== targetTime=== " + targetTime);
            double targetDate = double.Parse(PayAcvitityList.endDateSeconds(targetTime));
            times = targetDate - curTime;
            GameDebug.Log("SPromotionReward====444===== times=== " + times);
            bol = true;
            TableReset();
        }

        public void SetBtnActive(bool isActive)
        {
            TableReset();
            // While no countdown runs, the requested visibility is ignored, so an expired or
            // absent promotion keeps the button hidden.
            if (!bol)
            {
                return;
            }

            if (SalePromotionBtn != null)
            {
                SalePromotionBtn.SetActive(isActive);
            }
            TableReset();
        }

        public void TableReset()
        {
            if (PayTable != null)
            {
                PayTable.Reposition();
            }
        }

        void OnClickRewardBtn()
        {
            // The promotion window doesn't open while the popup control is open with popups
            // queued.
            if (Game.PopupControlMgr.IsOpen && Game.PopupControlMgr.PopupDic != null && Game.PopupControlMgr.PopupDic.Count > 0)
            {
                return;
            }
            ComponentBase promotionWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PaySalePromotionUI", 0);

            ((PaySalePromotionUI)promotionWindow).InitSPromotion(curPromotionId);
        }
    }
//=============================================================================================
