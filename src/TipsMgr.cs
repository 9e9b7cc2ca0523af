/*
 * Shows tip text in one of two ways. In roll mode (_ifRoll), RollText queues strings that two
 * RollPrompt labels scroll across the panel one after another. LateUpdate runs every tenth frame:
 * it resets finished labels, starts the next message on an idle label once its partner has moved
 * far enough, and hides the panel after both labels stay idle. Otherwise SetText shows one static
 * tip with a colour, an optional box tween and a UIFade.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;

public class TipsMgr : MonoBehaviour
{
	public UILabel _text;
    public UITexture _bgSprite;
	/// <summary>
	/// Shared by all instances and refilled by CommonColor on each RollText or SetText call.
	/// CommonColor assigns five of the six slots, so any slot it does not assign stays
	/// default(Color), with all components zero.
	/// </summary>
	public static readonly Color[] _commonColor=new Color[6];
    /// <summary>
    /// Awake builds the queue and labels only when this is true, and LateUpdate returns at once
    /// otherwise.
    /// </summary>
    public bool _ifRoll;
    public int _Rollspeed = 200;
    public int _MsgListCountMax = 10;
    public float _TimePromptHide = 0.4f;
	bool disappear = false;
	int _lastTextId = -1;

	public static void CommonColor()
	{
		_commonColor[(int)ColorFuncType.White] = Color.white;					//白色_ff
		_commonColor[(int)ColorFuncType.Orange] = new Color((float)255/255, (float)155/255, (float)0/255);//橙色 ff9b00
		_commonColor[(int)ColorFuncType.Red] = Color.red;						//红色
		_commonColor[(int)ColorFuncType.Yellow] = Color.yellow;					//黄色 ffff00ff
		_commonColor[(int)ColorFuncType.Blue] = new Color((float)0/255, (float)144/255, (float)248/255);//蓝色 0090f8ff
	}

	void LateUpdate()
    {
        if (!_ifRoll) return;
        // The queue is checked only on every tenth frame.
        if (Time.frameCount % 10 != 0) return;
        resetDisableLabels();
        if (MsgList.Count == 0)
        {
            // With the queue empty, the panel hides once both labels have been idle long enough.
            // PromptHideCount grows by ten deltaTimes per check, which approximates the time that
            // has passed. At 60 fps each check adds about 0.167, so three checks pass the default
            // 0.4.
            if (!PromptShowing) return;
            if (PromptList[0]._Float && PromptList[1]._Float)
            {
                PromptHideCount += Time.deltaTime * 10f;
                if (PromptHideCount >= _TimePromptHide)
                {
                    PromptHideCount = 0f;
                    setvisible(false);
                }
            }
            else PromptHideCount = 0f;
            return;
        }

        if (!PromptShowing) setvisible(true);
        // When both labels are idle, nothing is on screen, so the first label starts at once.
        if (PromptList[0]._Float && PromptList[1]._Float)
        {
            SetNewPrompt(PromptList[0]);
            return;
        }
        foreach (RollPrompt target in PromptList)
        {
            if (!target._Float) continue;
            // An idle label starts only when its partner's right edge (x + LabelWidth) plus the
            // SpaceMin gap has moved left of StartX. This keeps consecutive messages at least
            // SpaceMin apart.
            if (target._Zother._label.transform.localPosition.x + target._Zother.LabelWidth + SpaceMin < StartX)
            {
                SetNewPrompt(target);
                break;
            }
        }
    }

	public void RollText(int textId, string text, int color, bool makeBox)
	{
		CommonColor();
		// Roll mode hides the static tip label.
		if (_text.enabled) _text.enabled = false;
        if (text == string.Empty) return;
        // Team invites jump to the front of the queue and are flagged, so SetNewPrompt shows them
        // in red.
        if (textId == (int)PBTextId.TEXT_TEAM_INVIETED)
        {
            pushTextFront(text);
            return;
        }
        // textId -1 marks text that must stay at the tail of the queue. See pushTextBack.
        if (textId == -1)
        {
            pushTextBack(text, true);
            return;
        }
        pushTextBack(text, false);
	}

    void setvisible(bool ifvis)
    {
        PromptShowing = ifvis;
        gameObject.SetActive(ifvis);
    }

    void pushTextBack(string text, bool isLastIndex)
    {
        // When the queue is full, new back entries are dropped. Front pushes do not check this
        // limit.
        if (MsgList.Count >= _MsgListCountMax) return;
        // A tail entry is appended and sets hasClientText. Later normal entries are inserted just
        // before the last element, so that entry stays last until it is shown.
        if (isLastIndex)
        {
            MsgList.Add(text);
            hasClientText = true;
        }
        else if (hasClientText) MsgList.Insert(MsgList.Count - 1, text);
        else MsgList.Add(text);
        // MsgIndexList runs alongside MsgList. Each entry says whether the message is flagged, and
        // back entries are never flagged.
        MsgIndexList.Add(false);
    }

    	void StartBgAlpha(float flo1,float flo2)
	{
		// Sets the background alpha to flo1 at once, then tweens it to flo2 over 0.2 seconds.
		Color col = _bgSprite.color;
		col.a = flo1;
		_bgSprite.color = col;
		
		col = _bgSprite.color;
		col.a = flo2;
		TweenColor.Begin(_bgSprite.gameObject,0.2f,col);
    }
	
    void resetDisableLabels()
    {
        foreach (RollPrompt target in PromptList)
        {
            // A label whose tween is not enabled is not scrolling. It is put back at StartX and
            // marked idle.
            if (target._LabTransf.enabled) continue;
            target.reset(new Vector3(StartX, 0f, 0f));
        }
    }

	void MakeBoxPretty(bool isShow)
	{
		// Finds the first TweenTransform on this object or its children. Showing the box enables
		// it and rewinds it to the start.
		TweenTransform ttrans = gameObject.GetComponentInChildren<TweenTransform>();
		ttrans.enabled = isShow;
		if (isShow)
			ttrans.ResetToBeginning();
	}

    	void pushTextFront(string text)
	{
		MsgList.Insert(0, text);
        MsgIndexList.Insert(0, true);
	}
    
	void TweenColorEnd()
	{
        gameObject.SetActive(false);
	}

    public void End()
	{
        gameObject.SetActive(false);
	}


    public void SetNewPrompt(RollPrompt target)
    {
        // Always takes the front of the queue, so callers must make sure MsgList is not empty.
        target._label.text = MsgList[0];
        target._Float1 = MsgIndexList[0];
        // A flagged message is red and moves the panel to z -20. Otherwise the message is orange,
        // and the panel returns to z 20 only when the partner label is not showing a flagged
        // message.
        if (target._Float1)  
        {
            target._label.color = _commonColor[(int)ColorFuncType.Red];
            gameObject.transform.localPosition = new Vector3(0, 0, -20);
        }
        else
        {
            target._label.color = _commonColor[(int)ColorFuncType.Orange];
            if (!target._Zother._Float1)
                if (MsgIndexList.Count == 0 || !MsgIndexList[0])
                    gameObject.transform.localPosition = new Vector3(0, 0, 20);
        }
        target._LabTransf.enabled = true;
        target._Float = false;
        // The scroll ends when the label's full width has passed EndX, and the duration is the
        // distance divided by _Rollspeed. Example: panel width 800 gives StartX 400 and EndX -400.
        // A LabelWidth of 300 then gives an end of -700, a distance of 1100, and 5.5 seconds at
        // the default speed of 200.
        target._LabTransf.to.transform.localPosition = new Vector3(-target.LabelWidth + EndX, 0f, -1f);
        target._LabTransf.duration = (target._LabTransf.from.transform.localPosition.x - target._LabTransf.to.transform.localPosition.x) / _Rollspeed;
        MsgList.RemoveAt(0);
        MsgIndexList.RemoveAt(0);
        // Once the tail entry has been shown, later normal entries are appended again.
        if (MsgList.Count == 0 && hasClientText) hasClientText = false;
    }

    int StartX;
    int EndX;
    int PanelWidth;
    List<string> MsgList;
    List<bool> MsgIndexList;
    bool PromptShowing;
    /// <summary>
    /// The minimum gap between two consecutive scrolling messages, in the same local units as
    /// StartX.
    /// </summary>
    int SpaceMin = 200;
    float PromptHideCount;
    public int StartPosX { get { return StartX; } }
    RollPrompt[] PromptList;
    bool hasClientText;

    private void Awake()
    {
        if(_ifRoll)
        {
            // The panel width comes from the background's local x scale. Messages enter at the
            // right half-width and leave past the left half-width.
            PanelWidth = (int)_bgSprite.transform.localScale.x;
            StartX = PanelWidth / 2;
            EndX = -PanelWidth / 2;
            PromptList = new RollPrompt[2];
            PromptList[0]._Zother = PromptList[1];
            PromptList[1]._Zother = PromptList[0];
            MsgList = new List<string>();
            MsgIndexList = new List<bool>();    
        }
    }

    void SetText(int textId, string text, int color, bool makeBox)
    {
		CommonColor();

		// The colour is applied when the text id differs from the previous call, or while
		// disappear is still false before the first call. Repeat calls with the same id keep the
		// current colour.
		if (_lastTextId != textId || !disappear)
			_text.color = _commonColor[color];
		_lastTextId = textId;

		_text.text = text;
		disappear = true;
        MakeBoxPretty(makeBox);
        UIFade fade = gameObject.GetComponent<UIFade>();
        // Needs a UIFade on the same object, which shows the tip.
        fade.ShowUI();
    }

	TweenColor StartTipsAlpha(float flo1,float flo2)
	{
		// Sets the text alpha to flo1 at once, then returns a 0.2-second tween toward flo2.
		Color col = _text.color;
		col.a = flo1;
		_text.color = col;
		
		col = _text.color;
		col.a = flo2;
		return TweenColor.Begin(_text.gameObject,0.2f,col);
	}

	public void SetText(int textId, string text, int color)
	{
		SetText(textId,text,color, false);
	}

}
