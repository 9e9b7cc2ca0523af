/*
 * Final confirmation for leaving or disbanding. Type 0 binds OK to a leave request that is sent at
 * once. Type 1 needs two clicks: the first rebinds OK to ClickDismissAOkBtn and changes the text,
 * and the second sends the dismiss request. Any other Type sets only the title.
 */
using UnityEngine;

public class AllianceLeaveOrDismissS : ComponentBase
{
    public UILabel Title;
    public UILabel Dec;
    public UIButtonMessage OkBtn;

	// Use this for initialization
	void Start()
    {
	}

    /// <summary>
    /// Type comes from AllianceLeaveOrDismissB; values other than 0 or 1 leave the OK binding and
    /// description untouched.
    /// </summary>
    public void CreateAllianceLeaveOrDismissS(int Type)
    {
        Title.text = ExlDataMgr.GetText(63);
        if (Type == 1)
        {
            OkBtn.functionName = "ClickDismissAllianceOkBtn";
            Dec.text = ExlDataMgr.GetText(67);
        }
        else if (Type == 0)
        {
            OkBtn.functionName = "ClickLeaveAllianceOkBtn";
            Dec.text = ExlDataMgr.GetText(64);
        }
    }

    void ClickLeaveAllianceOkBtn()
    {
        GameSendMsg.C2SAllianceOperate((int)net_pb.ALLIANCE_OPERATE.LEAVE_ALLIANCE, 0, "", "", null, "", null);
    }

    void ClickDismissAOkBtn()
    {
        GameSendMsg.C2SAllianceOperate((int)net_pb.ALLIANCE_OPERATE.DISMISS_ALLIANCE, 0, "", "", null, "", null);
    }

    void ClickDismissAllianceOkBtn()
    {
        // A second confirmation step for disbanding: the next OK click sends DISMISS_ALLIANCE.
        OkBtn.functionName = "ClickDismissAOkBtn";
        Dec.text = ExlDataMgr.GetText(68);
    }
}
