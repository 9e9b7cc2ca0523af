/*
 * Drives three dock selection UI pieces from spreadsheet rows looked up through ExlDataMgr.
 * DockSelectACPlaneList fills one aircraft slot, either from a plane record or from a bare id and
 * level. On click it opens either a deployment window with a computed plane cap or a plane info
 * window. DockSelectShip loads fifteen ship rows into its DockSelectShipList children, starting at
 * the group of the given ship, and after each scroll drag reads the first child's x position to
 * label the three ships in view. Each DockSelectShipList counts as unlocked when the barrack list
 * holds its id, and clicking an unlocked one opens the ship number window with context passed down
 * from DockSelectShip.
 */
using net_pb;
using UnityEngine;

public class DockSelectACPlaneList : MonoBehaviour
{
    public int Grid;
    public UISprite QualityBg;
    public UITexture Icon;
    public UILabel Num;
    public UISprite Quality;
    public UILabel NoAir;
	/// <summary>
	/// Gates OnClick: when false the slot ignores clicks entirely.
	/// </summary>
	public bool IfShowWindow;
    public UISprite noairSprite;
    private S2CAirCraftCarrier AC;
    private DockSelectAC Parent;
    private PBPlaneInfo curPlane;
    /// <summary>
    /// Set only by InitPlaneInPirate; zero is the unset value that makes PveOnClickThis return
    /// early.
    /// </summary>
    private int curPlaneId;
    private int curLevel;
    public bool isPve = false;//知否pve模式打开
    /// <summary>
    /// Shows a carrier slot for the given plane, or the empty placeholder when plane is null; AC is
    /// kept for OnClick and left null when the slot has no carrier context.
    /// </summary>
    public void InitPlaneList(PBPlaneInfo plane, bool showWindow = false, S2CAirCraftCarrier AC = null)
    {
        if (plane != null)
            GameDebug.Log("keyvalue "+plane.plane_id);
        curPlane = plane;
        this.AC = AC;
        IfShowWindow = showWindow;
        // A slot not meant to open a window has its collider turned off so it receives no clicks;
        // this method never turns it back on.
        if (!showWindow)
        {
            if (this.gameObject != null)
                this.gameObject.GetComponent<BoxCollider>().enabled = false;
            else
                return;
        }
        // Empty slot: hide the level and quality, show the placeholder and reset the background
        // tint.
        if (plane == null)
        {
            Icon.mainTexture = null;
            Num.gameObject.SetActive(false);
            Quality.gameObject.SetActive(false);
            NoAir.gameObject.SetActive(true);
            QualityBg.color = Color.white;
            return;
        }
        ExlRow line = ExlDataMgr.AirPlane.GetRowById(plane.plane_id);
        // If the plane id has no row, nothing is updated and the slot keeps whatever it showed
        // before.
        if (line != null)
        {
            Num.gameObject.SetActive(true);
            Quality.gameObject.SetActive(true);
            NoAir.gameObject.SetActive(false);
            Icon.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_AirPlane.ChipRes).ToString(), true, true, true, true, true, null, null);

