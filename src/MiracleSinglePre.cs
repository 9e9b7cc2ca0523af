/*
 * Holds one miracle title slot's data (MiracleSingInfo) and the view that renders it.
 * SetNormalInfo fills an unclaimed slot from its Title table row and hides the player name.
 * SetChangeInfo marks the slot as held and shows the name already stored in the info. Both end in
 * SetInfo, which sets the icon, labels and decorations, and OnClicks opens the matching
 * MiracleNameUI popup with this slot's info.
 */
using UnityEngine;
using System;
using LitJson;
using net_pb;
/// <summary>
/// 单条神迹实体数据
/// </summary>
public class MiracleSingInfo {
	public int titleId;
	public long roleId;
	public ExlRow line;
	public string titleName;
	public string titleInfo;
	public string titleSort;
	public string Res;
	public string UploadRes;
	public string playerName;
	public bool isOff;
	public long playerID;
	/// <summary>
	/// 是否开启了改名功能
	/// </summary>
	public bool IsOpenName;
	/// <summary>
	/// 改名时间
	/// </summary>
	public long nameCD;
	public IMiracleName miracleName;
}
public class MiracleSinglePre : MonoBehaviour {
	public MiracleSingInfo miracleSingInfo;
	public IMiracleName miracleName;
	public UITexture Icon;
	public UILabel MiracleName;
	public UILabel PlayerName;
	public UISprite BgKuang;
	/// <summary>
	/// 在线状态装饰
	/// </summary>
	public GameObject OffZhuangShi;
	/// <summary>
	/// 失陷装饰
	/// </summary>
	public GameObject LoseZhuangShi;

	public UISprite bgCenter;

	public UISprite[] AllBg;
	/// <summary>
	/// 无换人界面
	/// </summary>
	private GameObject noPlayerInfoPre;
	private GameObject PlayerInfoPre;
	private GameObject parent;
	/// <summary>
	/// 无换人界面组件
	/// </summary>
	private MiracleChangeInfo noPlayerInfo;
	private MiracleChangeInfo PlayerInfo;
	public ExlRow line;

	private string _CurrIconHead = string.Empty;

	/// <summary>
	/// The parent is looked up once, but both popup prefabs are reloaded on every enable.
	/// </summary>
	void OnEnable () {
		if (parent == null) {
			parent = WorldUIMain.Instance.BottomUI.gameObject;
		}
		noPlayerInfoPre = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleNoPlayerInfoPop",false,true,true) as GameObject;
		PlayerInfoPre = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiraclePlayerInfoPop", false, true, true) as GameObject;
	}

