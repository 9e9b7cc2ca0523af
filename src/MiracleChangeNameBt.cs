/*
 * Holds a label, two buttons and an IsAdd mode value for a rename confirmation button. IsAdd reads
 * and writes _isAdd directly.
 */
using UnityEngine;

public class MiracleChangeNameBt : MonoBehaviour
{
    public UILabel LaInfo;
    public UIButton Cancel;
    public UIButton Verify;

    string titleInfo;
    public int _isAdd;    //1是确认更换   2是取消按钮

    public int IsAdd
    {
        get { return _isAdd; }
        set { _isAdd = value; }
    }

    void SetInfo()
    {
        if (_isAdd == 1)
        {
        }
    }

    public void OnclickCancel()
    {
    }

    public void OnclickVerify()
    {
    }
}
