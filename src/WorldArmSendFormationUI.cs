/*
 * Lists the player's warship formations so that one can be chosen and sent on a world march. Init
 * or InitRally first sets the target cell, the march type and the owner ids, then calls
 * AddFormation to build one DockFormationlist row per formation. Below five formations the rows
 * are laid out directly; from five up, a UIWrapContent recycles at most five rows through
 * InitGetItem. Each row gets this component through InitSentFormation, SetFormationID records the
 * chosen formation, and OnMarchGo sends the march request for the current type and closes windows.
 * While the panel is enabled, Game events refresh the formation count label and the world boss
 * tips.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

/*WorldArmSendFormationUI类：控制部队发出列表的情况*/
public class WorldArmSendFormationUI : ComponentBase
{
    public GameObject Parent;
    public UIScrollView FormationPanel;
    public UILabel AdditionCommond;
    public UILabel AddRallyCommond;
    public UILabel AttackBossTime;
    public UILabel AttackBossRefreshTime;
    public UITexture Bg;

    /// <summary>
    /// Stays at its previous value (AttackLand at first) when Init meets an rss type that no branch
    /// handles.
    /// </summary>
    [HideInInspector]
    public WorldMarchEnum type = WorldMarchEnum.AttackLand;
    /// <summary>
    /// Target cell; -1 until Init or InitRally sets it.
    /// </summary>
    [HideInInspector]
    public int xIndex = -1;
    [HideInInspector]
    public int yIndex = -1;
    [HideInInspector]
    public int pirateID;
    private PBRss myRss;

    private List<DockFormationlist> FormationItemList = new List<DockFormationlist>();
    private GameObject FormationList;
    private long roleId;
    private long userId;
    private int FormationID;
    private int RallyTime;
    private UIWrapContent wrapcontent;
    /// <summary>
    /// Formation count at which AddFormation switches to the wrap content, and the most rows
    /// created in that mode; Init also uses it as the lower bound of the resource type range.
    /// </summary>
    private int WrapContentNum = 5;

    private bool isEnForcementAttack = false;
    private int sweepId = 0;

    /// <summary>
    /// Seconds left before Update refreshes the boss tip labels again.
    /// </summary>
    private float CountDown = 0f;

    public UILabel CurrNumLab;

    void Awake()
    {
        // Default formation sent by OnMarchGo until a row calls SetFormationID.
        FormationID = 1;
        FormationList = GameAssetCache.LoadPrefab("Prefabs/Dock/DockFormationlist", false, true) as GameObject;

        // When role data entry 114 equals 1, a first-peace-time request is sent and the flag is
        // set ahead of the reply, which FristPeaceTime handles.
        if (Singleton<Game>.Instance.RoleData[114] == 1)
        {
            GameSendMsg.C2SIsFristPeaceTime();
            DockUI.IsFristPeaceTime = true;
        }
        else
        {
            DockUI.IsFristPeaceTime = false;
        }
    }

