/*
 * Binds one extra-argument row to its GMCommonParamBean, showing its name and value and writing
 * committed input back into the bean.
 */
using UnityEngine;

public class GmCommonInfoUI : MonoBehaviour
{
  
    public GMCommonParamBean commonBean;
    public UIInput valueInput;
    public UILabel nameLabel;

    public void OnCommonValueCommit()
    {
        // A failed parse writes 0 into param. The bean is shared with GmTypeBean, so the next
        // GetAll uses that value.
        int.TryParse(valueInput.value, out commonBean.param);
    }

    public void SetCommonBean(GMCommonParamBean commonBean)
    {
        this.commonBean = commonBean;
        nameLabel.text = commonBean.paramName;
        valueInput.value = commonBean.param.ToString();
    }
}
