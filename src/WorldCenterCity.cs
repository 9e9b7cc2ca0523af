/*
 * Manages the centre bar of the world screen: it hides the join-alliance button once the player is
 * in or linked to an alliance, lights a tip while other members have open help requests, and opens
 * resource item panels. OnEnable subscribes the refreshers to alliance and game-entry events on
 * the Game singleton and runs the join-button check once, and OnDisable removes the same handlers.
 * Every resource click handler follows one rule: an open teleport window is destroyed instead of a
 * panel being opened.
 */
using UnityEngine;

public class WorldCenterCity : MonoBehaviour
{
    public GameObject AllianceJoinBtn;
    public GameObject AllianceHelpTips;
    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate += InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceDisMiss += InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceLeave += InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceChangeMember += InitJoinAllianceBtnState;
 
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo += InitAllianceHelpBtnState;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent += InitAllianceHelpBtnState;
        Singleton<Game>.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;
        Singleton<Game>.Instance.AfterEnterGame += InitJoinAllianceBtnState;
        InitJoinAllianceBtnState();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate -= InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceDisMiss -= InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceLeave -= InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceChangeMember -= InitJoinAllianceBtnState;

        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo -= InitAllianceHelpBtnState;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent -= InitAllianceHelpBtnState;
        Singleton<Game>.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
        Singleton<Game>.Instance.AfterEnterGame -= InitJoinAllianceBtnState;
    }
	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Requests alliance help times from the server with four zero arguments and the NORMAL_TIME
    /// type.
    /// </summary>
    void ClickAllianceHelpBtn()
    {
        GameSendMsg.AllianceHelpTime(0, 0, 0, 0, (int)NetMessage.PBGetAllianceHelpTimeType.NORMAL_TIME);
    }

    void HandleAllianceHelpTimeNew(net_pb.PBAllianceHelpInfo helpInfo)
    {
        InitAllianceHelpBtnState();
    }

    /// <summary>
    /// A help counts when it is another role's and its end_time, in seconds, is still ahead of
    /// server time; the tip is hidden first and shown for one or more.
    /// </summary>
    void InitAllianceHelpBtnState()
    {
        AllianceHelpTips.SetActive(false);
        int count = 0;
        foreach(var helpInfo in Game.AlliancesMgr.AllianceInfo.helps)
        {
            if(helpInfo.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id 
                && helpInfo.end_time > (Game.GetServerTimeMilliseconds() / 1000))
            {
                count++;
            }
        }
        if(count > 0)
        {
            AllianceHelpTips.SetActive(true);
        }
    }
    /// <summary>
    /// Returns before changing anything while RoleData is empty; because AfterEnterGame is also
    /// subscribed, it runs again later. The join button is hidden when the player is in an alliance
    /// or the ALLIANCE_NO role value is non-zero, and is otherwise left as it is.
    /// </summary>
    void InitJoinAllianceBtnState()
    {
        if (Singleton<Game>.Instance.RoleData.Count == 0)
        {
            return;
        }
        InitAllianceHelpBtnState();

        if (!Game.AlliancesMgr.AllianceState &&  Singleton<Game>.Instance.RoleData[(int)NetMessage.RoleInfoType.ALLIANCE_NO] == 0)
        {
        }
        else if (AllianceJoinBtn != null)
        {
            AllianceJoinBtn.SetActive(false);
        }
    }

    void ClickJoinAllianceBtn()
    {
        if (!Game.AlliancesMgr.AllianceState)
        {
            AllianceMgr.OpenAllianceJoinTipsUI(false);
        }
    }
    /// <summary>
    /// Opens the ItemCommon prefab through WorldUIMain and fills it for the given resource,
    /// ignoring a null window; the result is cast to ItemCommon, so the opened window must be of
    /// that type.
    /// </summary>
    void CreatResourcePanel(ItemBox resourcesType)
    {
        ComponentBase go = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
        if (go == null)
        {
            return;
        }        
        ((ItemCommon)go).InitItemResources(resourcesType);
    }

    /// <summary>
    /// Like the other resource buttons, a click closes an open teleport window instead of opening
    /// its panel, so a second click is needed to see the stone panel.
    /// </summary>
    void ClickResourceStone()
    {
        if (Worldteleport.Instance != null)
        {
            Object.Destroy(Worldteleport.Instance.gameObject);
        }
        else
        {
            CreatResourcePanel(ItemBox.ResourcesStone);
        }
    }

    void ClickResourceWood()
    {
        if (Worldteleport.Instance != null)
        {
            Object.Destroy(Worldteleport.Instance.gameObject);
        }
        else
        {
            CreatResourcePanel(ItemBox.ResourcesWood);
        }
    }

    void ClickResourceOre()
    {
        if (Worldteleport.Instance != null)
        {
            Object.Destroy(Worldteleport.Instance.gameObject);
        }
        else
        {
            CreatResourcePanel(ItemBox.ResourcesOre);
        }
    }

    void ClickResourceFood()
    {
        if (Worldteleport.Instance != null)
        {
            Object.Destroy(Worldteleport.Instance.gameObject);
        }
        else
        {
            CreatResourcePanel(ItemBox.ResourcesFood);
        }
    }

    void ClickResourceSilver()
    {
        if (Worldteleport.Instance != null)
        {
            Object.Destroy(Worldteleport.Instance.gameObject);
        }
        else
        {
            CreatResourcePanel(ItemBox.ResourcesSilver);
        }
    }


    public void SendToGuide()
    {
        Game.C2CGuide();
    }
}