	/// <summary>
	/// 隐藏所有装饰
	/// </summary>
	public void SetBgPos () {
		for (int i = 0; i < AllBg.Length; i++) {
			AllBg[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Requires miracleSingInfo.line to be set, since the name, description, sort key and icon all
	/// come from that row.
	/// </summary>
	public void SetNormalInfo () {
		miracleSingInfo.playerName = null;
		miracleSingInfo.titleName = ExlDataMgr.GetTranslation(miracleSingInfo.line.GetRowField(ExlField_Title.TitleName).ToString());
		miracleSingInfo.titleInfo = ExlDataMgr.GetTranslation(miracleSingInfo.line.GetRowField(ExlField_Title.TitleInfo).ToString());
		miracleSingInfo.titleSort = miracleSingInfo.line.GetRowField(ExlField_Title.Array).ToString();
		miracleSingInfo.Res = miracleSingInfo.line.GetRowField(ExlField_Title.Res).ToString();
		miracleSingInfo.IsOpenName = false;
		SetInfo();
	}
	public void SetChangeInfo() {
		miracleSingInfo.IsOpenName = true;
		SetInfo();
	}
	/// <summary>
	/// The default icon is requested first. An uploaded avatar, if any, then replaces it and takes
	/// over _CurrIconHead, so a late download of the default no longer matches in
	/// DownLoadIconHeadCallback and cannot overwrite the avatar.
	/// </summary>
	public void SetInfo() {
		SetHeadIcon(miracleSingInfo.Res);
		SetAvatarHeadIcon(miracleSingInfo.Res, miracleSingInfo.UploadRes);
		MiracleName.text = miracleSingInfo.titleName;
		if(miracleSingInfo.IsOpenName) {
			if (!PlayerName.gameObject.activeSelf) {
				PlayerName.gameObject.SetActive(true);
			}
			PlayerName.text = miracleSingInfo.playerName;
			if (BgKuang != null) {
				if (!BgKuang.gameObject.activeSelf) {
					BgKuang.gameObject.SetActive(true);
				}
			}
		}else{
			if (BgKuang != null) {
				if (BgKuang.gameObject.activeSelf) {
					BgKuang.gameObject.SetActive(false);
				}
			}
			if (PlayerName.gameObject.activeSelf) {
				PlayerName.gameObject.SetActive(false);
			}
		}
		// isOff true shows OffZhuangShi and hides LoseZhuangShi; false does the reverse, so
		// exactly one of the two is visible.
		if(miracleSingInfo.isOff) {
			if(OffZhuangShi.activeSelf != true){
				OffZhuangShi.SetActive(true);
			}
			if(LoseZhuangShi.activeSelf){
				LoseZhuangShi.SetActive(false);
			}
		} else {
			if(OffZhuangShi.activeSelf){
				OffZhuangShi.SetActive(false);
			}
			if(LoseZhuangShi.activeSelf != true){
				LoseZhuangShi.SetActive(true);
			}
		}
	}


	public void SetHeadIcon (string headIcon) {
		if (!string.IsNullOrEmpty(headIcon)) {
			_CurrIconHead = headIcon;
			Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIconHead, true, true, true, true, true, null, DownLoadIconHeadCallback);
		}
	}

	/// <summary>
	/// An empty myAvatar leaves both the icon and _CurrIconHead unchanged.
	/// </summary>
	public void SetAvatarHeadIcon(string defaultAvatar, string myAvatar) {
		if (!string.IsNullOrEmpty(myAvatar)) {
			_CurrIconHead = myAvatar;
			Game.HeadImageDownAndLoadMgr.SetImage(Icon, defaultAvatar, myAvatar);
		}
	}

	
	/// <summary>
	/// Reloads only when the finished download matches the current head path, ignoring case.
	/// </summary>
	private void DownLoadIconHeadCallback(string assetName) {
		if(!string.IsNullOrEmpty(_CurrIconHead) && _CurrIconHead.ToLower() == assetName.ToLower()) {
			Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIconHead, true, true, true, true, true, null, DownLoadIconHeadCallback);
		}
	}

	#region OnClickEvent
	/// <summary>
	/// Title 1 with IsOtherInfo 1 goes straight to renaming. Otherwise an unclaimed slot opens the
	/// no-player popup and a held slot the player popup, each given this info before InitInfo runs.
	/// </summary>
	public void OnClicks () {
		//判断是否是军师团领奖，是的话直接打开修改名字界面
		if(Singleton<Game>.Instance.ClientRoleInfo.title == 1 && Game.MiracleMgr.IsOtherInfo == 1){
			MiracleNameUI.Single.changerName(miracleSingInfo);
		}else{
			if (!miracleSingInfo.IsOpenName) {
				MiracleNameUI.Single.noPlayerInfo.miracleSingInfo = this.miracleSingInfo;
				MiracleNameUI.Single.noPlayerInfo.InitInfo();
				MiracleNameUI.Single.noPlayerInfo.gameObject.SetActive(true);
			}else{
				MiracleNameUI.Single.PlayerInfo.miracleSingInfo = this.miracleSingInfo;
				MiracleNameUI.Single.PlayerInfo.InitInfo();
				MiracleNameUI.Single.PlayerInfo.gameObject.SetActive(true);
			}
		}
	}
	#endregion
}
