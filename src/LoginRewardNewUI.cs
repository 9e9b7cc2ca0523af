/*
 * Builds and refreshes the login reward window. InitLoginRewardUI creates one LoginRewardItem per
 * LoginReward row under table, hides the last created one as Target, and sets up SevenDayReward as
 * a separate copy of that last row. SetPosition lays the rows out and sets each claim state; it
 * runs again on server reward data or a claim reply. While the scroll view moves, Update keeps
 * SevenDayReward at Target's world position.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginRewardNewUI  : ComponentBase {

	public UIScrollView    SV;
	
	public GameObject       table;
	
	public LoginRewardItem  SevenDayReward;

	GameObject              LoginRewardItemPrefab;

	/// <summary>
	/// Rows in table order with SevenDayReward appended last; SetPosition relies on this order.
	/// </summary>
	List<LoginRewardItem>   LiginRewardList=new List<LoginRewardItem>();

	UIPanel                 Svpanel;

	/// <summary>
	/// Extra gap added above a claimable row, which is taller because of its button.
	/// </summary>
	float CanGetDis=50f;

	/// <summary>
	/// Last sampled scroll view y; 0 is treated as not sampled yet.
	/// </summary>
	float             LastPosition=0;

	GameObject              Target;

	// one row of the list shows the countdown to the next reward; one can be collected now
	public static bool ShowCountDown;

	public static bool CanGet;

	void Awake()
	{
		LoginRewardItemPrefab=GameAssetCache.LoadPrefab("Prefabs/LoginReward/LoginRewardItem") as GameObject;
	}

	void OnEnable() {
		Game.Instance.LoginRewardResp += InitGetRewardList;
		Game.Instance.GetLoginRewardResp += ShowGetAReward;
	}
	
	void OnDisable() {
		Game.Instance.LoginRewardResp -= InitGetRewardList;
		Game.Instance.GetLoginRewardResp -= ShowGetAReward;
	}

	void Update()
	{
		JudgeChangSV();
	}

	/// <summary>
	/// Rows are created only on the first call, and later calls just re-run the layout. The static
	/// flags are cleared first so that rows can claim them again.
	/// </summary>
	public void InitLoginRewardUI()
	{
		ShowCountDown = false;
		CanGet = false;
		GameObject Item = null;
		ExlRow line = null;
		if (LiginRewardList.Count == 0) {
						for (int i=0; i< ExlDataMgr.LoginReward.GetRowCount(); i++) {
								line = ExlDataMgr.LoginReward.GetRowByIndex (i);
								if (line != null) {
										Item = NGUITools.AddChild (table, LoginRewardItemPrefab);
										LoginRewardItem LoginReward = Item.GetComponent<LoginRewardItem> ();
										LoginReward.InitLoginRewardItem (line);
										LiginRewardList.Add (LoginReward);

										if(i==(ExlDataMgr.LoginReward.GetRowCount()-1))
										{
											Target=Item;
											Target.SetActive(false);
										}
								}
				
						}
		} 
		if (SevenDayReward != null) {
			line = ExlDataMgr.LoginReward.GetRowByIndex (ExlDataMgr.LoginReward.GetRowCount () - 1);
			if (line != null) {
				SevenDayReward.InitLoginRewardItem (line);
				if (!LiginRewardList.Contains (SevenDayReward))
					LiginRewardList.Add (SevenDayReward);
			}
		}
		InitGetRewardList ();
	}
	
	public void InitGetRewardList()
	{
		//判断哪个是可领取的
		SetPosition ();
		SV.RepositionLate ();
	}

	private void SetPosition()
	{
		// get is the day now due; day 7 gives a bottom anchor of 245 instead of 195.
		int get = Game.LoginRewardMgr.ShoudGetRewardID ();
		float y = 0;
		bool CanGet;
		for(int i=0;i<LiginRewardList.Count;i++)
		{
			// Row i shows day i+1, which relies on table order matching IDs.
			CanGet = Game.LoginRewardMgr.IfCanGet(i+1);

			// Index 7 is the copy of the last row, so it follows the same claim state as day 7.
			if(i==7)
			{
				CanGet = Game.LoginRewardMgr.IfCanGet(7);
			}

			if(CanGet)
			{
				y-=CanGetDis;	
			}

			// Each row takes 170 units, plus 50 above a claimable one. With only day 2 claimable,
			// rows sit at 0, -220 and -390.
			LiginRewardList[i].transform.localPosition=new Vector3(0,y);
			y-=170;
			LiginRewardList[i].InitIfCanGetReward(false);
		}
		// The last entry, SevenDayReward when present, is set up again as the pinned copy so
		// SetFreeBtn can move it.
		LiginRewardList [LiginRewardList.Count - 1].InitIfCanGetReward (true);
		if(Svpanel==null)
		{
			Svpanel=SV.gameObject.GetComponent<UIPanel>();	
		}
		
		if(Svpanel!=null)
		{
			if(get==7)
			{
				Svpanel.bottomAnchor.absolute=245;
			}else{
				Svpanel.bottomAnchor.absolute=195;
			}
		}
	}
	
	/// <summary>
	/// Also clears NowOpen on the popup controller and calls OverCallNext.
	/// </summary>
	public void Close(){
		WorldUIMain.Instance.CloseWindowsBase (null);
		if (Game.PopupControlMgr != null) {
			Game.PopupControlMgr.NowOpen=false;
			Game.PopupControlMgr.OverCallNext();
		}
	}

	/// <summary>
	/// Closes the overlay opened by ClickFreeGetBtn. It then shows the reward for the newest ID in
	/// GetRewardList and lays the rows out again.
	/// </summary>
	private void ShowGetAReward(net_pb.PBReward reward){
		LittleLoading.Close ();
		ExlRow line = ExlDataMgr.LoginReward.GetRowById (Game.LoginRewardMgr.GetRewardList [Game.LoginRewardMgr.GetRewardList.Count - 1]);
		if (line != null) {
						int Type = (int)line.GetRowField (ExlField_LoginReward.ItemType);
						int ItemID = (int)line.GetRowField (ExlField_LoginReward.ItemId);
						if (Type == 1) {
								//如果是科研船
								net_pb.PBHavePlaneInfo air = new net_pb.PBHavePlaneInfo ();
								net_pb.PBPlaneInfo plane = new net_pb.PBPlaneInfo ();
								plane.level = 1;
								plane.plane_id = ItemID;
								air.info = plane;
								GetAPlane (air);
						} else if (Type == 2) {
			//如果是小战船
			int CVId = ExlField_Item.GetItemArg1 (ItemID);
								GetACV (CVId);
					} else {
								List<net_pb.PBReward> pb = new List<net_pb.PBReward> ();
								pb.Add (reward);
								Singleton<GetResAndGoosMgr>.Instance.ItemUpDate (pb);
						}
				}
		SetPosition();
	}
	
	private void GetAPlane (net_pb.PBHavePlaneInfo air)
		{
		// No effect is added while a plane effect is already playing.
		if(Game.AirPlaneMgr.ISPlayAirEffect){
			return;
		}
				GameObject airPrefab = GameAssetCache.LoadPrefab ("Prefabs/Factory/AirEffect")as GameObject;
				GameObject air2 = NGUITools.AddChild (WorldUIMain.Instance.CenterCityUI, airPrefab);
				AirEffect AirEffect = air2.GetComponent<AirEffect> ();
				AirEffect.InitAirEffect (air);
		}
	
	private void GetACV(int CVID){
		ExlRow line=ExlDataMgr.CVData.GetRowById(CVID);
		if(line!=null){
			GameObject cgo = GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel")as GameObject;
			GameObject cvget=NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI,cgo);
			CVGetSuccessUI cvgetsuccess=cvget.GetComponent<CVGetSuccessUI>();
			cvgetsuccess.Init(line,1);
			Singleton<MessageTotalMgr>.Instance.PushMessage(222,
			                                                false, 
			                                                line.GetRowField(ExlField_CVData.CVImageID)
			                                                );
		}
	}

	private void JudgeChangSV()
	{
		// The first call only samples the position, and while y stays exactly 0 it keeps sampling.
		if(LastPosition==0)
		{
			LastPosition=SV.transform.localPosition.y;return;
		}
		
		if(Target!=null && SevenDayReward !=null)
		{
			if(SV.transform.localPosition.y!=LastPosition)
			{
				// Only world positions are compared, so the copy jumps to Target and SetPosition
				// then keeps it from sinking below its saved spot.
				if(Target.transform.position!=SevenDayReward.transform.position)
				{
					SevenDayReward.transform.position=Target.transform.position;
					SevenDayReward.SetPosition();
				}
				LastPosition=SV.transform.localPosition.y;	
			}
		}
	}

}
