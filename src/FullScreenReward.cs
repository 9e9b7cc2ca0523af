/*
 * Drives a timed reward button for pay offers. Awake requests the offer list, and when the game
 * raises the monthly-reward or full-screen events, the offers are filtered and sorted and the
 * first one goes to initFullScreenRewardBtn. Monthly offers are kept if they are in their time
 * window, under their purchase limit, meet their condition and are flagged special; any pushed
 * offer is added, then the list is sorted by rewardType descending and rewardOrder ascending.
 * initFullScreenRewardBtn loads the button texture, computes the remaining seconds through
 * SetTime, and shows or hides the button with setBtn. While bol is set, Update counts Times down,
 * and at zero it hides the button and asks the server again. Clicking the button opens one of
 * several pay windows chosen by specialGoods and giftType.
 */
using UnityEngine;
using System.Collections.Generic;

public class FullScreenReward : MonoBehaviour
{
   public GameObject rewardBtn;
   public UITexture btnImg;     


   public int payID;
   public UILabel timeText;//倒计时
   
   //单例
   public static FullScreenReward _instance;
   
   public bool isOpening = false;
   public UIGrid PayGrid ;
   /// <summary>
   /// Set by setBtn. While true, Update runs the countdown and SetRewardBtnActive is allowed to
   /// toggle the button.
   /// </summary>
   private bool bol = false;
   /// <summary>
   /// The offer currently on the button, looked up by payID in initFullScreenRewardBtn. SetTime
   /// reads it, so it must be set before SetTime runs.
   /// </summary>
   private net_pb.S2CPayReward fullScreenPayReward;
   private long _EndTime;
   /// <summary>
   /// Remaining seconds of the countdown. SetTime sets it and Update lowers it each frame.
   /// </summary>
   private double Times;
   private string TimeStr;
   
   /// <summary>
   /// Condition type of the shown offer. With 0, the countdown ends at the offer's own end time.
   /// With any other value, it runs from the condition start plus rewardHour hours.
   /// </summary>
   private int rewardCND;
   /// <summary>
   /// Current time in seconds, parsed from PayAcvitityList in SetTime together with the offer's end
   /// and start seconds below.
   /// </summary>
   private long SecondIng;
   private long SecondIntEND;
   private long SecondIntSTART;
   /// <summary>
   /// rewardHour in seconds, so 2 hours gives 7200.
   /// </summary>
   private long SecondContinued;
   private int CND_Start_Time;
   /// <summary>
   /// specialGoods of the shown offer. A value of 3 stops the popup request.
   /// </summary>
   private int thisSpecialGoods=-1;
   /// <summary>
   /// payId from the last FullScreenEvt, and -1 until that event fires. It is the fallback when no
   /// monthly offer qualifies.
   /// </summary>
   private int nextPayId=-1;
   /// <summary>
   /// The offer last pushed through FullScreenEvt; it is merged into every later monthly refresh
   /// while it is still in its window and under its limit.
   /// </summary>
   private net_pb.S2CPayReward nextPayReward;
   /// <summary>
   /// Set once FullScreenEvt has fired. Only then does a monthly refresh with an empty list fall
   /// back to nextPayId.
   /// </summary>
   private bool isFullScreenOrMonthReward;

   protected void OnEnable()
   {
        // Asks the grid to lay itself out again when the panel is enabled outside the world view.
        if(!WorldUIMain.Instance.isInWorld &&  PayGrid != null)
        {
            PayGrid.repositionNow = true;
        }
   }
   void Awake ()
   {
       _instance = this;
       // These three handlers are removed again in OnDestroy.
       Singleton<Game>.Instance.OnPayRewardEvt+=C2SFullScreenGet;
       Singleton<Game>.Instance.OnS2CMonthRewardEvt += S2CMonthRewardUpdate;
       Singleton<Game>.Instance.FullScreenEvt += initFullScreenOrMonthReward;

       // The button stays hidden until a qualifying offer passes initFullScreenRewardBtn.
       rewardBtn.SetActive(false);
       GameSendMsg.C2SGetPayRewardsNew();
       if(!WorldUIMain.Instance.isInWorld &&  PayGrid != null)
        {
            PayGrid.repositionNow = true;
        }
   }

