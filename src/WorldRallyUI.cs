/*
 * Sets up a rally. The player picks a wait duration with radio buttons, and OnRally turns it into
 * seconds and hands the target, duration and rally kind to a formation window. Init must be called
 * with the target and flags before OnRally, and it resets the choice to index 3.
 */
using UnityEngine;
using net_pb;

public class WorldRallyUI : ComponentBase {
    public UIRadioButton[] raidobtns;
    private PBRss rss;
    private bool isWonderRally = false;
    private bool isPVE = false;
    private bool isEnForcementAttack;
    /// <summary>
    /// Index of the selected duration button; index 3 maps to 3600 seconds.
    /// </summary>
    private int type = 3;

    void OnEnable() {
        // Each time the window opens, these two flags return to a city rally until Init sets them
        // again.
        isPVE = false;
        isWonderRally = false;
    }

    public void Init(PBRss rss,bool isWonderRally = false,bool isPVE =false,bool isenForcementAttack = false) {
        type = 3;
        // Only button 3 starts selected, matching type.
        for (int i = 0; i < raidobtns.Length; i++) {
            if (i == type) {
                raidobtns[i].Set(true);
            }
            else {
                raidobtns[i].Set(false);
            }
        }
        this.rss = rss;
        this.isWonderRally = isWonderRally;
        this.isPVE = isPVE;
        this.isEnForcementAttack = isenForcementAttack;
    }

    void OnRally() {
        if (!Game.AlliancesMgr.AllianceState) {
            ErrorBox.InitErrorBox(ExlDataMgr.GetText(204), false, false, -500);
            return;
        }
        WorldUIMain.Instance.CloseWindowsBase(null);

        // Index 0 gives 300 s, 2 gives 1800 s and 5 gives 28800 s; any index outside 0 to 5 leaves
        // sec at 0.
        int sec = 0;
        if (type == 0) {
            sec = 300;
        } else if (type == 1) {
            sec = 600;
        } else if (type == 2) {
            sec = 1800;
        } else if (type == 3) {
            sec = 3600;
        } else if (type == 4) {
            sec = 10800;
        } else if (type == 5) {
            sec = 28800;
        }

        // With several fleet formations the player picks one in the send-formation window. With
        // exactly one, its info window opens directly with formation 0. With none, nothing opens
        // after the window closes.
        if (Game.DockMgr.WarShipFormation.Count > 1) {
            ComponentBase battleFormationRally = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldArmSendFormationUI", 0);
            WorldArmSendFormationUI worldArmSendFormationUI = (WorldArmSendFormationUI)battleFormationRally;

            // A wonder rally takes precedence over PVE when both flags are set, and only the city
            // rally passes isEnForcementAttack.
            if (isWonderRally) {
                worldArmSendFormationUI.InitRally(rss, sec, WorldMarchEnum.QijiRally, 0, false);
            }
            else if (isPVE) {
                worldArmSendFormationUI.InitRally(rss, sec, WorldMarchEnum.PVERally, 0, false);
            }
            else {
                worldArmSendFormationUI.InitRally(rss, sec, WorldMarchEnum.CityRally, 0, isEnForcementAttack);
            }

        }
        if (Game.DockMgr.WarShipFormation.Count == 1) {
            ComponentBase formationInfo = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", 0);
            DockFormationInfo dockFormationInfo = (DockFormationInfo)formationInfo;

            if (isWonderRally) {
                dockFormationInfo.InitRallySendArmy(rss, sec, WorldMarchEnum.QijiRally);
            }
            else if (isPVE) {
                dockFormationInfo.InitRallySendArmy(rss, sec, WorldMarchEnum.PVERally);
            }
            else {
                dockFormationInfo.InitRallySendArmy(rss, sec, WorldMarchEnum.CityRally);
            }

            dockFormationInfo.InitFormationInfo(Game.DockMgr.WarShipFormation[0], 1, true);

        }
    }

    /// <summary>
    /// The radio buttons report their index here.
    /// </summary>
    void OnRadioBtnClick(int id) {
        type = id;
    }

    public void CloseUIWindow() {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

}
