/*
 * Confirmation dialog for decomposing a carrier. With changecv set, confirming first sends a
 * formation message. UpdateCV then counts carrier update events, and the decompose request is sent
 * once two have arrived. Without changecv, the count is preset to 2, so the request goes out
 * immediately.
 */
using UnityEngine;
using System;

public class DecomposeTips : ComponentBase
{
	public UILabel Title;
	public UILabel Dec;
    public static int CVDecomposeId;
    public static int SendChangeCVMessageCount=3;
    bool Changecv = false;
    int ChangCVCount = 0;
    bool WaitingCV = false;
    /// <summary>
    /// Start subscribes and OnDestroy unsubscribes, so the subscription lasts for the dialog's
    /// lifetime.
    /// </summary>
    void Start()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }
    void UpdateCV(net_pb.S2CAirCraftCarrier info)
    {
        // Updates are ignored unless this dialog is active in the hierarchy and a formation change
        // is pending.
        if (!gameObject.activeInHierarchy || !WaitingCV)
        {
            return;
        }
        ChangCVCount++;
        ChangCVOver();
    }
	public void InitDecomposeTips(int DecomposeId,bool changecv=false)
	{
        Changecv = changecv;
		Title.text = ExlDataMgr.GetText(2000719);
		Dec.text = ExlDataMgr.GetText(2000720);
		CVDecomposeId=DecomposeId;
	}

	public void ClickDecomposeBtn()
	{
        if (Changecv)
        {
            ChangCVCount = 0;
            WaitingCV = true;
            GameSendMsg.C2SForMationAircraftCarrier(Game.DockMgr.WarShipFormation.Count, CVDecomposeId);
            SendChangeCVMessageCount = 0;
        }
        else
        { 
            ChangCVCount=2;
        }
        ChangCVOver();
	}

    void ChangCVOver()
    {
        if (ChangCVCount >= 2)
        {
            WaitingCV = false;
            SendDecomposeMsg();
        }
    }
	void SendDecomposeMsg()
	{
        // When the formation count equals the alert formation id, a message is pushed instead of
        // sending the request. Either way, two windows are closed.
        if (Game.DockMgr.WarShipFormation.Count == Game.DockMgr.AlertFormationID)
        { 
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127113, false);
        }
        else
        {
		    GameSendMsg.C2SAirCraftcarroerDecompose(CVDecomposeId);
        }
        WorldUIMain.Instance.CloseWindowsBase(null);
        WorldUIMain.Instance.CloseWindowsBase(null);
	}

    public void ClickCloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }


}