   protected void OnDestroy()
   {
       Singleton<Game>.Instance.OnPayRewardEvt-=C2SFullScreenGet;
       Singleton<Game>.Instance.OnS2CMonthRewardEvt -= S2CMonthRewardUpdate;
       Singleton<Game>.Instance.FullScreenEvt -= initFullScreenOrMonthReward;
   }

   void C2SFullScreenGet()
   {
       GameSendMsg.C2SFullScreenGet();
       GameDebug.Log("==================================== C2SFullScreenGet..........");
   }
   void Update()
   {
       if (bol)
       {
           // RealTime.deltaTime is subtracted every frame, so Times falls by about one per second.
           // The label shows whole seconds.
           Times -= RealTime.deltaTime;
           TimeStr = ((int)Times).ToDayHourMinuteSecondString();
           timeText.text = TimeStr;
           // At zero the button is hidden, which clears bol so this runs once, and a fresh offer
           // is requested.
           if ((int)Times <= 0)
           {
               setBtn(false);
               GameDebug.Log("==================================== update..........");
               GameSendMsg.C2SFullScreenGet();
           }
       }
	}
   /// <summary>
   /// 设置奖励按钮是否显示（战斗奖励二测要求用）
   /// </summary>
   /// <param name="active">true:显示, false:不显示</param>
   public void SetRewardBtnActive(bool active)
   {
       // Ignored while no countdown is running. Otherwise Times is refreshed before the button is
       // toggled.
       if (!bol)
       {
           return;
       }
       SetTime();
       rewardBtn.SetActive(active);
       TableReset();
   }
   public void setBtn(bool active)
   {
       TableReset();
       // When shown, bol is set even inside the world view, where the button itself stays hidden,
       // so the countdown keeps running there. When hidden, the countdown stops.
       if (active)
       {
           bol = true;
           if(!WorldUIMain.Instance.isInWorld)
           {
               rewardBtn.SetActive(true);
           }
       }
       else
       {
           bol = false;
           rewardBtn.SetActive(false);
       }
       GameDebug.Log("setBtn == "+active );
       TableReset();
   }

