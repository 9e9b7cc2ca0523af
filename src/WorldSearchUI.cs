/*
 * Handles coordinate entry. The player types view coordinates, and OnGoto checks them, passes the
 * matching unit coordinates to the callback given to Init, then closes the window. Errors are
 * shown as messages and keep the window open.
 */
using UnityEngine;

public class WorldSearchUI : ComponentBase {
    public UIInput xInput;
    public UIInput yInput;

    public UILabel BtnLabel;

    private WorldSearchDel WorldSearchEvt;
    public delegate void WorldSearchDel(int x, int y);

    public void Init(WorldSearchDel del, string btnName) {
        WorldSearchEvt = del;
        BtnLabel.text = btnName;
    }

    void OnEnable() {
        xInput.value = string.Empty;
        yInput.value = string.Empty;
    }

    void OnGoto() {
        if (!string.IsNullOrEmpty(xInput.value) && !string.IsNullOrEmpty(yInput.value)) {
            int x = -1;
            int y = -1;
            if (!int.TryParse(xInput.value, out x) || !int.TryParse(yInput.value, out y)) {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127015);
                return;
            }

            // The accepted range is 1 to 1024 for x and 1 to 2048 for y.
            if (x <= 0 || x > 1024 || y <= 0 || y > 2048) {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127016);
                return;
            }

            // The own-city check is skipped when the button carries text 1072; otherwise a search
            // for the player's own city is rejected.
            if (BtnLabel.text != ExlDataMgr.GetText(1072)) {
                if (GetSelfPostion(x, y)) {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127017);
                    return;
                }
            }

            if (WorldSearchEvt != null) {
                WorldUnit unit = World.TransformViewUnitToUnit(x, y);
                WorldSearchEvt(unit.x, unit.y);
            }

            WorldUIMain.Instance.CloseWindowsBase(null);
        }
        else {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127018);
        }
    }

    /// <summary>
    /// Converts view coordinates to unit and then land coordinates and compares them with the
    /// player's city point.
    /// </summary>
    private bool GetSelfPostion(int x, int y) {
        WorldUnit unit = World.TransformViewUnitToUnit(x, y);
        WorldUnit land = World.TransformUnitToLand(unit.x, unit.y);
        if (land.x.Equals(Singleton<Game>.Instance.ClientRoleInfo.point.x)
            && land.y.Equals(Singleton<Game>.Instance.ClientRoleInfo.point.y)) {
            return true;
        }
        return false;
    }

    public void CloseUIWindow() {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
