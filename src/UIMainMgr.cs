/*
 * Main-scene UI hub that exposes itself as a static instance once Start runs. It fills in the UI
 * camera and root when the inspector left them unset, and it listens to Game's
 * DisplayPromptCenterEvt. Each prompt is shown by a tip box instantiated from a prefab under this
 * object on first use and reused afterwards. OnDestroy removes the event handler.
 */
using UnityEngine;

public class UIMainMgr : MonoBehaviour
{
    public GameObject _TipBoxParent;
	private TipsMgr _TipBox;
	private TipsMgr _TipBoxAffiche;

    public Camera _MainCamera;
    public GameObject _UIRoot;

    /// <summary>
    /// Null until Start runs; other components, such as UIScrollViewClipMgr, read it in their own
    /// Start.
    /// </summary>
    private static UIMainMgr _instance;
    public static UIMainMgr Instance
    {
        get
        {
            return _instance;
        }
    }
    void Start() 
    {
        _instance = this;
        if (_MainCamera == null)
        {
            // Falls back to the camera that renders the "MyUI" layer.
            _MainCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject.GetComponent<Camera>();
        }
        if (_UIRoot == null)
        {
            _UIRoot = GameObject.Find("UI Root");
        }

		// Overrides any inspector value, so tip boxes are always parented to this object.
		_TipBoxParent = gameObject;

		Game.Instance.DisplayPromptCenterEvt += OnTipBox_bw;
    }
	
	private void OnDestroy()
	{
		Game.Instance.DisplayPromptCenterEvt -= OnTipBox_bw;
	}
	
    private void OnTipBoxAffiche_bw(int text_id, string text, int color)
    {
        GameDebug.Log(text_id, "OnTipBoxAffiche_bw - text_id = ");
        GameDebug.Log(text, "OnTipBoxAffiche_bw - text = ");
        GameDebug.Log(color, "OnTipBoxAffiche_bw - color = ");
        if (_TipBoxAffiche == null)
        {
            GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/TipBoxAffiche", false, true);
            if (_TipBoxParent != null)
            {
                GameObject obj = NGUITools.AddChild(_TipBoxParent, go);
                UIPanel panel = obj.GetComponent<UIPanel>();
                // Depth 200 keeps this box just below the regular tip box at 201.
                panel.depth = 200;
                _TipBoxAffiche = obj.GetComponent<TipsMgr>();
            }
        }
        if (_TipBoxAffiche != null)
        {
            if (_TipBoxAffiche.gameObject.activeSelf == false)
            {
                _TipBoxAffiche.gameObject.SetActive(true);
            }
            _TipBoxAffiche.RollText(text_id, text, color, true);
        }
    }

    /// <summary>
    /// 飘字 
    /// </summary>
    /// <param name="text_id"></param>
    /// <param name="text"></param>
    /// <param name="color"></param>
    private void OnTipBox_bw(int text_id, string text, int color)
    {
        // The prefab is instantiated once and the box reused; a box that has been deactivated is
        // switched back on before SetText.
        if (_TipBox == null)
        {
            GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/TipBox", false, true);
            if (_TipBoxParent != null)
            {
                GameObject obj = NGUITools.AddChild(_TipBoxParent, go);
                UIPanel panel = obj.GetComponent<UIPanel>();
                panel.depth = 201;
                _TipBox = obj.GetComponent<TipsMgr>();
            }
        }
        if (_TipBox != null)
        {
            if (_TipBox.gameObject.activeSelf == false)
            {
                _TipBox.gameObject.SetActive(true);
            }
            _TipBox.SetText(text_id, text, color);
        }
    }

}
