/*
 * Drives the alliance badge picker, which is used both when joining (state 0) and when changing
 * the badge (state 1). InitAIcon records the caller and state, creates the 13 badge entries once,
 * lays out the grid and, after a short delay, centers on the first or the current badge. Each time
 * centering finishes, the centered entry reports its name through SetIconName, which in state 1
 * swaps between a plain button and a paid gold button. The gold path checks the player's gold, may
 * ask for confirmation, then sends operation 10. The window closes when the success event arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceSelectIcon : ComponentBase
{
    public UICenterOnChild AIconParents;

    public UILabel ChooseLab;

    public UILabel SymbolBtnLab;

    public UISprite SymbolBtnSpr;

    public UILabel GoldCostLab;

    public UILabel GoldBtnLabel;

    public UIButton OkBtn;

    public UIButton GoldOkBtn;

    [HideInInspector]
    public GameObject AllianceJoinObj;

    // 0:加入联盟时选择徽章 1：修改联盟徽章
    private int SelectIconState;

    /// <summary>
    /// Price of a badge change, parsed once in Awake from the alliance limit table; int.Parse
    /// throws if that entry is not numeric.
    /// </summary>
    private int GoldCost;

    /// <summary>
    /// Currently chosen badge name; it starts at the first badge so that a name is set before any
    /// centering has finished.
    /// </summary>
    private string sIconName = "AllianceSymbol0";

    private string iconStrName = "AllianceSymbol";

    private CommonUITitleSmall CommonTitleSmall;

    private GameObject ASelectIconPrefab;

    private List<GameObject> tempList = new List<GameObject>();

    private AllianceChangeSymbol allianceChangeSymbol;

    private void OnEnable()
    {
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess += AChangeSymbolSuccess;
        // onFinished fires after each centering, so every scroll that settles updates the chosen
        // badge through the centered entry.
        AIconParents.onFinished += InitCVInfo;
    }
    
    private void OnDisable()
    {
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess -= AChangeSymbolSuccess;
        AIconParents.onFinished -= InitCVInfo;
    }

    private void InitCVInfo()
    {
        AIconParents.centeredObject.GetComponent<AllianceSelectIconSingle>().GetInfo();
    }

    private void AChangeSymbolSuccess()
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    private void Awake()
    {
        GoldCost = int.Parse(ExlField_AllianceLimit.GetAllianceLimitArg1(10));
        GoldBtnLabel.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
        ASelectIconPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceSelectIconSingle", false, true, true);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void InitAIcon(GameObject obj, int state)
    {
        // 保存数据
        AllianceJoinObj = obj;
        SelectIconState = state;

        // 初始化按钮状态
        InitSymbolState();

        // 如果是修改联盟徽章界面，获取创建和修改徽章显示脚本
        if (SelectIconState == 1)
        {
            allianceChangeSymbol = obj.GetComponent<AllianceChangeSymbol>();
        }

        // 添加复制条目
        if (tempList.Count <= 0)
        {
            for (int i = 0; i < 13; i++)
            {
                GameObject tempObj = NGUITools.AddChild(AIconParents.gameObject, ASelectIconPrefab);
                AllianceSelectIconSingle tempCom = tempObj.GetComponent<AllianceSelectIconSingle>();
                string singleName = iconStrName + i.ToString();

                tempCom.InitSingleIcon(this.gameObject, singleName);
                tempList.Add(tempObj);
            }
        }
        
        AIconParents.gameObject.GetComponent<UIGrid>().Reposition ();

        // Invoke looks up the method by its name string, so SetInitCenter must keep that name for
        // the delayed centering to run.
        this.Invoke("SetInitCenter", 0.1f);
    }

    private void SetInitCenter()
    {
        // 居中显示第一个图标
        if (SelectIconState == 0)
        {
            AIconParents.CenterOn(tempList[0].transform);
        }
        // 居中显示联盟徽章
        else
        {
            string symbol = Game.AlliancesMgr.AllianceInfo.symbol;
            // The number after the icon name prefix is used as the index. For example,
            // "AllianceSymbol12" gives index 12.
            int index = int.Parse(symbol.Substring(iconStrName.Length));
            // A symbol whose suffix falls outside 0..12 throws here, since only 13 entries exist.
            AIconParents.CenterOn(tempList[index].transform);
        }
    }

    // 根据状态，初始化徽章选择按钮状态
    private void InitSymbolState()
    {
        // 加入联盟选择徽章
        if (SelectIconState == 0)
        {
            ChooseLab.text = ExlDataMgr.GetText(32);
            GoldCostLab.gameObject.SetActive(false);
            GoldOkBtn.gameObject.SetActive(false);
            OkBtn.gameObject.SetActive(true);
        }
        // 修改联盟徽章
        else
        {
            GoldCostLab.gameObject.SetActive(true);
            GoldCostLab.text = string.Format (ExlDataMgr.GetText(78), ExlField_AllianceLimit.GetAllianceLimitArg1 (10)); 
            GoldOkBtn.gameObject.SetActive(true);
            OkBtn.gameObject.SetActive(false);
        }
    }

    // 确定图标的名字
    public void SetIconName(string iconName)
    {
        sIconName = iconName;
        if (SelectIconState == 1)
        {
			// When the centered badge matches the alliance's current one, the plain button is
			// shown instead of the gold button; in state 1 that button only closes the window.
			if(Game.AlliancesMgr.AllianceInfo.symbol == sIconName)
			{
                ChooseLab.text = ExlDataMgr.GetText(33);
	            GoldCostLab.gameObject.SetActive(false);
                OkBtn.gameObject.SetActive(true);
                GoldOkBtn.gameObject.SetActive(false);
            }
			else
			{
                ChooseLab.text = ExlDataMgr.GetText(35);
                GoldCostLab.gameObject.SetActive(true);
                OkBtn.gameObject.SetActive(false);
                GoldOkBtn.gameObject.SetActive(true);
            }
        }
    }

    // 点击使用
    private void OnClickOkBtn()
    {
        if (SelectIconState == 0)
        {
            if (AllianceJoinObj != null)
            {
                // The join screen receives the chosen name through an AcceptIcon message; a
                // missing receiver is not treated as an error.
                AllianceJoinObj.SendMessage("AcceptIcon",sIconName, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
    }

    //点击金币使用
    private void OnClickGoldOkBtn()
    {
        // 修改联盟
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }

        // A nonzero RoleData[209] routes through a confirmation box showing the cost, whose
        // confirm callback is OnClickGoldOkBtn2; otherwise the request is sent immediately.
        if (Singleton<Game>.Instance.RoleData[209] != 0)
        {
            MessageCase message = new MessageCase();
            message.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, OnClickGoldOkBtn2);
        }
        else
            OnClickGoldOkBtn2(null);
    }

    void OnClickGoldOkBtn2(object obj)
    {
        // The loading indicator stays open until AChangeSymbolSuccess closes it together with the
        // window.
        LittleLoading.Open(10);
        GameSendMsg.C2SAllianceOperate(10, 0, sIconName);
    }

    // 点击取消
    private void OnClickCancelBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

}
