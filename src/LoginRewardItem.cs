/*
 * Drives one row of the daily login reward list. InitLoginRewardItem fills the row from a
 * LoginReward table row, showing a plane icon with stars, a 3D ship model, or a generic item with
 * digit sprites for its count. An InitIfCanGetReward overload must run after it, since both read
 * ID, to set the claim state: claimable button, greyed-out claimed look, or countdown. Update
 * ticks the countdown and calls Game.S2CLoginReward when it runs out, and ClickFreeGetBtn sends
 * the claim request.
 */
using System;
using UnityEngine;

public class LoginRewardItem  : MonoBehaviour {
	
	public GameObject		 CanGetBtn;
	
	public UITexture		 ItemBack;
	public UITexture		 Bg;
	public UITexture		 ItemKuang;
	public UITexture		 ItemIcon;
	/// <summary>
	/// Kept so DownLoadAssetCallback can tell whether a finished download is this row's item icon;
	/// empty means no item icon was requested.
	/// </summary>
	private string			 ItemIconStr="";
	
	public UITexture		 ACOrAirIcon;
	public GameObject		 CVHeadObj;
	/// <summary>
	/// Same role as ItemIconStr, for the plane icon or the ship body resource.
	/// </summary>
	private string			 ACOrAirIconStr="";
	public GameObject		 ItemAll;

	public UILabel			 ItemDes;
	
	public UILabel        	 ItemName;

	public UISprite[]		 ItemNumSpr;
	
	public UITexture		 left;

	public UITexture		 right;
	
	public UISprite			 RewardDaySpr;
	public UILabel		     CountDownLabel;

	public GameObject		 YellowGetRewardSprs;
	public GameObject		 GotRewardSprs;
	public GameObject		 BlueGetRewardSprs;

	public GameObject		 AlreadyGot;
	
	public UITexture		 Line;
	
	public CVBasicInfoUI	 CvBasic;

	/// <summary>
	/// Seconds left until the next reward, decreased each frame in Update while StartCountDown is
	/// true.
	/// </summary>
	float					 CountDown;

	bool					 StartCountDown=false;
	
	Color					 ColorGray = new Color (147.0f / 255.0f, 147.0f / 255.0f, 147.0f / 255.0f, 1);
	
	/// <summary>
	/// Label colour applied by TurnGray to claimed rows.
	/// </summary>
	Color					 TextGray = new Color (200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f, 1);
	
	/// <summary>
	/// Icons are first made pixel-perfect, then shrunk to 80% of their native size.
	/// </summary>
	Vector3					 ScaleV3 = new Vector3 (0.8f,0.8f,0.8f);
	
	int						 ID;
	
	int						 ItemID;
	
	bool					 CanGet=false;

	/// <summary>
	/// Position last set by SetFreeBtn for the pinned day-7 copy; SetPosition uses it as a floor.
	/// </summary>
	Vector3					 currentPosition;
	private CreateModelHelper _modelHelper;

	/// <summary>
	/// Local positions for the pinned copy (OutLast with ID 7) without and with the claim button.
	/// </summary>
	Vector3     NoBtnPosition = new Vector3(0,110,0);
	Vector3     HaveBtnPosition = new Vector3(0,160,0);

	/// <summary>
	/// True only for the entry the list initialises with true; it enables the repositioning in
	/// SetFreeBtn.
	/// </summary>
	bool                    OutLast;

