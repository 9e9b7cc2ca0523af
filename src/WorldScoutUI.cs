/*
 * Runs the scout confirmation window. Init fills in the target's name, view coordinates, uranium
 * cost and travel time. The cost turns yellow with the Scout button, or red with the Buy button,
 * depending on whether the player has enough uranium. This is rechecked on each resource update
 * while the window is enabled. Costs come from GameConfig row 67.
 */
using UnityEngine;

public class WorldScoutUI : ComponentBase {
    public UILabel Title;
    public UILabel Position;
    public UILabel Cost;
    public UILabel TimeLab;
    /// <summary>
    /// When true, the cost is the fixed Arg3 of row 67 instead of the level-based watchCost.
    /// </summary>
    private bool flag = false;
    private int watchCost;
    public GameObject ScoutBtn;
    public GameObject BueBtn;
    private long RoleID;
    private int x = -1;
    private int y = -1;

    readonly Color Yellow = new Color(1f, 0.7529412f, 0f, 1f);
    readonly Color Red = new Color(0.7607843f, 0.05490196f, 0.0627451f, 1f);

    void OnEnable() {
        Singleton<Game>.Instance.OnResourceUpdate += OnResourceUpdate;
        OnResourceUpdate(0);
    }

    void OnDisable() {
        Singleton<Game>.Instance.OnResourceUpdate -= OnResourceUpdate;
    }

    /// <summary>
    /// The event argument is not used; every resource update rechecks against the current cost.
    /// </summary>
    void OnResourceUpdate(int type) {
        if (flag) {
            
            if (Singleton<Game>.Instance.ClientRoleInfo.uranium < int.Parse(ExlDataMgr.GameConfig.GetRowById(67).GetRowField(ExlField_GameConfig.Arg3).ToString()))
            {
                SetBtn(false);
            } else {
                SetBtn(true);
            }

        } else {
            if (Singleton<Game>.Instance.ClientRoleInfo.uranium < watchCost)
            {
                SetBtn(false);
            } else {
                SetBtn(true);
            }
        }
        
    }

    public void Init(string name, int xx, int yy, int level, bool flag = false, long roleid = 0) {
        this.flag = flag;
        x = xx; y = yy; RoleID = roleid;
        Title.text = name;

        WorldUnit unit = World.TransformUnitToViewUnit(xx, yy);
        Position.text = "X:" + unit.x + "  Y:" + unit.y;
        // The cost is Arg1 plus Arg2 per target level; with Arg1 100, Arg2 20 and level 3 it is
        // 160.
        watchCost = int.Parse(ExlDataMgr.GameConfig.GetRowById(67).GetRowField(ExlField_GameConfig.Arg1).ToString())
            + int.Parse(ExlDataMgr.GameConfig.GetRowById(67).GetRowField(ExlField_GameConfig.Arg2).ToString()) * level;
        Cost.text = flag ? ExlDataMgr.GameConfig.GetRowById(67).GetRowField(ExlField_GameConfig.Arg3).ToString() : watchCost.ToString();

        OnResourceUpdate(0);

        // Travel time runs from the player's city, converted from land to unit coordinates, to the
        // target at the speed in the Arg1 of config 17.
        WorldUnit land = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        int speed = int.Parse(ExlField_GameConfig.GetArg1(17).ToString());
        int time = (int)WorldMarchMgr.GetMoveTotalTime(new Vector2(land.x, land.y), new Vector2(xx, yy), speed);
        TimeLab.text = DateTimeExtend.ToMinuteSecondString(time);


    }


    /// <summary>
    /// 侦查
    /// </summary>
    public void OnScout() {
        // Sends the scout march to the stored unit coordinates and role id, then closes the
        // window.
        GameSendMsg.C2SMarch(WorldMarchEnum.Scout, x, y, RoleID, -1);
        WorldUIMain.Instance.CloseWindowsBase(null);
    }


    public void ClickBueU() {
        ComponentBase item = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemCommon", 0);
        if (item == null) {
            return;
        }
        ItemCommon itemCommon = (ItemCommon)item;
        // Opens the resource item window as a second layer over this one.
        itemCommon.InitItemResources(ItemBox.ResourcesSilver);
        itemCommon.isTwoLayerWindow();
    }


    public void ClickCancleBtn() {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    private void SetBtn(bool temp) {
        if (temp) {
            Cost.color = this.Yellow;
            ScoutBtn.SetActive(true);
            BueBtn.SetActive(false);
        } else {
            Cost.color = this.Red;
            ScoutBtn.SetActive(false);
            BueBtn.SetActive(true);
        }
    }
}
