/*
 * Shows or hides the PVE entry button group and places its grid next to the section-task button.
 * Awake publishes the instance, applies the visibility check and lays out the grid once; refresh
 * is public and reachable through Instance for later layouts.
 */
using UnityEngine;

/// <summary>
/// 管理pve的按钮
/// </summary>
public class PveBtn : MonoBehaviour
{
    /// <summary>
    /// 排序用的Grid
    /// </summary>
    public UIGrid Grid;

    /// <summary>
    /// 关卡任务btn
    /// </summary>
    public SectionTaskBtn SectionTaskBtn;
    /// <summary>
    /// 任务btn
    /// </summary>
    public TaskBtn TaskBtn;
    /// <summary>
    /// Holds the last PveBtn whose Awake has run; it is null until one has.
    /// </summary>
    private static PveBtn _Instance;

    public static PveBtn Instance
    {
        get
        {
            return _Instance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        _Instance = this;
        IfOpen();
        refresh();

    }

    /// <summary>
    /// Places the grid at x -153 when the section-task button is showing without its OutLab. It
    /// goes to x -265 when that button is hidden, when the world view is active, or when OutLab is
    /// showing. If All is null and the world view is not active, the position is left unchanged
    /// before Reposition.
    /// </summary>
    public void refresh()
    {
        if (SectionTaskBtn.All != null && SectionTaskBtn.All.activeSelf && !SectionTaskBtn.OutLab.activeSelf)
        {
            Grid.transform.localPosition = new Vector3(-153, 390, 0);
        }
        else if (SectionTaskBtn.All != null && !SectionTaskBtn.All.activeSelf || WorldUIMain.Instance.isInWorld || (SectionTaskBtn.All != null && SectionTaskBtn.All.activeSelf && SectionTaskBtn.OutLab.activeSelf))
        {
            Grid.transform.localPosition = new Vector3(-265, 390, 0);
        }
        if (Grid != null)
        {
            Grid.Reposition();
        }
    }
    /// <summary>
    /// The button group is visible only when the CVBase building is at level 3 or higher and
    /// function switch 45 is both open and enabled on the current server.
    /// </summary>
    public void IfOpen()
    {
        int baseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (baseLv >= 3 && ExlField_FunctionSwitch.IsOpenFunctionbyId(45) && ExlField_FunctionSwitch.IsIsCurrentServerbyId(45))
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    public void OnClick()
    {
        // Opens the PVE panel prefab through WorldUIMain.
        ComponentBase obj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/PVE/PveUI", 0);
        if (obj != null)
        {
            var panle = (PveUI)obj;
        }
    }

}
