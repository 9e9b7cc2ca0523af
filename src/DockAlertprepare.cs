/*
 * A row in a dock alert list that works in one of two modes. In alert preparation mode
 * (InitDockAlertprepare) it shows the total of prepared troops. In reinforcement mode
 * (InitDockSupport) it shows a supporting march's leader and troop sum, with a send-back button.
 * Both modes pass the formation whose id equals Game.DockMgr.AlertFormationID to every ship slot.
 * The scroll view passed to either Init method is stored for TweenFinish, so that method needs one
 * of them to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class DockAlertprepare : MonoBehaviour
{
    //UI组件

    public UIButton SendBackBtn;

    public UISprite OpenSprite;

    public DockFormationShip[] Ships;
    public GameObject AlertObj;

    public GameObject SupportBg;

    public UILabel AlertNum;

    public UILabel SupportName;
    public UILabel SupportNum;

    /// <summary>
    /// Toggling the y scale between 1 and -1 flips the open sprite up or down.
    /// </summary>
    private Vector3 ChangeUp = new Vector3(1f, 1f, 1f);
    private Vector3 ChangeDown = new Vector3(1f, -1f, 1f);

    private UIScrollView SV;

    //其他变量
    private int MarchID;

    /// <summary>
    /// True in preparation mode; PrepareFormation returns early in reinforcement mode.
    /// </summary>
    private bool isPrepare;
    // Use this for initialization
    void Start()
    {

    }

    void PrepareFormation()
    {
        if (!isPrepare)
        {
            return;
        }
        AlertNum.text = "+" + GameCoinUtil.ToQianFenHaoString(Game.DockMgr.GetAllPrepare(0));
        InitPrepareNum();
    }

    #region 初始化UI信息

    public void InitDockAlertprepare(UIScrollView sv)
    {
        SV = sv;
        AlertObj.SetActive(true);
        SupportBg.SetActive(false);
        isPrepare = true;
        SendBackBtn.gameObject.SetActive(false);
        AlertNum.text = "+" + GameCoinUtil.ToQianFenHaoString(Game.DockMgr.GetAllPrepare(0));
        InitPrepareNum();

        InitAllShipBg();
    }

    public void InitDockSupport(UIScrollView sv, net_pb.PBMarchInfo item)
    {
        SV = sv;
        MarchID = item.marchId;
        AlertObj.SetActive(false);
        SupportBg.SetActive(true);

        // Each ship slot reads its own count from the march's troop list.
        for (int i = 0; i < Ships.Length; i++)
        {
            Ships[i].InitShipInSupportNum(item.troop);
        }

        SupportName.text = "(" + item.originAllianceTag + ")" + item.heroName;
        int troopTotal = 0;
        // Sums all troop values: entries of 100 and 250 give "+350", formatted through
        // GameCoinUtil.ToQianFenHaoString.
        foreach (net_pb.PBIntKeyValue a in item.troop)
        {
            troopTotal += a.value;
        }
        isPrepare = false;
        SupportNum.text = "+" + GameCoinUtil.ToQianFenHaoString(troopTotal);

        SendBackBtn.gameObject.SetActive(true);

        InitAllShipBg();
    }

    void InitAllShipBg()
    {
        // If no formation has the alert id, every slot gets an empty list.
        List<net_pb.S2CGridWarShip> formation = new List<net_pb.S2CGridWarShip>();
        foreach (net_pb.S2CWarShipFormation a in Game.DockMgr.WarShipFormation)
        {
            if (a.formationId == Game.DockMgr.AlertFormationID)
            {
                formation.AddRange(a.ship);
                // Only the first formation with a matching id is used.
                break;
            }
        }

        for (int i = 0; i < Ships.Length; i++)
        {
            Ships[i].InitShipInAlertPrepare(formation);
        }
    }

    void InitPrepareNum()
    {
        for (int i = 0; i < Ships.Length; i++)
        {
            Ships[i].InitShipInAlertPrepareNum();
        }
    }

    #endregion
    #region 点击展示按钮
    public void OnClickOpenSprite()
    {
        // Compares with an exact vector, so any other scale is reset to ChangeUp.
        if (OpenSprite.transform.localScale == ChangeUp)
        {
            OpenSprite.transform.localScale = ChangeDown;
        }
        else
        {
            OpenSprite.transform.localScale = ChangeUp;
        }
    }
    #endregion

    #region TweenFinish

    public void TweenFinish()
    {
        SV.ResetClipping();
        // After clipping is reset, the list is repositioned only when its content does not need
        // vertical scrolling.
        if (!SV.shouldMoveVertically)
        {
            SV.RepositionLate();
        }
    }

    #endregion

    #region 点击召回
    public void ClickSendBack()
    {
        MessageCase a = new MessageCase();
        // Shows confirmation text 2188; SendBack runs only through this dialog's confirm callback.
        a.Show(ExlDataMgr.GetText(2188), WorldUIMain.Instance.CenterCityUI, SendBack, null, null, null, string.Empty, 0);
    }

    public void SendBack(object obj)
    {
        GameSendMsg.EmbassySendOneHome(MarchID);
    }
    #endregion
}
