/*
 * Acts as a clickable rally mark for one role. When clicked, and the player's alliance and
 * ArtiDock level allow it, the mark asks the server for the alliance's rally and defence marches
 * and opens the rally-defence detail window with the reply. The role id comes from InitRoleID,
 * which must be set before any click. Replies arrive through HallWarAllianceMarches while the mark
 * is enabled.
 */
using UnityEngine;
using net_pb;

public class WorldRallyMark : MonoBehaviour {
    private long Roleid = 0;
    private bool SendMsg = false;
    private float SendTime = 0;

    #region 初始化
    public void InitRoleID(long roleid) {
        this.Roleid = roleid;
    }
    #endregion
    #region H函数
    void OnEnable() {
        Singleton<Game>.Instance.HallWarAllianceMarches += S2CAllianceMarches;
    }

    void OnDisable() {
        Singleton<Game>.Instance.HallWarAllianceMarches -= S2CAllianceMarches;
        // Disabling drops any pending request, so a later reply is ignored.
        SendMsg = false;
    }
    #endregion

    /// <summary>
    /// 弹出框
    /// </summary>
    public void OnClick() {
        if (!Game.AlliancesMgr.AllianceState) {
            ShowTips();
            return;
        }
        // The ArtiDock level must reach the Arg1 of config 118; below that, a message shows the
        // needed level.
        int level = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int need = int.Parse(ExlField_GameConfig.GetArg1(118));
        if (level >= need) {
            // A request is only made for roles in the player's own alliance.
            if (Game.AlliancesMgr.isInMyAlliance(Roleid)) {
                GetPVPRally();
            }
        }
        else {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120004, false, need);
        }
        ShowTips();
    }

    private void ShowTips() {

    }
    private void GetPVPRally() {
        // SendMsg blocks duplicate requests until a reply arrives or the 10 s wait runs out, and it
        // makes replies this mark never asked for be ignored.
        if (!SendMsg || Time.realtimeSinceStartup - SendTime >= 10f) {
            SendMsg = true;
            SendTime = Time.realtimeSinceStartup;
            LittleLoading.Open(10);
            GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
        }
    }

    private void S2CAllianceMarches(S2CAllianceMarches Marches) {
        // The loading indicator closes on any reply, even one that was not requested here.
        LittleLoading.Close();
        if (SendMsg) {
            SendMsg = false;
            // Rally marches with a positive pirateId are left out of the count; if nothing
            // remains, no window opens.
            int count = 0;
            foreach (PBMarchInfo item in Marches.rally_marches) {
                if (item.pirateId <= 0) {
                    count++;
                }
            }
            foreach (PBMarchInfo item in Marches.defend_marches) {
                count++;
            }
            if (count == 0) {
                return;
            }
            ComponentBase detail = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldRallyDefenceDetail", 0);
            if (detail == null) {
                return;
            }
            HallOfWarUI ui = (HallOfWarUI)detail;
            ui.InitRallyDefence();
            ui.S2CAllianceMarches(Marches);
        }
    }

}
