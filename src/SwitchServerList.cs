/*
 * Renders one entry in the server list and handles switching to it. Init finds the player's role
 * on that server, marks the entry as current when that role is the logged-in one, and styles it as
 * recommended or ordinary. From info.state it derives ServerState: 1 with a role gives 2, 1
 * without gives 1, and 2 gives 3. Clicking a non-current entry not in state 3 opens a
 * confirmation, and confirming resets the game and loads the Login scene.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class SwitchServerList : MonoBehaviour {
    public UILabel ServerIdLab;
    public UILabel ServerNameLab;
    public UISprite curServerFlagSpr;
    public GameObject isNewServerFlag;
    public UISprite ServerStateSpr;

    public GameObject ServerHaveRoleBg;
    int ServerId;
    int ServerState;//0:等待服务器状态 1：服务器前往状态 2：有角色前往服务器 3:维护服务器

    bool isCurServer;
    
    PBServerInfo serverInfo;
    PBUserRole roleInfo;
    GameObject windowsObj;

    public void Init(PBServerInfo info, List<PBUserRole> roles)
    {
        serverInfo = info;
        ServerId = info.server_id;
        ServerNameLab.text = info.server_name;
        // The label is offset from the id; for example, server_id 1005 shows as S5.
        ServerIdLab.text = "S" + (serverInfo.server_id - 1000);
        roleInfo = null;

        GameDebug.Log("  SwitchServerList Init.PBServerInfo  :" + info + ",,,PBUserRole roles :" + (roles != null ? roles.Count : 0));

        if (roles != null)
        {
            for (int i = 0; i < roles.Count; i++)
            {
                GameDebug.Log("  SwitchServerList serverInfo.server_id :" + serverInfo.server_id + ",,,roles[i].server_id==" + roles[i].server_id);
                // The first role whose server_id matches wins; later matches are ignored.
                if (roles[i].server_id == serverInfo.server_id)
                {
                    roleInfo = roles[i];
                    break;
                }
            }
        }

        //下面是构造ui状态
        isCurServer = false;
        // A role on this server alone is not enough; it must be the role currently logged in.
        if (roleInfo != null && Singleton<Game>.Instance.ClientRoleInfo.role_id == roleInfo.role_id)
        {
            isCurServer = true;
        }
        else
        {
            isCurServer = false;
        }

        if (info.is_recommend == 1)
        {

            NewServerShow();
        }
        else
        {
            CommonServerShow();
        }
        // Any other state value leaves ServerState and the state sprite as they were.
        if (info.state == 1)
        {
            ServerStateSpr.spriteName = "FWQ_lv";
            if (roleInfo != null && roleInfo.role_id > 0)
            {
                ServerState = 2;
                ServerHaveRoleBg.gameObject.SetActive(true);
            }
            else if (roleInfo == null || roleInfo.role_id == 0)
            {
                ServerState = 1;
                ServerHaveRoleBg.gameObject.SetActive(false);
            }
        }
        else if (info.state == 2)
        {
            ServerState = 3;
            // This runs after the recommended or common styling, so its grey colour (all channels
            // 142/255) and hidden flags override that styling.
            MaintenanceServerShow();
        }
    }

    void MaintenanceServerShow()
    {
        ServerStateSpr.spriteName = "FWQ_hong";
        ServerNameLab.color = new Color(142.0f / 255, 142.0f / 255, 142.0f / 255);
        ServerIdLab.color = new Color(142.0f / 255, 142.0f / 255, 142.0f / 255);
        curServerFlagSpr.gameObject.SetActive(false);
        isNewServerFlag.SetActive(false);
    }

    void NewServerShow()
    {
        if (isCurServer)
        {
            curServerFlagSpr.gameObject.SetActive(true);
            isNewServerFlag.SetActive(true);
            ServerNameLab.color = new Color(142.0f / 255, 232.0f / 255, 1);
            ServerIdLab.color = new Color(142.0f / 255, 232.0f / 255, 1);
        }
        else
        {
            curServerFlagSpr.gameObject.SetActive(false);
            isNewServerFlag.SetActive(true);
            ServerNameLab.color = new Color(1, 208.0f / 255, 53.0f / 255);
            ServerIdLab.color = new Color(1, 208.0f / 255, 53.0f / 255);
        }
    }

    void CommonServerShow()
    {
        if (isCurServer)
        {
            curServerFlagSpr.gameObject.SetActive(true);
            isNewServerFlag.SetActive(false);
            ServerNameLab.color = new Color(142.0f / 255, 232.0f / 255, 1);
            ServerIdLab.color = new Color(142.0f / 255, 232.0f / 255, 1);
        }
        else
        {
            curServerFlagSpr.gameObject.SetActive(false);
            isNewServerFlag.SetActive(false);
            ServerNameLab.color = new Color(142.0f / 255, 232.0f / 255, 1);
            ServerIdLab.color = new Color(142.0f / 255, 232.0f / 255, 1);
        }
    }


    /// <summary>
    /// The current server does nothing and state 3 is blocked; states 0, 1 and 2 all go on to the
    /// confirmation.
    /// </summary>
    void OnClick()
    {
        //部分状态不能前往
        if (!isCurServer)
        {
            if (ServerState == 3)
                return;
            else
                GoToOtherServer();
        }
    }


    void GoToOtherServer()
    {
        MessageCase msg = new MessageCase();
        windowsObj = msg.Show(string.Format(ExlDataMgr.GetText(2000167), serverInfo.server_name),
            WorldUIMain.Instance.CenterCityUI,
            OnClickOK2,
            OnClickCancel2
            );
    }

    /// <summary>
    /// The switch flags and target ids are written after ClearLocalData_bw and InitGame_bw, so they
    /// keep the values set here when Login loads, whatever those calls reset. The last-login
    /// address is blanked alongside them.
    /// </summary>
    void OnClickOK2(object obj)
    {
        GameSendMsg.C2SSwitchServer();
        Singleton<Game>.Instance._EnterGamed = false;
        Singleton<Game>.Instance.ClearLocalData_bw();
        Singleton<Game>.Instance.InitGame_bw();
        Singleton<Game>.Instance.IsOnClickSwtichServer = true;
        Singleton<Game>.Instance.IsOnClickFBAccount = false;
        Singleton<Game>.Instance.LastLoginServerIp = "";
        Singleton<Game>.Instance.LastLoginServerPort = "";
        Singleton<Game>.Instance.SwitchServerId = serverInfo.server_id;
        Singleton<Game>.Instance._ServerID = serverInfo.server_id;

        Application.LoadLevelAsync("Login");
    }
    /// <summary>
    /// Destroys the confirmation window that MessageCase.Show returned, if one was kept.
    /// </summary>
    void OnClickCancel2(object obj)
    {
        if (windowsObj != null)
        {
            Destroy(windowsObj.gameObject);
        }
    }
}
