/*
 * Shows short error messages in one shared popup, kept in the static ErrorObj and reused while it
 * exists. InitErrorBoxMild marks the box as self-clearing, so after the grow tween
 * DisplayTweenOver schedules ClickOther after DisplayTime seconds. InitErrorBox leaves the box
 * open until ClickOther is called, and registers it with the Android back-button stack unless it
 * is locked. ClickOther shrinks the y scale to zero, and TweenOver then destroys the object. After
 * that ErrorObj compares equal to null, so the next call loads the prefab again.
 */
using UnityEngine;

public class ErrorBox : ComponentBase
{
    public UILabel ErrorLab;
    public UIPanel BackPanel;
    private bool Clickothered;
    static private GameObject ErrorObj;
    static private TweenPosition TP;
    /// <summary>
    /// When true, ClickOther returns at once, so the box neither closes nor pops the back-button
    /// stack. Each entry point sets it again.
    /// </summary>
    static bool _needLock;
    private float DisplayTime = 1.5f;
    /// <summary>
    /// ChangPanel reads this in Start, so the depth is fixed when the object is first created.
    /// Later calls that reuse ErrorObj don't change it.
    /// </summary>
    static private bool ThisChangDepth = false;
    public bool IsOneselfClear = true;
    // Use this for initialization
    void Start()
    {
        ChangPanel();
        // Replaces the 1.5 second default with a config value. float.Parse throws if that value
        // isn't a number.
        DisplayTime = float.Parse(ExlField_GameConfig.GetArg2(86));
    }

    public void SetErrorLab(string errorDesc)
    {
        ErrorLab.text = errorDesc;
    }

    static public void InitErrorBoxMild(string messageTo, bool ChangDepth = false, int deathZ = 0)
    {
        ThisChangDepth = ChangDepth;
        _needLock = false;
        if (ErrorObj == null)
        {
            GameObject Mycamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            GameObject child = GameAssetCache.LoadPrefab("Prefabs/TipBox/ErrorTipMild", false, true, true, null) as GameObject;
            ErrorObj = NGUITools.AddChild(Mycamera, child);
            ErrorObj.transform.localPosition = child.transform.localPosition;
        }
        else
            ErrorObj.SetActive(true);

        ErrorBox eb = ErrorObj.GetComponent<ErrorBox>();
        eb.SetErrorLab(messageTo);
        // Cancels a pending auto-close left by an earlier mild message, so the new text stays up
        // for its full time.
        eb.CancelInvoke("ClickOther");
        eb.IsOneselfClear = true;
        eb.DisplayTweenScale();
        // Unlike in InitErrorBox, the z offset is applied on every call, not only when the object
        // is created.
        eb.transform.localPosition = new Vector3(eb.transform.localPosition.x, eb.transform.localPosition.y, deathZ);
    }

    static public void InitErrorBox(string errorDesc, bool ChangDepth = false, bool needLock = false, int deathZ = -500)
    {
        ThisChangDepth = ChangDepth;
        _needLock = needLock;
        if (ErrorObj == null)
        {
            GameObject Mycamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            GameObject child = GameAssetCache.LoadPrefab("Prefabs/TipBox/ErrorBox", false, true, true, null) as GameObject;
            ErrorObj = NGUITools.AddChild(Mycamera, child);
            ErrorObj.transform.localPosition = new Vector3(child.transform.localPosition.x, child.transform.localPosition.y, deathZ);
        }
        else
            ErrorObj.SetActive(true);

        ErrorBox eb = ErrorObj.GetComponent<ErrorBox>();
        eb.SetErrorLab(errorDesc);
        eb.CancelInvoke("ClickOther");
        eb.IsOneselfClear = false;
        if (!_needLock && Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(ErrorObj.GetComponent<ComponentBase>(), eb.ClickOther);
        }
        eb.DisplayTweenScale();
    }


    public void ClickOther()
    {
        if (_needLock)
            return;

        // Only boxes that don't clear themselves were pushed onto the back-button stack, so only
        // they pop it.
        if (!IsOneselfClear && Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }

        Clickothered = true;
        TweenScale tw = gameObject.GetComponent<TweenScale>();
        tw.from = gameObject.transform.localScale;
        // Collapsing y to 0 hides the box, and TweenOver destroys it when the tween ends.
        tw.to = new Vector3(gameObject.transform.localScale.x, 0f, gameObject.transform.localScale.z);
        tw.callWhenFinished = "TweenOver";
        tw.eventReceiver = gameObject;
        tw.ResetToBeginning();
        tw.PlayForward();
    }

    void DisplayTweenScale()
    {
        TweenScale tw = gameObject.GetComponent<TweenScale>();
        tw.from = gameObject.transform.localScale;
        tw.to = new Vector3(gameObject.transform.localScale.x, 1f, gameObject.transform.localScale.z);
        tw.callWhenFinished = "DisplayTweenOver";
        tw.eventReceiver = gameObject;
        tw.ResetToBeginning();
        tw.PlayForward();
    }

    public void DisplayTweenOver()
    {
        // Boxes opened by InitErrorBox stay until ClickOther is called from elsewhere.
        if (!IsOneselfClear)
            return;

        Invoke("ClickOther", DisplayTime);
    }

    public void TweenOver()
    {
        Destroy(gameObject);
    }

    void ChangPanel()
    {
        if (ThisChangDepth)
        {
            gameObject.GetComponent<UIPanel>().depth = 20;
            BackPanel.depth = 19;
        }
        else
        {
            gameObject.GetComponent<UIPanel>().depth = 400;
            BackPanel.depth = 399;
        }
    }

}
