/*
 * Drives the world minimap. It places pooled icon markers for the player, bookmarks, tracked
 * targets, alliance members, the alliance tower and miracles, plus numbered rank markers in
 * cross-server mode. It then turns marker clicks or map taps into camera jumps in the world. Unit
 * coordinates pass through World.TransformUnitToPixelLittle and then ToLittleDiTuVector to become
 * map-local positions. ToWorldVector reverses that last step using the static Scale that
 * ToLittleDiTuVector leaves behind, so a conversion to map space must come before any conversion
 * back. Markers are rebuilt when bookmark, watch-tower or rank events arrive while the panel is
 * enabled, and closing fades the panel before destroying it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WorldLittleDiTuUI : ComponentBase
{
	public GameObject _ParentAll = null;
	public GameObject _BiaoJiParent = null;
	public GameObject _MousePosition = null;
	public GameObject _DetailParent = null;
	public UISprite _Jinzhi = null;
	public GameObject _ResMap = null;
	public GameObject _ResMapBtn = null;

	public const string TrackSprite = "XDT-zhuizong";				//追踪
	public const string YourselfSprite = "XDT-home";				//你自己
	public const string HostileSprite = "XDT-diduide";				//敌对
	public const string FavoriteSprite = "XDT-xiaide";				//喜爱
	public const string FriendSprite = "XDT-youhaode";				//友好
	public const string AllianceTower = "XDT-fangbaozhongxin";		//防宝中心
	public const string AllianceOwner = "XDT-leader";				//盟主
	public const string AllianceFriend = "XDT-zhanyou";				//盟友

	public const string QijiSpr = "XDT-qiji"; //奇迹
	public const string XiaoQijiSpr = "XDT-xiaoqiji"; //小奇迹
	public const int TrackDepth = 1400;					//追踪
	public const int HostileDepth = 1300;				//敌对
	public const int FavoriteDepth = 1200;				//喜爱
	public const int FriendDepth = 1100;				//友好

	public const int XiaoQijidepth = 1000;				//小奇迹
	public const int Qijidepth = 900;					//奇迹
	public const int AllianceOwnerDepth = 800;			//盟主
	public const int AllianceFriendDepth = 700;			//盟友
	public const int YourselfDepth = 600;				//人物箭头
	public const int AllianceTowerDepth = 500;			//联盟塔
	public const int YourselfColliderDepth = 400;		//人物collider


	/// <summary>
	/// Local positions of _ParentAll chosen by UpdatePosByWorldView; outside world view the panel
	/// sits 132 units higher.
	/// </summary>
	static Vector3 _WorldViewPos = new Vector3(0, 0, 0);
	static Vector3 _WorldNoViewPos = new Vector3(0, 132, 0);

	Vector3 SmallerScale = new Vector3(0.7f, 0.7f, 0.7f);
	/// <summary>
	/// Written by every ToLittleDiTuVector call and read by ToWorldVector; being static, it is
	/// shared by all instances and holds the scale of the most recent conversion.
	/// </summary>
	static float Scale = 1.0f;

	GameObject MarkIconGameObject = null;
	GameObject ScoreandRankPrefab = null;
	GameObject Detail = null;

	UICamera _UICamera = null;

	public UITexture _BackTexture = null;

	/// <summary>
	/// True while the panel tween started by PrepareForShowResMap runs; ClickResMapBtn ignores
	/// clicks until PlayShowResMap clears it.
	/// </summary>
	bool IsShowResMap = false;

	/// <summary>
	/// Static, so the resource-map choice survives closing and reopening the panel; Awake restores
	/// the toggle sprite and Start restores _ResMap from it.
	/// </summary>
	static bool ShowResMap = false;

	/// <summary>
	/// Data of the last clicked marker, assigned in OnClickMark.
	/// </summary>
	WorldLittleData data = null;

	/// <summary>
	/// 资源分布单例
	/// </summary>
	public static WorldLittleDiTuUI Instance = null;

	/// <summary>
	/// Registers the singleton and loads the detail and rank prefabs before they are needed; the
	/// toggle sprite mirrors the static ShowResMap.
	/// </summary>
	void Awake()
	{
		Instance = this;
		Detail = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldLittleDiTuUIDetail");
		if (ShowResMap)
		{
			_Jinzhi.spriteName = "TY_dt_bt_zhuanhuan2";
		}
		else
		{
			_Jinzhi.spriteName = "TY_dt_bt_zhuanhuan1";
		}
		if (ScoreandRankPrefab == null)
		{
			ScoreandRankPrefab = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldLittleDiTuRankMark") as GameObject;
		}
	}

	/// <summary>
	/// Every subscription here is undone in OnDisable, so the handlers fire only while the panel is
	/// enabled; in cross-server mode a rank request is sent, and its reply reaches ShowRank.
	/// </summary>
	void OnEnable()
	{
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(this, Close);
		}
		Singleton<Game>.Instance.BookMarkInfoEvt += UpdateMarkItems;
		Singleton<Game>.Instance.OnReloadWatchTowerEvt += SetBiaoJiItems;
		Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;

		if (Game.CrossServerMgr.IsCrossServer)
		{
			GameSendMsg.C2SUniverseRankTop(Game.CrossServerMgr.CurrentWorldServer, string.Empty);
		}
		Singleton<Game>.Instance.OnS2CCrossServerRankDetailEve += ShowRank;
	}

	void OnDisable()
	{
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PopUI();
		}
		Singleton<Game>.Instance.BookMarkInfoEvt -= UpdateMarkItems;
		Singleton<Game>.Instance.OnReloadWatchTowerEvt -= SetBiaoJiItems;
		Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
		Singleton<Game>.Instance.OnS2CCrossServerRankDetailEve -= ShowRank;
	}

	void OnWatchTowerUpdate(S2CWatchInfo watch)
	{
		SetBiaoJiItems();
	}

	/// <summary>
	/// Pools of marker and rank objects; inactive entries are reused instead of being destroyed.
	/// </summary>
	List<WorldLittleData> _MarkList = new List<WorldLittleData>();
	List<WorldLittleDiTuRankMark> _RankList = new List<WorldLittleDiTuRankMark>();


	/// <summary>
	/// Sort keys for the current ranking and the city point each key maps to; both are rebuilt on
	/// every ShowRank.
	/// </summary>
	List<double> RankList = new List<double>();
	Dictionary<double, PBPoint> ScoreAndPoint = new Dictionary<double, PBPoint>();

	/// <summary>
	/// Clears the previous ranking and hides all rank markers. It then takes at most the first 10
	/// rankers, stopping early when there are no city points and skipping rankers without one. Each
	/// marker is numbered by descending key order, so the number is the position among rankers that
	/// have a point: a skipped ranker moves later ones up.
	/// </summary>
	void ShowRank(S2CUniverseWarRankingTop info)
	{
		if (ScoreAndPoint.Count != 0)
		{
			ScoreAndPoint.Clear();
		}
		if (RankList.Count != 0)
		{
			RankList.Clear();
		}
		for (int p = 0; p < _RankList.Count; p++)
		{
			if (_RankList[p].gameObject.activeSelf)
			{
				_RankList[p].gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < info.ranking.Count; ++i)
		{
			if (i >= 10)
			{
				break;
			}
			if (info.cityPoint.Count == 0)
			{
				break;
			}

			// Scaling by 100 and subtracting the index separates equal values and ranks the
			// earlier entry higher: value 5 at index 0 gives 500, at index 1 gives 499.
			double d = info.ranking[i].value * 100 - i;
			PBPoint point = GetPoint(info, info.ranking[i].role_id);
			if (point != null)
			{
				ScoreAndPoint.Add(d, point);
				RankList.Add(d);
			}
		}


		// CompareScore returns -1 when a > b, so the list runs from the highest key to the lowest.
		RankList.Sort(CompareScore);

		for (int j = 0; j < RankList.Count; j++)
		{
			if (ScoreAndPoint.ContainsKey(RankList[j]))
			{
				int pointX = ScoreAndPoint[RankList[j]].x;
				int pointY = ScoreAndPoint[RankList[j]].y;
				WorldUnit unit = World.TransformLandToUnit(pointX, pointY);
				CreateScore(unit.x, unit.y, j + 1);
			}
		}
	}

	static int CompareScore(double a, double b)
	{
		if (a > b)
		{
			return -1;
		}
		else if (a < b)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Linear search returning the city point of the first entry whose rankerId matches, or null
	/// when none does.
	/// </summary>
	PBPoint GetPoint(S2CUniverseWarRankingTop info, long roleid)
	{
		for (int i = 0; i < info.cityPoint.Count; i++)
		{
			if (info.cityPoint[i].rankerId == roleid)
			{
				return info.cityPoint[i].cityPoint;
			}
		}
		return null;
	}
	/// <summary>
	/// LittleLoading is closed by SetBiaoJiItems, called directly here when bookmarks are already
	/// loaded or later through BookMarkInfoEvt after the request. The resource-map button is hidden
	/// in cross-server mode.
	/// </summary>
	void Start()
	{
		SetCurrentPosition();
		LittleLoading.Open(10f);
		if (!Game.BookMarkMgr.hasInit)
		{

			GameSendMsg.C2SBookMarkInfo();

		}
		else SetBiaoJiItems();

		JudgeShowResMap();
		_ResMapBtn.SetActive(!Game.CrossServerMgr.IsCrossServer);
	}

	void JudgeShowResMap()
	{
		_ResMap.SetActive(ShowResMap);
	}

	/// <summary>
	/// With the default (0, 0), the marker goes to the player's current unit and the marker layer
	/// shifts to keep it in view. Other values only move the marker, and a real target at 0, 0 is
	/// treated as the default.
	/// </summary>
	void SetCurrentPosition(int x = 0, int y = 0)
	{
		if (x == 0 && y == 0)
		{
			WorldUnit unit = World.TransformUnitToPixelLittle(World.Instance.GetCurrentUnitX(), World.Instance.GetCurrentUnitY());
			_MousePosition.transform.localPosition = ToLittleDiTuVector(new Vector3(unit.x, unit.y, 0));
			// UIDragMove is switched off while the layer is repositioned and switched back on
			// afterwards.
			UIDragMove drag = _BiaoJiParent.GetComponent<UIDragMove>();
			if (drag != null)
			{
				drag.enabled = false;
				// Beyond these y limits the layer offset is held at -185 or 197 instead of
				// centring the marker exactly, while x is always centred; a marker at (40, 250)
				// moves the layer to (-40, -185).
				if (_MousePosition.transform.localPosition.y > 185)
				{
					Vector3 down = new Vector3(-_MousePosition.transform.localPosition.x, -185, 0);
					_BiaoJiParent.transform.localPosition = down;
				}
				else if (_MousePosition.transform.localPosition.y < -197)
				{
					Vector3 up = new Vector3(-_MousePosition.transform.localPosition.x, 197, 0);
					_BiaoJiParent.transform.localPosition = up;
				}
				else
				{
					Vector3 vec = new Vector3(-_MousePosition.transform.localPosition.x, -_MousePosition.transform.localPosition.y, 0);
					_BiaoJiParent.transform.localPosition = vec;
				}
				drag.enabled = true;
			}
		}
		else
		{
			_MousePosition.transform.localPosition = ToLittleDiTuVector(new Vector3(x, y, 0));
		}
	}

	void UpdateMarkItems(List<S2CBookMarkInfo> bookMarkInfoList)
	{
		SetBiaoJiItems();
	}

	/// <summary>
	/// Rebuilds every marker. All pooled marks are hidden first, then the player's own mark is
	/// always added. Cross-server mode adds only alliance members in the current world server.
	/// Otherwise the method adds bookmarks, watch-tower tracks, alliance members and the tower, the
	/// central miracle and each small miracle. Type codes for CreateMark: 1-3 bookmarks, 4 self, 5
	/// track, 6 leader, 7 member, 8 tower, 9 miracle, 10 small miracle.
	/// </summary>
	void SetBiaoJiItems()
	{
		LittleLoading.Close();
		SetMarkListVis(false);
		WorldUnit unit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
		string name = Singleton<Game>.Instance.ClientRoleInfo.city_name;
		if (Game.AlliancesMgr.AllianceInfo.id > 0)
		{
			name = "(" + Game.AlliancesMgr.AllianceInfo.name + ")" + name;
		}
		string icon = "Textures/HeadIcons/" + Singleton<Game>.Instance.ClientRoleInfo.avatar;
		CreateMark(4, unit.x, unit.y, name, icon);
		if (Game.CrossServerMgr.IsCrossServer)
		{
			if (Game.AlliancesMgr.AllianceState)
			{
				for (int i = 0; i < Game.AlliancesMgr.AllianceInfo.members.Count; i++)
				{
					if (Game.AlliancesMgr.AllianceInfo.members[i].role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
					{
						if (Game.AlliancesMgr.AllianceInfo.members[i].zone != Game.CrossServerMgr.CurrentWorldServer)
					{
						continue;
					}
						unit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.members[i].point.x, Game.AlliancesMgr.AllianceInfo.members[i].point.y);
						name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.members[i].role_name;
						// Members with rank 5 get the leader icon (type 6); all others get the
						// ally icon.
						if (Game.AlliancesMgr.AllianceInfo.members[i].rank == 5)
						{
							CreateMark(6, unit.x, unit.y, name, icon);
						}
						else
						{
							CreateMark(7, unit.x, unit.y, name, icon);
						}
					}
				}
			}
		}
		else
		{
		if(Game.BookMarkMgr.bookMarkInfoList != null)
		foreach (S2CBookMarkInfo book in Game.BookMarkMgr.bookMarkInfoList)
		{
			if (book == null)
				continue;
			name = book.name;
			icon = string.Empty;
				if (book.type == 1)
				{
					icon = "Textures/CommonIcons/Favorite";
				}
				else if (book.type == 2)
				{
					icon = "Textures/CommonIcons/Friend";
				}
				else if (book.type == 3)
				{
						icon = "Textures/CommonIcons/Enemy";
				}
				// Bookmark points are view units, converted with TransformViewUnitToUnit rather
				// than TransformLandToUnit as elsewhere.
				unit = World.TransformViewUnitToUnit(book.point.x, book.point.y);
				CreateMark(book.type, unit.x, unit.y, name, icon);
			}

			if (Game.MyMarchListMgr.WatchTowerInfoList != null)
			{
				foreach (var item in Game.MyMarchListMgr.WatchTowerInfoList)
				{
					if (item == null || item.track == null) continue;
					unit = World.TransformLandToUnit(item.track.point.x, item.track.point.y);
					name = item.track.name;
					if (!string.IsNullOrEmpty(item.track.allianceName))
					{
						name = "(" + item.track.allianceName + ")" + item.track.name;
					}
					CreateMark(5, unit.x, unit.y, name, icon);
				}
			}

			if (Game.AlliancesMgr.AllianceState)
			{
				for (int i = 0; i < Game.AlliancesMgr.AllianceInfo.members.Count; i++)
				{
					if (Game.AlliancesMgr.AllianceInfo.members[i].role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
					{
						unit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.members[i].point.x, Game.AlliancesMgr.AllianceInfo.members[i].point.y);
						name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.members[i].role_name;
						if (Game.AlliancesMgr.AllianceInfo.members[i].rank == 5)
						{
							CreateMark(6, unit.x, unit.y, name, icon);
						}
						else
						{
							CreateMark(7, unit.x, unit.y, name, icon);
						}
					}
				}

				if (Game.AlliancesMgr.AllianceInfo.towerPoint != null)
				{
					unit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
					name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + ExlDataMgr.GetText(3965);
					CreateMark(8, unit.x, unit.y, name, icon);
				}
			}

			name = ExlDataMgr.GetText(179);        
			CreateMark(9, World.QijiPositionUnit.x, World.QijiPositionUnit.y, name, icon);
			int wonderID = 0;
			for (int i = 0; i < Game.MiracleMgr.MinWoderList.Count; i++)
			{
				GameDebug.Log("state" + Game.MiracleMgr.MinWoderList[i].state);
				wonderID = Game.MiracleMgr.MinWoderList[i].wonderId;
				ExlRow er = ExlDataMgr.WorldBuilding.GetRowById(wonderID);
				if (er != null)
				{
					name = ExlDataMgr.GetTranslation(er.GetRowField(ExlField_WorldBuilding.WorldBuildingName).ToString());
				}
				unit = World.TransformLandToUnit(Game.MiracleMgr.MinWoderList[i].wonderPoint.x, Game.MiracleMgr.MinWoderList[i].wonderPoint.y);
				CreateMark(10, unit.x, unit.y, name, icon);
			}
		}
	}

	/// <summary>
	/// Places a pooled rank marker at a world unit and routes its clicks to OnClickMark. The point
	/// is stored only when the object carries WorldLittleData; otherwise clicks fall through to
	/// OnClickMarkCallBack.
	/// </summary>
	void CreateScore(float x, float y, int score)
	{
		WorldLittleDiTuRankMark rank = GetRankScore();
		rank.InitRankMark(score);
		WorldUnit unit = World.TransformUnitToPixelLittle((int)x, (int)y);
		rank.gameObject.transform.localPosition = ToLittleDiTuVector(new Vector3(unit.x, unit.y, 0));
		UIButtonMessage button = rank.gameObject.GetComponent<UIButtonMessage>();
		button.target = this.gameObject;
		button.functionName = "OnClickMark";

		WorldLittleData data = rank.gameObject.GetComponent<WorldLittleData>();
		if (data != null)
		{
			data.point = new PBPoint();
			data.point.x = (int)x;
			data.point.y = (int)y;
		}


	}
	/// <summary>
	/// Type 0 adds nothing. An icon's depth is its type's base plus the truncated sum of its local
	/// x and y, so marks of one type order by position: a favourite at local (10, -30) gets 1200 -
	/// 20 = 1180. The home mark gives its sprite YourselfDepth but its widget
	/// YourselfColliderDepth.
	/// </summary>
	void CreateMark(int type, float x, float y, string name, string icon)
	{
		if (type == 0)  //0;//无标记
		{
			return;
		}
		WorldLittleData data = GetFreeMark();
		if (data != null)
		{
			data.name = name;
			data.iconPath = icon;
			data.point = new PBPoint();
			data.point.x = (int)x;
			data.point.y = (int)y;
		}
		SetGameObject((int)x, (int)y);
		WorldUnit unit = World.TransformUnitToPixelLittle((int)x, (int)y);
		data.gameObject.transform.localPosition = ToLittleDiTuVector(new Vector3(unit.x, unit.y, 0));
		UIButtonMessage button = data.gameObject.GetComponent<UIButtonMessage>();
		button.target = this.gameObject;
		button.functionName = "OnClickMark";
		UISprite sprite = data.gameObject.GetComponentInChildren<UISprite>();
		UIWidget widget = data.gameObject.GetComponent<UIWidget>();
		switch (type)
		{
			case 1:     //喜爱
				sprite.spriteName = FavoriteSprite;
				sprite.MakePixelPerfect();
				sprite.depth = FavoriteDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = FavoriteDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;
			case 2:     //友好
				sprite.spriteName = FriendSprite;
				sprite.MakePixelPerfect();
				sprite.depth = FriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = FriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;
			case 3:     //敌对
				sprite.spriteName = HostileSprite;
				sprite.MakePixelPerfect();
				sprite.depth = HostileDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = HostileDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;
			case 4:     //自主地目标地
				sprite.spriteName = YourselfSprite;
				sprite.MakePixelPerfect();
				sprite.depth = YourselfDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = YourselfColliderDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;
			case 5:     //追踪目标地
				sprite.spriteName = TrackSprite;
				sprite.MakePixelPerfect();
				sprite.depth = TrackDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = TrackDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;
			case 6:         //盟主
				sprite.spriteName = AllianceOwner;
				sprite.MakePixelPerfect();
				sprite.depth = AllianceOwnerDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = AllianceOwnerDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;
			case 7:         //盟友
				sprite.spriteName = AllianceFriend;
				sprite.MakePixelPerfect();
				sprite.depth = AllianceFriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = AllianceFriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;
			case 8:         //联盟中心
				sprite.spriteName = AllianceTower;
				sprite.MakePixelPerfect();
				sprite.depth = AllianceFriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = AllianceFriendDepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;

			// Miracle icons take fixed sizes instead of MakePixelPerfect.
			case 9:			//新增奇迹定点
				sprite.spriteName = QijiSpr;
				sprite.width = 60;
				sprite.height = 60;
				sprite.depth = Qijidepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = Qijidepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;
			case 10:
				sprite.spriteName = XiaoQijiSpr;
				sprite.width = 45;
				sprite.height = 52;
				sprite.depth = XiaoQijidepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				widget.depth = XiaoQijidepth + (int)(data.gameObject.transform.localPosition.x + data.gameObject.transform.localPosition.y);
				break;

		}
		GameDebug.Log(sprite.spriteName);
	}

	void SetGameObject(int x, int y)
	{
	}

	/// <summary>
	/// Converts little-map pixels to map-local coordinates by dividing by 128 and subtracting 512,
	/// so pixel 65536 maps to 0. In cross-server mode with UnlockRange below 10 and a nonzero
	/// range, the result is also scaled by 282 / range: range 141 gives scale 2, so pixel 70000
	/// maps to 2 × (546.875 - 512) = 69.75. The chosen scale is kept in Scale.
	/// </summary>
	public Vector3 ToLittleDiTuVector(Vector3 vect)
	{
		int range = ExlField_MeleeWorldUnlock.GetRange(Game.CrossServerMgr.UnlockRange);
		if (Game.CrossServerMgr.IsCrossServer && Game.CrossServerMgr.UnlockRange < 10 && range!=0 )
		{
			float scale = 282f / range;
			Scale = scale;

			vect.x = scale * (vect.x / 128f - 512f);
			vect.y = scale * (vect.y / 128f - 512f);
			vect.z = 0;
			return vect;
		}
		Scale = 1;
		vect.x = (vect.x / 128.0f - 512);
		vect.y = (vect.y / 128.0f - 512);
		vect.z = 0;
		return vect;
	}

	/// <summary>
	/// Undoes the x mapping with the stored Scale: local x 0 at scale 1 gives (0 + 512) × 128 =
	/// 65536. The y value goes through the same steps and is then multiplied by 2. A zero Scale
	/// returns the input unchanged.
	/// </summary>
	public Vector3 ToWorldVector(Vector3 vect)
	{
		if (Scale != 0)
		{
			vect.x = (vect.x / Scale + 512) * 128;
			vect.y = (vect.y / Scale + 512) * 128 * 2;
			vect.z = 0;
		}
		return vect;
	}

	/// <summary>
	/// Activates and returns the first inactive pooled mark, or instantiates one under
	/// _BiaoJiParent and adds it to the pool; the prefab loads on first use.
	/// </summary>
	WorldLittleData GetFreeMark()
	{
		if (MarkIconGameObject == null)
		{
			MarkIconGameObject = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldLittleDiTuMarkSpriteUI") as GameObject;
		}
		foreach (WorldLittleData data in _MarkList)
		{
			if (data != null && !data.gameObject.activeSelf)
			{
				data.gameObject.SetActive(true);
				return data;
			}
		}
		GameObject go = NGUITools.AddChild(_BiaoJiParent, MarkIconGameObject);
		WorldLittleData mark = go.GetComponent<WorldLittleData>();
		_MarkList.Add(mark);
		return mark;
	}

	/// <summary>
	/// Same pooling as GetFreeMark, using the rank prefab loaded in Awake.
	/// </summary>
	WorldLittleDiTuRankMark GetRankScore()
	{
		for (int i = 0; i < _RankList.Count; i++)
		{
			if (!_RankList[i].gameObject.activeSelf)
			{
				_RankList[i].gameObject.SetActive(true);
				return _RankList[i];
			}
		}
		GameObject go = NGUITools.AddChild(_BiaoJiParent, ScoreandRankPrefab);
		WorldLittleDiTuRankMark mark = go.GetComponent<WorldLittleDiTuRankMark>();
		_RankList.Add(mark);
		return mark;
	}
	/// <summary>
	/// Touches only objects whose active state differs from vis.
	/// </summary>
	void SetMarkListVis(bool vis)
	{
		foreach (WorldLittleData data in _MarkList)
		{
			if (data != null)
				if (data.gameObject.activeSelf != vis)
				{

					data.gameObject.SetActive(vis);
				}
		}
	}


	/// <summary>
	/// 切换镜头的时候调用的代码
	/// </summary>
	public void UpdatePosByWorldView(bool worldView)
	{
		// Does nothing until _ParentAll is assigned.
		if (_ParentAll == null)
		{
			return;
		}

		if (worldView)
			_ParentAll.transform.localPosition = _WorldViewPos;
		else
			_ParentAll.transform.localPosition = _WorldNoViewPos;
	}

	/// <summary>
	/// Shows the world queue timer again if it exists and the world view is active.
	/// </summary>
	void OnClickClose()
	{
		if (WorldUIMain.Instance.Queuetime != null && WorldUIMain.Instance.isWorldUIView)
		{
			WorldUIMain.Instance.Queuetime.gameObject.SetActive(true);
		}
	}

	public void ClickBigWorld()
	{
		Game.CrossServerMgr.OpenCrossServerUI(true);
	}

	/// <summary>
	/// Each call adds another detail popup under _DetailParent.
	/// </summary>
	public void ClickDetail()
	{
		NGUITools.AddChild(_DetailParent, Detail);
	}

	/// <summary>
	/// Turning the map on runs the panel tween from PrepareForShowResMap before _ResMap appears;
	/// turning it off hides the map at once.
	/// </summary>
	public void ClickResMapBtn()
	{
		if (IsShowResMap)
		{
			return;
		}
		ShowResMap = !ShowResMap;
		if (ShowResMap)
		{
			_Jinzhi.spriteName = "TY_dt_bt_zhuanhuan2";
		}
		else
		{
			_Jinzhi.spriteName = "TY_dt_bt_zhuanhuan1";
		}

		if (ShowResMap)
		{
			PrepareForShowResMap();
		}
		else
		{
			_ResMap.SetActive(false);
		}
	}

	public TweenAlpha[] ResMapDetails = null;
	public TweenAlpha TA = null;
	public TweenScale PanelTS = null;
	public TweenPosition PanelTP = null;

	/// <summary>
	/// Tweens the panel from its current position and scale to the origin at 0.9 scale; when the
	/// scale tween ends, PanelTS calls PlayShowResMap on this object.
	/// </summary>
	void PrepareForShowResMap()
	{
		IsShowResMap = true;

		PanelTP.from = PanelTP.gameObject.transform.localPosition;
		PanelTS.from = PanelTS.gameObject.transform.localScale;
		PanelTP.to = Vector3.zero;
		PanelTS.to = new Vector3(0.9f, 0.9f, 0.9f);
		PanelTP.ResetToBeginning();
		PanelTS.ResetToBeginning();
		PanelTS.callWhenFinished = "PlayShowResMap";
		PanelTS.eventReceiver = this.gameObject;
		PanelTP.PlayForward();
		PanelTS.PlayForward();

	}

	/// <summary>
	/// Clears the busy flag, shows the resource map and restarts every detail fade from its
	/// beginning.
	/// </summary>
	void PlayShowResMap()
	{
		IsShowResMap = false;
		_ResMap.SetActive(true);
		for (int i = 0; i < ResMapDetails.Length; i++)
		{
			ResMapDetails[i].ResetToBeginning();
			ResMapDetails[i].PlayForward();
		}
	}

	/// <summary>
	/// 关闭本UI
	/// </summary>
	public void Close()
	{
		// A running fade means a close is already under way, so repeat calls return. Otherwise the
		// world scales back and the alpha tween fades from 1 to 0, then calls Destroy.
		if (TA.enabled)
			return;

		World.Instance.ScaleBigger();
		TA.from = 1f;
		TA.to = 0f;
		TA.callWhenFinished = "Destroy";
		TA.eventReceiver = this.gameObject;
		TA.ResetToBeginning();
		TA.PlayForward();
	}

	/// <summary>
	/// Runs at the end of the close fade: clears the singleton, closes BackPanel and destroys the
	/// panel.
	/// </summary>
	public void Destroy()
	{
		Instance = null;
		BackPanel.Close();
		GameObject.Destroy(this.gameObject);
	}

	/// <summary>
	/// 点击预设星星的回调
	/// </summary>
	/// <param name="param"></param>
	void OnClickMark(object param)
	{
		// Ignored while closing. The world jumps at once, while the panel closes 0.5 s after the
		// click. Objects without WorldLittleData are handled by their position in
		// OnClickMarkCallBack.
		if (TA.enabled)
			return;

		BackPanel.Open();
		Invoke("Close", 0.5f);

		GameObject markObj = param as GameObject;
		if (markObj == null)
		{
			return;
		}
		data = markObj.GetComponent<WorldLittleData>();
		if (data == null)
		{
			OnClickMarkCallBack(markObj);
			return;
		}
		GameDebug.Log("---------data.point.x : " + data.point.x + "   data.point.y : " + data.point.y);
		// Jumps the camera to the stored unit, moves the position marker there and blinks the land
		// tile when it is loaded.
		World.Instance.GotoPositionByUnit(data.point.x, data.point.y, false, false, 0.3f);

		WorldUnit unit = World.TransformUnitToPixelLittle(data.point.x, data.point.y);
		SetCurrentPosition(unit.x, unit.y);

		WorldLandData worldLandData = World.Instance.GetWorldLandData(data.point.x, data.point.y, false);
		if (worldLandData != null && worldLandData.worldLandObj != null)
		{
			worldLandData.worldLandObj.SetBlinkEffect(data.point.x, data.point.y);
		}

		WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
		World.Instance.NullMiracleUISetFlaset();
	}

	void OnClickMarkCallBack(object param)
	{
		GameObject markObj = param as GameObject;
		if (markObj == null)
		{
			return;
		}
		// Relies on the Scale left by the last ToLittleDiTuVector call to turn the map-local
		// position back into world pixels.
		Vector3 vec = ToWorldVector(markObj.transform.localPosition);
		World.Instance.GotoPixelPosition(vec.x, vec.y, true, false, false, false, 0.3f);

		WorldUnit unit = World.TransformPixelToLand((int)vec.x, (int)vec.y);
		WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
	}

	/// <summary>
	/// Handles taps on the map background. The touch point becomes the marker's world position
	/// through the UI camera for this layer, which is found once and cached. Its local position is
	/// then converted to world pixels for the camera jump, after open land and miracle UIs are
	/// cleared.
	/// </summary>
	void OnClickTouch()
	{
		if (TA.enabled)
			return;

		BackPanel.Open();
		Invoke("Close", 0.5f);

		if (_UICamera == null)
		{
			_UICamera = UICamera.FindCameraForLayer(this.gameObject.layer);
		}
		Vector3 vec = Input.mousePosition;
		vec.z = 0;
		Vector3 worldPosition = _UICamera.GetComponent<Camera>().ScreenToWorldPoint(vec);
		_MousePosition.transform.position = worldPosition;
		Vector3 newVec = ToWorldVector(_MousePosition.transform.localPosition);
		World.Instance.NullLandSetFalse();
		World.Instance.NullMinMiracleUISetFalse();
		World.Instance.NullMiracleUISetFlaset();
		World.Instance.GotoPixelPosition(newVec.x, newVec.y, true, false, false, false, 0.3f);

		WorldUnit unit = World.TransformPixelToLand((int)newVec.x, (int)newVec.y);
		WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
		World.Instance.NullMiracleUISetFlaset();
	}

}
