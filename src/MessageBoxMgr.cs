/*
 * Runs a confirm-or-cancel dialog. OK goes from OnClickOK through TweenOver to OnClickOK2, which
 * notifies the callback object by SendMessage, calls mOnOK with mOKObj, destroys the box unless
 * isNotDestroy is set, and then pops the Android back-button stack. Cancel goes through ClickOther
 * and TweenOver with Btn false to OnClickCancel2, which does the same with the cancel callback and
 * always destroys the box.
 */
using UnityEngine;

public class MessageBoxMgr : ComponentBase
{
    public UIButtonMessage CollderBtMes;
    public Collider CollderBox;
    public UIEventTrigger BackEventT;

    bool Btn;
    bool Clickothered;
    bool isNotDestroy;
    GameObject _CallbackGO = null;
    public GameObject Box;

    public MessageCase.OnCancel mOnCancel;
    public object mCancelObj;
    public MessageCase.OnOK mOnOK;
    public object mOKObj;

    bool _CanCancel = true;
    //控件
    public UIButton m_CancelBtn;
    public UIButton m_OkBtn;
    public UIButton m_GoldOKBtn;
    public UILabel GoldLabel;

    public UILabel m_LabelMessage;

    //属性 
    public string Message
    {
        get { return m_LabelMessage.text; }

        set
        {
            m_LabelMessage.text = value;
        }
    }

    //方法
    void OnClickCancel()
    {
        ClickOther();
        Btn = false;
    }

    /// <summary>
    /// With IsConnet true, the background collider is enabled and its button message is routed to
    /// OnClickOK2, so tapping outside confirms. Otherwise tapping outside does nothing.
    /// </summary>
    public void SetCallReConnet(bool IsConnet = false, bool isNotDestroy = false)
    {
        if (IsConnet)
        {
            CollderBox.enabled = true;
            CollderBtMes.enabled = true;
            CollderBtMes.target = gameObject;
            CollderBtMes.functionName = "OnClickOK2";
        }
        else
        {
            CollderBox.enabled = false;
            CollderBtMes.enabled = false;
        }
        this.isNotDestroy = isNotDestroy;
    }

    public void OnClickCancel2()
    {
        // The bool cast is Unity's check, which is false for a null or destroyed object.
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

    public void DisableMessageBox()
    {
        // Destroys the box without calling any callback or popping the back-button stack.
        Destroy(gameObject);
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
        if (Box != null && !Box.activeSelf)
            Box.SetActive(true);

        // Net effect: a cancel button that is inactive at Start stays hidden and sets _CanCancel
        // false. An active one is hidden and then shown again, so it ends up active.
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

    void Awake()
    {
        // Box stays hidden from Awake until Start activates it again.
        if (Box != null)
            Box.SetActive(false);
    }

}
