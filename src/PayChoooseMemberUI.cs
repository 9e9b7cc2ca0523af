/*
 * Lets the player pick another alliance member to receive a gift purchase, then sends the gift
 * request. InitPayChoooseMemberUI stores the gift parameters, hides the rows left from the last
 * use and lists every alliance member except the player, sorted by rank and then power, with the
 * first row checked. Btn_pay reads the checked row and sends C2SSendGiftToOther with the stored
 * parameters and the broadcast flag. The finish event, subscribed only while the screen is
 * enabled, closes the loading indicator and all panels. Rows are pooled in ItemList and reused by
 * toggling their active state.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;

public class PayChoooseMemberUI : ComponentBase
{
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel Title;

    /// <summary>
    /// ScrollView
    /// </summary>
    public UIScrollView SV;

    /// <summary>
    /// Panel 下的Table
    /// </summary>
    public UITable Parent;

    /// <summary>
    /// 发送按钮
    /// </summary>
    public UIButton SendBtn;

    /// <summary>
    /// 广播帮助
    /// </summary>
    public UIToggle BroadcastToggle;

    /// <summary>
    /// Table 下的子物体 声明在这里是考虑到复用 声明最大的一个就行
    /// </summary>
    GameObject Child;

    /// <summary>
    /// 记录不是成员本人的列表
    /// </summary>
    List<PayChoooseMemberItem> ItemList = new List<PayChoooseMemberItem>();

    /// <summary>
    /// 赠送礼物的发件箱Id
    /// </summary>
    long MailId;

    /// <summary>
    /// 赠送礼物的物品Id
    /// </summary>
    string GoodsID;

    /// <summary>
    /// 赠送礼物的开始时间
    /// </summary>
    int StartTime;
    /// <summary>
    /// 赠送礼物的结束时间
    /// </summary>
    int EndTime;
    /// <summary>
    /// 购买充值列表的渠道Id
    /// </summary>
    int Chanel;
    /// <summary>
    /// 购买充值列表的系统Id
    /// </summary>
    int Os;

    /// <summary>
    /// The row prefab is loaded once here. GetFreeChild instantiates it whenever the pool has no
    /// inactive row.
    /// </summary>
    void Awake()
    {
        //初始化最大的 子物体
        Child = GameAssetCache.LoadPrefab("Prefabs/Pay/PayChoooseMemberItem", false, true, true) as GameObject;
    }

    /// <summary>
    /// Subscribing here and removing the handler in OnDisable keeps it from firing while the screen
    /// is hidden and stops it being added twice.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CChargeHelpFinishEvent += ChargeHelpFinish;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CChargeHelpFinishEvent -= ChargeHelpFinish;
    }


    /// <summary>
    /// 赠送礼物成功了清除所有的UI；
    /// </summary>
    /// <param name="info"></param>
    void ChargeHelpFinish(S2CChargeHelpFinsh info)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseAllUIPanel();

    }

    /// <summary>
    /// 初始化选择联盟成员的界面
    /// </summary>
    /// <param name="mailid"></param>
    /// <param name="goodsid"></param>
    /// <param name="startstime"></param>
    /// <param name="endTime"></param>
    /// <param name="chanel"></param>
    /// <param name="os"></param>
    public void InitPayChoooseMemberUI(long mailid,string goodsid,int startstime,int endTime,int chanel ,int os)
    {
        InitToggle();
        //初始化数据
        ReSetListObj();
        // The send button stays disabled unless GetCanHelpList finds at least one other member.
        SendBtn.isEnabled = false;
        MailId = mailid;
        GoodsID = goodsid;
        StartTime = startstime;
        EndTime = endTime;
        Chanel = chanel;
        Os = os;
        //获取联盟成员 并且刷新UI
        GetCanHelpList();
    }

    /// <summary>
    /// 初始化 toggle
    /// </summary>
    void InitToggle()
    {
        BroadcastToggle.transform.gameObject.SetActive(true);
        BroadcastToggle.value = true;//默认是打开的

    }
    /// <summary>
    /// 获取联盟成员 并且刷新UI
    /// </summary>
    void GetCanHelpList()
    {
        List<PBAllianceMember> list = new List<PBAllianceMember>();
        for (int i = 0; i < Game.AlliancesMgr.AllianceInfo.members.Count; i++)
        {
            if (Game.AlliancesMgr.AllianceInfo.members[i].role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                list.Add(Game.AlliancesMgr.AllianceInfo.members[i]);
            }

        }

        // When the player is the only member, no rows are shown and the button stays disabled.
        if (list.Count == 0)
        {
            return;
        }


        SendBtn.isEnabled = true;
        bool first = true;
        // Sorting happens before rows are assigned, so the pre-checked first row is the
        // highest-ranked member.
        list.Sort(SortByRankPower);

        for (int i = 0; i < list.Count; i++)
        {
            long iRoomId = list[i].role_id;
            PayChoooseMemberItem item = GetFreeChild();


            item.InitPayChoooseMemberItem(this, list[i]);

            if (first)
            {
                first = false;
                item.RadioButton.Set(true);
            }
            else
            {
                item.RadioButton.Set(false);
            }
        }
        // Repositioning the table and resetting the scroll view after filling lays out reused and
        // new rows from the top.
        Parent.Reposition();
        SV.ResetPosition();
    }

    /// <summary>
    /// 还原所有列表初始状态
    /// </summary>
    void ReSetListObj()
    {
        // Rows are only deactivated, never destroyed, so GetFreeChild can reuse them. A shorter
        // member list leaves the extra rows hidden.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].gameObject.activeSelf)
            {
                ItemList[i].gameObject.transform.gameObject.SetActive(false);
            }

        }
    }
    /// <summary>
    /// 联盟成员排序先按级别排序再按战力排序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    int SortByRankPower(PBAllianceMember a, PBAllianceMember b)
    {

        // Sorts descending by rank, then by power. Rank 4 comes before rank 3 whatever the power,
        // and within rank 3, power 500 comes before power 100. Equal rank and power return 0, and
        // List.Sort does not keep the original order of such ties.
        if (a.rank > b.rank)
        {
            return -1;

        }
        if (a.rank < b.rank)
        {
            return 1;

        }
        if (a.rank == b.rank)
        {
            if (a.power > b.power)
            {
                return -1;
            }
            if (a.power < b.power)
            {
                return 1;
            }
        }
        return 0;
    }


    /// <summary>
    /// 获取一个空闲的子物体
    /// </summary>
    /// <returns></returns>
    PayChoooseMemberItem GetFreeChild()
    {
        // Reactivates and returns the first inactive row. Only when every row is in use is a new
        // row added under the table and to the pool.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].gameObject.activeSelf == false)
            {
                ItemList[i].gameObject.SetActive(true);
                return ItemList[i];
            }
        }

        GameObject obj = NGUITools.AddChild(Parent.gameObject, Child);

        PayChoooseMemberItem roomItem = obj.GetComponent<PayChoooseMemberItem>();
        ItemList.Add(roomItem);
        return roomItem;
    }
    /// <summary>
    /// 保证只剩下点击的那个按钮打勾
    /// </summary>
    /// <param name="roleid"></param>
    public void SetOtherRadioButton(long roleid)
    {
        // Only unchecks the other active rows; the clicked row keeps whatever state its own radio
        // button set.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].gameObject.activeSelf)
            {
                if (ItemList[i].RoleId != roleid)
                {
                    ItemList[i].RadioButton.Set(false);
                }
            }
        }
    }

    /// <summary>
    /// 得到被打勾的联盟成员
    /// </summary>
    /// <returns></returns>
    PBAllianceMember GetMember()
    {
        // Returns the member of the first active, checked row, or null when no row is checked.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].gameObject.activeSelf)
            {
                if (ItemList[i].RadioButton.GetIfActive())
                {
                    return ItemList[i].GetMember();
                }
            }
        }
        return null;
    }

    public void Btn_pay()
    {
        // Disabling the button first blocks repeat sends until InitPayChoooseMemberUI runs again.
        // The button also stays disabled when no member is checked.
        SendBtn.isEnabled = false;
        //选择了哪个成员 赠送给他
        PBAllianceMember member = GetMember();
        if (member == null)
        {
            return;
        }
      
        // ChargeHelpFinish closes this loading indicator when the server reports that the gift is
        // finished.
        LittleLoading.Open(3.0f);
        GameSendMsg.C2SSendGiftToOther(member.role_id, member.role_name, GoodsID, StartTime, EndTime, IfBroadCast(), MailId, Chanel, Os);
    }

    int IfBroadCast()
    {
        // Maps the broadcast toggle to the 1 or 0 flag sent with the gift; InitToggle turns it on
        // each time the screen is set up.
        if (BroadcastToggle.value)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    
    /// <summary>
    /// 关闭当前UI
    /// </summary>
    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }


}
