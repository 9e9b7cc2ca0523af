/*
 * Shows or hides the main-screen league button, checking at most once per real second. The button
 * stays hidden while the base building is below the manager's required level. Otherwise it is
 * visible only while the league show countdown is positive and the world view is not open. The
 * grid is repositioned only when the visibility changes.
 */
using UnityEngine;

/// <summary>
/// 主界面的奇迹连盟
/// </summary>
public class MainMiracleLeagueBtn : MonoBehaviour
{

    private float timeCd;

    public UIGrid TableGrid;
    public GameObject MainMLBtn;

     // Update is called once per frame
    void Update () {
        // realtimeSinceStartup is used, so the one-second throttle does not depend on
        // Time.timeScale.
        if (timeCd > Time.realtimeSinceStartup)
        {
            return;
        }
        timeCd = Time.realtimeSinceStartup + 1;
        if(Game.CityMgr == null || Game.MiracleLeagueMgr == null)
        {
            return;
        }
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < Game.MiracleLeagueMgr.BaseLevel)
        {
            if (MainMLBtn.activeSelf)
            {
                MainMLBtn.SetActive(false);
            }
            return;
        }
        int cd = Game.MiracleLeagueMgr.GetMLShowCd(Game.GetServerTimeMilliseconds());
        bool curState = cd > 0 && !WorldUIMain.Instance.isInWorld;
        if (MainMLBtn.activeSelf != curState)
        {
            MainMLBtn.SetActive(curState);
            TableGrid.Reposition();
        }
    }

    public void OnMainMLBtnClick()
    {
        ComponentBase compBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/MiracleLeague/MiracleLeaguePanel");
        if(compBase == null)
        {
            return;
        }
        (compBase as MiracleLeaguePanel).RefreshInitUI();
    }
}
