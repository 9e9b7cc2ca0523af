/*
 * Shows the defence of an allied player's base as a list of rows: one defender row, one prepare
 * row and one row per supporting march, with a troop count label and a reinforce button.
 * InitWorldAllianceArmy stores the ids and the defender formation, works out the capacity and sets
 * the location label. The rows are built only when the EmbassyReinforcesSuccess event delivers the
 * march list to PlayerReinforcesSuccess. That handler hides every row, then reactivates or creates
 * rows from a pool. SetAllNumLabel then totals the visible rows, and ClickReinForce hands the
 * stored state to WorldSupportArmyUI.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class WorldAllianceArmyUI : ComponentBase
{
    public UILabel Name;
    public UILabel Location;
    public GameObject AllianceWarListParent;
    public UIScrollView SV;
    public UILabel RallyCountLab;
    public UIButton ReinForceBtn;
    public UILabel ReinForceBtnLabel;

    /// <summary>
    /// Loaded once in Awake and instantiated for every row, including the defender and prepare
    /// rows.
    /// </summary>
    private GameObject EmbassyListPerfab;

    private long RoleId;
    private long UserID;
    private PBPoint Point = new PBPoint();
    private S2CDefendWarshipFormation Defencer;
    private List<PBMarchInfo> MarchInfo = new List<PBMarchInfo>();

    /// <summary>
    /// Pool of march rows: ClearTransform only hides them, and GetFreeList brings back the first
    /// hidden one before any new row is created.
    /// </summary>
    private List<HallRallyItemList> rallylist = new List<HallRallyItemList>();

    private GameObject DefenderObj;
    private GameObject DefenderPrePareObj;
    /// <summary>
    /// Recomputed from zero on every SetAllNumLabel call, as the ship total of visible march rows
    /// that do not carry ContainAC.
    /// </summary>
    private int JoinRallyCount = 0;
    private int AllArmy = 0;
    string Blue = "[0F87DA]";
    string Green = "[45F72E]";

    private void Awake()
    {
        // The button starts disabled and is enabled only once AddDefenceForces runs.
        SetBtnFalse();
        EmbassyListPerfab = GameAssetCache.LoadPrefab("Prefabs/DockArti/HallRallyItemList", false, true) as GameObject;
    }
    S2CDefendWarshipFormation currDefencer = null;
    public void InitWorldAllianceArmy(long roleid, long userid, string name, S2CDefendWarshipFormation defencer)
    {
        RoleId = roleid;
        UserID = userid;
        Name.text = name;
        currDefencer = defencer;
        AddDefenceForces(currDefencer);
    }

    void Start()
    {
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.EmbassyReinforcesSuccess += PlayerReinforcesSuccess;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.EmbassyReinforcesSuccess -= PlayerReinforcesSuccess;
    }

    void ClearTransform()
    {
        if (DefenderObj != null)
        {
            DefenderObj.SetActive(false);
        }
        if (DefenderPrePareObj != null)
        {
            DefenderPrePareObj.SetActive(false);
        }

        foreach (HallRallyItemList item in rallylist)
        {
           item.gameObject.SetActive(false);
        }
    }

    void AddDefenceForces(S2CDefendWarshipFormation Defencer)
    {
        ReinForceBtn.isEnabled = true;
        ReinForceBtnLabel.color = Color.white;
        this.Defencer = Defencer;
        // Integer arithmetic that multiplies before it divides, so the percentage keeps its
        // precision until the last step. Example: command value 100 and buffer 119 of 20 give 120;
        // buffer 54 of 5000 gives 120 * 15000 / 10000 = 180; times 6 gives 1080.
        AllArmy = (ExlField_CVData.GetCommandRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level) + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 119)) * (10000 + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 54)) / 10000 * 6;
        Point = Defencer.defendPoint;
        // Converts land coordinates to view coordinates for the underlined label; the raw land
        // point stays in Point for ClickPosition.
        WorldUnit unit = World.TransformLandToViewUnit(Point.x, Point.y);
        string str = "[u]X:" + unit.x + " Y:" + unit.y + "[/u]";
        Location.text = str;

        // With zero reinforce capacity the button is greyed out and a message is pushed; any other
        // value leaves it enabled.
        if (Defencer.reinforceCapacity == 0)
        {
            SetBtnFalse();
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120034);
        }
    }

    void PlayerReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        this.MarchInfo = MarchInfo;
        int index = 0;
       
        // Every row is hidden first, so rows left over from a longer earlier list stay hidden when
        // this list is shorter.
        ClearTransform();

        // Without a defender formation the rows stay hidden and the count label is not updated.
        if (Defencer == null)
        {
            return;
        }
        if (DefenderObj == null)
        {
            DefenderObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
        }
        else
        {
            DefenderObj.SetActive(true);

        }
        // Rows are named by position: 0 for the defender, 1 for the prepare row, and 2 onward for
        // the marches in list order.
        ResetItemName(DefenderObj, index);
        index++;
        HallRallyItemList defenderItem = DefenderObj.GetComponent<HallRallyItemList>();
        defenderItem.InitDefender(Defencer);

        if (DefenderPrePareObj == null)
        {
            DefenderPrePareObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
        }
        else 
        {
            DefenderPrePareObj.SetActive(true);

        }
        ResetItemName(DefenderPrePareObj, index);
        index++;
        HallRallyItemList prepareItem = DefenderPrePareObj.GetComponent<HallRallyItemList>();
        prepareItem.InitPrepare(Defencer);

        foreach (PBMarchInfo item in MarchInfo)
        {
            HallRallyItemList list = GetFreeList();
            if (list == null)
            {
                GameObject obj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
                ResetItemName(obj, index);
                index++;
                list = obj.GetComponent<HallRallyItemList>();
                rallylist.Add(list);
            }
            else 
            {
                ResetItemName(list.gameObject, index);
                index++;
            }
            list.InitSupportedMarch(item);
            // A march owned by the local role disables the button, and it stays disabled until
            // AddDefenceForces runs again.
            if (item.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                SetBtnFalse();
            }
        }

        SetAllNumLabel();
        // Both the table and the scroll view are repositioned late, after rows have been shown,
        // hidden or added this frame.
        AllianceWarListParent.GetComponent<UITable>().RepositionLate();
        SV.RepositionLate();
    }

    void SetBtnFalse()
    {
        ReinForceBtn.isEnabled = false;
        ReinForceBtnLabel.color = Color.gray;
    }

    /// <summary>
    /// Returns the row already activated, or null when every pooled row is in use; the caller must
    /// then create and pool a new one.
    /// </summary>
    HallRallyItemList GetFreeList()
    {
        foreach (HallRallyItemList item in rallylist)
        {
            if (item.gameObject.activeSelf == false)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
        return null;
    }

    void SetAllNumLabel()
    {
        int DefendercurArmy = 0;

        JoinRallyCount = 0;

        // The defender row's ship count is the base, and march rows with ContainAC are added to
        // it.
        if (DefenderObj != null && DefenderObj.activeSelf)
        {
            DefendercurArmy = DefenderObj.GetComponent<HallRallyItemList>().AllShipsNum;
        }
        // This walks all pooled rows and skips hidden ones, so only visible rows are counted.
        foreach (HallRallyItemList item in rallylist)
        {
            if (!item.gameObject.activeSelf)
            {
                continue;
            }

            if (item.ContainAC)
            {
                DefendercurArmy += item.AllShipsNum;
            }
            else
            {
                JoinRallyCount += item.AllShipsNum;
            }
        }
        // Example: defender 300, no reinforcements and capacity 1080 give "300[-]/1080".
        // Reinforcements of 200 with a reinforceCapacity of 50 add a blue "+200" and a blue "+300"
        // (50 * 6).
        if(JoinRallyCount == 0)
        {
            RallyCountLab.text = DefendercurArmy.ToString() + "[-]/" + AllArmy.ToString();
        }
        else
        {
            RallyCountLab.text = DefendercurArmy.ToString() + Blue + "+" + JoinRallyCount.ToString() +"[-]/" + AllArmy.ToString() + Blue + "+" + Defencer.reinforceCapacity * 6;
        }
        
        // When the prepare row is visible, this text replaces the one written above and adds a
        // green prepare count and a green prepareCapacity * 6 segment.
        if (DefenderPrePareObj != null && DefenderPrePareObj.activeSelf)
        {
            if(JoinRallyCount == 0)
            {
                RallyCountLab.text = DefendercurArmy.ToString() + Green + "+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-][-]/" + AllArmy.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + "[-]";
            }
            else 
            {
                RallyCountLab.text = DefendercurArmy.ToString() + Green + "+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-]" + Blue + "+" + JoinRallyCount.ToString() +"[-]/" + AllArmy.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + "[-]" + Blue + "+" + Defencer.reinforceCapacity * 6;
            }
        }
    }

    /// <summary>
    /// Pads to two digits: index 3 gives "HallRallyItemList03" and index 12 gives
    /// "HallRallyItemList12".
    /// </summary>
    private void ResetItemName(GameObject obj, int index)
    {
        if (index < 10)
        {
            obj.name = "HallRallyItemList0" + index;
        }
        else
        {
            obj.name = "HallRallyItemList" + index;
        }
    }

    /// <summary>
    /// Closes the open panels and switches to the world scene if needed, then moves to the stored
    /// land point.
    /// </summary>
    public void ClickPosition()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null);
        }

        World.Instance.GotoPositionByLand(Point.x, Point.y);
    }

    public void ClickReinForce()
    {
        // Reinforcing needs the ArtiDock building unlocked; otherwise a single-button message is
        // shown with CenterCityUI as its action, and nothing opens.
        if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {

            MessageCase info = new MessageCase();
            info.ShowSingleBtn(ExlDataMgr.GetText(3937), WorldUIMain.Instance.CenterCityUI);

            return;
        }
        // The result is cast to WorldSupportArmyUI, so this prefab path must carry that component;
        // a null result just returns.
        ComponentBase com = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportArmyUI", 0, 0);
        if (com == null)
        {
            return;
        }
        (com as WorldSupportArmyUI).InitSupportArmyUI(Defencer, MarchInfo, Name.text, RoleId, UserID, Point);
    }

    public void CloseUIWindow()
    {
        // Clears the IsClickShipHelpBtn flag on Game before the window closes.
        Singleton<Game>.Instance.IsClickShipHelpBtn = false;
        WorldUIMain.Instance.CloseUIWindow();
    }
}
