/*
 * Button handler that takes the player to their own city in the world view. It refuses and shows a
 * message while on a cross-server or in a league match. Every path ends with CallNextPop, which
 * marks the popup controller as closed and asks it to open the next popup, so the queue moves on
 * whether or not the move happened.
 */
using UnityEngine;

public class MoveTheCity : ComponentBase
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //goto your city
    public void GoToTheCity()
    {
        if (Game.CrossServerMgr.IsCrossServer == true)
        {
            Game.CrossServerMgr.PushMessage();
            CallNextPop();
            return;
        }

        if (Game.LeagueMatchMgr.GetJoinState() == true)
        {
            Game.LeagueMatchMgr.ErrorTip(1, null);
            CallNextPop();
            return;
        }

        WorldUIMain.Instance.CloseAllUIPanel();

        if (WorldUIMain.Instance.isInWorld == true)
        {
            World.Instance.GotoMyPosition();
        }
        else
        {
            // Outside the world view, the scene change must run before moving to the player's
            // position.
            WorldUIMain.Instance.OnSceneChange(null, true);
            World.Instance.GotoMyPosition();
        }
        CallNextPop();
    }

    public void CallNextPop()
    {
        // Skipped when no popup controller exists.
        if (Game.PopupControlMgr != null)
        {
            Game.PopupControlMgr.NowOpen = false;
            Game.PopupControlMgr.OverCallNext(0);
        }
    }
}
