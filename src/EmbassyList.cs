/*
 * Fills one alliance troop row: the owner's alliance tag, name and rank icon, one child row per
 * troop type, the total troop count, and a send-home button. InitEmbassyList builds an embassy row
 * and InitWorldWonderList builds a world-wonder row; both store MarchId and then run
 * AllianceMember and TroopInfo. For a wonder row, the button's UIButtonMessage handler is switched
 * depending on whether the client occupies the wonder or owns the march. Each click handler sends
 * its request through GameSendMsg using the stored MarchId.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using net_pb;

public class EmbassyList : MonoBehaviour {

	public UITexture RankIcon;       //头像
	public UILabel Name;           //名字
	public UILabel TroopNum;         //部队数量
	public UISprite JianTou;        //键头
	public GameObject TweenParents;   //Tween父对象
	public UISprite BgSpr;          //背景
	public GameObject SendHomeBtn;   //返回按钮
	public UILabel SendHomeBtnLab;  //返回文本	
	public UILabel TroopsDetailLabel;//详细部队信息文字
	
	private int MarchId;             //行军id	
	private int MarchTypeId;         //行军类型id
	private long OccupyRoleId;         //占领据点玩家id       
	private EmbassyListTropInfo TropInfo; //部队详情
	/// <summary>
	/// Expand flag toggled by EmbassyListFinish; it starts true, so the first toggle sets it false
	/// and turns the arrow to 0 degrees.
	/// </summary>
	private bool bol = true;


	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	///  召回部队按钮点击
	/// </summary>
	void ClickSendHomeBtn()
	{
		GameSendMsg.EmbassySendOneHome(MarchId);
	}

	/// <summary>
	/// Finds the first alliance member whose role_id equals roleId, writes "(tag) name" and the
	/// rank icon, and stops; if no member matches, Name and RankIcon are left unchanged.
	/// </summary>
	void AllianceMember(long roleId)
	{
		foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
		{
			if (member.role_id == roleId)
			{
				Name.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ") " + member.role_name;
				
				AllianceUI.SelectRankIcon(RankIcon, member.rank );
				
				return; 
			}
		}
	}

	void TroopInfo(List<PBIntKeyValue> info)
	{
		GameObject prefab;
		// Only InitWorldWonderList sets MarchTypeId to 1, so embassy rows keep the default 0 and
		// use the embassy prefab.
		if (MarchTypeId == 1)
		{
			prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/WorldWonderListInfo");
		}
		else
		{
			prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyListTropInfo");
		}
		
		TweenParents.SetActive(true);
		int j = 0;
		int TroopAllai = 0;
		foreach (PBIntKeyValue temp in info)
		{
			GameObject AddPrefab = NGUITools.AddChild(TweenParents, prefab);
			// Rows are stacked 40 units apart starting at -66: j=0 gives -66, j=1 gives -106, j=2
			// gives -146.
			AddPrefab.transform.localPosition = new Vector3(0, -66 - 40 * j, 0);
			// After the loop, TropInfo holds the last row added, so the background's bottom anchor
			// goes to the lowest row's XianSpr.
			TropInfo = AddPrefab.GetComponent<EmbassyListTropInfo>();
			TropInfo.InitTropInfo(temp);
			TroopAllai += temp.value;
			j++;
		}

		BgSpr.leftAnchor.target = gameObject.transform;
		BgSpr.rightAnchor.target = gameObject.transform;
		BgSpr.bottomAnchor.target = TropInfo.XianSpr.transform;
		BgSpr.topAnchor.target = gameObject.transform;
		// An absolute offset of 0 puts the background's bottom edge exactly on the lowest row's
		// line sprite.
		BgSpr.bottomAnchor.absolute = 0;

		TroopNum.text = ExlDataMgr.GetText(1020) +" " + GameCoinUtil.ToQianFenHaoString(TroopAllai);
		// The simulated OnClick on BgSpr is deferred by 0.01 s, so it runs after the anchors below
		// have been reset and updated.
		Invoke ("BgSprOnClick", 0.01f);
		BgSpr.ResetAnchors ();
		BgSpr.UpdateAnchors();
	}

	private void BgSprOnClick()
	{
		BgSpr.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 大使馆每个Item初始化
	/// </summary>
	/// <param name="march"></param>
	/// <param name="index"></param>
	public void InitEmbassyList(PBMarchInfo march, int index = 0)
	{
		MarchId = march.marchId;
		AllianceMember(march.roleId);
		TroopInfo(march.troop);
		if (SendHomeBtnLab != null)
		{
			SendHomeBtnLab.text = ExlDataMgr.GetText(3005);
		}
		// Passing index 1 hides the send-home button; the default 0 leaves its active state as the
		// prefab has it.
		if (index == 1)
		{
			SendHomeBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 召回联盟世界界奇观
	/// </summary>
	void ClickWonderTroopsSendHome()
	{
		LittleLoading.Open(10);
		GameSendMsg.C2SWonderSendHome(MarchId);
	}
	void ClickWonderTroopsGoHome()
	{
		// When the client occupies the wonder, a confirmation box with text 1578 is parented to
		// the MyUI camera's object, and the go-home request is sent only from its callback;
		// otherwise the request is sent at once.
		if (OccupyRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
		{
			MessageCase messageHdl = new MessageCase();		
			GameObject UIRoot = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;		
			
			if( UIRoot != null )
			{
				messageHdl.Show(ExlDataMgr.GetText(1578), UIRoot, delegate(object a)
				                {
					LittleLoading.Open(10);
					GameSendMsg.C2SMarchGoHome(MarchId);
					return;
					
				}, null );		
			}
			
			
		}
		else
		{
			LittleLoading.Open(10);
			GameSendMsg.C2SMarchGoHome(MarchId);
		}
		
	}
	/// <summary>
	/// 世界奇观军队
	/// </summary>
	/// <param name="march"></param>
	public void InitWorldWonderList(PBMarchInfo march, long occupyRoleId)
	{ 
		MarchTypeId = 1;
		OccupyRoleId = occupyRoleId;
		MarchId = march.marchId;
		AllianceMember(march.roleId);
		TroopInfo(march.troop);
		// The two checks run in order, so a client who both occupies the wonder and owns this
		// march ends up with the go-home text 3006 and the ClickWonderTroopsGoHome handler.
		if (occupyRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
		{
			SendHomeBtn.gameObject.SetActive(true);
			SendHomeBtnLab.text = ExlDataMgr.GetText(3005);
			SendHomeBtn.GetComponent<UIButtonMessage>().functionName = "ClickWonderTroopsSendHome";
		}
		else
		{
			SendHomeBtn.gameObject.SetActive(false);
		}
		if (march.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
		{
			SendHomeBtn.gameObject.SetActive(true);
			SendHomeBtnLab.text = ExlDataMgr.GetText(3006);
			SendHomeBtn.GetComponent<UIButtonMessage>().functionName = "ClickWonderTroopsGoHome";
		}      
	}
	
	/// <summary>
	/// 详细部队信息打开关闭
	/// </summary>
	public void EmbassyListFinish ()
	{
		// true turns the arrow to 270 degrees; false turns it back to 0.
		bol = !bol;
		
		if( bol == true )
		{
			JianTou.transform.localEulerAngles = new Vector3(0, 0, 270);
		}
		else
		{
			JianTou.transform.localEulerAngles = new Vector3(0, 0, 0);	
		}
		if (TroopsDetailLabel != null)
		{
			TroopsDetailLabel.text = ExlDataMgr.GetText(3007);
		}
	}
}
