using UnityEngine;

/// <summary>
/// Close button of a window title: a click closes the window it belongs to and, when NextPanel is set,
/// opens that window in its place (e.g. back to the More panel).
/// </summary>
public class UICloseButton : MonoBehaviour
{
    public string NextPanel = string.Empty;

    void OnClick()
    {
        ComponentBase window = NGUITools.FindInParents<ComponentBase>(gameObject);
        if (window != null)
        {
            WorldUIMain.Instance.CloseWindowsBase(window);
        }
        if (!string.IsNullOrEmpty(NextPanel))
        {
            WorldUIMain.Instance.OpenWindowsBase(NextPanel);
        }
    }
}
