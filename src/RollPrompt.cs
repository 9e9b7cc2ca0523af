/*
 * Holds the state of one scrolling label for TipsMgr's two-label marquee: the label, its
 * TweenTransform, and its partner in _Zother. _Float marks the label as idle and _Float1 marks a
 * flagged message. reset clears the label and moves it back to a start point. LabelWidth is the
 * label width multiplied by the font's default size.
 */
using UnityEngine;

public class RollPrompt
{
    public UILabel _label;
    public bool _Float;
    public int LabelWidth { get { return (_label.width * _label.bitmapFont.defaultSize); } }
    public void reset(Vector3 pos)
    {
        // Clears the text and marks the label idle and unflagged, so TipsMgr can hand it the next
        // queued message.
        _label.text = string.Empty;
        _Float1 = false;
        _Float = true;
        _LabTransf.ResetToBeginning();
        _label.transform.localPosition = pos;
    }

    public RollPrompt(UILabel label, Vector3 stapos)
    {
        _Float = true;
        _label = label;
        if (_label != null)
        {
            // The tween stays disabled until TipsMgr starts a message. Its from point uses the
            // start x, with y 0 and z -1, so every later scroll begins from there.
            _LabTransf = _label.GetComponent<TweenTransform>();
            _LabTransf.enabled = false;
            _label.transform.localPosition = stapos;
            _LabTransf.from.transform.localPosition = new Vector3(stapos.x, 0f, -1f);
        }
    }
    public bool _Float1;
    public TweenTransform _LabTransf;
    public RollPrompt _Zother;
}
