/*
 * A selectable list entry that shows a title and reports its type id through a callback. Init
 * stores the id and callback, sets the title and puts the entry in the unselected look. A click
 * invokes the callback, then switches the entry to the selected look through ClickSetActive.
 */
using UnityEngine;

public class LeagueMatchDayItem : MonoBehaviour {
    public delegate void OnMoreTypeEvent(int typeId);
    private int _curTypeId;
    private bool isNull;
    public UILabel TypeNameLab;
    public UISprite ClickStateSpr;
    public UISprite StateSpr;
    public int CurTypeId
    {
        get { return _curTypeId; }
    }

    private OnMoreTypeEvent OnMoreTypeEventCallBack;

    public void Init(int TypeId, string title, OnMoreTypeEvent callBack)
    {
        isNull = false;
        _curTypeId = TypeId;
        OnMoreTypeEventCallBack = callBack;
        GameDebug.Log("  PayUISMoreTypeList  Init  TypeId :" + TypeId);

        TypeNameLab.text = title;
        ClickSetActive(false);

        if (ClickStateSpr != null)
        {
            ClickStateSpr.color = Color.white;
        }
        if (StateSpr.gameObject.activeSelf)
            StateSpr.gameObject.SetActive(false);
    }

    //点击状态
    public void OnClickList()
    {
        if (isNull)
            return;

        if (OnMoreTypeEventCallBack != null)
        {
            // The callback runs before this entry marks itself selected, so even if the handler
            // resets entries, this one ends selected.
            OnMoreTypeEventCallBack.Invoke(_curTypeId);
        }

        ClickSetActive(true);
    }

    //设置选中样式
    public void ClickSetActive(bool isActive)
    {
        if (isActive)
        {
            if (ClickStateSpr != null)
            {
                ClickStateSpr.spriteName = "TY-biaoqian_lan_02";

            }
            // ChangeRadioButton gets 0 for the selected look and 1 for the unselected one, paired
            // with the two sprite names.
            Singleton<Game>.Instance.ChangeRadioButton(0, gameObject);
        }
        else
        {

            if (ClickStateSpr != null)
            {
                ClickStateSpr.spriteName = "TY-biaoqian_lan_01";

            }
            Singleton<Game>.Instance.ChangeRadioButton(1, gameObject);
        }
    }
}
