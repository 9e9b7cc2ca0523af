/*
 * Turns single-finger touches on the city view into drags and taps, dropping touches that land on
 * UI, whether found by the main EventSystem or by an NGUI UICamera raycast. While dragging,
 * movement of more than 10 pixels between Moved frames shows building names. JudgeShwoBuildingName
 * lets only one show or hide run until Began, Ended or a UI hit clears it. A touch that ends
 * within 10 pixels of its start is a tap. OnClick raycasts the tap through the inner or outer city
 * camera and hands it to a component on the hit object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CityMainTouchProcesser : MonoBehaviour {

	private Camera _Camera;

	public LayerMask EventLayer;

	private bool isCanDrag = true;

	private bool isCanClick = true;



	private bool _IsPress;

	private Vector2 mTouchPos = new Vector2();

	private Vector2 mLastTouchPos = new Vector2();

	private float offsetTime = 0.05f;

    /// <summary>
    /// Set by the first ShowOrHideBuildingText call and cleared on Began, Ended and NGUI UI hits,
    /// so names change at most once between those points.
    /// </summary>
    private bool JudgeShwoBuildingName = false;

	private float timer = 0;
	private float textTimer = 0;

    private Vector2 mTextTouchPos = new Vector2();

    private Vector2 mTextLastTouchPos = new Vector2();
	private void Update() {
		
		if (Input.touchCount <= 0)
          return;
	    if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began && MainEventSystem.IsPointerOverGameObject (Input.touches [0].fingerId)) {
	        GameDebug.Log("MainEventSystem  Input.touches(0) ：" + Input.touches[0]+", .fingerId ：" + Input.touches[0].fingerId);
            ShowOrHideBuildingText(false);
	        return;
	    }

        // Only a single touch sets clickPos, so multi-touch frames stop at the zero check. A
        // single touch exactly at the screen origin stops there too.
        Vector3 clickPos = Vector3.zero;
        if (Input.touchCount == 1)
        {
            GameDebug.Log("clickPos  Input.touchCount ：" + Input.touchCount + ", .position ：" + Input.touches[0].position);
            clickPos = Input.touches[0].position;
        }
        if (clickPos == Vector3.zero)
          return;

        // The flag is cleared first so names are always hidden while the finger is over an NGUI
        // widget, and nothing else is processed this frame.
        if (UICamera.Raycast(clickPos))
        {
            JudgeShwoBuildingName = false;
            ShowOrHideBuildingText(false);
            return;
        }
	    
        // Began sets the baseline for both the tap test and the drag-distance test.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began) {
            _IsPress = false;

            GameDebug.Log("  UNITY_ANDROID .touchCount : " + Input.touchCount + ",  phase Began:" + Input.touches[0].phase);
            mLastTouchPos = Input.touches[0].position;
            mTouchPos = Input.touches[0].position;

            mTextLastTouchPos = Input.touches[0].position;
            mTextTouchPos = Input.touches[0].position;

            timer = 0;
            textTimer = 0;
            JudgeShwoBuildingName = false;
        }
        else if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Moved)
        {
            _IsPress = false;
            mTextTouchPos = Input.touches[0].position;
            textTimer += offsetTime;
            // textTimer restarts at 0 on Began and grows by offsetTime just above, so this check
            // passes on every Moved frame.
            if (textTimer >= offsetTime)
            {
                // Moving from (100,100) to (106,109) gives about 10.8 and shows names, while
                // (106,108) gives exactly 10 and does not.
                float offset = Vector2.Distance(mTextTouchPos, mTextLastTouchPos);
                mTextLastTouchPos = mTextTouchPos;
                if (offset > 10)
                {
                    ShowOrHideBuildingText(true);
                }
            }
        }
        else if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended && Input.touches[0].phase != TouchPhase.Stationary) {
            GameDebug.Log("  UNITY_ANDROID .touchCount : " + Input.touchCount + ",  phase Ended :" + Input.touches[0].phase);
            JudgeShwoBuildingName = false;
            ShowOrHideBuildingText(false);


            // Moved never writes mLastTouchPos, so this measures travel since Began. Began at
            // (200,300) and Ended at (205,305) gives about 7.1 and is a tap; Ended at (220,300)
            // gives 20 and is not.
            mTouchPos = Input.touches[0].position;
			
			float offset = Vector2.Distance(mTouchPos, mLastTouchPos) ;
			
			mLastTouchPos = mTouchPos;
			GameDebug.Log(" phase Ended timer :"+timer+",offsetTime : "+offsetTime+",  offset :"+offset);
			if(offset > 10){
				_IsPress = false;
			}else{
				_IsPress = true;
			}

		}
		else{
			_IsPress = false;
		}
        if (!_IsPress) { return; }

        OnClick(clickPos);

	}

	private void OnClick(Vector3 clickPos)
    {
		_IsPress = false;

        if (!UIGuideMgr.gettype())
        {
            AjustQuest.Instance.CloseQuestFinger();
        }
        Ray ray = new Ray();
		// If the manager or the chosen camera is missing, the ray keeps its default value.
		if(CityMainManager.isInnerCityShow){
			if(CityMainBackgroupMgr.Instance != null && CityMainBackgroupMgr.Instance.InnerCityCamera!=null){
				ray = CityMainBackgroupMgr.Instance.InnerCityCamera.ScreenPointToRay(clickPos);
			}
		}else{
			if (CityMainBackgroupMgr.Instance != null && CityMainBackgroupMgr.Instance.CityCamera != null) {
				ray = CityMainBackgroupMgr.Instance.CityCamera.ScreenPointToRay (clickPos);
			}
		}

        int eventLayer = EventLayer.value;

		RaycastHit hit;

		if(Physics.Raycast(ray, out hit, 10000f, eventLayer))
		{
			if (hit.collider != null)
			{
				GameObject go = hit.collider.gameObject;
                GameDebug.Log("   Physics.Raycast  go  :" + go.name);
                if (go == null)
                {
                   return;
                }
				if(go.name == "GoldCVPrant"){
					CityOutControl outControl = go.transform.GetComponent<CityOutControl>();
					if(outControl!=null){
						outControl.GoldCv();
					}
					return;
				}
                
                // After the named gold object, a CityBuildingMgr on the hit object or any parent
                // takes the click. Next, a CityOutControl with no building text opens the carrier
                // window. With building text, the listed ResCVInfoID values open the carrier
                // window, and anything else presses the text's state button.
                CityBuildingMgr buildingMgr = go.transform.GetComponent<CityBuildingMgr>();
                CityBuildingText cbt = go.transform.GetComponent<CityBuildingText>();
                if (cbt == null)
                {
                    cbt = go.transform.GetComponentInChildren<CityBuildingText>();
                }
                if (buildingMgr == null)
                {
                    buildingMgr = NGUITools.FindInParents<CityBuildingMgr>(go);
                }

                if (buildingMgr != null)
                {
                    buildingMgr.OnClickBuilding();
                    return;
                }
                if (cbt == null) {
                    CityOutControl outControl = go.transform.GetComponent<CityOutControl>();
                    if (outControl != null) {
                        
                        outControl.OnClickCV();
                        return;
                    }
                }
                
                if (cbt != null)
                {
                    CityOutControl outControl = go.transform.GetComponent<CityOutControl>();
                    if (outControl != null) {
                        if (outControl.ResCVInfoID == 10007 || outControl.ResCVInfoID == 10011 || outControl.ResCVInfoID == 10020) {
                            outControl.OnClickCV();

                            return;
                        }
                        
                    }
                    cbt.OnClickStateBtn();
                }
                
                // Also reached after a state-button press, so one tap can trigger both that and a
                // Flag on the hit object's parent.
                Flag flag = go.transform.parent.GetComponent<Flag>();
                if (flag != null) {
                    flag.ClickFlag();
                }
            } 
		}
	}

	private void ShowOrHideBuildingText(bool isvisable)
    {
        if (JudgeShwoBuildingName)
        {
            return;
        }
        JudgeShwoBuildingName = true;
		for(int i=0;i<CityMainManager.Instance.BuildingList.Count;i++){
			CityBuildingMgr building = CityMainManager.Instance.BuildingList[i];
			if(building!=null){
				building.ShowOrHideName(isvisable);
			}
		}
	}


	private EventSystem _eventSystem;
	/// <summary>
	/// Looked up among the main UI camera's children on first use and cached; the search repeats
	/// while it is still null.
	/// </summary>
	public EventSystem MainEventSystem {
		get {
			if (_eventSystem == null) {
				_eventSystem = UIMainMgr.Instance._MainCamera.GetComponentInChildren<EventSystem>();
			}
			return _eventSystem;
		}
	}
}
