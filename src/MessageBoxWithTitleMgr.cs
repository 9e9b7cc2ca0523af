/*
 * Runs the same confirm flow as MessageBoxMgr, with an added title label. OnClickOK sets Btn and
 * goes through TweenOver to OnClickOK2, which notifies the callback object, calls mOnOK, destroys
 * the box unless isNotDestroy is set, and pops the Android back-button stack. Both cancel paths
 * end in OnClickCancel2, which always destroys the box. It has no background button or Box object.
 */
using UnityEngine;

/// <summary>
/// 确认提示窗口
/// </summary>
public class MessageBoxWithTitleMgr : ComponentBase
{
    bool Btn;
    bool Clickothered;
    bool isNotDestroy;
    GameObject _CallbackGO = null;


    public MessageCase.OnCancel mOnCancel;
    public object mCancelObj;
    public MessageCase.OnOK mOnOK;
    public object mOKObj;

    bool _CanCancel = true;
    //控件
    public UIButton m_CancelBtn;
    public UIButton m_OkBtn;

    public UILabel m_LabelMessage;
    public UILabel m_LabelTitle;

    //属性 
    public string Message
    {
        get { return m_LabelMessage.text; }

        set
        {
            m_LabelMessage.text = value;
        }
    }

    public string Title
    {
        get { return m_LabelTitle.text; }

        set
        {
            m_LabelTitle.text = value;
        }
    }

    //方法
    void OnClickCancel()
    {
        // ClickOther passes the current Btn, normally false, on to TweenOver. Btn is set here only
        // after that call has returned.
        ClickOther();
        Btn = false;
    }


    public void OnClickCancel2()
    {
        // Unity's bool conversion skips a callback object that is null or destroyed.
        if ((bool)_CallbackGO)
        {
            _CallbackGO.SendMessage("OnMessageBoxClickCancel", SendMessageOptions.DontRequireReceiver);
        }
        if (mOnCancel != null)
        {
            mOnCancel(mCancelObj);
        }
        Destroy(gameObject);
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

    void OnClickOK()
    {
        Btn = true;
        TweenOver();
    }

    public GameObject CallbackGO
    {
        set
        {
            _CallbackGO = value;
        }
    }

    void OnClickOK2()
    {
        if ((bool)_CallbackGO)
        {
            _CallbackGO.SendMessage("OnMessageBoxClickOK", SendMessageOptions.DontRequireReceiver);
        }
        if (mOnOK != null)
        {
            mOnOK(mOKObj);
        }
        if (!isNotDestroy)
        {
            Destroy(gameObject);
        }
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

    public void ClickOther()
    {
        if (!Clickothered)
        {
            TweenOver();
        }
    }

    void TweenOver()
    {
        if (Btn)
        {
            OnClickOK2();
        }
        else
        {
            OnClickCancel2();
        }
    }

    void Start()
    {
        // A cancel button that is inactive at Start stays hidden and sets _CanCancel false. An
        // active one is hidden and then shown again, so it ends up active.
        if (m_CancelBtn != null)
        {
            if (!m_CancelBtn.gameObject.activeSelf)
            {
                _CanCancel = false;
            }
            else
                m_CancelBtn.gameObject.SetActive(false);


            if (_CanCancel)
            {
                m_CancelBtn.gameObject.SetActive(true);
            }
        }
    }
}
