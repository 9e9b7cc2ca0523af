/*
 * Shows a message box with a name, a message and an icon, plus go-to and cancel actions that each
 * carry their own data. Each button clears the other callback, hides the box, destroys it at once
 * and then calls its own callback with the stored data.
 */
using UnityEngine;

public class WorldMessageBoxUI : MonoBehaviour
{
	public UILabel _LabelName;
	public UILabel _LabelMessage;
    public UITexture _TexIcon;
	
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
	
	public void ShowMessage(string name, string msg, string iconPath, 
	                        MessageCase.OnGoTo onGoTo = null, object goToData = null, 
	                        MessageCase.OnCancel onCancel = null, object cancelData = null)
	{
        // Each call replaces both callbacks and their data, so only the most recent pair is used.
        _TexIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);
		_LabelName.text = name;
		_LabelMessage.text = msg;
		_OnGoTo = onGoTo;
		_OnCancel = onCancel;
		_GoToData = goToData;
		_CancelData = cancelData;
	}
	
	void OnClickCancel()
	{
		_OnGoTo = null;
		gameObject.SetActive(false);
		// The object is destroyed before the callback runs, so the callback must not expect the
		// box to still exist.
		DestroyImmediate(gameObject);
		if (_OnCancel != null) { _OnCancel(_CancelData); }
		_OnCancel = null;
	}
	
	void OnClickGoTo()
	{
		_OnCancel = null;
		gameObject.SetActive(false);
		DestroyImmediate(gameObject);
		if (_OnGoTo != null) { _OnGoTo(_GoToData); }
		_OnGoTo = null;
	}
	
	MessageCase.OnCancel _OnCancel;
	MessageCase.OnGoTo _OnGoTo;
	object _GoToData;
	object _CancelData;
}
