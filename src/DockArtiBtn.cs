/*
 * Shows this button only when the ArtiDock building is unlocked and the player is in an alliance,
 * and keeps its red dot in step with whether a daily-activity reward can be claimed. Handlers are
 * added in Awake and removed only in OnDestroy, so they keep running while the button is hidden,
 * which is how it can show itself again. After each visibility change the parent UIGrid is laid
 * out again. A click opens the DockArti panel or the alliance-join tips.
 */
using UnityEngine;

public class DockArtiBtn : MonoBehaviour 
{
    public GameObject RedPoint;

    UIGrid grid;

    void Awake()
    {
        // This first check runs before grid is assigned, so its Reposition call finds grid null
        // and does no layout.
        JudgeIfShowBtn();
        // Expects the button to be a direct child of a UIGrid; without one, grid stays null and
        // Reposition does nothing.
        grid = gameObject.transform.parent.gameObject.GetComponent<UIGrid>();

        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        Singleton<Game>.Instance.ActiveDailyScoreEve += OnDockArtiState;
        Singleton<Game>.Instance.ActiveDailyBoxEve += OnDockArtiState;
        Singleton<Game>.Instance.AllianceJoinOrCreate += JudgeIfShowBtn;
        Singleton<Game>.Instance.AllianceLeave += JudgeIfShowBtn;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        Singleton<Game>.Instance.ActiveDailyScoreEve -= OnDockArtiState;
        Singleton<Game>.Instance.ActiveDailyBoxEve -= OnDockArtiState;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= JudgeIfShowBtn;
        Singleton<Game>.Instance.AllianceLeave -= JudgeIfShowBtn;
    }

    void OnEnable()
    {
        // Re-checks on every enable after 0.2 seconds; Invoke finds the method by its string name,
        // so that name must match JudgeIfShowBtn.
        this.Invoke("JudgeIfShowBtn", 0.2f);
    }

    void BuildUpdate()
    {
        JudgeIfShowBtn();
    }

    public void JudgeIfShowBtn()
    {
        bool ifShow = Game.CityMgr.IfUnlock(BuildingType.ArtiDock);
        // Both conditions are required: an unlocked dock without an alliance still hides the
        // button.
        if (ifShow && Game.AlliancesMgr.AllianceState)
        {
            this.gameObject.SetActive(true);
            OnDockArtiState();
            Reposition();
        }
        else
        {
            this.gameObject.SetActive(false);
            Reposition();
        }
    }

    public void OnDockArtiState()
    {
        bool ifshow = Game.ActiveDailyMgr.IfCanGetReward();
        // Calls SetActive only when the red dot's state actually changes.
        if (RedPoint.activeSelf != ifshow)
        {
            RedPoint.SetActive(ifshow);
        }
    }

    void Reposition()
    {
        if (grid != null)
        {
            grid.Reposition();
            // Lays the grid out at once and also sets repositionNow, so the grid lays itself out
            // again.
            grid.repositionNow = true;
        }
    }

    void OnClick()
    {
        ClickDockArtiBtn();
    }

    void ClickDockArtiBtn()
    {
        // Only the first ArtiDock entry counts: the method returns after it whatever its unlock
        // state, and a locked dock does nothing.
        foreach (var item in Game.CityMgr.MainCityInfo.building_info)
        {
            if (item.type == (int)BuildingType.ArtiDock)
            {
                if (item.unlock == (int)EBuildingUnLockType.NotUnLock)
                {
                }
                else
                {
                    if(Game.AlliancesMgr.AllianceState)
                    {
                        // The returned component is cast to DockArtiUI and handed this building
                        // entry through Init.
                        ComponentBase t = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/DockArti/DockArtiUI", (int)AddUIType.eAdd);
                        if (t == null)
                        {
                            return;
                        }
                        (t as DockArtiUI).Init(item);
                    }
                    else
                    {
                        AllianceMgr.OpenAllianceJoinTipsUI(false);
                    }              
                }
                return;
            }
        }
    }
}