    /// <summary>
    /// Returns true while any MoveCity buff in the buff list has an end_time later than the current
    /// server time; the server milliseconds are divided by 1000 so both values are in seconds.
    /// </summary>
    bool IsCityInProtect()
    {
        foreach (PBBoostsLimitCount mInfo in Game.BufferMgr.BuffList)
        {
            if (mInfo.id == (int)ItemEnum.MoveCity)
            {
                long timee = Game.GetServerTimeMilliseconds() / 1000;
                if (timee < mInfo.end_time)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.MoveInWorld += FinishShow;
        Singleton<Game>.Instance.IsFristPeaceTime += FristPeaceTime;
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState += FormationChangState;

        // The wrap content exists only after AddFormation has run with five or more formations;
        // this re-subscribes the handler that OnDisable removed.
        if (wrapcontent != null)
        {
            wrapcontent.onInitializeItem += InitGetItem;
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MoveInWorld -= FinishShow;
        Singleton<Game>.Instance.IsFristPeaceTime -= FristPeaceTime;
        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState -= FormationChangState;

        if (wrapcontent != null)
        {
            wrapcontent.onInitializeItem -= InitGetItem;
        }
     }

    void InitGetItem(GameObject go, int wapindex, int realindex)
    {
        // The wrap content's indices run from 0 down to minIndex, so negating gives the list
        // position: realindex -3 maps to formation 3.
        int realIndex = -realindex;

        // Skips positions the wrap content reaches beyond the formation list, leaving that row as
        // it was.
        if (realIndex < 0 || realIndex >= Game.DockMgr.WarShipFormation.Count)
        {
            return;
        }

        DockFormationlist dock = go.GetComponent<DockFormationlist>();
        // Passes formationId - 1 as the row index, the same value AddFormation uses when it
        // rebinds rows while the wrap content exists.
        dock.InitFormationList(Game.DockMgr.WarShipFormation[realIndex], true, true, Game.DockMgr.WarShipFormation[realIndex].formationId - 1,isEnForcementAttack, sweepId);
        dock.InitSentFormation(this);
    }

    void Update()
    {
        // Runs only while both boss labels are shown; the tips are refreshed once per second of
        // real time and the countdown is then reset to 1.
        if (AttackBossTime.gameObject.activeSelf && AttackBossRefreshTime.gameObject.activeSelf)
        {
            if (CountDown <= 0f)
            {
                CountDown = 1f;
                SetAttackBossTips();
            }
            else
            {
                CountDown -= RealTime.deltaTime;
            }
        }
    }

    private void FristPeaceTime(int index)
    {
        // Example: index 1, dock level 3 and a configured level of 5 set the flag true; index 0 or
        // a dock level of 5 or more set it false.
        if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2((int)ConfigArg.First).ToString()))
        {
            DockUI.IsFristPeaceTime = true;
        }
        else
        {
            DockUI.IsFristPeaceTime = false;
        }
    }

    public void FinishShow()
    {
        // Called on the MoveInWorld event and closes the base window.
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /*部队派遣，打开准备派发列表*/
    public void Init(PBRss rss, int x, int y, int pirateid = 0,bool attack=false,bool isenForcementAttack=false,int useMoppingUpItemId = 0)
    {
        isEnForcementAttack = isenForcementAttack;
        sweepId = useMoppingUpItemId;

        myRss = rss;
        xIndex = x;
        yIndex = y;
        pirateID = pirateid;
        // A null rss means an empty land cell to occupy; any other rss sets the march type from
        // its numeric type.
        if (rss == null)
        {
            type = WorldMarchEnum.OccupyLand;
        }
        else if (rss.type == 5)
        {
            type = WorldMarchEnum.AttackCity;
        }
        else if (rss.type == 4)
        {
            type = WorldMarchEnum.QijiRally;
        }
        else if (rss.type == 6)
        {
            type = WorldMarchEnum.AttackLand;
        }
        else if (rss.type == 101)
        {
            type = WorldMarchEnum.LittleWonder;
        }
        else if (rss.type == 102)
        {
            type = WorldMarchEnum.WorldBoss;
        }
        else if (rss.type == 105)
        {
            type = WorldMarchEnum.AllianceBoss;
        }
        else if (rss.type == 11)
        {
            // Pirate lookup keys join unit x and y with a "_" between, so for example (1, 23) and
            // (12, 3) give keys of their own.
            WorldUnit unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
            PirateData pirate = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y);
            // If no pirate is found, Init returns before the owner ids are set and before
            // AddFormation and the tips run, so the list is not rebuilt.
            if (pirate == null)
            {
                return;
            }
            pirateID = ExlField_PirateData.GetPirateID(pirate.num, pirate.Level);
            type = WorldMarchEnum.PVEAttack;
        }
        else if (rss.type >= WrapContentNum && rss.type <= 10)
        {
            if (attack)
            {
                type = WorldMarchEnum.AttackRes;
            }
            else
            {
                type = WorldMarchEnum.OccupyRes;
            }
        }
        else if (rss.type > 199 && rss.type < 301)
        {
            if(rss.type == 300)
            {
                type = WorldMarchEnum.BattleBermudaRss;
            }
            else
            {
                type = WorldMarchEnum.BattleBermuda;
            }
        }
        // With a null rss, roleId and userId keep whatever values they held before.
        if (rss != null)
        {
            roleId = rss.roleId;
            userId = rss.userId;
        }

        AddFormation(isenForcementAttack);
        SetAttackBossTips();
    }

    public PBRss GetmyRss()
    {
        return myRss;
    }

    public void InitRally(PBRss rss, int time, WorldMarchEnum type, int pirateid = 0, bool isenForcementAttack = false)
    {
        // Unlike Init, which stores x and y as passed, InitRally converts the rss land point to
        // unit coordinates itself.
        WorldUnit unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
        this.xIndex = unit.x;
        this.yIndex = unit.y;
        this.pirateID = pirateid;
        this.type = type;
        this.RallyTime = time;
        this.roleId = rss.roleId;
        this.userId = rss.userId;

        // For a PVE rally the pirate id comes from the pirate at the cell when one is found;
        // otherwise the caller's pirateid is kept.
        if (type == WorldMarchEnum.PVERally)
        {
            PirateData pirate = Game.PirateMgr.GetADictionary("Pirate" + xIndex + "_" + yIndex);
            if (pirate != null)
            {
                pirateID = ExlField_PirateData.GetPirateID(pirate.num, pirate.Level);
            }
        }

        AddFormation(isenForcementAttack);
    }

    /// <summary>
    /// Chooses between a static layout and a recycled layout based on the formation count, reusing
    /// existing rows by position where it can.
    /// </summary>
    public void AddFormation(bool isenForcementAttack)
    {
        if (Game.DockMgr.WarShipFormation.Count < WrapContentNum)
        {
            // Rows beyond the formation count are destroyed from the end: 6 rows and 3 formations
            // remove rows 5, 4 and 3.
            if (FormationItemList.Count > Game.DockMgr.WarShipFormation.Count)
            {
                for (int i = FormationItemList.Count - 1; i >= Game.DockMgr.WarShipFormation.Count; i--)
                {
                    GameObject obj = FormationItemList[i].gameObject;
                    FormationItemList.Remove(FormationItemList[i]);
                    GameObject.DestroyImmediate(obj);
                }
            }

            // Leaving the wrap mode disables the wrap content, detaches its handler and destroys
            // it, so the static positions below are not rearranged afterwards.
            if (wrapcontent != null)
            {
                wrapcontent.SortBasedOnScrollMovement();
                wrapcontent.minIndex = -(Game.DockMgr.WarShipFormation.Count - 1);
                wrapcontent.enabled = false;
                wrapcontent.onInitializeItem -= InitGetItem;

                GameObject.DestroyImmediate(wrapcontent);

            }
            int index = 0;
            for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
            {
                index++;
                if (FormationItemList.Count > i)
                {
                    FormationItemList[i].InitFormationList(Game.DockMgr.WarShipFormation[i], true, true, i, isenForcementAttack);
                    FormationItemList[i].InitSentFormation(this);
                }
                else
                {
                    GameObject item = NGUITools.AddChild(Parent, FormationList);
                    // Rows stack downward 215 units apart: index 1 sits at 0, 2 at -215 and 3 at
                    // -430, each at 0.85 scale.
                    item.transform.localPosition = new Vector3(0, -215 * index + 215, 0);
                    item.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                    item.name = "formation" + Game.DockMgr.WarShipFormation[i].formationId;
                    UIDragScrollView dragView = item.GetComponent<UIDragScrollView>();
                    // Points the row's drag handler at the panel so that dragging a row scrolls
                    // the list.
                    dragView.scrollView = FormationPanel;
                    DockFormationlist dock = item.GetComponent<DockFormationlist>();
                    dock.InitFormationList(Game.DockMgr.WarShipFormation[i], true, true, i,isenForcementAttack);
                    dock.InitSentFormation(this);
                    FormationItemList.Add(dock);
                }
            }
            // Sizes the background to the number of formations laid out.
            SetHeight(index);
            FormationPanel.RepositionLate();
        }
        else 
        {
            int index = 0;

            for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
            {
                index++;
                if (FormationItemList.Count > i)
                {
                    // Without wrap content, rows are bound by position. With it, a row may be
                    // showing any formation, so it is rebound to the formation whose id it already
                    // holds.
                    if (wrapcontent == null)
                    {
                        FormationItemList[i].InitFormationList(Game.DockMgr.WarShipFormation[i], true, true, i,isenForcementAttack);
                        FormationItemList[i].InitSentFormation(this);
                    }
                    else
                    {
                        for (int j = 0; j < Game.DockMgr.WarShipFormation.Count; j++)
                        {
                            if (Game.DockMgr.WarShipFormation[j].formationId == FormationItemList[i].GetFormationId())
                            {
                                FormationItemList[i].InitFormationList(Game.DockMgr.WarShipFormation[j], true, true, Game.DockMgr.WarShipFormation[j].formationId - 1, isenForcementAttack);
                                FormationItemList[i].InitSentFormation(this);
                                break;
                            }
                        }
                    }
                }
                else if (FormationItemList.Count < WrapContentNum)
                {
                    GameObject item = NGUITools.AddChild(Parent, FormationList);
                    item.transform.localPosition = new Vector3(0, -215 * index + 215, 0);
                    item.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                    item.name = "formation" + Game.DockMgr.WarShipFormation[i].formationId;
                    UIDragScrollView dragView = item.GetComponent<UIDragScrollView>();
                    dragView.scrollView = FormationPanel;
                    DockFormationlist dock = item.GetComponent<DockFormationlist>();
                    dock.InitFormationList(Game.DockMgr.WarShipFormation[i], true, true, i,isenForcementAttack);
                    dock.InitSentFormation(this);
                    FormationItemList.Add(dock);
                }
            }

            AdditionCommond.text = ExlDataMgr.GetText(3939);
            AddRallyCommond.text = ExlDataMgr.GetText(3940) + Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)eBufferTpye.WORLD_TIME);

            SetHeight(index);

            if (wrapcontent == null)
            {
                // Indices run from maxIndex 0 down to minIndex: 8 formations give -7 to 0, which
                // InitGetItem negates into list positions.
                wrapcontent = Parent.AddComponent<UIWrapContent>();
                wrapcontent.itemSize = 200;
                wrapcontent.maxIndex = 0;
                wrapcontent.minIndex = -(Game.DockMgr.WarShipFormation.Count - 1);
                wrapcontent.onInitializeItem += InitGetItem;
            }
            else 
            {
                wrapcontent.minIndex = -(Game.DockMgr.WarShipFormation.Count - 1);
                wrapcontent.enabled = true;
            }
        }

