/*
 * Settlement panel that fills DuelFieldInfo with the current duel bean and runs a countdown that
 * hides DelayBtn and its label when it expires. SetDuelFieldInfo starts the countdown at 9
 * seconds. The integral button opens the score ranking window and sends a new ranking request at
 * most once every 60 seconds of server time.
 */
using UnityEngine;
/// <summary>
/// The settlement panel.
/// </summary>
public class LeagueSettlementPanel : ComponentBase
{
    public DuelFieldInfo DuelFieldInfo;
    private DuelFieldBean duelFieldBean;
    private long clickTimeStamp;
    public GameObject DelayBtn;
    public float delayTime;
    public UILabel DelayTimeLabel;
    #region Function
    void Update()
    {
        // A negative delayTime means the countdown has already finished. For example, 0.01 minus a
        // 0.02 frame gives -0.01: the objects are hidden on that frame and every later frame
        // returns here.
        if (delayTime < 0)
        {
            return;
        }
        delayTime -= Time.deltaTime;
        if (delayTime <= 0)
        {  
            if (DelayBtn.gameObject.activeSelf)
            {
                DelayBtn.SetActive(false);
            }
            if (DelayTimeLabel.gameObject.activeSelf)
            {
                DelayTimeLabel.gameObject.SetActive(false);
            }            
        }
        if (DelayTimeLabel != null)
        {
            // The label shows whole seconds rounded up, so 8.3 remaining displays as 9.
            DelayTimeLabel.text = Mathf.CeilToInt(delayTime).ToString();
        }

    }
    public void SetDuelFieldInfo()
    {
        delayTime = 9f;
        duelFieldBean = Game.LeagueMatchMgr.GetCurrentDuelBean();
        DuelFieldInfo.SetSettlementBean(duelFieldBean); 
    }
    public void OnCloseClick()
    {
        WorldUIMain.Instance.CloseWindowsBase(this);
    }
    public void OnIntergalClick()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LeagueMatch/ScoreRankingPanel", 0, 0);
        // clickTimeStamp starts at 0, so the first click always sends the request. Clicks within
        // 60000 ms of the last send only open the window.
        if (Game.GetServerTimeMilliseconds() > clickTimeStamp + 60000)
        {
            clickTimeStamp=Game.GetServerTimeMilliseconds();
            int serverId = Game.LeagueMatchMgr.GetServerId();
            GameSendMsg.C2S_BERMUDA_WAR_RANKING(serverId);
        }
    }
    #endregion
}
