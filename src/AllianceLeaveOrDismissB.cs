/*
 * First step of the leave or disband confirmation. Each Create method switches between the normal
 * button and the leader-leave button, sets the description text and names the method the normal
 * button's UIButtonMessage will call. Leave and disband both close this window, open
 * AllianceLeaveOrDismissS and pass on Type, which the caller must set beforehand. The leader-leave
 * button only closes the window.
 */
using UnityEngine;

public class AllianceLeaveOrDismissB : ComponentBase
{
    /// <summary>
    /// AllianceLimit sets 0 for leave and 1 for disband; the value is passed unchanged to the
    /// second window.
    /// </summary>
    public int Type = -1;
    public UIButton LeaderLeaveBtn;
    public UIButton LeaveBtn;
    public UILabel Title;
    public UILabel Dec;
    public UILabel BtnLab;
    public UIButtonMessage BtnMess;

    AllianceLeaveOrDismissS optAlliance;

	// Use this for initialization
	void Start()
    {
        Title.text = ExlDataMgr.GetText(60);
	}
	
	// Update is called once per frame
	void Update()
    {
	    
	}

    public void CreateLeaveAlliance()
    {
        LeaderLeaveBtn.gameObject.SetActive(false);
        LeaveBtn.gameObject.SetActive(true);
        Dec.text = ExlDataMgr.GetText(61);
        BtnLab.text = ExlDataMgr.GetText(62);
        // UIButtonMessage calls methods by name, so this string must match a method name on the
        // receiving object exactly.
        BtnMess.functionName = "ClickLeaveAllianceBtn";
    }

    public void CreateDisbandAlliance()
    {
        LeaderLeaveBtn.gameObject.SetActive(false);
        LeaveBtn.gameObject.SetActive(true);
        Dec.text = ExlDataMgr.GetText(65);
        BtnLab.text = ExlDataMgr.GetText(66);
        BtnMess.functionName = "ClickDisbandAllianceBtn";
    }

    public void CreateLeaderLeave()
    {
        LeaderLeaveBtn.gameObject.SetActive(true);
        LeaveBtn.gameObject.SetActive(false);
        // The leader case changes only the description; the button label and message binding keep
        // their previous values.
        Dec.text = ExlDataMgr.GetText(4832);
    }
    void CreateAllianceTiShiPrefab()
    {
        WorldUIMain.Instance.CloseWindowsBase();
        // Closes this window before opening the second one; the returned component is cast to
        // AllianceLeaveOrDismissS without a check.
        ComponentBase com2 = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceLeaveOrDismissS", 0);
        optAlliance = (AllianceLeaveOrDismissS)com2;
    }

    void ClickLeaveAllianceBtn()
    {
        CreateAllianceTiShiPrefab();
        optAlliance.CreateAllianceLeaveOrDismissS(Type);
    }

    /// <summary>
    /// Identical to the leave handler; only Type tells the second window which action to confirm.
    /// </summary>
    void ClickDisbandAllianceBtn()
    {
        CreateAllianceTiShiPrefab();
        optAlliance.CreateAllianceLeaveOrDismissS(Type);
    }

    void OnClickLeaderLeaveBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
