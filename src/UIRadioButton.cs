/*
 * Makes a sprite act as a radio button or, with UseForOneRadioBtn, as a standalone toggle. Set
 * changes the sprite name, optional size and attached object through SetActive. In group mode,
 * activating one button calls Set(false) on every other UIRadioButton under the same parent.
 * Clicks change the state and send FunctionName to FunctionSendMessage, carrying the new bool
 * state for a toggle or SendData for a group button.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Radio Button")]
public class UIRadioButton : MonoBehaviour
{
    public bool UseForOneRadioBtn = false;
    public bool CanRepeatClick = false;

	public GameObject FunctionSendMessage;
	public string FunctionName;
	public int SendData;
    public GameObject AttachShow;
    public bool Startstate = false;
    public int UnactiveScaleX;
    public int UnactiveScaleY;
    public string UnactiveSprite;

    public int ActiveScaleX;
    public int ActiveScaleY;
    public string ActiveSprite;
    
    public UISprite target;
    public UILabel Label;

    bool _active = false;

    void OnEnable()
	{
		 if (target == null)
		{
            target = GetComponentInChildren<UISprite>();
		}
	}

    void Awake()
    {
        // Set does nothing while target is null, and Awake runs before OnEnable, so the sprite is
        // looked up here as well.
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
        Set(Startstate);
    }

	void OnClick()
	{
        if (UseForOneRadioBtn)
        {
            Set(!_active);

            if (FunctionSendMessage != null)
            {
                FunctionSendMessage.SendMessage(FunctionName, _active, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (!_active || CanRepeatClick)
        {
            // With CanRepeatClick, a button that is already active skips Set but still resends
            // SendData on each click.
            if (!_active)
            {
                Set(true);
            }

            if (FunctionSendMessage != null)
            {
                FunctionSendMessage.SendMessage(FunctionName, SendData, SendMessageOptions.DontRequireReceiver);
            }
        }
	}

    public void InitRaidBtn()
    {
        Set(Startstate);
    }

    private void SetActive(bool b)
    {
        _active = b;

        if (_active)
        {
            target.spriteName = ActiveSprite;
        }
        else
        {
            target.spriteName = UnactiveSprite;
        }

        target.MakePixelPerfect();
        
        // Sizes are applied only when all four are positive; otherwise the native size from
        // MakePixelPerfect stays. For example, ActiveScaleX of 0 leaves both states at sprite
        // size.
        if (UnactiveScaleY > 0 && UnactiveScaleX > 0 && ActiveScaleY > 0 && ActiveScaleX > 0)
        {
            target.width = !(_active) ? UnactiveScaleX : ActiveScaleX;
            target.height = !(_active) ? UnactiveScaleY : ActiveScaleY;
        }

        if (AttachShow != null)
            AttachShow.SetActive(b);
    }

	public void Set(bool b)
	{
        // Both branches need target, so while it is null Set changes nothing, not even _active.
        if (UseForOneRadioBtn && target != null)
        {
            SetActive(b);
        }
        else if (target != null)
        {
            SetActive(b);

            if (_active)
            {
                // This also finds this button and nested ones; the calls to Set(false) go no
                // deeper, because inactive buttons skip this loop.
                UIRadioButton[] allRB = transform.parent.GetComponentsInChildren<UIRadioButton>();
                foreach (UIRadioButton check in allRB)
                {
                    if (check != this)
                    {
                        check.Set(false);
                    }
                }
            }
        }
	}

	public bool GetIfActive()
	{
		return _active;
	}
}
