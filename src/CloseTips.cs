/*
 * Manages a tip popup that hides itself after a configured number of seconds when IsAutoClose is
 * set. Awake takes the UI camera and root from UIMainMgr or, failing that, UIBattleMainMgr under
 * "UI Root". Hide acts by type: it destroys hide_object, closes UI window 0, or tweens the
 * assigned objects out and destroys hide_object when a tween finishes. In tests whether a screen
 * point falls inside the background's rectangle.
 */
using UnityEngine;

public class CloseTips : MonoBehaviour {
	
	public GameObject backgroud;
	private float _DisplayTime = 4.0f;
	public Camera ui_camera;
	public Transform ui_root;
	public GameObject hide_object;
	public GameObject TweenScaleObj;
	public GameObject TweenScale_Object;
	public GameObject TweenScale_Object1;
	public GameObject OpenEft;

	private Transform MainUIPanel;

	public CloseType type = CloseType.GAMEOBJECT;

	public bool IsAutoClose = true;
	
	/// <summary>
	/// Not saved by Unity's serializer, so it starts at 0 on each new instance.
	/// </summary>
	[System.NonSerialized]
	public int _OldTouchNum = 0;

	void Awake()
	{
		GameObject obj = GameObject.Find ("UI Root");

		if (obj != null)
		{
			MainUIPanel = base.transform;

			UIMainMgr um = obj.GetComponentInChildren<UIMainMgr>();
			if (um != null)//主场
			{
				ui_camera = um._MainCamera;
				ui_root = um._UIRoot.transform;
			}
			else
			{
				UIBattleMainMgr ubm = obj.GetComponentInChildren<UIBattleMainMgr>();
				if (ubm != null)
				{
					ui_camera = ubm._MainCamera;
					ui_root = ubm._UIRoot.transform;
				}
			}
		}

		// Replaces the 4-second default; float.Parse throws if the config value is not a number.
		_DisplayTime = float.Parse (ExlField_GameConfig.GetArg2 (86));

		if (IsAutoClose)
		{
			Invoke ("Hide", _DisplayTime);	
		}
	}

	void Start()
	{
		// OpenEft is shown half a second after Start.
		Invoke ("StartMove", 0.5f);	
	}

	void StartMove()
	{
		if (OpenEft != null)
		{
			OpenEft.SetActive (true);
		}
	}

	Vector3 WH()
	{
		UISprite spr = backgroud.GetComponent<UISprite>();
		UITexture tex = backgroud.GetComponent<UITexture>();

		Vector3 wh;

		// A sprite's size wins; otherwise the texture's size is used.
		if (spr == null)
		{
			wh = new Vector3(tex.width, tex.height, 0);
		}
		else
		{
			wh = new Vector3(spr.width, spr.height);
		}

		return wh;
	}

	Vector3 scaleLocalScale(Vector3 scale)
	{
		// Subtracting the screen center turns the projected point into a pixel size: (700, 500) on
		// a 1280x720 screen gives (60, 140).
		scale = ui_camera.WorldToScreenPoint( scale * ui_root.localScale.x );
		scale.x = scale.x - Screen.width / 2;
		scale.y = scale.y - Screen.height / 2;
		return scale;
	}

	bool In(float x, float y)
	{
		Vector3 wh = scaleLocalScale(WH());
		Vector3 v3 = ui_camera.WorldToScreenPoint(backgroud.transform.position);
		// Left and bottom edges count as inside, right and top edges do not.
		return (x >= v3.x - wh.x / 2) && (x < (v3.x + wh.x / 2)) && (y >= (v3.y -  wh.y / 2)) && (y < v3.y + wh.y / 2);
	}

	public void Hide () {

		if (MainUIPanel == null)
		{
			GameObject mainObj = GameObject.Find ("MainUIPanel");
			if (mainObj != null)
			{
				MainUIPanel = mainObj.transform;
			}
		}

		if (type == CloseType.GAMEOBJECT)
		{
			Destroy (hide_object);
		}
		else if (type == CloseType.WINDOW)
		{
			WorldUIMain.Instance.CloseUIWindow(0);
		}
		else
		{
			if (TweenScaleObj != null)
			{
				TweenScale ts = TweenScaleObj.GetComponentInChildren<TweenScale>();
				ts.from = ts.gameObject.transform.localScale;
				// Tweening only y to 0 collapses the object vertically.
				ts.to = new Vector3(ts.gameObject.transform.localScale.x, 0, ts.gameObject.transform.localScale.z);
				ts.callWhenFinished = "TweenWidthFinish";
				ts.eventReceiver = this.gameObject;
				ts.ResetToBeginning();
				ts.PlayForward();
			}
			
			if (TweenScale_Object != null)
			{
				TweenAlpha ta = TweenScale_Object.GetComponent<TweenAlpha>();
				ta.from = 1;
				ta.to = 0;
				ta.callWhenFinished = "TweenWidthFinish";
				ta.eventReceiver = this.gameObject;
				ta.ResetToBeginning();
				ta.PlayForward();
			}

			if (TweenScale_Object1 != null)
			{
				TweenAlpha ta = TweenScale_Object1.GetComponent<TweenAlpha>();
				ta.from = 1;
				ta.to = 0;
				ta.callWhenFinished = "TweenWidthFinish";
				ta.eventReceiver = this.gameObject;
				ta.ResetToBeginning();
				ta.PlayForward();
			}
		}
	}

	void TweenWidthFinish()
	{
		Destroy (hide_object);
	}

	void Update () 
	{
	}
}
