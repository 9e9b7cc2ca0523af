/*
 * Stores a march id, and on the send-back click passes it to EmbassySendOneHome, then closes
 * window 0.
 */
using UnityEngine;

public class DockSendBack : MonoBehaviour {
	private int MarchID;

	public void InitSendBack (int id) {
		MarchID = id;
	}

	public void CloseUIWindow () {
		WorldUIMain.Instance.CloseUIWindow (0);
	}

	public void ClickSendBackBtn () {
		GameSendMsg.EmbassySendOneHome (MarchID);
		WorldUIMain.Instance.CloseUIWindow (0);
	}

}
