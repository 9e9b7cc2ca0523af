/*
 * Lays out the main city's idle planes and carriers and keeps that layout current, as a singleton
 * MonoBehaviour. For each of three plane types it totals the player's units from the barrack,
 * dock, hospital and march managers and scales that total by a ratio tied to city level. It then
 * places 20 hidden pooled slots and shows one slot per displayed plane, highest rank first.
 * Carriers go into a 4 × 5 grid built from the carrier manager's list. The standalone timed, reset
 * and direct-buy carriers are created outside that pool and kept in their own fields. Start does
 * the first full build and subscribes to game events, each handler rebuilds all or part of the
 * display, and OnDestroy removes the same handlers.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按品阶按战机数量对战机出击部队进行排序
/// </summary>
public class CityOutSortMgr : MonoBehaviour
{
    #region 行/列偏移量初始值以及战机/航母控制脚本相关

    /// <summary>
    /// 战列战机行/列初始化值
    /// </summary>
    public float InitBB_X = 14;

    public float InitBB_Z = -49;

    /// <summary>
    /// 重巡战机行/列初始化值
    /// </summary>
    public float InitCC_X = 39;

    public float InitCC_Z = -60;

    /// <summary>
    /// 驱逐战机行/列初始化值
    /// </summary>
    public float InitDD_X = 46;

    public float InitDD_Z = -70;

    /// <summary>
    /// 一排战机，第二架的X偏移量
    /// </summary>
    public float OffetX = 2.5f;

    /// <summary>
    /// 一排战机，第二架的Z偏移量
    /// </summary>
    public float OffetZ = 2;

    /// <summary>
    /// 战机按行的偏移量
    /// </summary>
    public float RowDelayX = 4f;

    /// <summary>
    /// RowDelay moves the second row (k = 1) of each line and LineDelay the second line (j = 1) in
    /// SetBBShip, SetCCShip and SetDDShip; X is added for rows but subtracted for lines, while Z is
    /// subtracted for both.
    /// </summary>
    public float RowDelayZ = 4.5f;

    /// <summary>
    /// 战机按列的偏移量
    /// </summary>
    public float LineDelayX = 17;

    public float LineDelayZ = 15;

    /// <summary>
    /// 航母相关
    /// </summary>
    public float InitCV_X = 3;//初始值x

    /// <summary>
    /// In SetCV each of the 4 carrier lines moves by CV_LineDelay (+X, −Z) and each of the 5
    /// columns by CV_Offset (+X, +Z), starting from InitCV_X/InitCV_Z.
    /// </summary>
    public float InitCV_Z = -42;//初始值z

    public float CV_OffsetX = 6;//偏移量x

    public float CV_OffsetZ = 5;//偏移量z

    public float CV_LineDelayX = 8;//线之间的差距X

    public float CV_LineDelayZ = 9;//线之间的差距Z

    /// <summary>
    /// 战列战机控制脚本列表
    /// </summary>
    public ShipWalkControl BBShipWalkControl;

    /// <summary>
    /// 重巡战机控制脚本列表
    /// </summary>
    public ShipWalkControl CCShipWalkControl;

    /// <summary>
    /// 驱逐战机控制脚本列表
    /// </summary>
    public ShipWalkControl DDShipWalkControl;

    /// <summary>
    /// 航母散步控制脚本
    /// </summary>
    public ShipWalkControl CVWalkControl;

    /// <summary>
    /// 战列战机父节点
    /// </summary>
    public GameObject BBShipParent;

    /// <summary>
    /// 重巡战机父节点
    /// </summary>
    public GameObject CCShipParent;

    /// <summary>
    /// 驱逐战机父节点
    /// </summary>
    public GameObject DDShipParent;

    /// <summary>
    /// 航母父节点
    /// </summary>
    public GameObject CVParent;

    #endregion 行/列偏移量初始值以及战机/航母控制脚本相关

    /// <summary>
    /// 当前战列战机信息Id
    /// </summary>
    private int curBBShipId;

    /// <summary>
    /// 当前重巡战机信息Id
    /// </summary>
    private int curCCShipId;

    /// <summary>
    /// 当前驱逐战机信息Id
    /// </summary>
    private int curDDShipId;

    /// <summary>
    /// 当前战机类型下所有战机信息的ID（大破的战机对应ID在最后）
    /// </summary>
    private List<int> curShipIdList = new List<int>();

    /// <summary>
    /// 战列战机列表
    /// </summary>
    private List<CityOutControl> cityBBOutShipCotrolList = new List<CityOutControl>();

    /// <summary>
    /// 重巡战机列表
    /// </summary>
    private List<CityOutControl> cityCCOutShipCotrolList = new List<CityOutControl>();

    /// <summary>
    /// 驱逐战机列表
    /// </summary>
    private List<CityOutControl> cityDDOutShipCotrolList = new List<CityOutControl>();

    /// <summary>
    /// 航母列表
    /// </summary>
    private List<CityOutControl> cityOutCVCotrolList = new List<CityOutControl>();

    /// <summary>
    /// 战机的模型
    /// </summary>
    private GameObject planePrefab;

    private static CityOutSortMgr _instance;
    /// <summary>
    /// Holds whichever instance ran Awake last; returns null before any Awake.
    /// </summary>
    public static CityOutSortMgr Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool InitStart = false;

    private bool isBiandui = false;

    private int tempIndex = 0;

    private int cvIndex;

    //战机行
    int indexBB = 0;

    //战机行
    int indexCC = 0;

    //战机行
    int indexDD = 0;

    //航母行
    int index2 = 0;

    /// <summary>
    /// 战列战机信息Id列表
    /// </summary>
    private List<int> tempBBIdList = new List<int>();

    /// <summary>
    /// 重巡战机信息Id列表
    /// </summary>
    private List<int> tempCCIdList = new List<int>();

    /// <summary>
    /// 驱逐战机信息Id列表
    /// </summary>
    private List<int> tempDDIdList = new List<int>();

    /// <summary>
    /// 暂时记录所有空闲的航母，出击、驻守、远征以及当前换上去的
    /// </summary>
    private List<S2CAirCraftCarrier> CV_xian_id = new List<S2CAirCraftCarrier>();

    /// <summary>
    /// 限时出击航母
    /// </summary>
    private CityOutControl GoldCV;//金色航母

    /// <summary>
    /// 9点刷新航母
    /// </summary>
    private CityOutControl ResetGoldCV;

    /// <summary>
    /// 直接解锁航母
    /// </summary>
    private CityOutControl buyCV;

    /// <summary>
    /// 芒福特id
    /// </summary>
    private int Gafur1 = 10007, Gafur2 = 10011, Gafur3 = 10020, Gafur4 = 10034;

    /// <summary>
    /// Runs before OnEnable and Start, so the singleton and the one prefab shared by plane and
    /// carrier slots exist before any layout code runs.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        planePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutPlane", false, true, true);
    }

    /// <summary>
    /// InitStart is set first because InitAllACAndShips returns early until it is true, so the
    /// OnEnable that runs before Start does nothing. This method then does the first build: the
    /// carrier grid and gold carriers, then the direct-buy carrier, then plane types 1, 2 and 3.
    /// </summary>
    private void Start()
    {
        InitStart = true;
        ChangeBuyAndUpFun();
        CVShowBuy();
        InitShip(1);
        InitShip(2);
        InitShip(3);
        // Handlers are added only after the first build, so events raised before Start are not
        // seen here.
        Singleton<Game>.Instance.S2CWoundEvt += WoundUpdate;
        Singleton<Game>.Instance.OneFormation += FormationUpdate;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchUpdate;
        Singleton<Game>.Instance.GetPrepareFormation += PrepareFormation;
        Singleton<Game>.Instance.S2CCVBuyAndUpTimeEvt += ChangeBuyAndUpFun;
        Singleton<Game>.Instance.CVAddDeleteEvent += DeleteCV;
        Singleton<Game>.Instance.S2CCVShowBuyEvt += CVShowBuy;
        Singleton<Game>.Instance.S2CCVBuyAndUpEvt += GetCV;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += ChangeBuyAndUpCVFun;
    }

    /// <summary>
    /// Removes the same nine handlers that Start added, so Game events stop calling into this
    /// destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        Singleton<Game>.Instance.S2CWoundEvt -= WoundUpdate;
        Singleton<Game>.Instance.OneFormation -= FormationUpdate;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchUpdate;
        Singleton<Game>.Instance.GetPrepareFormation -= PrepareFormation;
        Singleton<Game>.Instance.S2CCVBuyAndUpTimeEvt -= ChangeBuyAndUpFun;
        Singleton<Game>.Instance.CVAddDeleteEvent -= DeleteCV;
        Singleton<Game>.Instance.S2CCVShowBuyEvt -= CVShowBuy;
        Singleton<Game>.Instance.S2CCVBuyAndUpEvt -= GetCV;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= ChangeBuyAndUpCVFun;
    }

    /// <summary>
    /// Passes false so that re-enabling rebuilds even while WorldUIMain reports the world view.
    /// </summary>
    private void OnEnable()
    {
        InitAllACAndShips(false);
    }

    /// <summary>
    /// 获得新航母
    /// </summary>
    /// <param name="info"></param>
    private void GetCV(S2CAirCraftCarrier info)
    {
        // When the city is hidden this returns before LittleLoading is closed; otherwise the
        // overlay is closed even if a later check returns early.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        // A null info leaves InfoId at 0, which is then looked up like any other id.
        int InfoId = 0;
        LittleLoading.Close();
        if (info != null)
        {
            InfoId = info.infoId;
        }
        // CheckIsBuyCv gives false for buy ways 1 and 2, so carriers obtained those ways return
        // here with no success panel and no layout refresh.
        if (!CheckIsBuyCv(InfoId))
        {
            return;
        }
        // A carrier that matches an already shown carrier with the same produceId and no higher
        // quality also skips the panel and the refresh.
        if (JudgeNewCVUpQuality(info))
        {
            return;
        }
        // The panel is built only when CVData has a row for the id; the carrier refresh after it
        // runs either way.
        var cvData = ExlDataMgr.CVData.GetRowById(InfoId);
        if (cvData != null)
        {
            // All panels and windows are closed first, so the success panel added under
            // CenterCityUI is the only one open.
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            var go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel", false, true, true);
            var parent = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, go);
            var getsccess = parent.GetComponent<CVGetSuccessUI>();
            getsccess.Init(cvData, info.colorQuality);
            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, new object[] { cvData.GetRowField(ExlField_CVData.CVImageID) });
        }
        // Rebuilds the carrier grid and gold carriers so the new carrier appears in the city.
        ChangeBuyAndUpFun();
    }

    /// <summary>
    /// isBuyCVFirst is never set, so the result depends only on the buy way: 1 or 2 gives false and
    /// any other value gives true.
    /// </summary>
    private bool CheckIsBuyCv(int CVid)
    {
        bool isBuyCVFirst = false;
        var cvBuyWay = ExlField_CVData.GetCvBuyWay(CVid);
        if (cvBuyWay != 1 && cvBuyWay != 2)
        {
            return true;
        }
        return isBuyCVFirst;
    }

    /// <summary>
    /// 判断进场的航母是否是优质航母。
    /// </summary>
    /// <returns><c>true</c>, if new CV up quality was judged, <c>false</c> otherwise.</returns>
    public bool JudgeNewCVUpQuality(S2CAirCraftCarrier info)
    {
        //如果品阶过低直接返回。
        if (info == null || info.colorQuality <= 1)
        {
            // A null info or a quality of 1 or below never counts as a match.
            return false;
        }
        if (cityOutCVCotrolList == null)
        {
            return false;
        }
        CityOutControl OldCtrol = null;
        for (int i = 0; i < cityOutCVCotrolList.Count; i++)
        {
            OldCtrol = cityOutCVCotrolList[i];
            if (OldCtrol == null)
            {
                continue;
            }
            // Only active pool entries are compared, that is, carriers placed in the current grid;
            // GoldCV, ResetGoldCV and buyCV are not in this list.
            if (!OldCtrol.gameObject.activeSelf)
            {
                continue;
            }
            if (OldCtrol.curCVinfo == null)
            {
                continue;
            }
            if (OldCtrol.curCVinfo.produceId != info.produceId)
            {
                continue;
            }
            // Example: shown quality 2 and new quality 3 fall through to true, and equal quality
            // also matches; shown quality 4 with new quality 3 is skipped.
            if (OldCtrol.curCVinfo.colorQuality > info.colorQuality)
            {
                continue;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 舰队有变化的时候影响战机的驻守、出征
    /// </summary>
    private void MarchUpdate(net_pb.PBMarchInfo info)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        InitAllACAndShips(true);
    }

    /// <summary>
    /// 准备编队的时候影响战机的驻守、出征
    /// </summary>
    private void PrepareFormation()
    {
        // Checks activeSelf, not activeInHierarchy, so it goes on when this object is enabled
        // under an inactive parent. In that case ChangeBuyAndUpFun returns at its own
        // activeInHierarchy check and only the planes are rebuilt.
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        InitAllACAndShips(true);
    }

    /// <summary>
    /// 编队有变化的时候影响战机的驻守、出征
    /// </summary>
    private void FormationUpdate(S2CWarShipFormation info)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        InitAllACAndShips(true);
    }

    /// <summary>
    /// 舰船、补给船修完所有的战机回到主城内
    /// </summary>
    private void WoundUpdate()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        InitAllACAndShips(true);
    }

    /// <summary>
    /// 刷新出征驻守的各种信息
    /// </summary>
    private void InitAllACAndShips(bool judgeIfInWord = true)
    {
        // Blocks every rebuild until Start has done the first build.
        if (!InitStart)
        {
            return;
        }
        // Event handlers pass true, so their rebuilds are dropped while the world view is open;
        // OnEnable passes false to rebuild regardless.
        if (judgeIfInWord && WorldUIMain.Instance.isInWorld)
        {
            return;
        }
        // Carriers first and then the three plane types, the same order as Start.
        ChangeBuyAndUpFun();
        InitShip(1);
        InitShip(2);
        InitShip(3);
    }

    public void FinishMake(int type, int id)
    {
    }

    /// <summary>
    /// 将战机按照数量大小降序排序
    /// </summary>
    public void InitShip(int shipType)
    {
        // The display count is taken before SetXXShip resets the pool; a shipType outside 1–3
        // places nothing.
        int realNum = GetRealShipCount(shipType);

        // Each type has its own pool, parent and id list, so rebuilding one type leaves the other
        // two as they are.
        if (shipType == 1)
        {
            SetBBShip();
            InitBBShip(realNum);
        }
        else if (shipType == 2)
        {
            SetCCShip();
            InitCCShip(realNum);
        }
        else if (shipType == 3)
        {
            SetDDShip();
            InitDDShip(realNum);
        }
    }

    #region 将战机按照数量降序排序

    /// <summary>
    /// Builds tempBBIdList with one ship info id per displayed plane, highest rank first. It then
    /// hands those ids to the front slots of the pool that SetBBShip has just placed and hidden.
    /// </summary>
    private void InitBBShip(int num)
    {
        int layerNum = 0;//层
        int rowNum = 0; //行
        int cellNum = 0;//列
        if (tempBBIdList != null && tempBBIdList.Count > 0)
        {
            tempBBIdList.Clear();
        }

        // These are per-rank display counts from rank 6 down to 1. Each is divided by GetNumRatio
        // on its own and leaves out wounded units, so their sum can differ from num; iterations
        // beyond that sum add nothing.
        int ssr = GetRankShipByType(1, 6);
        int ss = GetRankShipByType(1, 5);
        int r = GetRankShipByType(1, 4);
        int e = GetRankShipByType(1, 3);
        int n = GetRankShipByType(1, 2);
        int cheap = GetRankShipByType(1, 1);

        // Ceiling division into layers of 12, that is 3 rows of 4. Example num = 14: layerNum = 2;
        // layer 0 has 3 full rows, and layer 1 has 2 planes left, so rowNum = 1 and cellNum = 2,
        // giving 12 + 2 = 14 iterations.
        layerNum = num / 12 + (num % 12 == 0 ? 0 : 1);
        for (int i = 0; i < layerNum; i++)
        {
            if (i == layerNum - 1)
            {
                // The planes left in the last layer are split into rows of 4, rounded up. For any
                // positive num the nested loops run exactly num times, so this split sets only the
                // count, not which slot an id lands in; num = 0 gives no iterations.
                rowNum = (num - 12 * i) / 4 + ((num - 12 * i) % 4 == 0 ? 0 : 1);
            }
            else
            {
                rowNum = 3;
            }
            for (int j = 0; j < rowNum; j++)
            {
                // Only the final row of the final layer can be short; a remainder of 0 there means
                // that row is full and gets 4.
                if (i == layerNum - 1 && j == rowNum - 1)
                {
                    int temp = (num - 12 * i) % 4;
                    if (temp != 0)
                    {
                        cellNum = (num - 12 * i) % 4;
                    }
                    else
                    {
                        cellNum = 4;
                    }
                }
                else
                {
                    cellNum = 4;
                }

                for (int k = 0; k < cellNum; k++)
                {
                    // The else-if chain empties rank 6 completely before taking rank 5, and so on
                    // down to rank 1; when every counter is 0 the iteration adds nothing.
                    if (ssr > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank(1, 6);
                        ssr--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (ssr <= 0 && ss > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank(1, 5);
                        ss--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank(1, 4);
                        r--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank(1, 3);
                        e--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e <= 0 && n > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank(1, 2);
                        n--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e <= 0 && n <= 0 && cheap > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank(1, 1);
                        cheap--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    // Only a scratch value; what is displayed is the id already appended to the
                    // list.
                    curBBShipId = 0;
                }
            }
        }

        // Ids map to slots by position: id k goes to pool entry k, which SetBBShip placed as j*10
        // + k*5 + i. With 20 slots placed, ids past the twentieth are not shown.
        for (int k = 0; k < tempBBIdList.Count; k++)
        {
            if (k < cityBBOutShipCotrolList.Count && cityBBOutShipCotrolList[k] != null)
            {
                cityBBOutShipCotrolList[k].SetResActive(true);
                cityBBOutShipCotrolList[k].SetRes(2, tempBBIdList[k]);
            }
        }
    }

    /// <summary>
    /// Same procedure as InitBBShip for type 2, filling tempCCIdList and showing it on the CC pool.
    /// </summary>
    private void InitCCShip(int num)
    {
        int layerNum = 0;//层
        int rowNum = 0; //行
        int cellNum = 0;//列
        if (tempCCIdList != null && tempCCIdList.Count > 0)
        {
            tempCCIdList.Clear();
        }

        int ssr = GetRankShipByType(2, 6);
        int ss = GetRankShipByType(2, 5);
        int r = GetRankShipByType(2, 4);
        int e = GetRankShipByType(2, 3);
        int n = GetRankShipByType(2, 2);
        int cheap = GetRankShipByType(2, 1);

        layerNum = num / 12 + (num % 12 == 0 ? 0 : 1);
        for (int i = 0; i < layerNum; i++)
        {
            if (i == layerNum - 1)
            {
                rowNum = (num - 12 * i) / 4 + ((num - 12 * i) % 4 == 0 ? 0 : 1);
            }
            else
            {
                rowNum = 3;
            }
            for (int j = 0; j < rowNum; j++)
            {
                if (i == layerNum - 1 && j == rowNum - 1)
                {
                    int temp = (num - 12 * i) % 4;
                    if (temp != 0)
                    {
                        cellNum = (num - 12 * i) % 4;
                    }
                    else
                    {
                        cellNum = 4;
                    }
                }
                else
                {
                    cellNum = 4;
                }

                for (int k = 0; k < cellNum; k++)
                {
                    if (ssr > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank(2, 6);
                        ssr--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (ssr <= 0 && ss > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank(2, 5);
                        ss--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank(2, 4);
                        r--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank(2, 3);
                        e--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e <= 0 && n > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank(2, 2);
                        n--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e <= 0 && n <= 0 && cheap > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank(2, 1);
                        cheap--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    curCCShipId = 0;
                }
            }
        }

        for (int k = 0; k < tempCCIdList.Count; k++)
        {
            if (k < cityCCOutShipCotrolList.Count && cityCCOutShipCotrolList[k] != null)
            {
                cityCCOutShipCotrolList[k].SetResActive(true);
                cityCCOutShipCotrolList[k].SetRes(2, tempCCIdList[k]);
            }
        }
    }

    /// <summary>
    /// Same procedure as InitBBShip for type 3, filling tempDDIdList and showing it on the DD pool.
    /// </summary>
    private void InitDDShip(int num)
    {
        int layerNum = 0;//层
        int rowNum = 0; //行
        int cellNum = 0;//列
        if (tempDDIdList != null && tempDDIdList.Count > 0)
        {
            tempDDIdList.Clear();
        }

        int ssr = GetRankShipByType(3, 6);
        int ss = GetRankShipByType(3, 5);
        int r = GetRankShipByType(3, 4);
        int e = GetRankShipByType(3, 3);
        int n = GetRankShipByType(3, 2);
        int cheap = GetRankShipByType(3, 1);

        layerNum = num / 12 + (num % 12 == 0 ? 0 : 1);
        for (int i = 0; i < layerNum; i++)
        {
            if (i == layerNum - 1)
            {
                rowNum = (num - 12 * i) / 4 + ((num - 12 * i) % 4 == 0 ? 0 : 1);
            }
            else
            {
                rowNum = 3;
            }
            for (int j = 0; j < rowNum; j++)
            {
                if (i == layerNum - 1 && j == rowNum - 1)
                {
                    int temp = (num - 12 * i) % 4;
                    if (temp != 0)
                    {
                        cellNum = (num - 12 * i) % 4;
                    }
                    else
                    {
                        cellNum = 4;
                    }
                }
                else
                {
                    cellNum = 4;
                }

                for (int k = 0; k < cellNum; k++)
                {
                    if (ssr > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank(3, 6);
                        ssr--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (ssr <= 0 && ss > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank(3, 5);
                        ss--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank(3, 4);
                        r--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank(3, 3);
                        e--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e <= 0 && n > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank(3, 2);
                        n--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (ssr <= 0 && ss <= 0 && r <= 0 && e <= 0 && n <= 0 && cheap > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank(3, 1);
                        cheap--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    curDDShipId = 0;
                }
            }
        }

        for (int k = 0; k < tempDDIdList.Count; k++)
        {
            if (k < cityDDOutShipCotrolList.Count && cityDDOutShipCotrolList[k] != null)
            {
                cityDDOutShipCotrolList[k].SetResActive(true);
                cityDDOutShipCotrolList[k].SetRes(2, tempDDIdList[k]);
            }
        }
    }

    public void InitCV()
    {
    }

    #endregion 将战机按照数量降序排序

    #region 初始化一些相关数据

    /// <summary>
    /// 获取真实的战机数量
    /// </summary>
    private int GetRealShipCount(int shipType)
    {
        // Sums the barrack counts for this type's ids. Then, per ship id of the type, it adds
        // prepared and formation counts and subtracts wounded and marching counts, and finally
        // divides by GetNumRatio. Example: 37 units with a ratio of 5 give 7 displayed planes,
        // since integer division truncates.
        int ShipNum = 0;

        foreach (var item in Game.BarrackMgr.BarrackInfo)
        {
            if (shipType == 1)
            {
                // Barrack ids interleave the three types: type 1 uses 1, 4, 7, 10, 13, 16, type 2
                // starts at 2, and type 3 at 3, each in steps of 3.
                if (item.id == 1 || item.id == 4 || item.id == 7 || item.id == 10 || item.id == 13 || item.id == 16)
                {
                    ShipNum += item.count;
                }
            }
            else if (shipType == 2)
            {
                if (item.id == 2 || item.id == 5 || item.id == 8 || item.id == 11 || item.id == 14 || item.id == 17)
                {
                    ShipNum += item.count;
                }
            }
            else if (shipType == 3)
            {
                if (item.id == 3 || item.id == 6 || item.id == 9 || item.id == 12 || item.id == 15 || item.id == 18)
                {
                    ShipNum += item.count;
                }
            }
        }

        // Overwrites the shared curShipIdList field with this type's ids; the loop below only
        // reads it.
        curShipIdList = ExlField_Ship.GetIdByType(shipType);

        for (int i = 0; i < curShipIdList.Count; i++)
        {
            ShipNum += Game.DockMgr.GetAllPrepare(curShipIdList[i]);

            ShipNum += Game.DockMgr.GetAllWarShipFormationByID(curShipIdList[i]);

            // Only the first hospital entry with a matching id is subtracted.
            foreach (var item in Game.HospitalMgr.WoundTroopInfo)
            {
                if (item.id == curShipIdList[i])
                {
                    ShipNum -= item.count;
                    break;
                }
            }

            ShipNum -= Game.MyMarchListMgr.GetMarchShipNumById(curShipIdList[i]);
        }
        ShipNum = ShipNum / GetNumRatio();
        return ShipNum;
    }

    /// <summary>
    /// 获取某种类型下某种等级的真实战机数量
    /// </summary>
    private int GetRankShipByType(int shipType, int rank)
    {
        int ShipNum = 0;
        var curShipId = ExlField_Ship.GetIdByTypeRank(shipType, rank);
        foreach (var item in Game.BarrackMgr.BarrackInfo)
        {
            if (item.id == curShipId)
            {
                // Unlike GetRealShipCount, the barrack count is assigned rather than summed, so
                // the last matching entry wins, and wounded units are not subtracted.
                ShipNum = item.count;
            }
        }
        ShipNum += Game.DockMgr.GetAllPrepare(curShipId);
        ShipNum += Game.DockMgr.GetAllWarShipFormationByID(curShipId);
        ShipNum -= Game.MyMarchListMgr.GetMarchShipNumById(curShipId);
        // Truncates per rank. Example with ratio 5: 4 rank-6 and 4 rank-5 units give 0 and 0,
        // while the same 8 units counted together would give 1.
        ShipNum = ShipNum / GetNumRatio();
        return ShipNum;
    }

    /// <summary>
    /// 根据主城等级来计算分数（展示的战机数量与实际数量的比）
    /// </summary>
    private int GetNumRatio()
    {
        // Reads the level of the building with type 1; the last match wins, and the level stays 0
        // if there is none. It then picks the matching entry from the comma-separated second
        // argument of game config 78.
        int result = 0;
        int cLV = 0;
        foreach (var item in Game.CityMgr.MainCityInfo.building_info)
        {
            if (item.type == 1)
            {
                cLV = item.level;
            }
        }
        var str = ExlField_GameConfig.GetArg2(78);
        var strs = str.Split(',');
        // Levels outside the list use the nearest entry.
        cLV = Mathf.Clamp(cLV, 1, strs.Length);
        // Always true after the clamp. Example list "1,2,5": level 2 gives 2, level 7 clamps to 3
        // and gives 5, and level 0 clamps to 1 and gives 1.
        if (cLV <= strs.Length)
        {
            result = int.Parse(strs[cLV - 1]);
        }
        return result;
    }

    #endregion 初始化一些相关数据

    #region 清除/设置战机或者航母

    /// <summary>
    /// 清除战列战机
    /// </summary>
    private void ClearBBShip()
    {
        // Hides every active slot and clears ShowThis, so GetFreeBBShipControl can hand them out
        // again; indexBB restarts the "out" naming at 0.
        for (int i = 0; i < cityBBOutShipCotrolList.Count; i++)
        {
            if (cityBBOutShipCotrolList[i].gameObject.activeSelf)
            {
                cityBBOutShipCotrolList[i].gameObject.SetActive(false);
                cityBBOutShipCotrolList[i].ShowThis = false;
            }
        }
        indexBB = 0;
    }

    /// <summary>
    /// 清除重巡战机
    /// </summary>
    private void ClearCCShip()
    {
        // Same clearing as ClearBBShip for the CC pool and indexCC.
        for (int i = 0; i < cityCCOutShipCotrolList.Count; i++)
        {
            if (cityCCOutShipCotrolList[i].gameObject.activeSelf)
            {
                cityCCOutShipCotrolList[i].gameObject.SetActive(false);
                cityCCOutShipCotrolList[i].ShowThis = false;
            }
        }
        indexCC = 0;
    }

    /// <summary>
    /// 清除驱逐战机
    /// </summary>
    private void ClearDDShip()
    {
        // Same clearing as ClearBBShip for the DD pool and indexDD.
        for (int i = 0; i < cityDDOutShipCotrolList.Count; i++)
        {
            if (cityDDOutShipCotrolList[i].gameObject.activeSelf)
            {
                cityDDOutShipCotrolList[i].gameObject.SetActive(false);
                cityDDOutShipCotrolList[i].ShowThis = false;
            }
        }
        indexDD = 0;
    }

    /// <summary>
    /// 清除航母
    /// </summary>
    private void ClearCV()
    {
        // Deactivates every carrier pool entry but leaves ShowThis unchanged. GoldCV, ResetGoldCV
        // and buyCV are not in this list, so they keep their state.
        for (int i = 0; i < cityOutCVCotrolList.Count; i++)
        {
            cityOutCVCotrolList[i].gameObject.SetActive(false);
        }
        index2 = 0;
    }

    /// <summary>
    /// 战列战机摆放
    /// </summary>
    public void SetBBShip()
    {
        // Places 20 slots (2 lines × 2 rows × 5 planes). All stay hidden until InitBBShip shows
        // the ones it has ids for; since ClearBBShip freed every entry, the same pool entries come
        // back in the same order.
        ClearBBShip();
        for (int j = 0; j < 2; j++)
        {
            for (int k = 0; k < 2; k++)
            {
                for (int i = 0; i < 5; i++)
                {
                    CityOutControl bbTempSadAcType = GetFreeBBShipControl();
                    bbTempSadAcType.name = "out" + indexBB;
                    // Example with the default values, j = 1, k = 0, i = 2: X = 14 − 17 + 0 − 5 =
                    // −8, Z = −49 − 15 − 0 − 4 = −68, and Y is fixed at 10.
                    bbTempSadAcType.transform.localPosition = new Vector3(InitBB_X - LineDelayX * j + RowDelayX * k - i * OffetX, 10f, InitBB_Z - LineDelayZ * j - RowDelayZ * k - i * OffetZ);
                    bbTempSadAcType.SetRes(2);
                    bbTempSadAcType.SetResActive(false);
                    indexBB++;
                }
            }
        }
    }

    /// <summary>
    /// 重巡战机摆放
    /// </summary>
    public void SetCCShip()
    {
        ClearCCShip();
        for (int j = 0; j < 2; j++)
        {
            for (int k = 0; k < 2; k++)
            {
                for (int i = 0; i < 5; i++)
                {
                    CityOutControl ccTempSadAcType = GetFreeCCShipControl();
                    ccTempSadAcType.name = "out" + indexCC;
                    // Same grid as SetBBShip, anchored at InitCC_X and InitCC_Z.
                    ccTempSadAcType.transform.localPosition = new Vector3(InitCC_X - LineDelayX * j + RowDelayX * k - i * OffetX, 10f, InitCC_Z - LineDelayZ * j - RowDelayZ * k - i * OffetZ);
                    ccTempSadAcType.SetRes(2);
                    ccTempSadAcType.SetResActive(false);
                    indexCC++;
                }
            }
        }
    }

    /// <summary>
    /// 驱逐战机摆放
    /// </summary>
    public void SetDDShip()
    {
        ClearDDShip();
        for (int j = 0; j < 2; j++)
        {
            for (int k = 0; k < 2; k++)
            {
                for (int i = 0; i < 5; i++)
                {
                    CityOutControl ddTempSadAcType = GetFreeDDShipControl();
                    ddTempSadAcType.name = "out" + indexDD;
                    // Same grid as SetBBShip, anchored at InitDD_X and InitDD_Z.
                    ddTempSadAcType.transform.localPosition = new Vector3(InitDD_X - LineDelayX * j + RowDelayX * k - i * OffetX, 10f, InitDD_Z - LineDelayZ * j - RowDelayZ * k - i * OffetZ);
                    ddTempSadAcType.SetRes(2);
                    ddTempSadAcType.SetResActive(false);
                    indexDD++;
                }
            }
        }
    }

    /// <summary>
    /// 航母摆放
    /// </summary>
    public void SetCV()
    {
        //航母出击参数
        ClearCV();

        //暂时记录所有空闲的航母，出击、驻守、远征以及当前换上去的
        CV_xian_id.Clear();

        //记录芒福特的下标
        int gafurIndex = Game.CVMgr.CVInfoList.FindIndex(isGafur);
        GameDebug.Log("  CityoutSortMgr gafurIndex : " + gafurIndex);
        // Only an index above 9 matters here, since it already excludes −1 and 0. Such a carrier
        // is put first in CV_xian_id whatever its state and is skipped in the loop below so it is
        // not listed twice; at 9 or below it goes through the loop like any other carrier.
        if (gafurIndex != -1 && gafurIndex != 0 && gafurIndex > 9)
        {
            if (Game.CVMgr.CVInfoList[gafurIndex] != null)
            {
                CV_xian_id.Add(Game.CVMgr.CVInfoList[gafurIndex]);
            }
        }

        // Every other carrier is appended in CVInfoList order, unless its state excludes it.
        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            if (gafurIndex > 9)
            {
                if (i == gafurIndex)
                {
                    continue;
                }
            }
            //航母处于驻守、出征、孵化状态时跳过；主城中正常展示。
            if (Game.CVMgr.CVInfoList[i].state >= 4)
            {
                continue;
            }
            CV_xian_id.Add(Game.CVMgr.CVInfoList[i]);
        }

        // k2 walks CV_xian_id while index2 counts grid slots. A skipped slot advances index2 but
        // not k2, so its carrier moves to the next slot instead of being dropped.
        int k2 = 0;
        // The grid has 4 lines × 5 columns = 20 slots, and once every carrier is placed no further
        // slots are created. Slot 4, and slot 0 while IsHaveResetShow is set, stay empty, so at
        // most 19 or 18 carriers are shown and any beyond that are not displayed.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                //安排航母显示
                if (CV_xian_id.Count > k2)
                {
                    // Read before the slot-0 and slot-4 checks but used only when a carrier is
                    // actually shown.
                    var testCVId = CV_xian_id[k2].infoId;
                    CityOutControl AcTemp = GetFreeCVControl();
                    AcTemp.name = "out_X" + index2;//安排航母显示
                    // Example with the default values, i = 1, j = 2: X = 3 + 8 + 12 = 23, Z = −42
                    // − 9 + 10 = −41, and Y is fixed at 2.5.
                    AcTemp.transform.localPosition = new Vector3(InitCV_X + CV_LineDelayX * i + CV_OffsetX * j, 2.5f, InitCV_Z - CV_LineDelayZ * i + CV_OffsetZ * j);
                    // Slot 4 is always left as a hidden empty slot.
                    if (index2 == 4)
                    {
                        AcTemp.SetResActive(false);
                        AcTemp.SetRes(1);
                    }
                    else
                    {
                        if (index2 == 0)
                        {
                            // Slot 0 stays empty while the reset carrier is shown. index2 is
                            // advanced here because continue skips the increment further down.
                            if (Game.CVMgr.IsHaveResetShow)
                            {
                                AcTemp.SetResActive(false);
                                AcTemp.SetRes(1);
                                index2++;
                                continue;
                            }
                        }
                        //安排航母数值
                        AcTemp.SetRes(1, testCVId, CV_xian_id[k2]);
                        AcTemp.SetResActive(true);//安排航母显示
                        // Only a shown carrier moves the list cursor on.
                        k2++;
                    }
                    index2++;
                }
                else
                {
                    // No slot is fetched once every carrier has been placed, so unused pool
                    // entries stay deactivated from ClearCV.
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// 判断某条航线是否是芒福特。
    /// </summary>
    public bool isGafur(S2CAirCraftCarrier info)
    {
        // Used as the FindIndex predicate in SetCV, so only the first carrier whose infoId is
        // Gafur1, Gafur2 or Gafur3 is found; Gafur4 is not tested here.
        if (info.infoId == Gafur1 || info.infoId == Gafur2 || info.infoId == Gafur3)
        {
            return true;
        }
        return false;
    }

    private void CheckHaveId(S2CAirCraftCarrier info)
    {
        bool isFind = false;
        S2CAirCraftCarrier tempInfo = new S2CAirCraftCarrier();
        for (int i = 0; i < CV_xian_id.Count; i++)
        {
            if (info.infoId == CV_xian_id[i].infoId)
            {
                tempInfo = FreeCVSort(CV_xian_id[i], info);
                isFind = true;
                CV_xian_id.Remove(CV_xian_id[i]);
            }
        }

        if (!isFind)
        {
            tempInfo = info;
        }
        if (tempInfo != null)
        {
            CV_xian_id.Add(tempInfo);
        }
    }

    /// <summary>
    /// 主城航母排序
    /// </summary>
    /// <param name="oldInfo"></param>
    /// <param name="newInfo"></param>
    /// <returns></returns>
    private S2CAirCraftCarrier FreeCVSort(S2CAirCraftCarrier oldInfo, S2CAirCraftCarrier newInfo)
    {
        // The higher level wins. On equal level the carrier with more filled plane entries wins,
        // and a tie on both returns newInfo; for example, both at level 3 with 2 planes each gives
        // newInfo.
        if (oldInfo.level > newInfo.level)
        {
            return oldInfo;
        }
        else if (oldInfo.level < newInfo.level)
        {
            return newInfo;
        }
        else
        {
            if (CheckPlaneCount(oldInfo.battlePlane) > CheckPlaneCount(newInfo.battlePlane))
            {
                return oldInfo;
            }
        }
        return newInfo;
    }

    private int CheckPlaneCount(List<PBIntPlaneInfo> planeInfos)
    {
        // Counts entries that are non-null and have a non-null info; a null list counts as 0.
        int result = 0;
        if (planeInfos != null)
        {
            for (int i = 0; i < planeInfos.Count; i++)
            {
                if (planeInfos[i] != null && planeInfos[i].info != null)
                {
                    result++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 获取空闲的战列战机
    /// </summary>
    private CityOutControl GetFreeBBShipControl()
    {
        // Reuses the first entry that is both inactive and has ShowThis cleared, activating it and
        // marking it taken. Otherwise it instantiates planePrefab under BBShipParent and appends
        // it, so the pool only grows. Null entries are passed over.
        foreach (CityOutControl BBTempAcType in cityBBOutShipCotrolList)
        {
            if (BBTempAcType != null)
            {
                if (!BBTempAcType.gameObject.activeSelf)
                {
                    if (!BBTempAcType.ShowThis)
                    {
                        BBTempAcType.gameObject.SetActive(true);
                        BBTempAcType.ShowThis = true;
                        return BBTempAcType;
                    }
                }
            }
        }
        GameObject obj = NGUITools.AddChild(BBShipParent, planePrefab);
        CityOutControl newBBTempAcType = obj.GetComponent<CityOutControl>();
        newBBTempAcType.ShowThis = true;
        cityBBOutShipCotrolList.Add(newBBTempAcType);
        return newBBTempAcType;
    }

    /// <summary>
    /// 获取空闲的重巡战机
    /// </summary>
    private CityOutControl GetFreeCCShipControl()
    {
        // Same reuse-or-create rule as the BB pool, creating under CCShipParent.
        foreach (CityOutControl CCTempAcType in cityCCOutShipCotrolList)
        {
            if (CCTempAcType != null)
            {
                if (!CCTempAcType.gameObject.activeSelf)
                {
                    if (!CCTempAcType.ShowThis)
                    {
                        CCTempAcType.gameObject.SetActive(true);
                        CCTempAcType.ShowThis = true;
                        return CCTempAcType;
                    }
                }
            }
        }
        GameObject obj = NGUITools.AddChild(CCShipParent, planePrefab);
        CityOutControl newCCTempAcType = obj.GetComponent<CityOutControl>();
        newCCTempAcType.ShowThis = true;
        cityCCOutShipCotrolList.Add(newCCTempAcType);
        return newCCTempAcType;
    }

    /// <summary>
    /// 获取空闲的驱逐战机
    /// </summary>
    private CityOutControl GetFreeDDShipControl()
    {
        // Same reuse-or-create rule as the BB pool, creating under DDShipParent.
        foreach (CityOutControl CCTempAcType in cityDDOutShipCotrolList)
        {
            if (CCTempAcType != null)
            {
                if (!CCTempAcType.gameObject.activeSelf)
                {
                    if (!CCTempAcType.ShowThis)
                    {
                        CCTempAcType.gameObject.SetActive(true);
                        CCTempAcType.ShowThis = true;
                        return CCTempAcType;
                    }
                }
            }
        }
        GameObject obj = NGUITools.AddChild(DDShipParent, planePrefab);
        CityOutControl newCCTempAcType = obj.GetComponent<CityOutControl>();
        newCCTempAcType.ShowThis = true;
        cityDDOutShipCotrolList.Add(newCCTempAcType);
        return newCCTempAcType;
    }

    /// <summary>
    /// 获取空闲的航母(限时出击航母和重置出击航母判断添加)
    /// </summary>
    private CityOutControl GetFreeCVControl(bool isAdd = true)
    {
        // GoldCaVC is a new local that is always null, so with isAdd false each call creates a new
        // object under CVParent that never joins cityOutCVCotrolList. SetGoldCv and SetBuyCv keep
        // the result in their own field and call this only while that field is null.
        CityOutControl GoldCaVC = null;
        if (!isAdd)
        {
            if (GoldCaVC == null)
            {
                GameObject GoldCVobj = NGUITools.AddChild(CVParent, planePrefab);
                CityOutControl GoldtTempCAVC = GoldCVobj.GetComponent<CityOutControl>();
                GoldCaVC = GoldtTempCAVC;
                return GoldtTempCAVC;
            }
            else
            {
                return GoldCaVC;
            }
        }

        // On the pool path the first inactive entry is reactivated without checking ShowThis,
        // unlike the plane pools; if none is free, a new one is appended.
        foreach (CityOutControl CVTempAcType in cityOutCVCotrolList)
        {
            if (CVTempAcType != null)
            {
                if (!CVTempAcType.gameObject.activeSelf)
                {
                    CVTempAcType.gameObject.SetActive(true);
                    return CVTempAcType;
                }
            }
        }
        GameObject cvObj = NGUITools.AddChild(CVParent, planePrefab);
        CityOutControl newCVTempAcType = cvObj.GetComponent<CityOutControl>();
        cityOutCVCotrolList.Add(newCVTempAcType);
        return newCVTempAcType;
    }

    #endregion 清除/设置战机或者航母

    #region 限时出击航母

    /// <summary>
    /// 限时出击航母的逻辑
    /// </summary>
    public void ChangeBuyAndUpFun()
    {
        // When the city is hidden nothing is rebuilt, including the grid.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        // The grid is rebuilt first. The loops below then scan every pool entry, active or not, by
        // ResCVInfoID.
        SetCV();
        // Three cases on the gold timers. With no purchase or upgrade time left, all gold markings
        // are cleared and the standalone carriers hidden. With upgrade time only, Gafur entries
        // get the upgrade countdown. With purchase time left, the standalone gold carrier is shown
        // unless a Gafur carrier is already in the pool.
        if (Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime <= 0)
        {
            if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime <= 0)
            {
                // Only the first pool entry with any of the four Gafur ids is reset, then the loop
                // stops.
                for (int i = 0; i < cityOutCVCotrolList.Count; i++)
                {
                    if (cityOutCVCotrolList[i].ResCVInfoID == Gafur1 || cityOutCVCotrolList[i].ResCVInfoID == Gafur2 ||
                        cityOutCVCotrolList[i].ResCVInfoID == Gafur3 || cityOutCVCotrolList[i].ResCVInfoID == Gafur4)
                    {
                        cityOutCVCotrolList[i].SetGoldCV(false, cityOutCVCotrolList[i].ResCVInfoID, 0, false);
                        break;
                    }
                }
                // Each standalone carrier is hidden if it exists, and its button in
                // WorldUIMainCVBuy is switched off when that UI is present.
                if (GoldCV != null)
                {
                    if (GoldCV.gameObject.activeSelf)
                    {
                        GoldCV.gameObject.SetActive(false);
                    }
                    if (WorldUIMainCVBuy.Instance != null)
                    {
                        WorldUIMainCVBuy.Instance.SetBtnActive(false, GoldCV.ResCVInfoID);
                    }
                }
                if (ResetGoldCV != null)
                {
                    if (ResetGoldCV.gameObject.activeSelf)
                    {
                        ResetGoldCV.gameObject.SetActive(false);
                    }
                    if (WorldUIMainCVBuy.Instance != null)
                    {
                        WorldUIMainCVBuy.Instance.SetBtnActive(false, ResetGoldCV.ResCVInfoID);
                    }
                }
            }
            else
            {
                // Gafur entries get SetGoldCV with the upgrade time cast to int, and every other
                // entry is reset with 0.
                for (int i = 0; i < cityOutCVCotrolList.Count; i++)
                {
                    if (cityOutCVCotrolList[i].ResCVInfoID == Gafur2 || cityOutCVCotrolList[i].ResCVInfoID == Gafur1 ||
                        cityOutCVCotrolList[i].ResCVInfoID == Gafur3 || cityOutCVCotrolList[i].ResCVInfoID == Gafur4)
                    {
                        if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0)
                        {
                            cityOutCVCotrolList[i].SetGoldCV(true, cityOutCVCotrolList[i].ResCVInfoID, (int)Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime, false);
                        }
                    }
                    else
                    {
                        cityOutCVCotrolList[i].SetGoldCV(false, cityOutCVCotrolList[i].ResCVInfoID, 0, false);
                    }
                }
            }
        }
        else
        {
            // If any pool entry already has a Gafur id, the method returns here and the standalone
            // gold carrier is left as it is.
            for (int i = 0; i < cityOutCVCotrolList.Count; i++)
            {
                if (cityOutCVCotrolList[i].ResCVInfoID == Gafur1 || cityOutCVCotrolList[i].ResCVInfoID == Gafur2 ||
                    cityOutCVCotrolList[i].ResCVInfoID == Gafur3 || cityOutCVCotrolList[i].ResCVInfoID == Gafur4)
                {
                    return;
                }
            }
            // Scans every CVData row for one whose CVImageID equals Gafur1 and builds the
            // standalone carrier from it. IsHaveResetShow selects the reset position (index 0);
            // otherwise the default index 3 is used.
            var cvCount = ExlDataMgr.CVData.GetRowCount();
            for (int i = 0; i < cvCount; i++)
            {
                var row = ExlDataMgr.CVData.GetRowByIndex(i);

                if (row != null && (int)row.GetRowField(ExlField_CVData.CVImageID) == Gafur1)
                {
                    if (Game.CVMgr.IsHaveResetShow)
                    {
                        SetGoldCv((int)row.GetRowField(ExlField_CVData.CVImageID), 0);
                    }
                    else
                    {
                        SetGoldCv((int)row.GetRowField(ExlField_CVData.CVImageID));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置金色航母（出击阶段）（index 3代表限时出击， 0代表9点刷新）
    /// </summary>
    private void SetGoldCv(int CvId = 0, int index = 3)
    {
        // Index 3 uses GoldCV and index 0 uses ResetGoldCV. Each is created once through
        // GetFreeCVControl(false), then renamed, moved to its fixed spot and configured below.
        CityOutControl GoldCVPrant = null;
        if (index == 3)
        {
            if (GoldCV == null)
            {
                GoldCV = GetFreeCVControl(false);
            }
            if (GoldCV == null)
            {
                return;
            }
            GoldCV.name = "GoldCVPrant";
            // buyCV in SetBuyCv uses this same position and name.
            GoldCV.transform.localPosition = new Vector3(25.5f, 3f, -23f);
            GoldCVPrant = GoldCV;
        }
        else if (index == 0)
        {
            if (ResetGoldCV == null)
            {
                ResetGoldCV = GetFreeCVControl(false);
            }
            if (ResetGoldCV == null)
            {
                return;
            }
            ResetGoldCV.name = "GoldCVPrant";
            ResetGoldCV.transform.localPosition = new Vector3(157f, -10f, 0);
            GoldCVPrant = ResetGoldCV;
        }
        GoldCVPrant.SetRes(1, CvId);

        // If already bought, the carrier is shown with the purchase countdown while GoldBuyTime is
        // positive, and hidden otherwise.
        if (Game.CVMgr.GoldCvStrctInfoC.IsBuy)
        {
            if (Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime > 0)
            {
                GoldCVPrant.SetGoldCV(true, CvId, (int)Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime, false);
                GoldCVPrant.SetResActive(true);
            }
            else
            {
                GoldCVPrant.SetGoldCV(false, CvId, 0, false);
                GoldCVPrant.SetResActive(false);
            }
        }
        else
        {
            if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0)
            {
                // If not bought but upgrade time remains, the carrier is shown only when CvId is
                // the next one after a carrier the player owns (Gafur1 → Gafur2, Gafur2 → Gafur3,
                // Gafur3 → Gafur4). && binds tighter than ||, so these are three separate pairs.
                if (Game.CVMgr.GetCVIsExist(Gafur1) && CvId == Gafur2 || Game.CVMgr.GetCVIsExist(Gafur2) && CvId == Gafur3 || Game.CVMgr.GetCVIsExist(Gafur3) && CvId == Gafur4)
                {
                    GoldCVPrant.SetGoldCV(true, CvId, (int)Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime, false);
                    GoldCVPrant.SetResActive(true);
                }
                else
                {
                    GoldCVPrant.SetGoldCV(false, CvId, 0, false);
                    GoldCVPrant.SetResActive(false);
                }
            }
            else
            {
                GoldCVPrant.SetGoldCV(false, CvId, 0, false);
                GoldCVPrant.SetResActive(false);
            }
        }
    }

    #endregion 限时出击航母

    #region 直接解锁(改变航母新接口直接购买解锁)

    /// <summary>
    /// 首次解锁显示
    /// </summary>
    private void CVShowBuy()
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        //如果为空说明没有首次解锁航母
        var tempCVShowBuy = Game.CVMgr.GetCVShowBuyInfo();
        // With no entry, buyCV is hidden if it was created, and its button is switched off using
        // the id it currently shows.
        if (tempCVShowBuy == null)
        {
            if (buyCV != null)
            {
                if (buyCV.gameObject.activeSelf)
                {
                    buyCV.gameObject.SetActive(false);
                }
                if (WorldUIMainCVBuy.Instance != null)
                {
                    WorldUIMainCVBuy.Instance.SetBtnActive(false, buyCV.ResCVInfoID);
                }
            }
        }
        //购买时间为已完成或者已经过时（删除解锁）
        else if (tempCVShowBuy.buyTime <= 0)
        {
            // A buyTime of 0 or less hides buyCV the same way, but the button is keyed by the
            // entry's airCraftInfoId; nothing happens if buyCV was never created.
            if (buyCV != null)
            {
                if (buyCV.gameObject.activeSelf)
                {
                    buyCV.gameObject.SetActive(false);
                }
                if (WorldUIMainCVBuy.Instance != null)
                {
                    WorldUIMainCVBuy.Instance.SetBtnActive(false, tempCVShowBuy.airCraftInfoId);
                }
            }
        }
        else
        {
            //设置购买航母
            SetBuyCv(tempCVShowBuy);
        }
    }

    /// <summary>
    /// The id is not used; any add or delete rebuilds the grid and gold carriers.
    /// </summary>
    private void DeleteCV(int infoid)
    {
        ChangeBuyAndUpFun();
    }

    /// <summary>
    /// 改变解锁航母的界面
    /// </summary>
    /// <param name="info"></param>
    private void ChangeBuyAndUpCVFun(S2CAirCraftCarrier info)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        if (info != null)
        {
            var cvBuyWay = ExlField_CVData.GetCvBuyWay(info.infoId);
            // Only buy ways 3 and 4 trigger a rebuild; other updates and a null info are ignored.
            if (cvBuyWay == 3 || cvBuyWay == 4)
            {
                ChangeBuyAndUpFun();
            }
        }
    }

    /// <summary>
    /// 设置航母（购买阶段）
    /// </summary>
    private void SetBuyCv(S2CAirCraftShowBuy buyInfo)
    {
        // buyCV is created once and then reused, at the same spot and with the same name as
        // GoldCV.
        if (buyCV == null)
        {
            buyCV = GetFreeCVControl(false);
        }
        if (buyCV == null)
        {
            return;
        }
        buyCV.name = "GoldCVPrant";
        buyCV.transform.localPosition = new Vector3(25.5f, 3f, -23f);
        buyCV.SetRes(1, buyInfo.airCraftInfoId);

        // buyTime is compared with server time in seconds (milliseconds / 1000), so it is an
        // absolute end time; a value of 0, or one already past, hides the carrier.
        if (buyInfo.buyTime > 0 && buyInfo.buyTime > Game.GetServerTimeMilliseconds() / 1000)
        {
            // Remaining seconds: for example, buyTime 1000 with server time 940000 ms gives 1000 −
            // 940 = 60. This is the only SetGoldCV call in the class that passes true as its last
            // argument.
            buyCV.SetGoldCV(true, buyInfo.airCraftInfoId, (int)(buyInfo.buyTime - Game.GetServerTimeMilliseconds() / 1000), true);
            buyCV.SetResActive(true);
        }
        else
        {
            buyCV.SetGoldCV(false, buyInfo.airCraftInfoId, 0, false);
            buyCV.SetResActive(false);
        }
    }

    #endregion 直接解锁(改变航母新接口直接购买解锁)
}
