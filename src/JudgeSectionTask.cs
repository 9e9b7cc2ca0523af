/*
 * Toggles TaskBtn from the state that SectionTaskBtn.Instance publishes. It runs once on enable
 * and again on every C2CSectionEve raised while enabled, and it does nothing when no
 * SectionTaskBtn is currently enabled.
 */
using UnityEngine;

public class JudgeSectionTask : MonoBehaviour
{
    public GameObject TaskBtn;
    public GameObject SevenDayFiger;
    public GameObject MonthDayFiger;
    public GameObject PveBtn;
    private bool isShow = false;

    private void OnEnable()
    {
        this.JudgeShowBtn();
        Game.Instance.C2CSectionEve += new Game.OnC2CSectionTask(this.JudgeShowBtn); 
    }

    private void OnDisable()
    {
        Game.Instance.C2CSectionEve -= new Game.OnC2CSectionTask(this.JudgeShowBtn);
    }

    private void JudgeShowBtn()
    {
        if (SectionTaskBtn.Instance == null)
        {
            return;
        }
        if (SectionTaskBtn.Instance.ShowThisBtn && !SectionTaskBtn.Instance.Lock)
        {
            if (this.TaskBtn != null)
            {
                this.TaskBtn.SetActive(true);
                // Net effect: TaskBtn ends inactive while the section button is shown and
                // unlocked, and active in every other case.
                this.TaskBtn.SetActive(false);
            }
        }
        else if (this.TaskBtn != null)
        {
            this.TaskBtn.SetActive(true);
        }
    }
}