        // Both labels are set after either layout; the second adds the WORLD_TIME boost from the
        // role buffers.
        AdditionCommond.text = ExlDataMgr.GetText(3939);
        AddRallyCommond.text = ExlDataMgr.GetText(3940) + Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)eBufferTpye.WORLD_TIME);

        // The count label is refreshed whenever the list is rebuilt.
        UpdateIncreaseNumber();
    }

    /// <summary>
    /// When the ActivityGift module is closed this returns at once and leaves the boss labels as
    /// they are. For a WorldBoss march it clears the command labels and shows both boss labels; for
    /// other types it hides them.
    /// </summary>
    void SetAttackBossTips()
    {
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.ActivityGift))
        {
            return;
        }

        if (type == WorldMarchEnum.WorldBoss)
        {
            AdditionCommond.text = string.Empty;
            AddRallyCommond.text = string.Empty;
            if (!AttackBossTime.gameObject.activeSelf)
            {
                AttackBossTime.gameObject.SetActive(true);
            }
            if (!AttackBossRefreshTime.gameObject.activeSelf)
            {
                AttackBossRefreshTime.gameObject.SetActive(true);
            }
            // Fills the boss text template with the configured time in smart time format and the
            // remaining attack count.
            AttackBossTime.text = string.Format("[CEE9FF]" + ExlDataMgr.GetText(2001332), "[26B433]" + int.Parse(ExlField_GameConfig.GetArg1((int)ConfigArg.WorldBoss)).ToSmartTimeFormatString() + "[-]", "[FF5353]" + Game.WorldBossMgr.GetWorldBossLeftCount() + "[-]");
            AttackBossRefreshTime.text = string.Format("[CEE9FF]" + ExlDataMgr.GetText(2001333), "[FF5353]" + Game.WorldBossMgr.GetWorldBossCDRefreshTime().ToSmartTimeFormatString() + "[-]");
        }
        else
        {
            AttackBossTime.gameObject.SetActive(false);
            AttackBossRefreshTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Repeats the boss tip logic on each formation update, but also hides the boss labels when the
    /// ActivityGift module is closed.
    /// </summary>
    void UpdateOneFormation(S2CWarShipFormation info)
    {
        UpdateIncreaseNumber();

        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.ActivityGift))
        {
            if (AttackBossTime.gameObject.activeSelf)
            {
                AttackBossTime.gameObject.SetActive(false);
            }
            if (AttackBossRefreshTime.gameObject.activeSelf)
            {
                AttackBossRefreshTime.gameObject.SetActive(false);
            }

            return;
        }

        if (type == WorldMarchEnum.WorldBoss)
        {
            AdditionCommond.text = string.Empty;
            AddRallyCommond.text = string.Empty;
            if (!AttackBossTime.gameObject.activeSelf)
            {
                AttackBossTime.gameObject.SetActive(true);
            }
            if (!AttackBossRefreshTime.gameObject.activeSelf)
            {
                AttackBossRefreshTime.gameObject.SetActive(true);
            }
            AttackBossTime.text = string.Format("[CEE9FF]" + ExlDataMgr.GetText(2001332), "[26B433]" + int.Parse(ExlField_GameConfig.GetArg1((int)ConfigArg.WorldBoss)).ToSmartTimeFormatString() + "[-]", "[FF5353]" + Game.WorldBossMgr.GetWorldBossLeftCount() + "[-]");
            AttackBossRefreshTime.text = string.Format("[CEE9FF]" + ExlDataMgr.GetText(2001333), "[FF5353]" + Game.WorldBossMgr.GetWorldBossCDRefreshTime().ToSmartTimeFormatString() + "[-]");
        }
        else
        {
            AttackBossTime.gameObject.SetActive(false);
            AttackBossRefreshTime.gameObject.SetActive(false);
        }
    }

    void UpdateIncreaseNumber()
    {
        // Fills the template with the current formation count and the total from the increase
        // table.
        CurrNumLab.text = string.Format(ExlDataMgr.GetText(2002001), Game.DockMgr.CurrNum(), ExlField_Dormation.GetAllIncreaseNumber());
    }

    void FormationChangState(PBIntKeyValue info)
    {
        UpdateIncreaseNumber();
    }

    /// <summary>
    /// Zero or one formation gives 440, two give 680, and three or more give 800.
    /// </summary>
    void SetHeight(int index)
    {
        if (index == 1 || index == 0)
        {
            Bg.height = 440;
        }
        else if (index == 2)
        {
            Bg.height = 680;
        }
        else
        {
            Bg.height = 800;
        }
    }

    public void SetFormationID(int id)
    {
        FormationID = id;
    }

    /// <summary>
    /// Sends one march request shaped by the current type, then closes windows for every type,
    /// including after a rally error box.
    /// </summary>
    public void OnMarchGo(bool FullShips = true,int useCVEquipSkill = 0,int useMoppingUpItemId = 0)
    {
        if (type == WorldMarchEnum.OccupyLand)
        {
            // Occupying land and little wonder marches send -1 for both owner ids.
            GameSendMsg.C2SMarch(this.type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
        else if (type == WorldMarchEnum.LittleWonder)
        {
            GameSendMsg.C2SMarch(this.type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
        else if (type == WorldMarchEnum.WorldBoss || type == WorldMarchEnum.AllianceBoss)
        {
            // Boss marches put the wonder id where the pirate id normally goes; it is 0 when myRss
            // is null, as after InitRally, which never sets it.
            int wonderId = 0;
            if (myRss != null)
            {
                wonderId = myRss.wonderId;
            }
            GameSendMsg.C2SMarch(this.type, xIndex, yIndex, -1, -1, FormationID, wonderId);
        }
        else if (type == WorldMarchEnum.PVEAttack)
        {
            GameSendMsg.C2SMarch(this.type, xIndex, yIndex, -1, -1, FormationID, pirateID,useMoppingUpItemId:sweepId);
        }
        else if (type == WorldMarchEnum.QijiRally || type == WorldMarchEnum.PVERally || type == WorldMarchEnum.CityRally)
        {
            // A rally other than QijiRally outside an alliance shows an error box and sends
            // nothing, but the window closing below still runs.
            if (Game.AlliancesMgr.AllianceState == false && type != WorldMarchEnum.QijiRally)
            {
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(204), false, false, -500);
            }
            else if (type == WorldMarchEnum.PVERally)
            {
                // A PVE rally with a formation that is not full pushes a message and returns
                // before any window closes.
                if (!FullShips)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127033);
                    return;
                }
                if (Game.AlliancesMgr.AllianceState == false)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120031);
                    return;
                }

                GameSendMsg.C2SMarch(this.type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, RallyTime);
            }
            else
            {
                GameSendMsg.C2SMarch(this.type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, RallyTime);
            }
        }
        else
        {
            // Every other type sends the owner ids and the equip skill; the sweep item id is sent
            // only for PVEAttack.
            GameSendMsg.C2SMarch(this.type, xIndex, yIndex, roleId, userId, FormationID, pirateID,useCVEquipSkill: useCVEquipSkill);
        }

        // These types close only the base window; every other type, including rallies and PVE,
        // closes all windows.
        if (type == WorldMarchEnum.AttackRes || type == WorldMarchEnum.AttackCity || type == WorldMarchEnum.AttackLand || type == WorldMarchEnum.WorldBoss || type == WorldMarchEnum.LittleWonder || type == WorldMarchEnum.QijiRally || type == WorldMarchEnum.AllianceBoss)
        {
            WorldUIMain.Instance.CloseWindowsBase();
        }
        else
        {
            WorldUIMain.Instance.CloseAllWindows();
        }

        // While guide step 28 is active, sending the march advances the guide.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 28)
        {
            Game.C2CGuide();
        }
    }
}