            QualityBg.color = AirItemList.GetqualityLineIcon((int)line.GetRowField(ExlField_AirPlane.PlaneQuality));
            // Label is a localized prefix followed by the plane level, tinted by quality.
            Num.text = ExlDataMgr.GetText(2000173) + plane.level;
            int qua = (int)line.GetRowField(ExlField_AirPlane.PlaneQuality);
            Num.color = AirItemList.GetqualityLineIcon(qua);
            Quality.spriteName = Game.DockMgr.GetqualityIcon(qua);
        }
    }
    /// <summary>
    /// Fills the slot from a raw plane id and level instead of a plane record, remembering both for
    /// PveOnClickThis.
    /// </summary>
    public void InitPlaneInPirate(int PlaneID, int level)
    {
        curPlaneId = PlaneID;
        curLevel = level;
        ExlRow line = ExlDataMgr.AirPlane.GetRowById(PlaneID);
        if (line != null)
        {
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
            Num.gameObject.SetActive(true);
            Quality.gameObject.SetActive(true);
            NoAir.gameObject.SetActive(false);
            Icon.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_AirPlane.ChipRes).ToString(), true, true, true, true, true, null, null);
            QualityBg.color = AirItemList.GetqualityLineIcon((int)line.GetRowField(ExlField_AirPlane.PlaneQuality));
            Num.text = ExlDataMgr.GetText(2000173) + level;
            int qua = (int)line.GetRowField(ExlField_AirPlane.PlaneQuality);
            Num.color = AirItemList.GetqualityLineIcon(qua);
            Quality.spriteName = Game.DockMgr.GetqualityIcon(qua);
            // The quality sprite is hidden after being set because stars, added under the same
            // parent, show the quality instead.
            Quality.gameObject.SetActive(false);
            PlaneStarsManager.AddPlanStarsByPlaneId(PlaneID, 28, this.Quality.transform.parent.gameObject, new Vector2(-4.1f, -39.77f), 0.8f);
            ShiporAirDes des = this.gameObject.GetComponent<ShiporAirDes>();
            if (des != null)
                des.des = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            // Turns off the deployment path of OnClick for this slot.
            this.IfShowWindow = false;
        }
        else
        {
            // Unknown id: disable clicks, show the chip placeholder sprite and zero stars.
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            Num.gameObject.SetActive(false);
            Quality.gameObject.SetActive(false);
            NoAir.gameObject.SetActive(true);
            Icon.mainTexture = null;
            noairSprite.spriteName = "FJ-feijixinpian";
            PlaneStarsManager.AddPlanStars(0, 28, this.Quality.transform.parent.gameObject, new Vector2(-4.1f, -39.77f), 0.8f);
        }
    }
    public void InitPlaneParent(DockSelectAC parent)
    {
        Parent = parent;
    }
    /// <summary>
    /// Opens the deployment window for this slot, or pushes a message when there is no carrier or
    /// nothing to deploy.
    /// </summary>
    public void OnClick()
    {
		if (!IfShowWindow)
			return;
        if (AC == null)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120019);
        }
        else
        {
            // An empty slot with no planes owned at all has nothing to offer, so the window is not
            // opened.
            if (NoAir.gameObject.activeSelf && Game.AirPlaneMgr.AirPlaneList.Count == 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
                return;
            }
            else
            {
                ComponentBase win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel");
                CVPlaneDeployUI ui = (CVPlaneDeployUI)win;
				// Cap is (command value + command buffer + boost) scaled by (10000 + bonus) /
				// 10000, times 6, in integer math; e.g. base 5 with bonus 2000 gives
				// 5*12000/10000*6 = 36, while base 3 with bonus 1000 gives 33000/10000 = 3, so 18.
				int maxnum = (ExlField_CVData.GetCommandRealValue(AC.infoId, AC.level) + ExlField_CVData.GetAddBuffer(AC.infoId, (int)PBBufferType.DUOJIZHANJI) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)PBRoleBoosts.AIRCOMMAND)) * (10000 + ExlField_CVData.GetAddBuffer(AC.infoId, (int)PBBufferType.TAKEPLANENUM) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)PBRoleBoosts.BOOST_POINT53))/10000*6;
                ui.Init(Grid, AC.produceId, curPlane, maxnum);
                // In carrier states 4 and 5 the window opens with its buttons disabled.
                if (AC.state == 4 || AC.state == 5)
                {
                    ui.SetBtnsFalse();
                }
            }
        }
    }
    //点击飞机查看修改
    public void PveOnClickThis()
    {
        if (curPlaneId == 0)
            return;
        int itemcategory = ExlField_Item.GetItemGroup(curPlaneId);
        // Only item group 9 opens the plane info window; other groups do nothing.
        if (itemcategory == 9)
        {
            ComponentBase win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI");
            AirInfoUI ui = (AirInfoUI)win;
            net_pb.PBItem uiPB = new net_pb.PBItem();
            net_pb.PBPlaneInfo plane = new net_pb.PBPlaneInfo();
            plane.level = curLevel;
            plane.plane_id = curPlaneId;
            uiPB.item_id = curPlaneId;
            uiPB.plane = plane;
            ExlRow line = ExlDataMgr.AirPlane.GetRowById(curPlaneId);

            // The info flag is true only for negative item ids.
            bool info = false;
            if (uiPB.item_id < 0)
                info = true;
            else
                info = false;
            isPve = true;
            ui.InitAirInfoState(uiPB, line, 0,info,false,isPve);
            WorldUIMain.Instance.HideWeakGuide();
        }
    }
}

public class DockSelectShip : MonoBehaviour
{
    public UILabel Name1;
    public UILabel Name2;
    public UILabel Name3;
    public UILabel Num1;
    public UILabel Num2;
    public UILabel Num3;
	public UIRepeatScrollView sv;
    public GameObject Tip;
    public UILabel TipLabel;
    public GameObject Effect;
    public GameObject[] EffectChild;
    public UITexture[] Bg;
    public UISprite[] LeftLight;
    public UISprite[] RightLight;
    public UISprite[] LiftLittleBg;
    public UISprite[] RightLittleBg;
    
