/*
 * Drives a panel for assigning an aircraft to one runway slot (grid) of a carrier, in a server
 * mode and a PvE mode. Each Init overload fills the parallel lists AirInfo_Row and curPlane: the
 * slot's current plane comes first, then the sorted owned planes. It then tells the wrap-content
 * helper how many rows to draw, and UpdateItem binds each visible row to curPlane by index. Rows
 * report a selection through SetPlaneProductId, which decides whether OK or Dis is shown. Outside
 * the PvE send-army screen the buttons send C2SArrangePlane and UpdateCV closes the panel on the
 * reply; inside it the local slot table is edited and pushed to the formation.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using net_pb;

//战机部署界面
public class CVPlaneDeployUI : ComponentBase
{

    /// <summary>
    /// tab Pape
    /// </summary>
    public GameObject PlaneParentTable;
    public UIButton OkBtn;
    public UIButton DisBtn;
    public UILabel OKLabel;
    public UILabel DisPlaneLabel;

    //跑道预制物
    private GameObject CVPlaneDeployListPre;
    //CV生产Id
    private int curCVProduceId;

    //点击飞机生产Id
    [HideInInspector]
    public int curPlaneProduceId;

    //点击的飞机Id
    [HideInInspector]
    public int curPlaneId;

    //跑道Id
    private int curGridId;
    /// <summary>
    /// Marker put into a row's curPlaneProduceId when that row holds no plane (produce id 0), so an
    /// empty-slot row can be matched against the selection and recognised in SetPlaneProductId.
    /// </summary>
    private readonly int curGridFlag = -99;

    //生成的跑道list
    public List<CVPlaneDeployList> PlaneList = new List<CVPlaneDeployList>();


    //排序后的跑道list
    public List<CVPlaneDeployList> sortPLaneList = new List<CVPlaneDeployList>();

    //当前战机info
    private PBPlaneInfo curSetPlaneInfo;

    //全部战机Table
    private List<ExlRow> AirInfo_Row = new List<ExlRow>();
    /// <summary>
    /// Kept index-aligned with AirInfo_Row: both lists are cleared and appended together in Init,
    /// so row i of the scroll list shows curPlane[i] and is bounds-checked against
    /// AirInfo_Row.Count.
    /// </summary>
    private List<PBItem> curPlane = new List<PBItem>();

    //指挥值
    private int curZhiHuili = 0;
    //详情文本
    private string detailStr;
    
    //Buff面板
    private GameObject BufferItemPrefab;
    //是否改变
    private bool isChange = false;

    //防空攻击值
    private float atkValue;
    //防空攻击加值
    private float atkAddValue;
    //debuff
    private int buffId_DeBuff;
    //buff
    private int buffId_Buff;

    //点击
    private int curBtnIndex;

    //中心控制
    private GameObject _CurrCenteredObject;

    //存储当前planeTable
    private List<PBIntPlaneInfo> PVEPlaneDic = new List<PBIntPlaneInfo>();

    //存储pve最初情况
    List<CVPlaneDeployList> totalList = new List<CVPlaneDeployList>();

    //设置下阵
    private int isSetDown = 0;
    //滑动
    private UIWrapContent wrapContent;
    private UIWrapContentHelper WrapContentHelper;



    public static CVPlaneDeployUI Instance
    {
        get
        {
            return _instance;
        }
    }

    private static CVPlaneDeployUI _instance;

    /// <summary>
    /// In guide mode OK is forced visible on every enable, which also happens on the off/on toggle
    /// in InitCenterOn; Init and SetPlaneProductId only hide it when not in guide mode.
    /// </summary>
    private void OnEnable()
    {
        if (UIGuideMgr.gettype())
        {
            OkBtn.gameObject.SetActive(true);
        }
    }

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so carrier updates are handled only while
        // this component exists.
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
        // The helper is created in Awake or lazily in Init, so it is null-checked before unhooking
        // UpdateItem.
        if (WrapContentHelper != null)
            WrapContentHelper.OnRenderEvent -= UpdateItem;
    }

    private void UpdateCV(S2CAirCraftCarrier info)
    {
        // Updates for other carriers, or arriving while the panel is hidden, are ignored. The
        // loading overlay opened by the OK or Dis handlers stays until a matching update arrives.
        if (!gameObject.activeInHierarchy)
            return;
        if (curCVProduceId != info.produceId)
            return;
        LittleLoading.Close();
        // isSetDown records which request is pending: -1 after a removal (shows message 210, then
        // closes), 1 after a deployment (just closes), 0 when nothing was sent here, in which case
        // the panel stays open.
        if (isSetDown<0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(210,false);
            CloseUiWindow();
        }
        else
        {
            if (isSetDown>0)
                CloseUiWindow();
        }

    }


    void Awake()
    {
        _instance = this;
        CVPlaneDeployListPre = (GameObject) GameAssetCache.LoadPrefab("Prefabs/Base/CVPlaneDeployList");


        BufferItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem");

        if (wrapContent == null)
        {
            wrapContent = PlaneParentTable.GetComponent<UIWrapContent>();
        }

        // Rows are rendered on demand: the helper raises OnRenderEvent for each recycled row
        // object, and UpdateItem fills it.
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    private void UpdateItem(GameObject go, int realIndex)
    {
        if (!gameObject.activeSelf)
            return;
        // realIndex from the wrap content can be negative, so its absolute value is used as the
        // list index; for example a realIndex of -2 binds curPlane[2].
        int index = Mathf.Abs(realIndex) ;
       
        InitCVPlaneInit2(go, index);
        InitCenterOn(go.GetComponent<CVPlaneDeployList>());
    }

    void InitCVPlaneInit2(GameObject go, int index)
    {
        // Rows past the filled data are left as they are instead of indexing curPlane out of
        // range.
        if (AirInfo_Row.Count <= index)
        {
            return;
        }
        var planeList = go.GetComponent<CVPlaneDeployList>();
        planeList.InitPlane(curPlane[index], this, _isPve);
    }

    //初始化
    public void Init(int gridId, int CVProduceId, PBPlaneInfo planeInfo, int zhihuili = 0)
    {
        // Server mode: the OK and Dis handlers will send network requests unless the PvE send-army
        // screen is open.
        _isPve = false;
        this.curGridId = gridId;
        this.curCVProduceId = CVProduceId;
        this.curZhiHuili = zhihuili;
        if (planeInfo != null)
        {
            this.curPlaneId = planeInfo.plane_id;
        }
        else
        {
            this.curPlaneId = 0;
        }

        // Both buttons start hidden until a row is selected; OK is kept in guide mode.
        if (!UIGuideMgr.gettype())
            OkBtn.gameObject.SetActive(false);
        DisBtn.gameObject.SetActive(false);
        #region 如果有值就清空
        // Both data lists are emptied together so they stay index-aligned for the new slot.
        if (AirInfo_Row != null && AirInfo_Row.Count > 0)
        {
            AirInfo_Row.Clear();
        }
        if (curPlane != null && curPlane.Count > 0)
        {
            curPlane.Clear();
        }
        #endregion
        #region 当前战机
        //默认值加进去
        if (PlaneList[0] != null)
        {
            // isNullPlane is true when the slot is empty (plane id 0 or no planeInfo). In that
            // case no "current" entry is inserted at index 0.
            isNullPlane = false;
            if (curPlaneId == 0)
            {
                isNullPlane = true;
            }
            else
            {
                // The slot's current plane is wrapped in a PBItem, added first to both lists and
                // also shown in PlaneList[0].
                var temp = new PBItem();
                temp.plane = planeInfo;
                var planeListForm = PlaneList[0];
                var row = ExlDataMgr.AirPlane.GetRowById(planeInfo.plane_id);
                AirInfo_Row.Add(row);
                curPlane.Add(temp);
                planeListForm.SetCurGridPlane(temp, this);
            }

        }
        #endregion
        #region 拥有的和初始进去差不多
        //排序
        var list = Game.AirPlaneMgr.BasePlaneSort();

        for (var i = 0; i < list.Count; i++)
        {
            // Skips the owned plane that is already in this slot, so it does not appear twice. For
            // example, with sorted owned planes A, B, C and B in the slot, the rows are B, A, C,
            // and Refresh gets 3.
            if (planeInfo != null && list[i].item_id == planeInfo.produce_id)
                continue;
            // Planes without a table row are left out of both lists, which keeps them aligned.
            var row = ExlDataMgr.AirPlane.GetRowById(list[i].plane.plane_id);
            if (row != null)
            {
                // For an empty slot, the first sorted plane is preselected by its produce id, but
                // only if it is at position 0 and has a row.
                if (i ==0 && isNullPlane)
                {
                    curPlaneProduceId = list[i].item_id;
                }
                AirInfo_Row.Add(row);
                curPlane.Add(list[i]);
            }
        }
        #endregion

        if (wrapContent == null)
        {
            wrapContent = PlaneParentTable.GetComponent<UIWrapContent>();
        }
        if (WrapContentHelper == null)
            WrapContentHelper = UIWrapContentHelper.Create(this.wrapContent);
        if (WrapContentHelper != null)
        {
            // Scrolls back to the top before rebuilding with the new row count, so old positions
            // do not carry over between slots.
            WrapContentHelper.ResetScroll();
            WrapContentHelper.Refresh(AirInfo_Row.Count, 2f, 3f, false, false);
        }
        // The OK label text depends on whether the slot already holds a plane; for an empty slot
        // OK is shown at once, since the first plane is preselected.
        if (!isNullPlane)
        {
            OKLabel.text = ExlDataMgr.GetText(4916);
        }
        else
        {
            OkBtn.gameObject.SetActive(true);
            OKLabel.text = ExlDataMgr.GetText(4917);
        }
    }

    /// <summary>
    /// Set by both Init overloads; true when the slot has no plane.
    /// </summary>
    bool isNullPlane;
    //pve 初始化
    bool _isPve = false;
    //指挥部对象
     
    DockFormationInfo tempInfo;
    //pve
    public void Init(int gridId, int CVProduceId, Dictionary<int, PBPlaneInfo> currentPlaneDic, DockFormationInfo formationInfo = null)
    {
        // PvE mode: changes go into PVEPlaneDic and the formation object instead of a server
        // request.
        _isPve = true;

        _instance = this;
        this.curGridId = gridId;
        this.curCVProduceId = CVProduceId;
        tempInfo = formationInfo;
        //存储初始化PlaneTable
        PVEPlaneDic.Clear();
        // Copies the slot dictionary into gridId/info pairs so entries can be reassigned in
        // PVEDeplay and PVEDisDeplay; the order follows the dictionary's enumeration.
        foreach (var item in currentPlaneDic)
        {
            var tempPlane = new PBIntPlaneInfo();
            tempPlane.gridId = item.Key;
            tempPlane.info = item.Value;
            PVEPlaneDic.Add(tempPlane);
        }
       
        // gridId must be a key of currentPlaneDic, since the indexer throws KeyNotFoundException
        // otherwise. A key present with a null value counts as an empty slot.
        if (currentPlaneDic[gridId] != null)
        {
            this.curPlaneId = currentPlaneDic[gridId].plane_id;
        }
        else
        {
            this.curPlaneId = 0;
        }

        if (!UIGuideMgr.gettype())
            OkBtn.gameObject.SetActive(false);
        DisBtn.gameObject.SetActive(false);
        #region 如果有值就清空
        if (AirInfo_Row != null && AirInfo_Row.Count > 0)
        {
            AirInfo_Row.Clear();
        }
        if (curPlane != null && curPlane.Count > 0)
        {
            curPlane.Clear();
        }
        #endregion
        #region 当前战机
        //默认值加进去
        if (PlaneList[0] != null)
        {
            isNullPlane = false;
            if (curPlaneId==0)
            {
                isNullPlane = true;
            }
            else
            {
                var temp = new PBItem();
                temp.plane = currentPlaneDic[gridId];
                var planeListForm = PlaneList[0];
                var row = ExlDataMgr.AirPlane.GetRowById(currentPlaneDic[gridId].plane_id);
                AirInfo_Row.Add(row);
                curPlane.Add(temp);
                planeListForm.SetCurGridPlane(temp, this);
            }
            
        }
        #endregion
        #region 拥有的和初始进去差不多
        //排序
        var list = Game.AirPlaneMgr.BasePlaneSort();

        for (var i = 0; i < list.Count; i++)
        {
            // Same de-duplication as the server overload, comparing against the plane stored for
            // this slot in the dictionary.
            if (currentPlaneDic[gridId] != null && list[i].item_id == currentPlaneDic[gridId].produce_id)
                continue;
            var row = ExlDataMgr.AirPlane.GetRowById(list[i].plane.plane_id);
            if (row != null)
            {
                if (i == 0 && isNullPlane)
                {
                    curPlaneProduceId = list[i].item_id;
                }
                AirInfo_Row.Add(row);
                curPlane.Add(list[i]);
            }
        }
        #endregion

        if (wrapContent == null)
        {
            wrapContent = PlaneParentTable.GetComponent<UIWrapContent>();
        }
        if (WrapContentHelper == null)
            WrapContentHelper = UIWrapContentHelper.Create(this.wrapContent);
        if (WrapContentHelper != null)
        {
            WrapContentHelper.ResetScroll();
            WrapContentHelper.Refresh(AirInfo_Row.Count, 2f, 3f, false, false);
        }

        if (!isNullPlane)
        {
            OKLabel.text = ExlDataMgr.GetText(4916);
        }
        else
        {
            OkBtn.gameObject.SetActive(true);
            OKLabel.text = ExlDataMgr.GetText(4917);
        }
    }

    //pve
    private void PVEDeplay()
    {
        // Without a formation object nothing is changed, and the window just closes.
        if (tempInfo != null)
        {
            //出征界面需要变化  一定是设置上阵
            if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)
            {
                // Holds the plane that was in the target slot. If that slot was empty it stays a
                // new, default PBPlaneInfo.
                var temp = new PBPlaneInfo();//被处理的状态
                int lastpos = 0;
                // First pass: finds the slot where the chosen plane currently sits (lastpos), and
                // puts the chosen plane into the target slot while saving the old occupant.
                for (int i = 0; i < PVEPlaneDic.Count; i++)
                {
                    if (PVEPlaneDic[i] == null)
                        continue;
                    if (PVEPlaneDic[i].info.produce_id == this.curPlaneProduceId)
                    {
                        lastpos = PVEPlaneDic[i].gridId;
                    }
                    if (PVEPlaneDic[i].gridId == curGridId)
                    {
                        if (PVEPlaneDic[i].info != null)
                        {
                            temp = PVEPlaneDic[i].info;
                        }
                        PVEPlaneDic[i].info = curSetPlaneInfo;
                    }
                }

                // Second pass swaps the old occupant into the chosen plane's former slot. For
                // example, slot 1 has A and slot 2 has B; choosing B for slot 1 gives slot 1 = B
                // and slot 2 = A. A grid id of 0 means "not deployed", so no swap is made.
                for (int i = 0; i < PVEPlaneDic.Count; i++)
                {
                    if (PVEPlaneDic[i] == null)
                        continue;
                    if (lastpos != 0 && PVEPlaneDic[i].gridId == lastpos)
                    {
                        PVEPlaneDic[i].info = temp;
                    }
                }
            }

            // Pushes the edited table to the formation and recalculates its PvE power before
            // closing.
            tempInfo.SetPlaneGrid(PVEPlaneDic);
            tempInfo.SetPowerPVE();
        }
        WorldUIMain.Instance.CloseWindowsBase();
    }
    //pve
    private void PVEDisDeplay()
    {
        if (tempInfo!=null)
        {
            // Clears only the first entry for this slot, replacing it with a plane whose plane and
            // produce ids are both 0.
            for (int i = 0; i < PVEPlaneDic.Count; i++)
            {
                if (PVEPlaneDic[i] == null)
                    continue;
                if (PVEPlaneDic[i].gridId == curGridId)
                {
                    PBPlaneInfo temp = new PBPlaneInfo();
                    temp.plane_id = 0;
                    temp.produce_id = 0;
                    PVEPlaneDic[i].info = temp;
                    break;
                }
            }
            tempInfo.SetPlaneGrid(PVEPlaneDic);
            tempInfo.SetPowerPVE();
        }
        WorldUIMain.Instance.CloseWindowsBase();

    }


    #region 下方方法

    /// <summary>
    /// Pool lookup: reactivates the first hidden row in totalList, or else instantiates the row
    /// prefab under the table and adds it to the pool.
    /// </summary>
    private CVPlaneDeployList GetFreeItem()
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null && totalList[i].gameObject.activeSelf == false)
            {
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }
        var obj = NGUITools.AddChild(PlaneParentTable, CVPlaneDeployListPre);
        var item = obj.GetComponent<CVPlaneDeployList>();
        totalList.Add(item);
        return item;
    }
    //中心控制
    //跑道控制
    private void InitCenterOn(CVPlaneDeployList planeList)
    {
        // Clears the highlight on every listed row except the selected one, then highlights this
        // row if it matches the selection.
        SetClickSprUnActive();
        if (AirInfo_Row.Count > 0 && planeList != null)
        {
            // Empty rows get the -99 marker, so they match only when the selection itself is
            // curGridFlag.
            if (planeList.curPlaneProduceId == 0)
            {
                planeList.curPlaneProduceId = curGridFlag;
            }
            if (planeList.curPlaneProduceId == curPlaneProduceId)
            {
                planeList.NormalChoose();
            }
        }
        // The off/on toggle also runs OnEnable again, which re-shows OK in guide mode.
        gameObject.SetActive(false);//刷新列表
        gameObject.SetActive(true);
    }

    public void SetBtnsFalse()
    {
        // Greys both labels and disables the buttons; OK stays enabled in guide mode.
        if (!UIGuideMgr.gettype())
            OkBtn.isEnabled = false;
        DisBtn.isEnabled = false;
        OKLabel.color = Color.gray;
        DisPlaneLabel.color = Color.gray;
    }

    public void SetClickSprUnActive()
    {
        if (PlaneList.Count > 0)
        {
            for (int i = 0; i < PlaneList.Count; i++)
            {
                // The row matching curPlaneProduceId keeps its click sprite; all others are
                // cleared.
                if (PlaneList[i].curPlaneProduceId != curPlaneProduceId)
                {
                    PlaneList[i].SetClickSprUnActive();
                }
            }
        }
    }

    #endregion

    #region 左边

    //设置飞机ProductId
    public void SetPlaneProductId(int planeProduceID, ExlRow line, PBPlaneInfo planeInfo)
    {
        // Called by a row when it is picked. The stored PBPlaneInfo is what PVEDeplay writes into
        // the slot.
        curPlaneProduceId = planeProduceID;
        curSetPlaneInfo = planeInfo;
        if (line != null)
        {
            // planeInfo is dereferenced here whenever a table row is given.
            InitPlaneInfo(line, planeInfo.level);
        }

        if (!UIGuideMgr.gettype())
            OkBtn.gameObject.SetActive(false);
        DisBtn.gameObject.SetActive(false);
        // Picking the empty-slot marker row offers Dis; any real plane offers OK.
        if (planeProduceID == curGridFlag)
        {
            DisBtn.gameObject.SetActive(true);
        }
        else
        {
            OkBtn.gameObject.SetActive(true);
        }
    }
    //初始化TextInfo
    private void InitPlaneInfo(ExlRow line, int level)
    {
        if (line != null)
        {
            int dummy = int.Parse(line.GetRowField(ExlField_AirPlane.PlaneQuality).ToString());

            // MaxNum is the divisor for atkValue below.
            int soundAdd = (int)line.GetRowField(ExlField_AirPlane.MaxNum);
            string attackCount = string.Empty;
            string enmyCount = string.Empty;

            ExlRow attkType = ExlDataMgr.AttackType.GetRowById((int)line.GetRowField(ExlField_AirPlane.AttackWay));
            if (attkType != default(ExlRow))
            {
                enmyCount = attkType.GetRowField(ExlField_AttackType.Enemy_Eff).ToString();
            }

            string[] enemyArr = enmyCount.Split(',');
            // An Enemy_Eff list of just "-1" leaves attackCount empty. Otherwise entries other
            // than 11 are counted; for example "3,11,5" gives "2".
            if (enemyArr.Length < 2 && int.Parse(enemyArr[0]) == -1)
            {
            }
            else
            {
                int typeTotal = 0;
                for (int i = 0; i < enemyArr.Length; i++)
                {
                    if (int.Parse(enemyArr[i]) != 11)
                    {
                        typeTotal++;
                    }
                }

                if (typeTotal > 0)
                {
                    attackCount = typeTotal.ToString();
                }
            }

            int attk = ExlField_AirPlane.GetAirPlaneAttack((int)line.GetRowField(ExlField_AirPlane.PlaneID), level);
            // Float division of the plane's level-based attack by MaxNum; for example 120 and 4
            // give 30. A MaxNum of 0 yields Infinity, or NaN when the attack is 0.
            atkValue = (float)attk / soundAdd;

            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AirPlane.EquipTip).ToString());
        }
    }


    #endregion

    #region 右边

    public void OnClickOkBtn()
    {
        // On the PvE send-army screen the choice is applied locally and no request is sent.
        if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)
        {
            PVEDeplay();
            return;
        }
        // Marks a pending deployment so UpdateCV closes the panel without a message when the
        // carrier update arrives.
        isSetDown = 1;
        LittleLoading.Open(10);
        GameSendMsg.C2SArrangePlane(curCVProduceId, curGridId, curPlaneProduceId);
    }
    public void OnClickDisBtn()
    {
        if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy)
        {
            PVEDisDeplay();
            return;
        }
        MessageCase Example = new MessageCase();
        // Removal in server mode first asks for confirmation; only the confirm callback sends the
        // request.
        Example.Show(ExlDataMgr.GetText(5017), WorldUIMain.Instance.CenterCityUI, OnClickDisBtn2, null, null,null);//是否放弃跑道
    }
    void OnClickDisBtn2(object obj)
    {
        // -1 makes UpdateCV push message 210 before closing.
        isSetDown = -1;
        LittleLoading.Open(10);
        // A produce id of 0 sent for the slot asks the server to leave it empty.
        GameSendMsg.C2SArrangePlane(curCVProduceId, curGridId, 0);//如果发送0
    }
    #endregion

    ///关闭
    public void CloseUiWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }



    //建议详情 2016年10月27日 配表更改 配置ExpTip字段透传
    #region 说明
    public void OnClickPlaneNameDown()
    {

    }
    public void OnClickPlaneNameUp()
    {
        // Closes any open description tip; the index argument is not used by HidePlaneDes.
        HidePlaneDes(1);
    }
    //显示
    private void ShowPlaneDes(string name, string des)
    {



    }
    //隐藏
    private void HidePlaneDes(int btnIndex)
    {

        DesTipMgr.CloseTip();

    }
    #endregion
}
