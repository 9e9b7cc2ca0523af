/*
 * Shows and drives the account panel, where a player links the game account to one outside login
 * (Facebook, Twitter, WeChat, QQ or OPPO), removes that link, starts a new game or moves an
 * account between devices. Init reads Game.Instance.BindType and the client channel, paints each
 * bind button blue with a bind label or red with an unbind label, and records a per-platform state
 * that the click handlers branch on. A bind click logs in through the SDK, stores a session JSON
 * on Game.Instance and sends a bind request. Server replies arrive through the Game.Instance
 * events subscribed in OnEnable; these update BindType and redraw, mostly by calling Init(0)
 * again. Destructive choices go through one shared warning window, whose meaning is kept in
 * windowsState and acted on in OnClickOKBtn, while curOpenFlag picks WorldUIMain or LoginMain for
 * navigation.
 */
using System.Text;
using LitJson;
using UnityEngine;
using BattleWarShip.SDK;
using cn.sharesdk.unity3d;
using UnityEngine.SceneManagement;
using net_pb;
/// <summary>
/// Panel component for the account window; all of its state lives in the fields below plus the
/// shared Game.Instance, which it both reads and writes.
/// </summary>
public class AccountUIPanel : ComponentBase
{
    /// <summary>
    /// Being static, the value is shared by every instance and stays after the panel is gone;
    /// Init(1) sets it, and Init(0) and OnDisable clear it.
    /// </summary>
    public static bool ISFaceBookLinkFaild = false;  //标记面板状态，如果fb连接后没有退出过面板，将为true，否则为false。
    //0通过账号登录打开此界面 1fb验证失败后没有绑定过fb 切换的此界面
    public GameObject Finger;
    public GameObject TopBgObj, FirstFlagObj, TipLabelObj;
    public UILabel BindNameLabel;
    public GameObject AllBtnObj;
    public GameObject NotCNBtn;
    public UIButton FBBoundBtn;
    public UILabel FBBoundBtnLabel;
    public UIButton TwitterBoundBtn;
    public UILabel TwitterBoundBtnLab;
    public UIButton OPPOBoundBtn;
    public UILabel OPPOBoundBtnLabel;
    public GameObject CNBtn;
    public UIButton WeChatBoundBtn;
    public UILabel WeChatBoundBtnLabel;
    public UIButton QQBoundBtn;
    public UILabel QQBoundBtnLab;
    public UILabel MorePlatfromBtnLab;
    //更多平台
    public GameObject MorePlatfromObj;
    /// <summary>
    /// The More_ buttons repeat the top bind buttons inside the more-platforms popup; every place
    /// that restyles or enables a top button does the same to its More_ twin, so the two stay in
    /// step.
    /// </summary>
    public UIButton More_FBBoundBtn;
    public UILabel More_FBBoundBtnLabel;
    public UIButton More_TwitterBoundBtn;
    public UILabel More_TwitterBoundBtnLab;
    public UIButton More_WeChatBoundBtn;
    public UILabel More_WeChatBoundBtnLabel;
    public UIButton More_QQBoundBtn;
    public UILabel More_QQBoundBtnLab;
    public GameObject BottomBtns;
    public GameObject WarningWindows;
    public UILabel WarningDes;
    public GameObject NormalBtn, GoBindBtn;
    public UILabel LoginFailLabel;
    public GameObject CloseBtnObj;
    public GameObject TransObj;
    public GameObject TransAccountBtn;
    public GameObject AcceptTransAccountBtn;
    /// <summary>
    /// Each of these five states is written by Init and, for unbinding, by UnBindTypeSuccess, and
    /// read only by the matching click handler. The value 2 is set only under Init(1), and it makes
    /// the click ask LoginMain to log in again instead of starting a bind.
    /// </summary>
    int TopFBBtnState = 0;  //0->打开fb绑定，1->解除绑定，2->重新登录一下fb
    int TopTwitterBtnState = 0;  //0->打开twitter绑定，1->解除绑定，2->重新登录一下twitter   
    int TopWeChatBtnState = 0;  //0->打开WeChat绑定，1->解除绑定，2->重新登录一下WeChat   
    int TopQQBtnState = 0;  //0->打开QQ绑定，1->解除绑定，2->重新登录一下QQ  
    int TopOPPOBtnState = 0;  //0->打开OPPO绑定，1->解除绑定，2->重新登录一下OPPO  
    /// <summary>
    /// Which question the warning window is showing; set by UnbindFunc and OnClickBeginNewGame, and
    /// read by OnClickOKBtn to choose what the confirm button does.
    /// </summary>
    WarningState windowsState;
    /// <summary>
    /// Copy of the Init argument, kept for the click handlers: 0 routes closing and switching
    /// through WorldUIMain, 1 through LoginMain.
    /// </summary>
    int curOpenFlag;

    /// <summary>
    /// Each platform click handler sets this before it can open the unbind warning, so OnClickOKBtn
    /// knows which platform to unbind; CloseWarningWindows puts it back to 1.
    /// </summary>
    int curBindType = 1;//1:游客状态 4:绑定FB 5:绑定twitter 6:绑定微信 7:绑定qq 8:绑定oppo

