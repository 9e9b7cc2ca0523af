/*
 * One button in the recharge page's tab row. Init binds a tab type id, a label and a click
 * callback. InitNull turns the button into a blank placeholder with id 0 that ignores clicks.
 * ClickSetActive switches the sprite and the radio-button state between selected and unselected.
 */
using UnityEngine;

public class PayUISMoreTypeList : MonoBehaviour 
{
    public UILabel TypeNameLab;
    public UISprite ClickStateSpr;

    private int _curTypeId;

    public int CurTypeId {
        get {
            return _curTypeId;
        }
    }

    public delegate void OnMoreTypeEvent(int typeId);
    private OnMoreTypeEvent OnMoreTypeEventCallBack;

    /// <summary>
    /// Set by InitNull and cleared by Init; OnClickList does nothing while it is set.
    /// </summary>
    private bool isNull = false;
    public void Init(int TypeId,OnMoreTypeEvent callBack)
    {
        isNull = false;
        _curTypeId = TypeId;
        OnMoreTypeEventCallBack = callBack;
        GameDebug.Log("  PayUISMoreTypeList  Init  TypeId :" + TypeId);
        TypeNameLab.text = ExlField_PayTabType.GetTypeName(TypeId);
        // A new tab starts unselected, with a white sprite tint, while placeholders are tinted
        // black.
        ClickSetActive(false);
        if (ClickStateSpr != null)
        {
            ClickStateSpr.color = Color.white;
        }
    }
    public void InitNull()
    {
        isNull = true;
        _curTypeId = 0;
        TypeNameLab.text = string.Empty;
        if (ClickStateSpr != null)
        {
            ClickStateSpr.color = Color.black;
        }
    }

    public void OnClickList()
    {
        if (isNull)
            return;
        // The callback runs before this button is selected, so a callback that deselects every tab
        // leaves only this one selected.
        if (OnMoreTypeEventCallBack != null)
        {
            OnMoreTypeEventCallBack(_curTypeId);
        }
        ClickSetActive(true);
    }

    public void ClickSetActive(bool isActive)
    {
        if (isActive)
        {

            if (ClickStateSpr != null)
            {
                ClickStateSpr.spriteName = "TY_anniu_caidan1";
            }
            // The first argument is 0 for selected and 1 for unselected, and it is passed to
            // Game.ChangeRadioButton with this button and the value 120.
            Singleton<Game>.Instance.ChangeRadioButton(0,this.gameObject, 120);
        }
        else
        {

            if (ClickStateSpr != null)
            {
                ClickStateSpr.spriteName = "TY_anniu_caidan2";
            }
            Singleton<Game>.Instance.ChangeRadioButton(1,this.gameObject, 120);
        }


    }
}
