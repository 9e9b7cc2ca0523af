/*
 * Controls one carrier or ship model in the city and the gold-carrier offer shown over it. SetRes
 * scales the model, toggles its BoxCollider and loads its square resource through a ResourceMgr.
 * curCVinfo feeds a repair/upgrade effect that S2CCVInfoUpdateEvent keeps current. SetGoldCV shows
 * or hides the offer: it takes the remaining time from Game.CVMgr or the caller, builds a
 * CityBuildingText label under EndTime whose button calls GoldCv, may queue a popup, and on hide
 * turns off buy buttons for this carrier and up to three predecessors. Update counts ResTime down
 * in real time and hides the offer at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CityOutControl : MonoBehaviour {

    public bool ShowThis = true;
    public net_pb.S2CAirCraftCarrier curCVinfo;
    private CityCVRepairAndUpgrade Effect;

    /// <summary>
    /// Subscribed here and removed in OnDestroy so the game-wide event stops calling this component
    /// once it is destroyed.
    /// </summary>
    private void Start()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }

    /// <summary>
    /// Updates are ignored while the object is inactive or before a carrier is assigned. curCVinfo
    /// is replaced only on a produceId match, but the effect is refreshed for every update.
    /// </summary>
    private void UpdateCV(net_pb.S2CAirCraftCarrier info)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (curCVinfo == null)
        {
            return;
        }
        if (info.produceId == curCVinfo.produceId)
        {
            curCVinfo = info;
        }
        RefreshRepairEffect();
    }
    
    private void RefreshRepairEffect()
    {
        if (curCVinfo == null)
        {
            return;
        }
        // The effect child is created from the prefab on first need and reused afterwards.
        if (Effect == null)
        {
            var effectPrefab = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityCVRepairAndUpgrade", false, true) as GameObject;
            var effectGo = NGUITools.AddChild(gameObject, effectPrefab);
            Effect = effectGo.GetComponent<CityCVRepairAndUpgrade>();
        }
        if(Effect != null)
        {
            Effect.InitCityCVRepairAndUpgrade(curCVinfo);
        }
    }

    public int ResCVInfoID = 0;
	/// <summary>
	/// Type 1 is a carrier: scale 1.25, collider on, and curCVinfo replaced by cvInfo, so a null
	/// cvInfo clears it. Other types use scale 1 with the collider off.
	/// </summary>
	public void SetRes(int type,int id = 0,net_pb.S2CAirCraftCarrier cvInfo = null) {
		if (type == 1) {
			gameObject.transform.localScale = new Vector3(1.25f,1.25f,1.25f);
			gameObject.GetComponent<BoxCollider>().enabled = true;
            curCVinfo = cvInfo;
            RefreshRepairEffect();
        } else {
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
        // ResCVInfoID is stored before the check below, so it changes even when an inactive
        // resource object skips the resource update.
        ResCVInfoID = id;
		if (_ResourceMgr != null) {
			if (!_ResourceMgr.gameObject.activeSelf) {
				return;
			}
		}
		resId = GetResId(type,id);

        // The first call creates the resource child and adds a UISortBehavior; later calls reuse
        // it.
        if (_ResourceMgr == null) {
			_ResourceMgr = ResourceAddMgr.AddRes (gameObject,resId,0,1);
			
			UISortBehavior uisb = _ResourceMgr.gameObject.AddComponent<UISortBehavior> ();
		} else {
			
			_ResourceMgr.SetRes(resId, 0, 1,EResourceState.E_Normal);
		}
    }

    private void ChangeBuyAndUpCVFun(net_pb.S2CAirCraftCarrier info)
    {
        if (info != null)
        {
            int BuyWay = ExlField_CVData.GetCvBuyWay(info.infoId);
            if (BuyWay == 3 || BuyWay == 4)
            {
                ChangeBuyAndUpFun();
            }
        }
       
    }
    /// <summary>
    /// 根据数据状态隐藏新购进和升级完成的CV
    /// </summary>
    private void ChangeBuyAndUpFun()
    {
        if (Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime <= 0)
        {
            if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime <= 0)
            {
                gameObject.SetActive(false);

                if (WorldUIMainCVBuy.Instance != null)
                {
                    WorldUIMainCVBuy.Instance.SetBtnActive(false, curCVinfo.infoId);
                }
            }
            else
            {
                // Buy time is over but the upgrade is still running: SetRes runs for every CVData
                // row with BuyWay 3, so the last such row's image is the one left showing.
                int i = 0;
                int Count = ExlDataMgr.CVData.GetRowCount();
                ExlRow row = null;
                for (i = 0; i < Count; i++)
                {
                    row = ExlDataMgr.CVData.GetRowByIndex(i);
                    if (row != null)
                    {
                        if ((int)row.GetRowField(ExlField_CVData.BuyWay) == 3)
                        {
                            int resId = (int)row.GetRowField(ExlField_CVData.CVImageID);
                            SetRes(1, resId);
                        }
                    }
                }
            }
        }
    }


	/// <summary>
	/// Without carrier info nothing opens; Init runs only if the window is a CVMainCityPanel.
	/// </summary>
	public void OnClickCV() {
        if (curCVinfo == null)
        {
            return;
        }
        var panelBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVMainCityPanel", 0);
        var panel = panelBase as CVMainCityPanel;
        if (panel != null)
        {
            panel.Init(curCVinfo);
        }
    }

	/// <summary>
	/// Type 1 reads the CVData table, type 2 the Ship table, and any other type yields 0.
	/// </summary>
	private int GetResId(int type,int id){
		int resId = 0;
		if (type == 1) {
			resId = ExlField_CVData.GetSquareResId (id);
		}
		if (type == 2) {
			resId = ExlField_Ship.GetSquareResId (id);
		}
		return resId;
	}




	ResourceMgr _ResourceMgr;

    int resId = 0;

	public void SetResActive(bool isactive) {
		if (_ResourceMgr != null) {
			_ResourceMgr.SetActive(EResourceState.E_Normal, isactive);
		}

	}

	

	bool _IsUpGrard;

	/// <summary>
	/// Ignored unless the last SetGoldCV call showed the offer, and also while
	/// CityBuildingText.OnClickType() returns 2. ResTime is passed truncated, so 125.7 becomes 125.
	/// </summary>
	public void GoldCv(){
        if (!_IsShow) {
            return;
        }
        if (CityBuildingText.OnClickType() == 2)
        {
            return;
        }

		ComponentBase cpb =  WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CvGoldBuyItem",0);
		CvGoldBuyItem cpt = cpb as CvGoldBuyItem;
		if(cpt!=null){
			cpt.CvGoldInit(ResCVInfoID,_IsUpGrard,isNewBuyCV,(int)ResTime);
		}
	}

    bool updateBool = false;

    float ResTime = 0;

    string timeRes = "00:00:00";
    

    /// <summary>
    /// The upgrade time is checked last, so when both times are positive it wins and _IsUpGrard
    /// ends true. When neither is positive, ResTime and _IsUpGrard keep their previous values.
    /// nextCuredTime restarts so that time before this call is not subtracted.
    /// </summary>
    private void CheckTime() {
        GameDebug.Log("-- cityoutcontrol CheckTime====" + Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime + ",currtime==" + Game.GetServerTimeMilliseconds() / 1000);
        if (Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime > 0)
        {
            ResTime = Mathf.Abs(Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime);
            nextCuredTime = Time.realtimeSinceStartup;
            _IsUpGrard = false;
        }
        if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0)
        {
            _IsUpGrard = true;
            ResTime = Mathf.Abs(Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime);
            nextCuredTime = Time.realtimeSinceStartup;
        }

    }
    bool isNewBuyCV = false;
    /// <summary>
    /// 打开刷新CV
    /// 关闭隐藏CV 
    /// isNewBuyCV 是不是动画播放完关闭购买金CV打开新金CV
    /// </summary>
	public void SetGoldCV(bool IsShow = false ,int cvInfoId=0,int time=0,bool _isNewBuyCv=false){
        isNewBuyCV = _isNewBuyCv;
        _IsShow = IsShow;
        GameDebug.Log("-- cityoutcontrol SetGoldCV===_isNewBuyCv="+ _isNewBuyCv);
        // A new-buy call takes the caller's time instead of the one held by CVMgr.
        if (!_isNewBuyCv)
        {
            CheckTime();
        }
        else
        {
            ResTime = time;
            nextCuredTime = Time.realtimeSinceStartup;
        }
        if (IsShow) {
            // Only a curCVinfo whose infoId equals ResCVInfoID is passed on. Otherwise SetRes
            // receives null and clears curCVinfo, after which OnClickCV does nothing.
            if (curCVinfo != null)
            {
                if (curCVinfo.infoId == ResCVInfoID)
                {
                    SetRes(1, ResCVInfoID, curCVinfo);
                }
                else
                {
                    SetRes(1, ResCVInfoID, null);
                }
            }
            else {
                SetRes(1, ResCVInfoID, null);
            }
          

			updateBool = true;
			// The label is created once under EndTime and hidden on every show; it reappears only
			// when ResCVInfoID equals cvInfoId.
			if(CityBt == null){
				GameObject buildingText = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuildingText",false,true);
				CityBt = NGUITools.AddChild(EndTime,buildingText).GetComponent<CityBuildingText>();
				if(CityBt.gameObject.activeSelf){
					CityBt.gameObject.SetActive(false);
				}
			}else{
				if(CityBt.gameObject.activeSelf){
					CityBt.gameObject.SetActive(false);
				}
			}
			if(CityBt!=null){

                 
                 if (!CityBt.gameObject.activeSelf && ResCVInfoID == cvInfoId) {
                     CityBt.gameObject.SetActive(true);
                 } 
				// Replaces any earlier GoldCv listener, so one click calls GoldCv once.
				CityBt.BtnStateBg.GetComponent<Button>().onClick.RemoveListener(GoldCv);
				CityBt.BtnStateBg.GetComponent<Button>().onClick.AddListener(GoldCv);
				CityBt.GoldBuyCvInterface();
				// The new-buy icon is set only when the level text's parent was inactive, so later
				// calls with it already active keep the earlier icon state.
				if(!CityBt.LvText.transform.parent.gameObject.activeSelf){
					CityBt.LvText.transform.parent.gameObject.SetActive(true);
                    CityBt.SetNewBuyIcon(isNewBuyCV);
				}
				if(_IsUpGrard){
					CityBt.SetbuildingIcon("DL-shengpinzhi_01");
                    if (ResCVInfoID == 10007 || ResCVInfoID == 10011 || ResCVInfoID == 10020 || ResCVInfoID == 10034)
                    {
                        CityBt.SetbuildingIcon("TY-hot-02");
                        CityBt.SetHotIcon(true);
                    }

                }
				else{
                    
                    
                    CityBt.SetHotIcon(true);
				}
				

                // The popup is queued only while CVMgr.IsPopWindow is false, and setting it here
                // blocks repeats. It fires when the popup control is open outside the guide, or
                // for the listed ids, after this offer's state is copied into CVMgr.
                if (!Game.CVMgr.IsPopWindow)
                {
                    if ((Game.PopupControlMgr.IsOpen && !UIGuideMgr.gettype()) || ResCVInfoID == 10007 || ResCVInfoID == 10011 ||ResCVInfoID == 10020 || ResCVInfoID == 10034)//飞鸟一号 亡灵机 奇异四号  亚拉巴马 引导时没有
                    {
                        Game.CVMgr.IsPopWindow = true;
                        Game.CVMgr.nowID = ResCVInfoID;
                        Game.CVMgr.isUPdate = _IsUpGrard;
                        Game.CVMgr.isNewBuy = isNewBuyCV;
                        Game.CVMgr.resTime = ResTime;
                        nextCuredTime = Time.realtimeSinceStartup;
                        Game.PopupControlMgr.SetPopInfo(5);
                    }
                }
			}

            if (WorldUIMainCVBuy.Instance != null)
            {
                WorldUIMainCVBuy.Instance.JudgeShowAC(true, (int)ResTime, ResCVInfoID, _IsUpGrard, isNewBuyCV);
            }
        }
        else {
            
			updateBool = false;




            if (CityBt != null)
            {
				if(CityBt.gameObject.activeSelf){
					CityBt.gameObject.SetActive(false);
				}
            }
			if(CvBoxCollider != null){

				CvBoxCollider.enabled = false;

			}
			if(BtCtMes != null){
				if(BtCtMes.gameObject.activeSelf){
					BtCtMes.gameObject.SetActive(false);
				}
			}

			if(BtMes != null){
				BtMes.functionName = string.Empty;

			}
            if (WorldUIMainCVBuy.Instance != null)
            {

                // Walks back, up to three steps, through rows whose NextCVID points at the current
                // id. With a chain A to B to C and cvInfoId C, the buttons for B, A and then C are
                // turned off.
                int frontId = GetFrontCVFalse(cvInfoId);
                if (frontId != 0)
                {
                    WorldUIMainCVBuy.Instance.SetBtnActive(false, frontId);
                    int secondFrontId = GetFrontCVFalse(frontId);
                    if (secondFrontId != 0)
                    {
                        WorldUIMainCVBuy.Instance.SetBtnActive(false, secondFrontId);
                        int thirdFrontId = GetFrontCVFalse(secondFrontId);
                        if (thirdFrontId != 0)
                        {
                            WorldUIMainCVBuy.Instance.SetBtnActive(false, thirdFrontId);
                        }
                    }
                }
                WorldUIMainCVBuy.Instance.SetBtnActive(false, cvInfoId);
			}
        }
    }

    public float CureTime = -1;

    /// <summary>
    /// Real-time stamp of the last countdown step, reset whenever ResTime is taken anew.
    /// </summary>
    float nextCuredTime = 0;

    private float delayCuredTime = 1f;//延迟时间


	private int GetFrontCVFalse(int cvInfoId){
		
		// 0 means no predecessor and ends the walk; the first row whose NextCVID matches supplies
		// its CVImageID.
		if(cvInfoId == 0){
			return 0;
		}  
		ExlRow row = null;
		for(int i=0,count=ExlDataMgr.CVData.GetRowCount();i<count;i++){
			row = ExlDataMgr.CVData.GetRowByIndex(i);
			if(row!=null){
				if((int)row.GetRowField(ExlField_CVData.NextCVID)==cvInfoId){
					return (int)row.GetRowField(ExlField_CVData.CVImageID);
				}
			}
		}
		return 0;
	}

    void Update() {
        if (this.updateBool)
        {
            // Steps only after at least delayCuredTime of real time, then subtracts the whole
            // elapsed time. ResTime 10, with the last step at 50.0 and now at 51.3, leaves 8.7, so
            // slow frames do not slow the countdown.
            if (Time.realtimeSinceStartup - nextCuredTime < delayCuredTime)
            {
                return;
            }
            ResTime -= Time.realtimeSinceStartup - nextCuredTime;
            if (ResTime <= 0)
            {
                ResTime = 0;
            }

            nextCuredTime = Time.realtimeSinceStartup;

            // At zero the resource, label and buy button are hidden, and the countdown stops until
            // SetGoldCV shows the offer again.
            if (ResTime <= 0)
            {
                timeRes = "00:00:00";
				
				SetResActive(false);
                if (CityBt != null)
                {
					if(CityBt.gameObject.activeSelf){
					CityBt.gameObject.SetActive(false);
					}
                }
				
				updateBool = false;
                if (WorldUIMainCVBuy.Instance != null)
                {
                    WorldUIMainCVBuy.Instance.SetBtnActive(false, ResCVInfoID);
                }
                
            }
            else {
                timeRes = DateTimeExtend.ToDayHourMinuteSecondString((int)ResTime);
            }
            CityBt.LvText.text = timeRes;


            if (WorldUIMainCVBuy.Instance != null)
            {
                WorldUIMainCVBuy.Instance.JudgeShowAC(true, (int)ResTime, ResCVInfoID, _IsUpGrard,isNewBuyCV);
            }
        }
      }

    /// <summary>
    /// Parent under which SetGoldCV creates the countdown label.
    /// </summary>
    public GameObject EndTime;
    private CityBuildingText CityBt;

    private BoxCollider CvBoxCollider;
    bool _IsShow = false;
    private UIButtonMessage BtMes;

    private UIButtonMessage BtCtMes;
}
