/*
 * One selectable main-id row. SetParamData creates its GMMainParamBean, and each click toggles it
 * in the parent's selection, colouring the label red when selected and white when not.
 */
using UnityEngine;
using UnityEngine.UI;

public class GmMainIdInfoUI : MonoBehaviour
{
   
    public GMMainParamBean mainBean;
    public GMTypeInfoUI parentUI;
    public UILabel paramNameLabel;

    public void SetParamData(GMTypeInfoUI parentUI, int index, int paramId, string paramName)
    {
        this.parentUI = parentUI;
        this.mainBean = new GMMainParamBean(index, paramId, paramName);
        this.paramNameLabel.text = paramName;
    }

    public void OnClick()
    {
        // parentUI must have been set by SetParamData before the first click.
        bool isSelected = this.parentUI.SetParam(this.mainBean);
        if (isSelected)
        {
            this.paramNameLabel.color = Color.red;
        }
        else
        {
            this.paramNameLabel.color = Color.white;
        }
    }
}
