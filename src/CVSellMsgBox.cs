/*
 * Shows a two-step confirmation dialog for selling one CV and sends the sale request once both
 * steps pass. Init must run first: it stores the CV's produceId and state, fills the name and
 * price labels, and sets the quality sprite, title color and head texture from the table row. The
 * first OK button swaps to the second panel unless only one CV exists. The second OK button checks
 * the state and the plane slots, then opens the loading indicator and sends the request. While
 * enabled, the dialog listens to CVAddDeleteEvent and closes the window on any such event.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 出售CV弹框
/// </summary>
public class CVSellMsgBox : MonoBehaviour
{
    public GameObject OKPanel;          //第一次确认框部件
    public UILabel TitleLabel;          //名字
    public UILabel CanGetNumLabel;      //出售后可获得数值

    public UISprite CVPinzhiSpr;        //品质
    public UITexture CVHeadTexture;     //头像
    public UITexture CVCountryBanner;   //旗帜

    public GameObject AgainOKPanel;     //出售后可以选择部件
    public UILabel AgainTitleLabel;     //二次确认文本

    /// <summary>
    /// Stays -1 until Init runs, and OnClickAgainOkBtn sends nothing while it is -1.
    /// </summary>
    private int curCVProduceId = -1;        //要出售的CVId
    /// <summary>
    /// Only 0 lets the sale proceed; any other value, including the initial -1, gets message
    /// -120008.
    /// </summary>
    private int curCVState = -1;            //要出售的CV状态

    /// <summary>
    /// Subscribing here and removing in OnDisable limits CloseThis to the time the dialog is
    /// visible; removal with a new delegate works because delegates compare by target and method.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.CVAddDeleteEvent += new Game.OnS2CCVAddDelete(CloseThis);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.CVAddDeleteEvent -= new Game.OnS2CCVAddDelete(CloseThis);
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    /// <param name="CVProduceId">CV标识</param>
    /// <param name="title">描述信息</param>
    /// <param name="price">出售得到的游戏币</param>
    /// <param name="line">表格数据</param>
    /// <param name="state">状态</param>
    public void Init(int CVProduceId, string title, int price, ExlRow line, int state) //0普通
    {
        curCVState = state;
        curCVProduceId = CVProduceId;
        TitleLabel.text = title;
        // The price is shown with a leading "+", as a gain.
        CanGetNumLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(price);

        // With a null row, the quality sprite, title color and head texture keep whatever an
        // earlier use left.
        if (line != null)
        {
           // One quality value drives both the quality sprite and the title color.
           int CVQua = (int)line.GetRowField(ExlField_CVData.CVQuality_New);
           SetLv(CVQua);
           TitleLabel.color= Game.DockMgr.GetQualityColor(CVQua);
            string _CVheadTex = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(_CVheadTex);
            int CVCountry = (int)line.GetRowField(ExlField_CVData.CVCountry);
        }
    }

    //设置品质
    void SetLv(int lv)
    {
        // Maps 2 to C, 3 to B, 4 to A and 5 to S, so 4 gives "TY-pinzhi_A"; any other value leaves
        // the previous sprite in place.
        if (lv == 2)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_C";
        }
        if (lv == 3)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (lv == 4)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (lv == 5)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_S";
        }
    }

    /// <summary>
    /// 第一次确认提示
    /// </summary>
    public void OnClickOkBtn()
    {
        // Selling is refused with -120006 when exactly one CV is in the list; a null list skips
        // this check and goes on to the second step.
        if (Game.CVMgr.CVInfoList != null && Game.CVMgr.CVInfoList.Count == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120006);
        }
        else
        {
            if (AgainOKPanel != null)
            {
                OKPanel.gameObject.SetActive(false);
                AgainOKPanel.gameObject.SetActive(true);
            }
            // The second-step text is set even when AgainOKPanel is missing.
            AgainTitleLabel.text = ExlDataMgr.GetText(5020);
        }
    }

    /// <summary>
    /// 再次确认提示
    /// </summary>
    public void OnClickAgainOkBtn()
    {
        if (curCVState == 0)
        {
            if (curCVProduceId != -1)
            {
                // A CV that still has a plane in any battle slot cannot be sold.
                if (CheckCVHavePlane(curCVProduceId))
                {
                    //CV上还有飞机，不能进行放逐操作
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120007);
                }
                else
                {
                    // The loading indicator opens before the request; the window closes through
                    // CloseThis when the server's add/delete event arrives.
                    LittleLoading.Open();
                    GameSendMsg.C2SSellCV(curCVProduceId);
                }
            }
        }
        else //编队状态不能进行放逐操作
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120008);
        }
    }

    public void OnClickAgainCancel()
    {
        if (AgainOKPanel != null)
        {
            OKPanel.gameObject.SetActive(true);
            AgainOKPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 检查CV上是否还有飞机
    /// </summary>
    /// <param name="cvproduceId"></param>
    /// <returns></returns>
    bool CheckCVHavePlane(int cvproduceId)
    {
        // Checks every CV with a matching produceId; a slot counts as holding a plane only when
        // its info is non-null and its plane_id is non-zero.
        foreach (net_pb.S2CAirCraftCarrier _CV in Game.CVMgr.CVInfoList)
        {
            if (_CV.produceId == cvproduceId)
            {
                foreach (net_pb.PBIntPlaneInfo _plane in _CV.battlePlane)
                {
                    if (_plane.info != null && _plane.info.plane_id != 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The cvId is ignored, so any CV add or delete closes the window.
    /// </summary>
    private void CloseThis(int cvId)
    {
        WorldUIMain.Instance.CloseWindowsBase();    //关闭窗口
    }
}