    private DockFormationInfo Formationinfo;

    public DockSelectShipList[] Children;

    private GameObject ListPrefab;
    private int GridID;
    private int Commond;
    private int State;

    private float PanelX;
    private int Width;
    private int ShipID;
    private int ShipNum;
    /// <summary>
    /// Tint for the first of the three slots when unlocked; Xunyang and QuzhuBg tint the second and
    /// third.
    /// </summary>
    private Color Zhanlie = new Color(234 / 255f, 79 / 255f, 72 / 255f, 1f);
    private Color Xunyang = new Color(83 / 255f, 201 / 255f, 88 / 255f, 1f);
    private Color QuzhuBg = new Color(255 / 255f, 207 / 255f, 3 / 255f, 1f);
	void Awake()
	{
		// Loaded but not used by the code in this class.
		ListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockSelectShipList");
        Tip.SetActive(false);
        Width = 180;
        // -1 matches no group index, so the first SetLabels2 call always redraws.
        State = -1;
        Effect.SetActive(false);
	}
    void Start()
    {
        // Delays the effect by 0.8 seconds after start.
        Invoke("ShowEffect", 0.8f);
    }
    void ShowEffect()
    {
        Effect.SetActive(true);
    }

    /// <summary>
    /// Relabels after each drag; the handler is removed in OnDisable so a disabled view gets no
    /// callbacks.
    /// </summary>
    void OnEnable()
    {
        sv.onDragFinished += SetLabels;
    }

    void OnDisable()
    {
        sv.onDragFinished -= SetLabels;
    }

	public void InitSelectShip(int gridID,DockFormationInfo info, int commond,int shipID)
	{
        Commond = commond;
		GridID = gridID;
        ShipID = shipID;
		Formationinfo = info;
        // Group of three the ship belongs to; e.g. shipID 7 gives (7-1)/3 = 2.
        ShipNum = (shipID - 1) / 3;
		AddShips();
        SetLabels();
	}

	/// <summary>
	/// Walks fifteen ids starting at the group's first id, wrapping past 15; e.g. ShipNum 2 covers
	/// 7..15 then 1..6.
	/// </summary>
	private void AddShips()
    {
        ExlRow line = null;
        int IDStart = ShipNum * 3 + 1;
        int IDEnd = ShipNum * 3 + 16;

        int id = 0;
        int k = 0;
        for (int i = IDStart; i < IDEnd; i++)
        {
            id = i;
            if (id > 15)
                id = id - 15;

            line = ExlDataMgr.Ship.GetRowById(id);
            if (line != null)
            {
                // k advances only on found rows, so missing ids leave no gaps and Children needs
                // one entry per found row.
                Children[k].InitSelectShipList(line, Formationinfo, this, GridID, Commond);
                k++;
            }
        }
    }

	public void CloseUIWindow()
	{
        WorldUIMain.Instance.CloseWindowsBase(null);
        Effect.SetActive(false);
	}

    /// <summary>
    /// Maps the first child's resting x (0, ±100, ±Width) to a group offset from ShipNum; e.g.
    /// ShipNum 2 at x=180 gives 6, wrapped to 1 in SetLabels2, naming ships 4 to 6. Any other x
    /// leaves the labels as they are.
    /// </summary>
    private void SetLabels()
    {
        if (Children[0].transform.localPosition.x == 0)
            SetLabels2(ShipNum);
        else if (Children[0].transform.localPosition.x == Width)
            SetLabels2(4 + ShipNum);
        else if (Children[0].transform.localPosition.x == (100))
            SetLabels2(3 + ShipNum);
        else if (Children[0].transform.localPosition.x == -(100))
            SetLabels2(2 + ShipNum);
        else if (Children[0].transform.localPosition.x == -Width)
            SetLabels2(1 + ShipNum);
    }