    /// <summary>
    /// Every handler added here is removed in OnDisable, so server events only reach the panel
    /// while it is active and the Game singleton keeps no reference to a disabled panel.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.OnS2CAccountBindEvent += BindSuccess; //fb绑定成功后回调函数
        Game.Instance.OnS2CAccountUnbindEvent += UnbindSuccess;
        Game.Instance.OnS2CAccountBindNameEvent += bindNameUpdate;
        Game.Instance.OnS2CAccountBindTypeEvent += BindTypeSuccess; //new type绑定成功后回调函数
        Game.Instance.OnS2CAccountUnBindTypeEvent += UnBindTypeSuccess; //new type 解除绑定成功后回调函数
        Game.Instance.OnS2CAccountNewGameEvent += newGameCallBack; //允许账号重新游戏
        Game.Instance.AccountTransferFinishedEvent += InitTransAccountBtn;
        Game.Instance.AccountTransferEvent += InitTransOver;
    }
    void OnDisable()
    {
        Game.Instance.OnS2CAccountBindEvent -= BindSuccess;
        Game.Instance.OnS2CAccountUnbindEvent -= UnbindSuccess;
        Game.Instance.OnS2CAccountBindNameEvent -= bindNameUpdate;
        Game.Instance.OnS2CAccountBindTypeEvent -= BindTypeSuccess;
        Game.Instance.OnS2CAccountUnBindTypeEvent -= UnBindTypeSuccess;
        Game.Instance.OnS2CAccountNewGameEvent -= newGameCallBack;
        Game.Instance.AccountTransferFinishedEvent -= InitTransAccountBtn;
        Game.Instance.AccountTransferEvent -= InitTransOver;
        // Leaving the panel always ends the failed-login mode, even if Init(1) set it.
        ISFaceBookLinkFaild = false;
    }
    // openFlag 0通过账号登录打开此界面   1fb验证失败后没有绑定过fb 切换的此界面
    public void Init(int openFlag = 0)
    {
        // Stored first so that every later click handler sees the mode this Init call chose.
        curOpenFlag = openFlag;
        // Runs before any layout work: it closes a leftover warning, sets curBindType to 1 and
        // restores default button enablement, which the channel checks below then adjust. Init is
        // called again from the bind callbacks, so this also closes the window between rounds.
        CloseWarningWindows();
        // Works out whether the account-transfer buttons should show; this can send a request
        // whose reply later calls InitTransAccountBtn.
        JudgeIfSendToGetTransed();
        
        // OPPO stays hidden unless the channel 6 layout below shows it again.
        if (OPPOBoundBtn != null)
        {
            OPPOBoundBtn.gameObject.SetActive(false);
        }

        // The more-platforms popup always starts closed; OnClickShowAll opens it.
        if (MorePlatfromObj.activeSelf)
            MorePlatfromObj.SetActive(false);
        // Both Twitter buttons start disabled on each Init; the later sprite and label work on
        // them does not enable them again.
        if (TwitterBoundBtn != null)
        {
            TwitterBoundBtn.isEnabled = false;
        }
        if (More_TwitterBoundBtn != null)
        {
            More_TwitterBoundBtn.isEnabled = false;
        }
        // Only channel 4 gets WeChat enabled at this point. In the openFlag 0 branch this is
        // overwritten by the channel 3 and 5 rule further down, so this choice lasts only for
        // openFlag 1.
        if (GamePlayerConfig.ClientChannel == 4)
        {
            if (WeChatBoundBtn != null)
            {
                WeChatBoundBtn.isEnabled = true;
            }
            if (More_WeChatBoundBtn != null)
            {
                More_WeChatBoundBtn.isEnabled = true;
            }
        }
        else
        {
            if (WeChatBoundBtn != null)
            {
                WeChatBoundBtn.isEnabled = false;
            }
            if (More_WeChatBoundBtn != null)
            {
                More_WeChatBoundBtn.isEnabled = false;
            }
        }
        GameDebug.Log("------AccountUIPanel Init----" + Game.Instance.BindType);
        // Failed-login mode: every button group is hidden, the close button goes away, and the
        // matching platform's text and a state of 2 are set. For example, BindType 6 gives text
        // 2000452 and TopWeChatBtnState 2, so OnClickWeChatBind calls ReLoginInvalidToken. Any
        // other BindType leaves LoginFailLabel and all states untouched.
        if (openFlag == 1) //0通过账号登录打开此界面   1fb验证失败后没有绑定过fb 切换的此界面
        {
            CNBtn.SetActive(false);
            NotCNBtn.SetActive(false);
            if(AllBtnObj != null)
                AllBtnObj.SetActive(false);
            if(BindNameLabel!=null)
                BindNameLabel.gameObject.SetActive(false);
            // Same top position as a RoleData[125] value of 1 in the other branch: y 190 with
            // FirstFlagObj hidden.
            TopBgObj.transform.localPosition = new Vector3(TopBgObj.transform.localPosition.x, 190, TopBgObj.transform.localPosition.z);
            FirstFlagObj.SetActive(false);
            CloseBtnObj.SetActive(false);
            ISFaceBookLinkFaild = true;
            TipLabelObj.SetActive(false);

            MorePlatfromBtnLab.text = ExlDataMgr.GetText(2000314);
            if (Game.Instance.BindType == 4)
            {
                LoginFailLabel.text = ExlDataMgr.GetText(2000315);
                TopFBBtnState = 2;
            }
            else if (Game.Instance.BindType == 5)
            {
                LoginFailLabel.text = ExlDataMgr.GetText(2000419);
                TopTwitterBtnState = 2;
            }
            else if (Game.Instance.BindType == 6)
            {
                LoginFailLabel.text = ExlDataMgr.GetText(2000452);
                TopWeChatBtnState = 2;
            }
            else if (Game.Instance.BindType == 7)
            {
                LoginFailLabel.text = ExlDataMgr.GetText(2000451);
                TopQQBtnState = 2;
            }
            else if (Game.Instance.BindType == 8)
            {
                LoginFailLabel.text = ExlDataMgr.GetText(2001092);
                TopOPPOBtnState = 2;
            }
        }
        else
        {
            // Button set by channel: channel 4 shows the CN group, channel 6 shows the other group
            // with only OPPO among its platform buttons and no bottom buttons, and every other
            // channel shows AllBtnObj plus the non-CN group with OPPO hidden.
            if(GamePlayerConfig.ClientChannel == 4)
            {
                if(AllBtnObj != null)
                    AllBtnObj.SetActive(false);
                if(CNBtn != null)
                    CNBtn.SetActive(true);
                if(NotCNBtn != null)
                    NotCNBtn.SetActive(false);
            }
            else if (GamePlayerConfig.ClientChannel == 6)
            {
                if(AllBtnObj != null)
                    AllBtnObj.SetActive(false);
                if (CNBtn != null)
                    CNBtn.SetActive(false);
                if(NotCNBtn != null)
                    NotCNBtn.SetActive(true);
                if(FBBoundBtn != null)
                    FBBoundBtn.gameObject.SetActive(false);
                if(TwitterBoundBtn != null)
                    TwitterBoundBtn.gameObject.SetActive(false);
                if(OPPOBoundBtn != null)
                    OPPOBoundBtn.gameObject.SetActive(true);
                if(BottomBtns != null)
                    BottomBtns.SetActive(false);
            }
            else
            {
                if(AllBtnObj != null)
                    AllBtnObj.SetActive(true);
                if (CNBtn != null)
                    CNBtn.SetActive(false);
                if (NotCNBtn != null)
                    NotCNBtn.SetActive(true);
                if (OPPOBoundBtn != null)
                {
                    OPPOBoundBtn.gameObject.SetActive(false);
                }
            }

            // In this branch, both QQ buttons are disabled and grayed whatever the channel or bind
            // state.
            QQBoundBtn.isEnabled = false;
            QQBoundBtnLab.color = Color.gray;

            More_QQBoundBtn.isEnabled = false;
            More_QQBoundBtnLab.color = Color.gray;

            // WeChat is enabled, and given a blue bind look, on every channel except 3 and 5,
            // where both WeChat buttons are disabled and grayed instead.
            if (GamePlayerConfig.ClientChannel != 3 && GamePlayerConfig.ClientChannel != 5)
            {
                WeChatBoundBtn.isEnabled = true;
                More_WeChatBoundBtn.isEnabled = true;
                WeChatBoundBtn.normalSprite = "TY_anniu1_lan";
                WeChatBoundBtn.hoverSprite = "TY_anniu1_lan";
                WeChatBoundBtn.pressedSprite = "TY_anniu1_lan";
                WeChatBoundBtn.disabledSprite = "TY_anniu1_lan";
                WeChatBoundBtnLabel.text = ExlDataMgr.GetText(2000447);     
            }
            else
            {
                WeChatBoundBtn.isEnabled = false;
                WeChatBoundBtnLabel.color = Color.gray;

                More_WeChatBoundBtn.isEnabled = false;
                More_WeChatBoundBtnLabel.color = Color.gray;
            }

            // Normal mode clears any failed-login text, offers the close button and leaves
            // failed-login mode.
            LoginFailLabel.text = string.Empty;
            CloseBtnObj.SetActive(true);
            ISFaceBookLinkFaild = false;
            MorePlatfromBtnLab.text = ExlDataMgr.GetText(2000446);
            // Each platform block below works the same way: the platform equal to BindType gets
            // red sprites for all four button states, its unbind label and state 1; every other
            // platform gets blue sprites, its bind label and state 0. BindType holds one value, so
            // at most one platform is painted red. For example, BindType 5 leaves Twitter red with
            // text 2000417 and the other four blue.
            if (Game.Instance.BindType == 4)
            {
                curBindType = 4;
                TopFBBtnState = 1;
                FBBoundBtn.normalSprite = "TY_anniu1_hong";
                FBBoundBtn.hoverSprite = "TY_anniu1_hong";
                FBBoundBtn.pressedSprite = "TY_anniu1_hong";
                FBBoundBtn.disabledSprite = "TY_anniu1_hong";
                FBBoundBtnLabel.text = ExlDataMgr.GetText(2000302);

                More_FBBoundBtn.normalSprite = "TY_anniu1_hong";
                More_FBBoundBtn.hoverSprite = "TY_anniu1_hong";
                More_FBBoundBtn.pressedSprite = "TY_anniu1_hong";
                More_FBBoundBtn.disabledSprite = "TY_anniu1_hong";
                More_FBBoundBtnLabel.text = ExlDataMgr.GetText(2000302);

                // Puts the stored bind name on BindNameLabel, or hides the label when no name is
                // set.
                bindNameUpdate();

            }
            else
            {
                TopFBBtnState = 0;
                FBBoundBtn.normalSprite = "TY_anniu1_lan";
                FBBoundBtn.hoverSprite = "TY_anniu1_lan";
                FBBoundBtn.pressedSprite = "TY_anniu1_lan";
                FBBoundBtn.disabledSprite = "TY_anniu1_lan";
                FBBoundBtnLabel.text = ExlDataMgr.GetText(2000300);

                More_FBBoundBtn.normalSprite = "TY_anniu1_lan";
                More_FBBoundBtn.hoverSprite = "TY_anniu1_lan";
                More_FBBoundBtn.pressedSprite = "TY_anniu1_lan";
                More_FBBoundBtn.disabledSprite = "TY_anniu1_lan";
                More_FBBoundBtnLabel.text = ExlDataMgr.GetText(2000300);
            }

            if (Game.Instance.BindType == 5)
            {
                curBindType = 5;
                TopTwitterBtnState = 1;
                TwitterBoundBtn.normalSprite = "TY_anniu1_hong";
                TwitterBoundBtn.hoverSprite = "TY_anniu1_hong";
                TwitterBoundBtn.pressedSprite = "TY_anniu1_hong";
                TwitterBoundBtn.disabledSprite = "TY_anniu1_hong";
                TwitterBoundBtnLab.text = ExlDataMgr.GetText(2000417);

                More_TwitterBoundBtn.normalSprite = "TY_anniu1_hong";
                More_TwitterBoundBtn.hoverSprite = "TY_anniu1_hong";
                More_TwitterBoundBtn.pressedSprite = "TY_anniu1_hong";
                More_TwitterBoundBtn.disabledSprite = "TY_anniu1_hong";
                More_TwitterBoundBtnLab.text = ExlDataMgr.GetText(2000417);

                bindNameUpdate();
            }
            else
            {
                curBindType = 5;
                TopTwitterBtnState = 0;
                TwitterBoundBtn.normalSprite = "TY_anniu1_lan";
                TwitterBoundBtn.hoverSprite = "TY_anniu1_lan";
                TwitterBoundBtn.pressedSprite = "TY_anniu1_lan";
                TwitterBoundBtn.disabledSprite = "TY_anniu1_lan";
                TwitterBoundBtnLab.text = ExlDataMgr.GetText(2000416);

                More_TwitterBoundBtn.normalSprite = "TY_anniu1_lan";
                More_TwitterBoundBtn.hoverSprite = "TY_anniu1_lan";
                More_TwitterBoundBtn.pressedSprite = "TY_anniu1_lan";
                More_TwitterBoundBtn.disabledSprite = "TY_anniu1_lan";
                More_TwitterBoundBtnLab.text = ExlDataMgr.GetText(2000416);
            }

            if (Game.Instance.BindType == 6)
            {
                curBindType = 6;
                TopWeChatBtnState = 1;
                WeChatBoundBtn.normalSprite = "TY_anniu1_hong";
                WeChatBoundBtn.hoverSprite = "TY_anniu1_hong";
                WeChatBoundBtn.pressedSprite = "TY_anniu1_hong";
                WeChatBoundBtn.disabledSprite = "TY_anniu1_hong";
                WeChatBoundBtnLabel.text = ExlDataMgr.GetText(2000449);

                More_WeChatBoundBtn.normalSprite = "TY_anniu1_hong";
                More_WeChatBoundBtn.hoverSprite = "TY_anniu1_hong";
                More_WeChatBoundBtn.pressedSprite = "TY_anniu1_hong";
                More_WeChatBoundBtn.disabledSprite = "TY_anniu1_hong";
                More_WeChatBoundBtnLabel.text = ExlDataMgr.GetText(2000449);

                bindNameUpdate();
            }
            else
            {
                curBindType = 6;
                TopWeChatBtnState = 0;
                WeChatBoundBtn.normalSprite = "TY_anniu1_lan";
                WeChatBoundBtn.hoverSprite = "TY_anniu1_lan";
                WeChatBoundBtn.pressedSprite = "TY_anniu1_lan";
                WeChatBoundBtn.disabledSprite = "TY_anniu1_lan";
                WeChatBoundBtnLabel.text = ExlDataMgr.GetText(2000447);

                More_WeChatBoundBtn.normalSprite = "TY_anniu1_lan";
                More_WeChatBoundBtn.hoverSprite = "TY_anniu1_lan";
                More_WeChatBoundBtn.pressedSprite = "TY_anniu1_lan";
                More_WeChatBoundBtn.disabledSprite = "TY_anniu1_lan";
                More_WeChatBoundBtnLabel.text = ExlDataMgr.GetText(2000447);
            }

            if (Game.Instance.BindType == 7)
            {
                curBindType = 7;
                TopQQBtnState = 1;
                QQBoundBtn.normalSprite = "TY_anniu1_hong";
                QQBoundBtn.hoverSprite = "TY_anniu1_hong";
                QQBoundBtn.pressedSprite = "TY_anniu1_hong";
                QQBoundBtn.disabledSprite = "TY_anniu1_hong";
                QQBoundBtnLab.text = ExlDataMgr.GetText(2000450);

                More_QQBoundBtn.normalSprite = "TY_anniu1_hong";
                More_QQBoundBtn.hoverSprite = "TY_anniu1_hong";
                More_QQBoundBtn.pressedSprite = "TY_anniu1_hong";
                More_QQBoundBtn.disabledSprite = "TY_anniu1_hong";
                More_QQBoundBtnLab.text = ExlDataMgr.GetText(2000450);

                bindNameUpdate();
            }
            else
            {
                curBindType = 7;
                TopQQBtnState = 0;
                QQBoundBtn.normalSprite = "TY_anniu1_lan";
                QQBoundBtn.hoverSprite = "TY_anniu1_lan";
                QQBoundBtn.pressedSprite = "TY_anniu1_lan";
                QQBoundBtn.disabledSprite = "TY_anniu1_lan";
                QQBoundBtnLab.text = ExlDataMgr.GetText(2000448);

                More_QQBoundBtn.normalSprite = "TY_anniu1_lan";
                More_QQBoundBtn.hoverSprite = "TY_anniu1_lan";
                More_QQBoundBtn.pressedSprite = "TY_anniu1_lan";
                More_QQBoundBtn.disabledSprite = "TY_anniu1_lan";
                More_QQBoundBtnLab.text = ExlDataMgr.GetText(2000448);
            }

            // A bound OPPO account is shown as a disabled gray button rather than a red one, so
            // while it stays disabled the state 1 unbind path of OnClickOppoBtn cannot be reached
            // from it.
            if (Game.Instance.BindType == 8)
            {
                curBindType = 8;
                TopOPPOBtnState = 1;
                OPPOBoundBtn.isEnabled = false;
                OPPOBoundBtnLabel.text = ExlDataMgr.GetText(2001091);
                OPPOBoundBtnLabel.color = new Color(0.5647059f, 0.5647059f, 0.5647059f);

                bindNameUpdate();
            }
            else
            {
                curBindType = 8;
                TopOPPOBtnState = 0;
                OPPOBoundBtn.normalSprite = "TY_anniu1_lan";
                OPPOBoundBtn.hoverSprite = "TY_anniu1_lan";
                OPPOBoundBtn.pressedSprite = "TY_anniu1_lan";
                OPPOBoundBtn.disabledSprite = "TY_anniu1_lan";
                OPPOBoundBtnLabel.text = ExlDataMgr.GetText(2001089);
            }

            // The tip is shown only for a guest account (no bind type from 4 to 8); a bound
            // account shows its bind name label instead.
            if (Game.Instance.BindType == 4 || Game.Instance.BindType == 5 || Game.Instance.BindType == 6 || Game.Instance.BindType == 7 || Game.Instance.BindType == 8)
            {
                TipLabelObj.SetActive(false);
                if (BindNameLabel != null)
                    BindNameLabel.gameObject.SetActive(true);
            }
            else
            {
                TipLabelObj.SetActive(true);
                if (BindNameLabel != null)
                    BindNameLabel.gameObject.SetActive(false);
            }
            // The top background moves to y 190 with FirstFlagObj hidden when RoleData entry 125
            // equals 1; otherwise it drops to y 80 and FirstFlagObj is shown.
            if (Game.Instance.RoleData[125] == 1)
            {
                TopBgObj.transform.localPosition = new Vector3(TopBgObj.transform.localPosition.x, 190, TopBgObj.transform.localPosition.z);
                FirstFlagObj.SetActive(false);
            }
            else
            {
                TopBgObj.transform.localPosition = new Vector3(TopBgObj.transform.localPosition.x, 80, TopBgObj.transform.localPosition.z);
                FirstFlagObj.SetActive(true);
            }
        }
    }
    // 绑定成功回调 fb
    private void BindSuccess()
    {
        // Handler for the Facebook-only bind event: it closes the loading indicator opened by the
        // bind request, records type 4, and redraws every button through Init(0).
        LittleLoading.Close();
        Game.Instance.BindType = 4;
        Game.Instance.LastLoginBingType = Game.Instance.BindType;  //绑定，解除绑定，切换绑定方式后重新设置，标记flag，下次重启直接用此alg的session重新登录
        TipLabelObj.SetActive(false);
        GameDebug.Log("-----------绑定成功fb----------");
        Init(0);
    }
    // 解除绑定成功回调 fb
    private void UnbindSuccess()
    {
        // Handler for the Facebook-only unbind event: it returns the account to guest type 1,
        // stores that as the last login type, and redraws with Init(0).
        LittleLoading.Close();
        if(BindNameLabel != null)
            BindNameLabel.gameObject.SetActive(false);
        Game.Instance.BindType = 1;
        Game.Instance.LastLoginBingType = Game.Instance.BindType;  
        TipLabelObj.SetActive(true);
        GameDebug.Log("-----------解绑成功fb----------");
        Init(0);
    }
    /// <summary>
    /// Also called directly by the bind-name event, so a name that arrives after Init still reaches
    /// the label; an empty or null name hides the label.
    /// </summary>
    private void bindNameUpdate()
    {
        if (BindNameLabel != null)
        {
            if (string.IsNullOrEmpty(Game.Instance.AccountBindName))
            {
                BindNameLabel.gameObject.SetActive(false);
            }
            else
            {
                if (!BindNameLabel.gameObject.activeSelf)
                {
                    BindNameLabel.gameObject.SetActive(true);
                }
                BindNameLabel.text = Game.Instance.AccountBindName;
            }
        }
    }
    /// <summary>
    /// Handler for the general bind event. Types 4 to 8 are written to Game.Instance.BindType; any
    /// other value leaves BindType as it was, and the panel is still redrawn.
    /// </summary>
    private void BindTypeSuccess(int bindType)
    {
        LittleLoading.Close();
        GameDebug.Log("-----------绑定成功new bingtype----------" + bindType);
        if (bindType == 5)
        {
            Game.Instance.BindType = 5;
            GameDebug.Log("-----------绑定成功twitter----------");
        }
        else if (bindType == 4)
        {
            Game.Instance.BindType = 4;
            GameDebug.Log("-----------绑定成功fb----------");
        }
        else if (bindType == 6)
        {
            Game.Instance.BindType = 6;
            GameDebug.Log("-----------绑定成功wechat---------");
            // The WeChat session JSON stored by LoginWeChatSuccess is parsed again, given the game
            // user id and written back, so the saved session now also carries that id.
            var wechatsession = new SDKLoginSession(Game.Instance.WeChatBindSession);
            wechatsession.GetUserId = Game.Instance._UserID;
            Game.Instance.WeChatBindSession = wechatsession.GetSessionJson();
        }
        else if (bindType == 7)
        {
            Game.Instance.BindType = 7;
            GameDebug.Log("-----------绑定成功qq---------");
        }
        else if (bindType == 8)
        {
            Game.Instance.BindType = 8;
            GameDebug.Log("-----------绑定成功oppo---------");
        }

        // Init(0) runs before LastLoginBingType is set, and LastLoginBingType takes the raw
        // bindType even when it matched none of the branches above.
        TipLabelObj.SetActive(false);
        Init(0);
        Game.Instance.LastLoginBingType = bindType;
    }
    /// <summary>
    /// Handler for the general unbind event. It resets only the named platform's buttons to their
    /// blue bind look and state 0 instead of calling Init, and this method does not change
    /// Game.Instance.BindType.
    /// </summary>
    private void UnBindTypeSuccess(int bindType)
    {
        // Closes the confirmation left open by OnClickOKBtn and turns back on the FB buttons, the
        // OPPO button and, outside channels 3 and 5, the WeChat buttons that OnClickOKBtn disabled
        // before sending the request.
        CloseWarningWindows();
        LittleLoading.Close();
        GameDebug.Log("-----------解绑成功new bingtype----------" + bindType);
        if (bindType == 4)
        {
            if (BindNameLabel != null)
                BindNameLabel.gameObject.SetActive(false);
            TipLabelObj.SetActive(true);
            FBBoundBtn.isEnabled = true;
            More_FBBoundBtn.isEnabled = true;
            TopFBBtnState = 0;
            FBBoundBtn.normalSprite = "TY_anniu1_lan";
            FBBoundBtn.hoverSprite = "TY_anniu1_lan";
            FBBoundBtn.pressedSprite = "TY_anniu1_lan";
            FBBoundBtn.disabledSprite = "TY_anniu1_lan";
            FBBoundBtnLabel.text = ExlDataMgr.GetText(2000300);

            More_FBBoundBtn.normalSprite = "TY_anniu1_lan";
            More_FBBoundBtn.hoverSprite = "TY_anniu1_lan";
            More_FBBoundBtn.pressedSprite = "TY_anniu1_lan";
            More_FBBoundBtn.disabledSprite = "TY_anniu1_lan";
            More_FBBoundBtnLabel.text = ExlDataMgr.GetText(2000300);

            GameDebug.Log("-----------解绑成功fb----------");
        }
        else if (bindType == 5)
        {
            if (BindNameLabel != null)
                BindNameLabel.gameObject.SetActive(false);
            TipLabelObj.SetActive(true);
            // Twitter is enabled here, after CloseWarningWindows has just disabled it, so a
            // Twitter unbind leaves its buttons usable.
            TwitterBoundBtn.isEnabled = true;
            More_TwitterBoundBtn.isEnabled = true;
            TopTwitterBtnState = 0;

            TwitterBoundBtn.normalSprite = "TY_anniu1_lan";
            TwitterBoundBtn.hoverSprite = "TY_anniu1_lan";
            TwitterBoundBtn.pressedSprite = "TY_anniu1_lan";
            TwitterBoundBtn.disabledSprite = "TY_anniu1_lan";
            TwitterBoundBtnLab.text = ExlDataMgr.GetText(2000416);
            //更多界面
            More_TwitterBoundBtn.normalSprite = "TY_anniu1_lan";
            More_TwitterBoundBtn.hoverSprite = "TY_anniu1_lan";
            More_TwitterBoundBtn.pressedSprite = "TY_anniu1_lan";
            More_TwitterBoundBtn.disabledSprite = "TY_anniu1_lan";
            More_TwitterBoundBtnLab.text = ExlDataMgr.GetText(2000416);

            GameDebug.Log("-----------解绑成功twitter----------");
        }
        else if (bindType == 6)
        {
            if (BindNameLabel != null)
                BindNameLabel.gameObject.SetActive(false);
            TipLabelObj.SetActive(true);
            WeChatBoundBtn.isEnabled = true;
            More_WeChatBoundBtn.isEnabled = true;
            TopWeChatBtnState = 0;
            WeChatBoundBtn.normalSprite = "TY_anniu1_lan";
            WeChatBoundBtn.hoverSprite = "TY_anniu1_lan";
            WeChatBoundBtn.pressedSprite = "TY_anniu1_lan";
            WeChatBoundBtn.disabledSprite = "TY_anniu1_lan";
            WeChatBoundBtnLabel.text = ExlDataMgr.GetText(2000447);

            More_WeChatBoundBtn.normalSprite = "TY_anniu1_lan";
            More_WeChatBoundBtn.hoverSprite = "TY_anniu1_lan";
            More_WeChatBoundBtn.pressedSprite = "TY_anniu1_lan";
            More_WeChatBoundBtn.disabledSprite = "TY_anniu1_lan";
            More_WeChatBoundBtnLabel.text = ExlDataMgr.GetText(2000447);

            // The stored WeChat session is cleared so a later restart cannot reuse it.
            Game.Instance.WeChatBindSession = string.Empty;
            GameDebug.Log("-----------解绑成功wechat----------");
        }
        else if (bindType == 7)
        {
            if (BindNameLabel != null)
                BindNameLabel.gameObject.SetActive(false);
            TipLabelObj.SetActive(true);
            TopQQBtnState = 0;
            QQBoundBtn.normalSprite = "TY_anniu1_lan";
            QQBoundBtn.hoverSprite = "TY_anniu1_lan";
            QQBoundBtn.pressedSprite = "TY_anniu1_lan";
            QQBoundBtn.disabledSprite = "TY_anniu1_lan";
            QQBoundBtnLab.text = ExlDataMgr.GetText(2000448);

            More_QQBoundBtn.normalSprite = "TY_anniu1_lan";
            More_QQBoundBtn.hoverSprite = "TY_anniu1_lan";
            More_QQBoundBtn.pressedSprite = "TY_anniu1_lan";
            More_QQBoundBtn.disabledSprite = "TY_anniu1_lan";
            More_QQBoundBtnLab.text = ExlDataMgr.GetText(2000448);

            GameDebug.Log("-----------解绑成功qq----------");
        }
        else if (bindType == 8)
        {
            if (BindNameLabel != null)
                BindNameLabel.gameObject.SetActive(false);
            TipLabelObj.SetActive(true);
            TopOPPOBtnState = 0;
            OPPOBoundBtn.normalSprite = "TY_anniu1_lan";
            OPPOBoundBtn.hoverSprite = "TY_anniu1_lan";
            OPPOBoundBtn.pressedSprite = "TY_anniu1_lan";
            OPPOBoundBtn.disabledSprite = "TY_anniu1_lan";
            OPPOBoundBtnLabel.text = ExlDataMgr.GetText(2001089);
            GameDebug.Log("-----------解绑成功 OPPO----------");
        }

        // Whatever platform was unbound, the next start is marked as a guest login.
        Game.Instance.LastLoginBingType = 1;
    }

    /// <summary>
    /// Hides the transfer area first, and shows it again only when the transfer module is open and
    /// the stored language is Arabic. Channels 3 and 5 ask the server whether a transfer was
    /// already accepted; channels 1 and 2 show the send-transfer button straight away; any other
    /// channel keeps the area hidden.
    /// </summary>
    private void JudgeIfSendToGetTransed()
    {
        SetVisabel(TransObj, false);
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.TransAccount)) return;

        if (IsArabc())
        {
            var clientChannel = GamePlayerConfig.ClientChannel;
            if (clientChannel == 3 || clientChannel == 5)
            {
                // The 3 second loading indicator covers the request; InitTransAccountBtn closes
                // it.
                LittleLoading.Open(3f);
                GameSendMsg.C2SAccountTransferFinished();
            }
            else if (clientChannel == 1 || clientChannel == 2) //显示
            {
                SetVisabel(TransObj, true);
                SetVisabel(TransAccountBtn, true);
                SetVisabel(AcceptTransAccountBtn, false);
            }
        }
    }


    /// <summary>
    /// Handler for the transfer-finished event. If no transfer has been accepted yet, it shows the
    /// accept button and hides the send button; otherwise the area stays hidden from
    /// JudgeIfSendToGetTransed.
    /// </summary>
    private void InitTransAccountBtn(PBBoolean transed)
    {
        LittleLoading.Close();
        GameDebug.Log("是否接受过账号转移 " + transed.value);
        if (!transed.value) //显示
        {
            SetVisabel(TransObj, true);
            SetVisabel(TransAccountBtn, false);
            SetVisabel(AcceptTransAccountBtn, true);
        }
       

    }

    /// <summary>
    /// Finds the language in three steps: the in-memory cache, then PlayerPrefs (copying a found
    /// value into the cache), then the device language through Global.checkLanguage (saved to
    /// PlayerPrefs only). The result must equal the exact string "Arabic" to return true.
    /// </summary>
    private bool IsArabc()
    {
        var cacheDataManagerSystemLanguage = Singleton<CacheDataManager>.Instance.GetCacheStringData("SystemLanguage");
        if (string.IsNullOrEmpty(cacheDataManagerSystemLanguage))
        {
            cacheDataManagerSystemLanguage = PlayerPrefs.GetString("SystemLanguage");
            if (!string.IsNullOrEmpty(cacheDataManagerSystemLanguage))
                Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage",
                    cacheDataManagerSystemLanguage);
        }

        if (string.IsNullOrEmpty(cacheDataManagerSystemLanguage))
        {
            cacheDataManagerSystemLanguage = Global.checkLanguage(Application.systemLanguage.ToString());
            PlayerPrefs.SetString("SystemLanguage", cacheDataManagerSystemLanguage);
        }

        if (cacheDataManagerSystemLanguage == "Arabic")
            return true;
       
        return false;
    }



    /// <summary>
    /// Null-tolerant show or hide that calls SetActive only when the active state would change.
    /// </summary>
    private void SetVisabel(GameObject obj, bool visable)
    {
        if(obj!=null && obj.activeSelf != visable)
            obj.SetActive(visable);
    }

    /// <summary>
    /// Only a guest account (BindType 1) may open the transfer window to get a code; a bound
    /// account gets a single-button message box with text 2001139.
    /// </summary>
    public void OnClickTransAccountBtn() //发送账号获取交易码
    {
        if (Game.Instance.BindType == 1)
        {
            var baseCom = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Account/AccounTransUI", 0);
            AccounTransUI cityUi = (AccounTransUI) baseCom;
            cityUi.InitTransCode();
        }
        else
        {
            GameDebug.Log("Game.Instance.BindType " +Game.Instance.BindType);
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(2001139),WorldUIMain.Instance.CenterCityUI,null,null,null);
        }
    }

    /// <summary>
    /// Same guest-only rule as OnClickTransAccountBtn, but the transfer window opens on the code
    /// entry view.
    /// </summary>
    public void OnClickAcceptTransAccountBtn() //接受交易码界面
    {
        if (Game.Instance.BindType == 1)
        {
            var baseCom = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Account/AccounTransUI", 0);
            AccounTransUI cityUi = (AccounTransUI)baseCom;
            cityUi.InitTransInput();
        }
        else
        {
            GameDebug.Log("Game.Instance.BindType " +Game.Instance.BindType);
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(2001139),WorldUIMain.Instance.CenterCityUI,null,null,null);
        }
    }

    /// <summary>
    /// Handler for the account-transfer event; it opens the transfer window on its finished view,
    /// whatever state this panel is in.
    /// </summary>
    private void InitTransOver()
    {
        var baseCom = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Account/AccounTransUI", 0);
        var cityUi = (AccounTransUI)baseCom;
        cityUi.InitTransOver();
    }

    /// <summary>
    /// Opens the transfer help window; OnMigrateHelpClick opens the same prefab.
    /// </summary>
    public void OnCliskTransTips()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Account/AccounTransTips", 0);
    }

    /// <summary>
    /// Facebook button. curBindType is set before any check so that a later unbind confirmation
    /// targets Facebook.
    /// </summary>
    public void OnClickTopBtn()
    {
        curBindType = 4;
        // Only one platform can be bound at a time: if any other platform is bound, message
        // -127053 is pushed and nothing else happens.
        if (Game.Instance.BindType == 5 || Game.Instance.BindType == 6 || Game.Instance.BindType == 7 || Game.Instance.BindType == 8)
        {
            GameDebug.Log("---开始绑定fb-Game.Instance.BindType ==" + Game.Instance.BindType);
            MessageTotalMgr.Instance.PushMessage(-127053);
            return;
        }

        if (TopFBBtnState == 0)//打开fb绑定
        {
            GameDebug.Log("------------开始绑定fb-------------");
            // When SdkforWin.isTestBuy is set, no SDK login runs; the bind request goes out at
            // once with fixed literal strings.
            if (!SdkforWin.isTestBuy)
            {
                // The existing FB session is logged out first, so the login starts without an
                // earlier FB session.
                SpecialWarShips_SDK.Instance.LogOutFB();
                SpecialWarShips_SDK.Instance.LoginGameBySDK(LoginSuccess,LoginFail,null);
            }
            else
            {
                LittleLoading.Open(3);
                GameSendMsg.C2SAccountBind(4, "userId118", "accountToken");
            }
        }
        else if (TopFBBtnState == 1)//解除绑定fb
        {
            GameDebug.Log("------------开始解除绑定fb-------------");
            UnbindFunc();
        }
        else if (TopFBBtnState == 2) //重新登录一下fb
        {
            GameDebug.Log("--------重新登录fb-------curOpenFlag==" + curOpenFlag);
            if (LoginMain.Instance != null)
            {
                LoginMain.Instance.ReLoginInvalidToken();
            }
        }
    }
    //登录成功回调
    void LoginSuccess(string userId, string accountToken)
    {
        // Builds the saved Facebook session: token, user id in OrderId, and the current UTC
        // milliseconds divided by 1000 turned into a string. The JSON is stored before the bind
        // request is sent, and the reply arrives through BindSuccess or BindTypeSuccess.
        var tempsession = new SDKLoginSession();
        tempsession.Token = accountToken;
        tempsession.OrderId = userId;
        tempsession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000 +string.Empty;
        Game.Instance.FBAccountSession = tempsession.GetSessionJson();
        LittleLoading.Open(3);
        GameDebug.Log("--------登录fb success -------userId==" + userId);
        GameSendMsg.C2SAccountBind(4, userId, accountToken);
    }
    //登录失败
    void LoginFail()
    {
        // A failed or cancelled login is only logged; no loading indicator was opened, so there is
        // nothing to close.
        GameDebug.Log("------------绑定fb失败-------------");
    }

    public void OnClickTop2Btn()
    {
        // Twitter button, with the same layout as OnClickTopBtn: it picks the platform, blocks
        // when another platform is bound, then binds, unbinds or logs in again by state.
        curBindType = 5;
        if (Game.Instance.BindType == 4 || Game.Instance.BindType == 6 || Game.Instance.BindType == 7 || Game.Instance.BindType == 8)
        {
            GameDebug.Log("---开始绑定twitter Game.Instance.BindType ==" + Game.Instance.BindType);
            MessageTotalMgr.Instance.PushMessage(-127053);
            return;
        }
        if (TopTwitterBtnState == 0)//打开Twitter绑定        
        {
            GameDebug.Log("------------开始绑定twitter-------------");
            if (!SdkforWin.isTestBuy)
            {
                SpecialWarShips_SDK.Instance.TwitterLogout();
                SpecialWarShips_SDK.Instance.StartTwitterLogin(TwitterLoginSuccess,TwitterLoginFail);
            }
            else
            {
                LittleLoading.Open(3);
                GameSendMsg.C2SAccountBind(5, "userId118", "accountToken");
            }
        }
        else if (TopTwitterBtnState == 1)//解除绑定Twitter
        {
            GameDebug.Log("------------开始解除绑定twitter-------------");
            UnbindFunc();
        }
        else if (TopTwitterBtnState == 2) //重新登录一下twitter
        {
            GameDebug.Log("--------重新登录twitter-----curOpenFlag==" + curOpenFlag);

            if (LoginMain.Instance != null)
            {
                LoginMain.Instance.ReLoginInvalidToken();
            }
        }
    }
    //登录成功回调
    void TwitterLoginSuccess(string userId, string token, string tokenSecret)
    {
        // The Twitter session also keeps the token secret alongside the token and user id.
        var tempsession = new SDKLoginSession();
        tempsession.Token = token;
        tempsession.TokenSecret = tokenSecret;
        tempsession.OrderId = userId;
        tempsession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000 +string.Empty;
        Game.Instance.TwitterAccountSession = tempsession.GetSessionJson();
        LittleLoading.Open(3);
        string jsonStr = string.Empty;
        // Unlike the other platforms, Twitter sends a JSON object as the token argument; for token
        // "a" and secret "b", LitJson produces {"token":"a","tokenSecret":"b"}.
        JsonData jd = new JsonData();
        jd["token"] = token;
        jd["tokenSecret"] = tokenSecret;
        jsonStr = jd.ToJson();
        GameSendMsg.C2SAccountBind(5, userId, jsonStr);
        GameDebug.Log("------------twitter LoginSuccess,,session.id ==" + userId);
    }
    void TwitterLoginFail(string error)
    {
        GameDebug.Log("------------twitter LoginFail,,==" + error);
    }

    public void OnClickOppoBtn()
    {
        // OPPO button; unlike Facebook and Twitter, it does not log out before logging in.
        curBindType = 8;
        if (Game.Instance.BindType == 4 || Game.Instance.BindType == 5 || Game.Instance.BindType == 6 || Game.Instance.BindType == 7)
        {
            GameDebug.Log("---开始绑定oppo Game.Instance.BindType ==" + Game.Instance.BindType);
            MessageTotalMgr.Instance.PushMessage(-127053);
            return;
        }
        if (TopOPPOBtnState == 0)//绑定OPPO登录
        {
            GameDebug.Log("------------开始绑定 oppo-------------");
            if (!SdkforWin.isTestBuy)
            {
                SpecialWarShips_SDK.Instance.LoginByOPPO(LoginOPPPOSuccess, LoginOPPPOFail);
            }
            else
            {
                LittleLoading.Open(3);
                GameSendMsg.C2SAccountBind(8, "userId118", "accountToken");
            }
        }
        else if (TopOPPOBtnState == 1)//解除绑定OPPO
        {
            GameDebug.Log("------------开始解除绑定 oppo-------------");
            UnbindFunc();
        }
        else if (TopOPPOBtnState == 2) //重新登录一下OPPO
        {
            GameDebug.Log("--------重新登录 oppo----curOpenFlag==" + curOpenFlag);

            if (LoginMain.Instance != null)
            {
                LoginMain.Instance.ReLoginInvalidToken();
                
            }
        }
    }
    void LoginOPPPOSuccess(string ssoid, string token)
    {
        // Stores the OPPO session with the ssoid as OrderId, then sends the bind with type 8.
        var tempsession = new SDKLoginSession();
        tempsession.Token = token;
        tempsession.OrderId = ssoid;
        tempsession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000 +string.Empty;
        Game.Instance.OPPOBindSession = tempsession.GetSessionJson();
        LittleLoading.Open(3);
        GameSendMsg.C2SAccountBind(8, ssoid, token);
        GameDebug.Log("------------OPPO LoginSuccess,,session.id ==" + ssoid);
    }
    void LoginOPPPOFail(string error)
    {
        // Records the failure through GameFps when that instance exists, then asks LoginMain to
        // show the account panel; LoginMain.Instance is used here without a null check.
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost("LoginUI OPPO LoginFail");
        }
        GameDebug.Log("==========login OPPO fail=======");
        LoginMain.Instance.SetAccountUIPanel(true);
         
    }

    /// <summary>
    /// Opens the shared warning window in unbind mode with text 2000303; only the confirm button is
    /// shown, and OnClickOKBtn uses curBindType to choose the platform.
    /// </summary>
    private void UnbindFunc() //解除绑定
    {
        windowsState = WarningState.Unbind;
        WarningWindows.SetActive(true);
        WarningDes.text = ExlDataMgr.GetText(2000303);
        NormalBtn.SetActive(true);
        GoBindBtn.SetActive(false);
    }

    public void OnClickSwitchBtn()//切换账号
    {
        // Mode 1 hands switching to LoginMain; mode 0 opens AccountSwitchPanel through WorldUIMain
        // and passes the mode on. Any other mode does nothing.
        GameDebug.Log("--------UIPanel 切换账号--curOpenFlag==" + curOpenFlag);
        if (curOpenFlag == 1)
        {
            if (LoginMain.Instance != null)
            {
                LoginMain.Instance.SetAccountSwitchUIPanel(true);
            }
        }
        else if (curOpenFlag == 0)
        {
            var baseCom = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Account/AccountSwitchPanel", 0);
            AccountSwitchPanel cityUi = (AccountSwitchPanel)baseCom;
            cityUi.Init(curOpenFlag);
        }

    }

    /// <summary>
    /// Picks one of three warnings. In failed-login mode it always uses the local reset path; a
    /// bound account uses the server new-game path; a guest gets text 2000309 with a go-bind button
    /// instead of confirm.
    /// </summary>
    public void OnClickBeginNewGame()//开始新游戏
    {
        if (curOpenFlag == 1)
        {
            windowsState = WarningState.Account_BeginNewGame_Bind;
            WarningWindows.SetActive(true);
            WarningDes.text = ExlDataMgr.GetText(2000310);
            NormalBtn.SetActive(true);
            GoBindBtn.SetActive(false);
        }
        else if (Game.Instance.BindType == 4 || Game.Instance.BindType == 5 || Game.Instance.BindType == 6 || Game.Instance.BindType == 7 || Game.Instance.BindType == 8)
        {
            windowsState = WarningState.BeginNewGame_Bind;
            WarningWindows.SetActive(true);
            WarningDes.text = ExlDataMgr.GetText(2000310);
            NormalBtn.SetActive(true);
            GoBindBtn.SetActive(false);
        }
        else
        {
            windowsState = WarningState.BeginNewGame_Nobind;
            WarningWindows.SetActive(true);
            WarningDes.text = ExlDataMgr.GetText(2000309);
            NormalBtn.SetActive(false);
            GoBindBtn.SetActive(true);
        }

    }

    /// <summary>
    /// Go-bind only closes the warning, leaving the player on this panel to pick a platform.
    /// </summary>
    public void OnClickGoBind()
    {
        CloseWarningWindows();
    }
    public void OnClickOKBtn()
    {
        // windowsState chooses the action; a state with no branch here does nothing.
        GameDebug.Log("--------OnClickOKBtn-------windowsState==" + windowsState + ",,curBindType =" + curBindType);
        if (windowsState == WarningState.Unbind)
        {
            // curBindType was set by the platform click handler that opened the unbind warning.
            if (curBindType == 4)
            {
                GameDebug.Log("--------解除绑定fb---------");
                if (!SdkforWin.isTestBuy)
                {
                    SpecialWarShips_SDK.Instance.LogOutFB();
                }
                // The platform's buttons are disabled while the unbind request is pending;
                // CloseWarningWindows and UnBindTypeSuccess turn them back on.
                FBBoundBtn.isEnabled = false;
                More_FBBoundBtn.isEnabled = false;
            }
            else if (curBindType == 5)
            {
                GameDebug.Log("--------解除绑定twitter---------");
                if (!SdkforWin.isTestBuy)
                {
                    SpecialWarShips_SDK.Instance.TwitterLogout();
                }
                TwitterBoundBtn.isEnabled = false;
                More_TwitterBoundBtn.isEnabled = false;
            }
            else if (curBindType == 6)
            {
                GameDebug.Log("--------解除绑定wechat---------");
                if (!SdkforWin.isTestBuy)
                {
                    SpecialWarShips_SDK.Instance.LogOutWeChat();
                }
                WeChatBoundBtn.isEnabled = false;
                More_WeChatBoundBtn.isEnabled = false;
            }
            else if (curBindType == 7)
            {
                GameDebug.Log("--------解除绑定qq---------");
                if (!SdkforWin.isTestBuy)
                {
                    SpecialWarShips_SDK.Instance.LogOutQQ();
                }
                QQBoundBtn.isEnabled = false;
                More_QQBoundBtn.isEnabled = false;
            }
            else if (curBindType == 8)
            {
                GameDebug.Log("--------解除绑定 OPPO---------");
                OPPOBoundBtn.isEnabled = false;
            }

            // The 20 second loading indicator is closed by UnBindTypeSuccess.
            LittleLoading.Open(20);
            GameSendMsg.C2SAccountUnBindByType(curBindType);
        }
        else if (windowsState == WarningState.BeginNewGame_Bind)
        {
            // The reply comes back through newGameCallBack, which resets the game and reloads the
            // login scene.
            LittleLoading.Open(20);
            GameSendMsg.C2SAccountNewGame(Game.Instance.BindType);
        }
        else if (windowsState == WarningState.Account_BeginNewGame_Bind)
        {
            // Failed-login reset path: no server message is sent. The stored session for the bound
            // platform is cleared, the account drops to guest type 1 with no last server, and
            // LoginMain logs in again from scratch.
            curBindType = Game.Instance.BindType;
            if (curBindType == 4)
            {
                GameDebug.Log("--------fb 已绑定，开始新游戏--Game.Instance.BindType == " + Game.Instance.BindType);
                Game.Instance.FBAccountSession = string.Empty;
            }
            else if (curBindType == 5)
            {
                GameDebug.Log("--------twitter 已绑定，开始新游戏--Game.Instance.BindType==" + Game.Instance.BindType);
                Game.Instance.TwitterAccountSession = string.Empty;
            }
            // This starts a new if chain rather than continuing the one above. curBindType holds a
            // single value, so at most one session is cleared. When BindType is 1, no session is
            // cleared, but BindType and the last server are still reset below.
            if (curBindType == 6)
            {
                GameDebug.Log("--------wechat 已绑定，开始新游戏--Game.Instance.BindType == " + Game.Instance.BindType);
                Game.Instance.WeChatBindSession = string.Empty;
            }
            else if (curBindType == 7)
            {
                GameDebug.Log("--------qq 已绑定，开始新游戏--Game.Instance.BindType==" + Game.Instance.BindType);
                Game.Instance.QQBindSession = string.Empty;
            }
            else if (curBindType == 8)
            {
                GameDebug.Log("--------oppo 已绑定，开始新游戏--Game.Instance.BindType==" + Game.Instance.BindType);
                Game.Instance.OPPOBindSession = string.Empty;
            }
            // BindType and the saved server address are reset for every bind type, including when
            // no session was cleared above.
            Game.Instance.BindType = 1;
            Game.Instance.LastLoginServerIp = string.Empty;
            Game.Instance.LastLoginServerPort = string.Empty;

            if (LoginMain.Instance != null)
            {
                LoginMain.Instance.ReLoginInvalidToken();
            }
        }
    }

    /// <summary>
    /// Handler for the new-game reply. It sets the bind type to the platform the server sent and
    /// marks the last login type as -1, so the next start does not reuse a saved session.
    /// </summary>
    private void newGameCallBack(int platfrom)
    {
        LittleLoading.Close();
        Game.Instance.BindType = platfrom;
        Game.Instance.LastLoginBingType = -1;
        Game.Instance.AuthType = 0;
        Game.Instance._EnterGamed = false;
        // Local data is cleared and memory collected before InitGame_bw rebuilds the game state;
        // the flags and server address set afterwards take effect in the freshly built state.
        Game.Instance.ClearLocalData_bw();
        //清理内存
        System.GC.Collect();
        
        Game.Instance.InitGame_bw();
        Game.Instance.IsOnClickSwtichServer = false;
        Game.Instance.IsOnClickFBAccount = true;
        Game.Instance.LastLoginServerIp = string.Empty;
        Game.Instance.LastLoginServerPort = string.Empty;
        // Loading the Login scene disables this panel, which removes its event handlers through
        // OnDisable.
        SceneManager.LoadScene("Login");
    }

    /// <summary>
    /// Cancel closes the warning without sending anything, and also restores the default button
    /// enablement.
    /// </summary>
    public void OnClickCancelBtn()
    {
        CloseWarningWindows();
    }

    /// <summary>
    /// Used by Init, cancel, go-bind and the unbind reply. Besides hiding the window, it resets
    /// curBindType to 1 and button enablement: FB and OPPO on, Twitter off, and WeChat on except
    /// for channels 3 and 5, where it is left as it was.
    /// </summary>
    private void CloseWarningWindows()
    {
        curBindType = 1;
        FBBoundBtn.isEnabled = true;
        More_FBBoundBtn.isEnabled = true;
        TwitterBoundBtn.isEnabled = false;
        More_TwitterBoundBtn.isEnabled = false;
        if (GamePlayerConfig.ClientChannel != 3 && GamePlayerConfig.ClientChannel != 5)
        {
            WeChatBoundBtn.isEnabled = true;
            More_WeChatBoundBtn.isEnabled = true;
        }
        OPPOBoundBtn.isEnabled = true;
        WarningWindows.SetActive(false);
        WarningDes.text = string.Empty;
        NormalBtn.SetActive(false);
        GoBindBtn.SetActive(false);

    }

    /// <summary>
    /// Hides the more-platforms popup that OnClickShowAll opens.
    /// </summary>
    private void CloseMorePlatfromWindows()
    {
        MorePlatfromObj.SetActive(false);
    }

    public void OnClickCloseBtn()
    {
        // Mode 0 closes through the WorldUIMain window stack; mode 1 asks LoginMain to hide this
        // panel.
        if (curOpenFlag == 0)
        {
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
        else if (curOpenFlag == 1)
        {
            if (LoginMain.Instance != null)
                LoginMain.Instance.SetAccountUIPanel(false);
        }
    }
    //为appstore测试微信登录组件
    public void OnClickWeChatBind()
    {
        // WeChat button, with the same pattern as the other platforms.
        curBindType = 6;
        if (Game.Instance.BindType == 4 || Game.Instance.BindType == 5 || Game.Instance.BindType == 7 || Game.Instance.BindType == 8)
        {
            GameDebug.Log("---开始绑定wechat Game.Instance.BindType ==" + Game.Instance.BindType);
            MessageTotalMgr.Instance.PushMessage(-127053);
            return;
        }
        if (TopWeChatBtnState == 0)//绑定WeChat登录
        {
            GameDebug.Log("------------开始绑定wechat-------------");
            if (!SdkforWin.isTestBuy)
            {
                // If the ShareSDK object is missing, the click does nothing at all.
                if (SpecialWarShips_SDK.Instance.SSdk != null)
                {
                    // The WeChat app must be installed on the device; otherwise message -127065 is
                    // pushed and no login starts.
                    if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(PlatformType.WeChat))
                    {
                        SpecialWarShips_SDK.Instance.LogOutWeChat();
                        SpecialWarShips_SDK.Instance.LoginByWeChat(LoginWeChatSuccess, LoginWeChatFail);
                    }
                    else
                    {
                        GameDebug.Log("------------需要wechat client-------------");
                        MessageTotalMgr.Instance.PushMessage(-127065); 
                    }
                }
            }
            else
            {
                LittleLoading.Open(3);
                GameSendMsg.C2SAccountBind(6, "userId118", "accountToken");
            }
        }
        else if (TopWeChatBtnState == 1)//解除绑定微信
        {
            GameDebug.Log("------------开始解除绑定wechat-------------");
            UnbindFunc();
        }
        else if (TopWeChatBtnState == 2) //重新登录一下icon
        {
            GameDebug.Log("--------重新登录wechat-------curOpenFlag==" + curOpenFlag);

            if (LoginMain.Instance != null)
            {
                LoginMain.Instance.ReLoginInvalidToken();
            }
        }
    }
    void LoginWeChatSuccess(string opendId, string token, string refresh_token)
    {
        // The WeChat session also keeps the refresh token; BindTypeSuccess later adds the game
        // user id to this same JSON.
        var tempsession = new SDKLoginSession();
        tempsession.Token = token;
        tempsession.Refresh_Token = refresh_token;
        tempsession.OrderId = opendId;        
        tempsession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000 + string.Empty;        
        Game.Instance.WeChatBindSession = tempsession.GetSessionJson();
        LittleLoading.Open(3);       
        GameSendMsg.C2SAccountBind(6, opendId, token);
        GameDebug.Log("------------WeChat LoginSuccess,,opendId ==" + opendId);
    }
    void LoginWeChatFail(string error)
    {
        GameDebug.Log("------------WeChat Login Fail==" + error);
    }
    public void OnClickQQBind()
    {
        // QQ button, with the same pattern, but it checks that the QQ app is installed without the
        // null check on SSdk used for WeChat.
        curBindType = 7;
        if (Game.Instance.BindType == 4 || Game.Instance.BindType == 5 || Game.Instance.BindType == 6 || Game.Instance.BindType == 8)
        {
            GameDebug.Log("---开始绑定qq Game.Instance.BindType ==" + Game.Instance.BindType);
            MessageTotalMgr.Instance.PushMessage(-127053);
            return;
        }
        if (TopQQBtnState == 0)//绑定QQ登录
        {
            GameDebug.Log("------------开始绑定qq-------------");
            if (!SdkforWin.isTestBuy)
            {
                if (SpecialWarShips_SDK.Instance.SSdk.IsClientValid(PlatformType.QQ))
                {
                    SpecialWarShips_SDK.Instance.LogOutQQ();
                    SpecialWarShips_SDK.Instance.LoginByQQ(LoginQQSuccess, LoginQQFail);
                }
                else
                {
                    GameDebug.Log("------------需要qq client-------------");
                    MessageTotalMgr.Instance.PushMessage(-127065);
                }
            }
            else
            {
                LittleLoading.Open(3);
                GameSendMsg.C2SAccountBind(7, "userId118", "accountToken");
            }
        }
        else if (TopQQBtnState == 1)//解除绑定QQ
        {
            GameDebug.Log("------------开始解除绑定qq-------------");
            UnbindFunc();
        }
        else if (TopQQBtnState == 2) //重新登录一下icon
        {
            GameDebug.Log("--------重新登录qq-------curOpenFlag==" + curOpenFlag);

            if (LoginMain.Instance != null)
            {
                LoginMain.Instance.ReLoginInvalidToken();
            }
        }
    }
    void LoginQQSuccess(string opendId, string token)
    {
        // Stores the QQ session and sends the bind with type 7; QQBindSession is also cleared by
        // the local new-game reset.
        var tempsession = new SDKLoginSession();
        tempsession.OrderId = opendId;
        tempsession.Token = token;
        tempsession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000 + string.Empty;
        Game.Instance.QQBindSession = tempsession.GetSessionJson();
        LittleLoading.Open(3);
        GameSendMsg.C2SAccountBind(7, opendId, token);
        GameDebug.Log("------------QQ LoginSuccess,,opendId ==" + opendId);
    }
    void LoginQQFail(string error)
    {
        GameDebug.Log("------------QQ Login Fail ==" + error);
    }

    //app启动界面 显示所有按钮
    public void OnClickShowAll()
    {
        // In failed-login mode, a bound account starts a forced login again; a guest account gets
        // no response. In normal mode the button opens the more-platforms popup.
        if (curOpenFlag == 1)//此面板由登录界面打开的账号界面，如果此面板认为登录失败了，就强制登录一下，强制登录无任何弹框
        {
            if (Game.Instance.BindType == 4 || Game.Instance.BindType == 5 || Game.Instance.BindType == 6 || Game.Instance.BindType == 7 || Game.Instance.BindType == 8)
            {
                if (LoginMain.Instance != null)
                {
                    LoginMain.Instance.ReLoginInvalidToken();
                }
            }
        }
        else
        {
            MorePlatfromObj.SetActive(true);
        }
    }
    public void OnMiGrateBtnClick()
    {
        
    }
    public void OnMigrateHelpClick()
    {
        // Opens the same transfer help prefab as OnCliskTransTips.
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Account/AccounTransTips", 0);
    }
}