	/// <summary>
	/// Sets only the static content of the row; the claim state comes later from
	/// InitIfCanGetReward.
	/// </summary>
	public void InitLoginRewardItem (ExlRow line) {
		ID = (int)line.GetRowField (ExlField_LoginReward.ID);
		// Only IDs below 10 show the day sprite, though its name is always set; ID 3 gives sprite
		// TY_vip_3 and object name LoginReward03.
		if(ID<10)
		{
			RewardDaySpr.gameObject.SetActive(true);
		}else{
			RewardDaySpr.gameObject.SetActive(false);
		}
		RewardDaySpr.spriteName="TY_vip_"+ID;
		gameObject.name = "LoginReward"+ID.ToString("00");
		ItemID=(int)line.GetRowField(ExlField_LoginReward.ItemId);
		ItemName.text=ExlField_Item.GetItemName(ItemID);

		// Type 1 shows a plane icon with stars, type 2 builds a ship model under CVHeadObj, and
		// any other type shows the generic item frame.
		int Type = (int)line.GetRowField (ExlField_LoginReward.ItemType);
		if (Type == 1) {
			//科研船
			ItemAll.SetActive (false);
			ACOrAirIcon.gameObject.SetActive(true);
			ACOrAirIconStr = ExlField_Item.GetItemRes(ItemID);
			// Passing DownLoadAssetCallback lets the texture be loaded again once an asynchronous
			// download of it finishes.
			ACOrAirIcon.mainTexture = GameAssetCache.LoadTexture (ACOrAirIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
			ACOrAirIcon.MakePixelPerfect();
			ACOrAirIcon.transform.localScale=ScaleV3;
			
			YellowGetRewardSprs.SetActive (true);
			BlueGetRewardSprs.SetActive (false);

			int Star = ExlField_AirPlane.GetPlaneStartCount(ItemID);
			// Stars go on CvBasic's star grid, centred 70 units up.
			PlaneStarsManager.AddPlanStars(Star, 28, CvBasic.StarGrid.gameObject, new Vector2(0, 70), 1, PlaneStarsManager.AlignType.Center);
		} 
		else if (Type == 2) {
			//战列
			ItemAll.SetActive (false);
			ACOrAirIcon.gameObject.SetActive(true);
			int CVId=ExlField_Item.GetItemArg1(ItemID);
			ACOrAirIconStr = ExlField_CVData.GetBodyRes(CVId);
			// The icon is hidden again; the body resource name drives the 3D model instead.
			ACOrAirIcon.gameObject.SetActive(false);
			setShipShowModel(ACOrAirIconStr);
			ACOrAirIcon.MakePixelPerfect();
			ACOrAirIcon.transform.localScale=ScaleV3;
			YellowGetRewardSprs.SetActive (true);
			BlueGetRewardSprs.SetActive (false);
			// Invoke looks the method up by its name string, so renaming initCvStar silently stops
			// the stars being set.
			Invoke("initCvStar", 0.05f);
		} 
		else{
			ItemAll.SetActive (true);
			ACOrAirIcon.gameObject.SetActive(false);
			ItemIconStr = ExlField_Item.GetItemRes(ItemID);
			
			ExlRow Getline = ExlDataMgr.Item.GetRowById(ItemID);
			if(Getline!=null){
				SetItemBg((int)Getline.GetRowField(ExlField_Item.ItemQuality));
				
				// A ShowNum of -1 leaves ItemDes untouched. Values without a percent sign are
				// translated first. A result that parses as an integer is formatted with
				// GameCoinUtil.ToQianFenHaoString, and any other text is shown unchanged.
				string Num=Getline.GetRowField(ExlField_Item.ShowNum).ToString();
				
				if(Num!="-1"){
					if(Num.Contains("%")==false){
						Num=ExlDataMgr.GetTranslation(Num);
					}
					int NumCount=-1;
					if(int.TryParse(Num,out NumCount)){
						ItemDes.text=GameCoinUtil.ToQianFenHaoString(NumCount);
					}else{//转换不出则认为该字段了其他的字符串
						ItemDes.text=Num;
					}
				}				
			}
			ItemIcon.mainTexture = GameAssetCache.LoadTexture (ItemIconStr, true, true, true, true, true, null, DownLoadAssetCallback);

			int ItemNum=(int)line.GetRowField(ExlField_LoginReward.ItemNumber);

			// The count is drawn one decimal digit per sprite, from JL-0 to JL-9, in up to four
			// slots. For example, 250 sets slots 0 to 2 to JL-2, JL-5 and JL-0 and hides slot 3.
			string ItemNumString=ItemNum.ToString();
			//Num 的显示方法

			if(ItemNum<10){
				ItemNumSpr[1].gameObject.SetActive(false);
				ItemNumSpr[2].gameObject.SetActive(false);
				ItemNumSpr[3].gameObject.SetActive(false);
				ItemNumSpr[0].spriteName = "JL-"+ItemNumString;
			}
			else if(ItemNum<100){
				ItemNumSpr[2].gameObject.SetActive(false);
				ItemNumSpr[3].gameObject.SetActive(false);
				ItemNumSpr[0].spriteName = "JL-"+ItemNumString.Substring(0,1);
				ItemNumSpr[1].spriteName = "JL-"+ItemNumString.Substring(1,1);
			}
			else if(ItemNum<1000){
				ItemNumSpr[3].gameObject.SetActive(false);
				ItemNumSpr[0].spriteName = "JL-"+ItemNumString.Substring(0,1);
				ItemNumSpr[1].spriteName = "JL-"+ItemNumString.Substring(1,1);
				ItemNumSpr[2].spriteName = "JL-"+ItemNumString.Substring(2,1);
			}
			else if(ItemNum<10000){
				ItemNumSpr[0].spriteName = "JL-"+ItemNumString.Substring(0,1);
				ItemNumSpr[1].spriteName = "JL-"+ItemNumString.Substring(1,1);
				ItemNumSpr[2].spriteName = "JL-"+ItemNumString.Substring(2,1);
				ItemNumSpr[3].spriteName = "JL-"+ItemNumString.Substring(3,1);
			}
			
			// Generic items use the blue claim art; planes and ships use the yellow art.
			YellowGetRewardSprs.SetActive (false);
			BlueGetRewardSprs.SetActive (true);
		}
	}

	/// <summary>
	/// Runs through Invoke from InitLoginRewardItem. It reads the ship's quality from CVData and
	/// shows it as stars, doing nothing if the CVData row is missing.
	/// </summary>
	void initCvStar()
	{
		int CVId=ExlField_Item.GetItemArg1(ItemID);
		ExlRow row = ExlDataMgr.CVData.GetRowById(CVId);
		if(row != null)
		{
			CvBasic.SetStarByQualityOld((int)row.GetRowField(ExlField_CVData.CVQuality_New));	
		}
	}
	
	/// <summary>
	/// The helper is created once under CVHeadObj and reused, so setting up the row again refreshes
	/// the model rather than adding a second one.
	/// </summary>
	private void setShipShowModel(string strResId)
	{
		if (null == _modelHelper)
		{
			var prefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
			var obj = NGUITools.AddChild(CVHeadObj, prefab);
			_modelHelper = obj.GetComponent<CreateModelHelper>();
		}
		
		_modelHelper.CreateOrRefresh(strResId);

		// A RenderQueueModifier on CVHeadObj, if present, is reinitialised after each model create
		// or refresh.
		RenderQueueModifier _renderModifier = CVHeadObj.GetComponent<RenderQueueModifier>();
		if(_renderModifier!= null)
		{
			_renderModifier.Initial ();
		}
	}
	/// <summary>
	/// Refreshes at once on enable, because the language may have changed while the row was
	/// disabled and unsubscribed.
	/// </summary>
	void OnEnable()
	{
		Game.Instance.ChangeLanguageEvt += RefrushLanguage;
		RefrushLanguage();
	}
	
	void OnDisable()
	{
		Game.Instance.ChangeLanguageEvt -= RefrushLanguage;
	}
	
	/// <summary>
	/// Only the item name is re-translated; the other labels keep their text until the row is
	/// initialised again.
	/// </summary>
	private void RefrushLanguage()
	{
		ItemName.text=ExlField_Item.GetItemName(ItemID);
	}

	/// <summary>
	/// Names are compared case-insensitively. A match loads the texture into the icon that
	/// requested it, with the same callback again.
	/// </summary>
	void DownLoadAssetCallback (string assetName)
	{
		if (string.IsNullOrEmpty (assetName)) {
			return;
		}
		assetName = assetName.ToLower ();

		if (!string.IsNullOrEmpty (ItemIconStr) && ItemIconStr.ToLower () == assetName) {
			ItemIcon.mainTexture = GameAssetCache.LoadTexture(ItemIconStr, true, true, true, true,true,null,DownLoadAssetCallback);
		}
		if (!string.IsNullOrEmpty (ACOrAirIconStr) && ACOrAirIconStr.ToLower () == assetName) {
			ACOrAirIcon.mainTexture = GameAssetCache.LoadTexture(ACOrAirIconStr, true, true, true, true,true,null,DownLoadAssetCallback);
			ACOrAirIcon.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// The colour always comes from the quality. A value of -1 hides Bg, 1 to 5 show it, and any
	/// other value leaves its visibility as it was and logs a message.
	/// </summary>
	void SetItemBg (int itemquality){	
		Bg.color = GameAssetCache.GetQualityTipBgColor (itemquality);
		
		switch (itemquality) {

		case -1:
			Bg.gameObject.SetActive(false);
			break;
		case 1:
				Bg.gameObject.SetActive(true);
				break;
		case 2:
				Bg.gameObject.SetActive(true);
				break;
		case 3:
				Bg.gameObject.SetActive(true);
				break;
		case 4:
				Bg.gameObject.SetActive(true);
				break;
		case 5:
				Bg.gameObject.SetActive(true);
				break;
		default:
			GameDebug.Log("出现了不同颜色的背景");
			break;
		}
	}
	
	/// <summary>
	/// Sets the claim state from the last claimed day and the day now due, and a negative due ID
	/// closes the window. With lastId 2 and shouldGetID 3, day 3 becomes claimable. Days 1 and 2
	/// are greyed, each marked AlreadyGot if in GetRewardList. Later days hide the button, and the
	/// first row to call ShowCountDown shows the countdown.
	/// </summary>
	public void InitIfCanGetReward(int lastId,int shouldGetID,bool OutLast=false)
	{
		this.OutLast=OutLast;
		AlreadyGot.SetActive(false);
		if (shouldGetID < 0) {
			WorldUIMain.Instance.CloseWindowsBase (null);
			return;
		}
		CanGet = false;
		StartCountDown = false;
		CountDownLabel.gameObject.SetActive (false);
		
		if (shouldGetID == ID && shouldGetID > lastId) {
						SetCanGet (lastId);
		} else if (ID <= shouldGetID) {
						SetFreeBtn (false);
						YellowGetRewardSprs.SetActive (false);
						GotRewardSprs.SetActive (true);
						BlueGetRewardSprs.SetActive (false);
						TurnGray ();
						// AlreadyGot appears only if this ID is in the manager's list of claimed
						// rewards.
						for (int i=0; i<Game.LoginRewardMgr.GetRewardList.Count; i++) {
								if (Game.LoginRewardMgr.GetRewardList [i] == ID) {
										  	AlreadyGot.SetActive (true);
										  	break;
								}
						}
		} else {
						SetFreeBtn (false);
						if (lastId > 0) {
								ShowCountDown ();
						}
						GotRewardSprs.SetActive (false);
		} 
		
		// Rows with ID above 6 hide Line.
		if (ID > 6) {
			Line.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reads the claim state from LoginRewardMgr instead of taking IDs. The row whose ID equals
	/// CanNotGetId starts the countdown directly, without checking the shared ShowCountDown flag.
	/// </summary>
	public void InitIfCanGetReward(bool OutLast=false)
	{
		CanGet=Game.LoginRewardMgr.IfCanGet(ID);
		bool Got=Game.LoginRewardMgr.IfGotted(ID);
		this.OutLast=OutLast;

		AlreadyGot.SetActive(false);
		StartCountDown=false;
		CountDownLabel.gameObject.SetActive(false);
		
		SetFreeBtn(CanGet);
		AlreadyGot.SetActive(Got);
		
		if(Got){
			TurnGray();
		}
		GotRewardSprs.SetActive(Got);
		
		if(ID==Game.LoginRewardMgr.CanNotGetId){
			StartCountDown=true;
			CountDownLabel.gameObject.SetActive(true);	
			CountDown=Game.LoginRewardMgr.GetCountDown();
		}
		if(ID>6){
			Line.gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Dims the row by tinting textures and sprites black and labels grey; only SetItemBg sets a
	/// colour back, and only on Bg.
	/// </summary>
	void TurnGray(){
		//以下进行逐个变灰
		if(ItemIcon!=null){
			ItemIcon.color=Color.black;
		}
		if(ACOrAirIcon!=null){
			ACOrAirIcon.color=Color.black;
		}
		if(ItemKuang!=null){
			ItemKuang.color=Color.black;
		}
		if(ItemBack!=null){
			ItemBack.color=Color.black;
		}
		if(ItemName!=null){
			ItemName.color=TextGray;
		}
		if(ItemDes!=null){
			ItemDes.color=TextGray;
		}
		if(ItemName!=null){
			ItemName.effectStyle=UILabel.Effect.None;
		}
		if(RewardDaySpr!=null){
			RewardDaySpr.color=Color.black;
		}
		if(Bg!=null){
			Bg.color=Color.black;
		}
		if(ItemNumSpr[0]!=null){
			ItemNumSpr[0].color=Color.black;
		}
		if(ItemNumSpr[1]!=null){
			ItemNumSpr[1].color=Color.black;
		}
		if(ItemNumSpr[2]!=null){
			ItemNumSpr[2].color=Color.black;
		}
		if(ItemNumSpr[3]!=null){
			ItemNumSpr[3].color=Color.black;
		}
		if(ItemNumSpr[4]!=null){
			ItemNumSpr[4].color=Color.black;
		}
		if(ItemNumSpr[5]!=null){
			ItemNumSpr[5].color=Color.black;
		}
		if(left!=null)
		{
			left.color=Color.black;
		}
		if(right!=null)
		{
			right.color=Color.black;
		}
		if(Line!=null)
		{
			Line.color=Color.gray;
		}
	}
	
	void ShowCountDown(){
		// LoginRewardNewUI.ShowCountDown is a shared flag, so once a row takes the countdown no other
		// row shows one.
		if(LoginRewardNewUI.ShowCountDown==false){
			LoginRewardNewUI.ShowCountDown=true;
			StartCountDown=true;
			CountDownLabel.gameObject.SetActive(true);	
			CountDown=Game.LoginRewardMgr.GetCountDown();
		}
	}

	/// <summary>
	/// The countdown uses NGUI's RealTime.deltaTime. Past zero it is clamped to 0 and the server
	/// data is requested, and the label shows whole seconds.
	/// </summary>
	void Update()
	{
		if (StartCountDown) {
			CountDown-=RealTime.deltaTime;
			if(CountDown<0f)
			{
				CountDown=0f;
				Game.S2CLoginReward();
			}
			CountDownLabel.text=DateTimeExtend.ToSmartTimeFormatString((int)CountDown);
		}

	}
	
	/// <summary>
	/// TipMessageMgr may handle the click itself. Otherwise group 10 opens the ship panel, group 9
	/// opens the plane info, and other items show a description tip.
	/// </summary>
	void OnClick (){
		if(Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemID))
			return;
		int ItemGroup=ExlField_Item.GetItemGroup(ItemID);
		if(ItemGroup==10){
			int CvId=ExlField_Item.GetItemArg1(ItemID);
			// The ship panel gets a locally built record at level 1, zero experience and colour
			// quality 1.
			net_pb.S2CAirCraftCarrier cvinfo=new net_pb.S2CAirCraftCarrier();
			cvinfo.exp=0;
			cvinfo.infoId=CvId;
			cvinfo.level=1;
			cvinfo.colorQuality=1;
			ComponentBase cb=(WorldUIMain.Instance.OpenWindowsBase ("Prefabs/Base/CVDesOtherPanel", 0));
			((CVDesOtherPanel)cb).Init(cvinfo,true);
		}else if(ItemGroup==9){
			ComponentBase commp = WorldUIMain.Instance.OpenWindowsBase ("Prefabs/Factory/AirInfoUI", 0);
			AirInfoUI air = (AirInfoUI)commp;
			//1,由于ID不是唯一值，所以ID唯一的不是材料就是非唯一
			//2.考虑到是100点积分的奇袭机，所以机种都是最低
			net_pb.PBItem localItem = new net_pb.PBItem ();
			net_pb.PBPlaneInfo plane = new net_pb.PBPlaneInfo ();
			plane.level = 1;
			plane.plane_id = ItemID;
			localItem.item_id = ItemID;
			localItem.plane = plane;
			ExlRow airdata = ExlDataMgr.AirPlane.GetRowById (ItemID);
			air.InitAirInfoState (localItem, airdata, 0, false, false, false);
			air.SetInfoShow ();
			air.setCheckDecBtn (true);
			WorldUIMain.Instance.HideWeakGuide ();
		} else {
			ExlRow line = ExlDataMgr.Item.GetRowById (ItemID);
			if (line != null) {
				string des = ExlDataMgr.GetTranslation (line.GetRowField (ExlField_Item.ItemDescription).ToString ());
				
				string title = string.Empty;
				//公式用这个数字，判断是该格式化数字还是文本
				string titleformat = string.Format (ExlDataMgr.GetTranslation (line.GetRowField (ExlField_Item.ItemName).ToString ()),GameCoinUtil.ToQianFenHaoString (Game.ItemsMgr.ItemOwnCount(ItemID)));
				if (ExlField_Item.GetItemTypeState (ItemID)) {
					title = string.Format (ExlDataMgr.GetTranslation (line.GetRowField (ExlField_Item.ItemName).ToString ()), GameCoinUtil.CoinFormat (Game.ItemsMgr.ItemOwnCount(ItemID)));
				} else {
					title = ExlDataMgr.GetTranslation (line.GetRowField (ExlField_Item.ItemName).ToString ());
				}
				// A description of "0" counts as empty; the tip then shows only titleformat, and
				// otherwise it shows title and description.
				if (des == "0") {
					des = string.Empty;
				}
				
				if(des==string.Empty){
					DesTipMgr.OnenTip(string.Empty,  titleformat, gameObject, new Vector3(10.0f,150,0),false, true);
				}else{
					DesTipMgr.OnenTip(title,  des, gameObject, new Vector3(0,150,0),true, true);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Also sets the static LoginRewardNewUI.CanGet, which the list clears before each full setup.
	/// </summary>
	void SetCanGet(int lastId){
		LoginRewardNewUI.CanGet = true;
		SetFreeBtn(true);
		CanGet = true;
		if (lastId > 0) {
						ShowCountDown ();
		}
		GotRewardSprs.SetActive (false);
	}
	
	/// <summary>
	/// Line is 120 high with the claim button shown and 72 without. For the pinned copy, the row
	/// also moves to the matching position, which is saved in currentPosition.
	/// </summary>
	void SetFreeBtn(bool temp){
		CanGetBtn.SetActive (temp);
		if (temp) {
						Line.height = 120;
		} else {
						Line.height = 72;
				}

		if(OutLast && ID == 7)
		{
			if(temp){
				gameObject.transform.localPosition = HaveBtnPosition;
			}
			else{
				gameObject.transform.localPosition = NoBtnPosition;
			}

			currentPosition = gameObject.transform.localPosition;
		}
	}
	
	/// <summary>
	/// Acts only when the row is claimable. It picks the new or old claim message from GetIfNew and
	/// records the ID locally before any reply. It also opens a loading overlay, which
	/// ShowGetAReward closes.
	/// </summary>
	public void ClickFreeGetBtn(){
		if (CanGet) {
			if(Game.LoginRewardMgr.GetIfNew()){
				GameSendMsg.C2SGetLoginRewardNew(ID);
			}
			else{
				GameSendMsg.C2SGetLoginReward(ID);
			}
			
			Game.LoginRewardMgr.AddGetReward(ID);
			LittleLoading.Open(3);
		}
	}

	/// <summary>
	/// Keeps the pinned copy from resting below its saved position; positions above it are left
	/// alone.
	/// </summary>
	public void SetPosition()
	{
		if(gameObject.transform.localPosition.y<currentPosition.y)
		{
			gameObject.transform.localPosition = currentPosition;	
		}
	}
}