    private void SetLabels2(int index)
    {
        // Offsets run up to 4 + 4, so one subtraction of 5 brings any index into 0..4.
        if (index >= 5)
            index -= 5;
        // Same group as last time: skip the redraw.
        if (State == index)
        {
        }
        else
        {
            State = index;
            Name1.text = ExlField_Ship.GetShipName(State * 3 + 1) ;
            Name2.text = ExlField_Ship.GetShipName(State * 3 + 2) ;
            Name3.text = ExlField_Ship.GetShipName(State * 3 + 3) ;
            Num1.text = "+"+GameCoinUtil.ToQianFenHaoString(Formationinfo.GetAllNumByID(State * 3 + 1, GridID, true));
            Num2.text = "+" + GameCoinUtil.ToQianFenHaoString(Formationinfo.GetAllNumByID(State * 3 + 2, GridID, true));
            Num3.text = "+" + GameCoinUtil.ToQianFenHaoString(Formationinfo.GetAllNumByID(State * 3 + 3, GridID, true));
            // The tip is shown only when all three dock checks hold; the text depends on whether
            // this formation is the alert one.
            if (Game.DockMgr.GetGoAllOut() && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0))
            {
                Tip.SetActive(true);
                if (Formationinfo.FormationID == Game.DockMgr.AlertFormationID)
                {
                    TipLabel.text = ExlDataMgr.GetText(2153);
                }
                else
                {
                    TipLabel.text = ExlDataMgr.GetText(2154);
                }
            }
            SetColor(State);
        }

    }

    private void SetColor(int index)
    {
        SetColor2(0,Game.BarrackMgr.GetIfUnlock(index *3 +1));
        SetColor2(1,Game.BarrackMgr.GetIfUnlock(index * 3 + 2));
        SetColor2(2,Game.BarrackMgr.GetIfUnlock(index * 3 + 3));
    }

    /// <summary>
    /// Locked slots get plain white and no effect; unlocked slots take their fixed color by
    /// position.
    /// </summary>
    private void SetColor2(int index,bool unlock)
    {
        if (!unlock)
        {
            Bg[index].color = Color.white;
            LeftLight[index].color = Color.white;
            RightLight[index].color = Color.white;
            LiftLittleBg[index].color = Color.white;
            RightLittleBg[index].color = Color.white;
            EffectChild[index].SetActive(false);
        }
        else
        {
            EffectChild[index].SetActive(true);
            switch (index)
            {
                case 0:
                    Bg[index].color = Zhanlie;
                    LeftLight[index].color = Zhanlie;
                    RightLight[index].color = Zhanlie;
                    LiftLittleBg[index].color = Zhanlie;
                    RightLittleBg[index].color = Zhanlie;
                    break;
                case 1:
                    Bg[index].color = Xunyang;
                    LeftLight[index].color = Xunyang;
                    RightLight[index].color = Xunyang;
                    LiftLittleBg[index].color = Xunyang;
                    RightLittleBg[index].color = Xunyang;
                    break;
                case 2:
                    Bg[index].color = QuzhuBg;
                    LeftLight[index].color = QuzhuBg;
                    RightLight[index].color = QuzhuBg;
                    LiftLittleBg[index].color = QuzhuBg;
                    RightLittleBg[index].color = QuzhuBg;
                    break;
                default:
                    break;
            }
        }
    }

}

public class DockSelectShipList : MonoBehaviour
{
    public UITexture Icon;
    private bool Unlock;
    private DockSelectShip SelectShip;
    private DockFormationInfo Formationinfo;
    public int ID;
    private int GridID;
    private int Commond;
    private DockSelectShipNum Selectshipnum;

    void Awake()
    {
        Unlock = false;
    }

    /// <summary>
    /// Loads the ship icon and keeps the context needed to open DockSelectShipNum on click;
    /// selectshipnum is null when called from DockSelectShip.
    /// </summary>
    public void InitSelectShipList(ExlRow line, DockFormationInfo formationship, DockSelectShip selectship,int gridid,int commond,DockSelectShipNum selectshipnum = null)
    {
        Selectshipnum = selectshipnum;
        string res = line.GetRowField(ExlField_Ship.Res).ToString();

        Icon.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, null);

        ID = (int)line.GetRowField(ExlField_Ship.ShipId);
        
        GridID = gridid;

        Formationinfo = formationship;

        SelectShip = selectship;

        Commond = commond;

        SetNum();
    }

    /// <summary>
    /// Unlocked when any barrack entry has this ship's id; locked icons are drawn black.
    /// </summary>
    private void SetNum()
    {
        Unlock = false;
        foreach (net_pb.S2CTroopInfo line in Game.BarrackMgr.BarrackInfo)
        {
            if (line.id == ID)
            {
                Unlock = true;
                break;
            }
        }
        if (Unlock)
        {
            Icon.color = Color.white;
        }
        else
        {
            Icon.color = Color.black;
        }
    }

    void OnClick()
    {
        // Items built with a DockSelectShipNum ignore clicks.
        if (Selectshipnum != null)
            return;
        if (!Unlock)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120021);
        }
        else
        {
            ComponentBase win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockSelectShipNum");
            DockSelectShipNum ui = (DockSelectShipNum)win;
            ui.InitShipNum(Formationinfo, SelectShip, ID, GridID, Commond);
        }
    }
}