   void S2CMonthRewardUpdate()
   {
       // Monthly list after all four eligibility checks; the pending offer from FullScreenEvt is
       // appended while it is still in its window and under its limit.
       List<net_pb.S2CPayReward> tempMonthRewardList = GetMonthRewardChange();
       // Unlike in initFullScreenOrMonthReward, the pushed offer here must also still be in its
       // window and under its limit.
       if (nextPayReward != null && isAvailable(nextPayReward) && CheckLimitCount(nextPayReward))
       {
           tempMonthRewardList.Add(nextPayReward);
       }
       tempMonthRewardList.Sort(SortMonthRewardList);
       GameDebug.Log("S2CMonthRewardUpdate  tempMonthRewardList==" + tempMonthRewardList.Count);
       //如果服务器发送的排序不正确的时候，会有协议导致数据刷新，这里需要排序后按插入循序弹对话框
       if (tempMonthRewardList != null && tempMonthRewardList.Count > 0)
       {
           initFullScreenRewardBtn(tempMonthRewardList[0].id);
       }
       else if (isFullScreenOrMonthReward)
       {
           // If nothing qualifies, the last pushed id is used. Before any FullScreenEvt, the
           // button is left as it is.
           initFullScreenRewardBtn(nextPayId);
       }

   }
   void initFullScreenOrMonthReward(int payId)
   {
       // Handles FullScreenEvt. The pushed offer is added without the window and limit checks. For
       // example, monthly offer A with rewardType 1 and pushed offer B with rewardType 2 sort as B
       // then A, so B is shown.
       isFullScreenOrMonthReward = true;
       nextPayId = payId;
       nextPayReward = Game.PayMsg.GetPayRewardById(payId);

       List<net_pb.S2CPayReward> tempMonthRewardList = GetMonthRewardChange();
       if (nextPayReward != null)
       {
           tempMonthRewardList.Add(nextPayReward);
       }
       tempMonthRewardList.Sort(SortMonthRewardList);
       GameDebug.Log("tempMonthRewardList===" + tempMonthRewardList.Count + ", payId===" + payId);
       for (int i = 0; i < tempMonthRewardList.Count; i++)
       {
           GameDebug.Log("tempMonthRewardList for===" + tempMonthRewardList[i].id + ",,.goodsId:" + tempMonthRewardList[i].goodsId);
       }
       if (tempMonthRewardList != null && tempMonthRewardList.Count > 0)
       {
           initFullScreenRewardBtn(tempMonthRewardList[0].id);
       }
       else
       {
           // nextPayId here may be a valid id or -1, and initFullScreenRewardBtn treats -1 as
           // hide.
           initFullScreenRewardBtn(nextPayId);
       }
   }
   List<net_pb.S2CPayReward> GetMonthRewardChange()
   {
       // Always returns a new list, which is empty when PayMonthRewardList is null. Callers may
       // therefore add to it and sort it.
       List<net_pb.S2CPayReward> tempMonthRewardList = new List<net_pb.S2CPayReward>();
       if (Game.PayMsg.PayMonthRewardList != null)
       {
           GameDebug.Log("initFullScreenOrMonthReward  Game.PayMsg.PayMonthRewardList.Count==" + Game.PayMsg.PayMonthRewardList.Count);
           for (int i = 0; i < Game.PayMsg.PayMonthRewardList.Count; i++)
           {
               GameDebug.Log("initFullScreenOrMonthReward  Game.PayMsg.PayMonthRewardList[i]==" + Game.PayMsg.PayMonthRewardList[i]);
               // An offer must pass all four checks. CheckCND fails for rewardCnd 0, so offers
               // without a condition never enter this list.
               if (isAvailable(Game.PayMsg.PayMonthRewardList[i]) && CheckLimitCount(Game.PayMsg.PayMonthRewardList[i])
                    && CheckCND(Game.PayMsg.PayMonthRewardList[i]) && CheckSpecial(Game.PayMsg.PayMonthRewardList[i]))
               {
                   tempMonthRewardList.Add(Game.PayMsg.PayMonthRewardList[i]);
               }
           }
       }

       return tempMonthRewardList;
   }
   //月度并没有进行排序，对于先插入的弹两种框的先弹窗购买(属性大的排在前面)
   int SortMonthRewardList(net_pb.S2CPayReward a, net_pb.S2CPayReward b)
   {
       // Higher rewardType comes first, then lower rewardOrder. For example, (type 2, order 5)
       // sorts before (type 1, order 1), and (type 2, order 1) sorts before (type 2, order 3).
       if (a.rewardType > b.rewardType)
       {
           return -1;
       }
       else if (a.rewardType < b.rewardType)
       {
           return 1;
       }
       //如果是相同的任务 按order排序
       if (a.rewardOrder < b.rewardOrder)
       {
           return -1;
       }
       else if (a.rewardOrder > b.rewardOrder)
       {
           return 1;
       }
       return 0;
   }
   public void initFullScreenRewardBtn(int num)
   {
       // The exits are checked in order: base building below the configured minimum level,
       // negative num, no PayRewardList, unknown id, countdown at or below zero, and now outside
       // the offer window. The first four also set isPoped.
       if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(160)))
       {
           setBtn(false);
           SdkforWin.isPoped = true;
           return;
       }
       GameDebug.Log("----------num = " + num);
       if (num < 0)
       {
           setBtn(false);
           SdkforWin.isPoped = true;
           return;
       }
       payID = num;
       if (Game.PayMsg.PayRewardList == null)
       {
           SdkforWin.isPoped = true;
           return;
       }
       fullScreenPayReward = Game.PayMsg.GetPayRewardById(payID);
       if (fullScreenPayReward == null)
       {
           SdkforWin.isPoped = true;
           return;
       }
       string path = "Textures/Pay/";
       // res picks one of five button textures. Any other number keeps the current texture, and a
       // non-numeric res throws in int.Parse.
       switch (int.Parse(fullScreenPayReward.res))
       {
           case 1:
               btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-zhandou");
               break;
           case 2:
               btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-Power");
               break;
           case 3:
               btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-hangmu");
               break;
           case 4:
               btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-feiji");
               break;
           case 5:
               btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-heping");
               break;
       }

       thisSpecialGoods = fullScreenPayReward.specialGoods;

       // rewardCND must be set before SetTime, which uses it to choose how the countdown is
       // computed.
       rewardCND = fullScreenPayReward.rewardCnd;

       //读取正确的倒计时
       SetTime();
       // A countdown that has already run out hides the button without touching isPoped.
       if ((int)Times <= 0)
       {
           GameDebug.Log("((int)Times <= 0)  == setBtn false");
           setBtn(false);
           return;
       }

       GameDebug.Log("------FullScreenReward SecondIng===" + SecondIng + ",SecondIntSTART" + SecondIntSTART + ",SecondIntEND====" + SecondIntEND);
       // Outside the offer's start and end window the button is hidden and the method returns.
       if (SecondIng > SecondIntEND || SecondIng < SecondIntSTART)
       {
           setBtn(false);
           return;
       }

       setBtn(true);

       // During a guide the button stays visible, but no popup is queued and isPoped is left
       // unchanged.
       if (UIGuideMgr.gettype())
           return;

       //如果直接打开Popup界面的话 首先判断popup界面是否打开并且判断是否有弹过窗 如果有不进行弹框操作
       if (Game.PopupControlMgr.IsOpen)
       {
           if (SdkforWin.isPoped)
           {
               return;
           }

           // Offers with specialGoods 3 are never queued as the full-screen popup, and
           // openFullScreenRewardUI skips them too.
           if (thisSpecialGoods != 3)
           {
               Game.PopupControlMgr.SetPopInfo(new object[] { Game.ePOPUPTYPE.fullScreenReward, payID });
           }
       }
       // Marked as popped even when nothing was queued, so a later call made while the popup
       // manager is open returns before queuing.
       SdkforWin.isPoped = true;
       TableReset();
   }

   void SetTime()
   {
       // With rewardCnd 0, Times is end minus now. Otherwise the end is the condition start plus
       // rewardHour hours, capped at the offer end. For example, start 1000, rewardHour 1, offer
       // end 3000 and now 2000 give 4600, capped to 3000, so Times is 1000.
       SecondIng = long.Parse(PayAcvitityList.xDateSeconds());
       GameDebug.Log("--fullScreenReward initFullScreenRewardBtn() ---fullScreenPayReward.id===" + fullScreenPayReward.id + ",,fullScreenPayReward.startingTime===" + fullScreenPayReward.startingTime + ",,fullScreenPayReward.rewardTs===" + fullScreenPayReward.rewardTs);
       SecondIntEND = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs));
       SecondIntSTART = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.startingTime));
       SecondContinued = fullScreenPayReward.rewardHour * 3600;

       if (rewardCND == 0)
       {
           _EndTime = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs));
           Times = _EndTime - double.Parse(PayAcvitityList.xDateSeconds());
       }
       else
       {
           // Test purchases take the condition start from SdkforWin instead of the product record.
           if (SdkforWin.isTestBuy)
           {
               CND_Start_Time = SdkforWin.testRewardGetItem(payID);

               _EndTime = CND_Start_Time + SecondContinued;
               if (_EndTime > SecondIntEND)
               {
                   Times = SecondIntEND - SecondIng;
               }
               else if (_EndTime <= SecondIntEND)
               {
                   Times = _EndTime - SecondIng;
               }
               GameDebug.Log("CND_Start_Time = " + CND_Start_Time + "   fullScreenPayReward.rewardHour * 3600 = " + fullScreenPayReward.rewardHour * 3600 + "   Times = " + Times);
           }
           else
           {
               GameDebug.Log("----FullScreenReward----");
               string tempGoodID = string.Empty;
               if(fullScreenPayReward!=null && fullScreenPayReward.goodsId!=null)
               {
                   tempGoodID = fullScreenPayReward.goodsId;
               }
               var payInfo = Game.PayMsg.getProductItem(tempGoodID);
               // Without a product record, CND_Start_Time keeps the value left by an earlier call.
               if (payInfo != null)
               {
                   CND_Start_Time = payInfo.GetCND_Start_time();
               }
               long _EndTime = CND_Start_Time + SecondContinued;
               if (_EndTime > SecondIntEND)
               {
                   Times = SecondIntEND - SecondIng;
               }
               else if (_EndTime <= SecondIntEND)
               {
                   Times = _EndTime - SecondIng;
               }
               GameDebug.Log("----FullScreenReward----CND_Start_Time===" + CND_Start_Time + ", CND_END_TIME==" + _EndTime + ", Times=" + Times);
           }
       }
   }
   /// <summary>
   /// Returns true when now is inside the offer's start and end window and either rewardCnd is 0 or
   /// the condition window is still open. The condition window counts rewardHour hours from the
   /// condition start, and a start of 0 returns false.
   /// </summary>
   public bool isAvailable(net_pb.S2CPayReward payreward)
   {
       if (payreward == null)
       {
           return false;
       }

       long SecondInt = long.Parse(PayAcvitityList.xDateSeconds());
       long SecondIntEND = long.Parse(PayAcvitityList.endDateSeconds(payreward.rewardTs));
       long SecondIntSTART = long.Parse(PayAcvitityList.endDateSeconds(payreward.startingTime));
       if (SecondInt > SecondIntEND || SecondInt < SecondIntSTART)
           return false;
       //是否满足条件
       int CND = payreward.rewardCnd;
       if (CND == 0)
           return true;
       GameDebug.Log("---------FullScreenReward-------Goods_ID = " + payreward.goodsId);
       if (SdkforWin.isTestBuy)
       {
           int CND_Start_Time = SdkforWin.testRewardGetItem(payreward.id);
           if (CND_Start_Time == 0)
               return false;

           long SecondContinued = payreward.rewardHour * 3600;

           long CND_END_TIME = CND_Start_Time + SecondContinued;
           if (SecondInt < CND_END_TIME)
               return true;
           else
               return false;
       }
       else
       {
           // A missing product record makes the offer unavailable.
           var payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
           if (payInfo == null)
           {
               GameDebug.Log("==============FullScreenReward============payInfopayInfopayInfopayInfopayInfopayInfo------------");
               return false;
           }
           int CND_Start_Time = payInfo.GetCND_Start_time();
           GameDebug.Log("==========FullScreenReward=========CND_Start_Time = " + CND_Start_Time);
           if (CND_Start_Time == 0)
               return false;

           long SecondContinued = payreward.rewardHour * 3600;

           long CND_END_TIME = CND_Start_Time + SecondContinued;
           if (SecondInt < CND_END_TIME)
               return true;
           GameDebug.Log("=============FullScreenReward=========SecondInt = " + SecondInt + "    CND_END_TIME = " + CND_END_TIME);
       }
       return false;
   }

   /// <summary>
   /// A rewardLimit of 0 means no limit. Otherwise the purchase count must stay below it, so limit
   /// 2 with 2 purchases returns false.
   /// </summary>
   private bool CheckLimitCount(net_pb.S2CPayReward payreward)
   {
       if (payreward == null)
           return false;
       int limit = payreward.rewardLimit;
       GameDebug.Log("=============FullScreenReward=========limit = " + limit);
       if (SdkforWin.isTestBuy)
       {
           int Count = SdkforWin.testGetItem(payreward.id).arg2;
           if (limit == 0)
               return true;
           if (Count >= limit)
               return false;
       }
       else
       {
           var payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
           if (payInfo != null)
           {
               GameDebug.Log("=============FullScreenReward=========payInfo.GetAllCount()=== " + payInfo.GetAllCount());
           }
           // Outside test mode, a missing product record returns false even when the limit is 0.
           if (payInfo == null)
               return false;

           if (limit == 0)
               return true;

           if (payInfo.GetAllCount() >= limit)
               return false;
       }

       return true;
   }
   private bool CheckCND(net_pb.S2CPayReward payreward)
   {
       if (payreward == null)
       {
           return false;
       }
       if (payreward.rewardCnd == 0)
       {
           return false;
       }

       // rewardCnd picks the value compared with rewardCndnum. Type 1 uses total power, type 2 the
       // level of building 1, and types 3 to 5 the RoleData entries 39, 38 and 35, failing when
       // the entry is absent. Any other type fails.
       switch (payreward.rewardCnd)
       {
           case 1:
               if (Singleton<Game>.Instance.GetTotalPower() >= payreward.rewardCndnum)
               {
                   return true;
               }
               return false;
           case 2:
               if (Game.CityMgr.GetBuildingInfoById(1).level >= payreward.rewardCndnum)
               {
                   return true;
               }
               return false;
           case 3:
               if (Singleton<Game>.Instance.RoleData.ContainsKey(39))
               {
                   if (Singleton<Game>.Instance.RoleData[39] >= payreward.rewardCndnum)
                   {
                       return true;
                   }
                   return false;
               }
               return false;

           case 4:
               if (Singleton<Game>.Instance.RoleData.ContainsKey(38))
               {
                   if (Singleton<Game>.Instance.RoleData[38] >= payreward.rewardCndnum)
                   {
                       return true;
                   }
                   return false;
               }
               return false;
           case 5:
               if (Singleton<Game>.Instance.RoleData.ContainsKey(35))
               {
                   if (Singleton<Game>.Instance.RoleData[35] >= payreward.rewardCndnum)
                   {
                       return true;
                   }
                   return false;
               }
               return false;
       }

       return false;
   }
   /// <summary>
   /// 是否是加购物品
   /// </summary>
   /// <param name="payreward"></param>
   /// <returns></returns>
   private bool CheckSpecial(net_pb.S2CPayReward payreward)
   {
       if (payreward == null)
       {
           return false;
       }
       // Only rewardSpecial 1 passes. A value of 0 and any other value fail.
       if (payreward.rewardSpecial == 0)
       {
           return false;
       }
       else if (payreward.rewardSpecial == 1)
       {
           return true;
       }
       return false;
   }

   public void openFullScreenRewardUI()
   {
       // Opens the full-screen window for the shown offer unless there is none or its specialGoods
       // is 3.
       if (fullScreenPayReward == null || fullScreenPayReward.specialGoods == 3 )
           return;

       ComponentBase _popupUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUIFullScreen",0);
       (_popupUI as FullScreenPop).InitData(payID);
   }
   /// <summary> 是否需要不经过弹出界面
   /// 
   /// </summary>
   public void OpenFullScreenRewardUI(int payId)
   {
       // Opens the same window for any id, without the checks in openFullScreenRewardUI.
       ComponentBase _popupUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUIFullScreen",0);
       (_popupUI as FullScreenPop).InitData(payId);
   }
   void OnClickRewardBtn()
   {
       if (fullScreenPayReward == null)
           return;

       //三种不同的样式，，分界单独弹面板
       if (fullScreenPayReward.specialGoods == 3 || fullScreenPayReward.specialGoods == 5 || fullScreenPayReward.specialGoods == 6)
       {
           // For specialGoods 3, the reward string is split on commas. More than one item, or
           // specialGoods 5, opens the item-style month window. A single item, or specialGoods 6,
           // opens the plain month window.
           string[] special3Items = fullScreenPayReward.reward.Split(',');
           if ((fullScreenPayReward.specialGoods == 3&& special3Items.Length>1) || fullScreenPayReward.specialGoods == 5)
           {
               ComponentBase _popupUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayMonthRewardItemUI", 0);
               (_popupUI as PayMonthRewardUI).InitData(fullScreenPayReward, fullScreenPayReward.specialGoods);
           }
           else
           {
               ComponentBase _popupUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayMonthRewardUI", 0);

               (_popupUI as PayMonthRewardUI).InitData(fullScreenPayReward, fullScreenPayReward.specialGoods);
           }
       }
       else
       {            
            // Other offers open the activity gift window when giftType is 3, and the full-screen
            // window otherwise.
            if(fullScreenPayReward.giftType==3)
            {
                ComponentBase _popupUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayActivityGiftUI",0);
                if(_popupUI as PayActivityGiftUI != null)
                {
                    (_popupUI as PayActivityGiftUI).InitPayActivityGiftUI(fullScreenPayReward);
                }
            }
            else
            {
                ComponentBase _popupUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUIFullScreen",0);
                (_popupUI as FullScreenPop).InitData(payID);
            }
       }
   }

   public void TableReset()
   {
        if (PayGrid != null)
        {
            // Repositions at once and also sets repositionNow so the grid lays itself out again on
            // its next update.
            PayGrid.Reposition();
            PayGrid.repositionNow = true;
        }
   }
}
