/*
 * Pages through a guide whose page count comes from BattleNewbie rows, showing one GuideDetail
 * object per page with that row's text. The first page is filled in with colour and side strings
 * for the player's own alliance. It also shows the power scores and icons of the two alliances in
 * the current duel, read in InitData and updated by the power event subscribed while enabled.
 * InitCrossWorldBattleGuideUI must be called to set Index, AllCount and the first page.
 */
using System;
using UnityEngine;

public class CrossWorldBattleGuideUI : ComponentBase
{
	public GameObject[] GuideDetail;

	public UIButton LeftBtn;

	public UIButton RightBtn;

	public UIButton FininBtn;

	public UILabel Title;

	public UILabel Dec;

	/// <summary>
	/// 1-based page number, matching BattleNewbie row ids and GuideDetail index plus one.
	/// </summary>
	private int Index = 1;

	private int AllCount;

	/// <summary>
	/// Static, so the power request is sent at most once; nothing in this class resets it.
	/// </summary>
	private static bool isGet = false;

	public UILabel BlueScore;

	public UILabel RedScore;

	public UITexture BlueIcon;

	public UITexture RedIcon;

	private string blueIconStr;

	private string redIconStr;

	private long blueId;

	private long redId;

	/// <summary>
	/// The three format arguments for the first page's text; it is built once and kept, so later
	/// data changes do not rebuild it.
	/// </summary>
	private string[] firstParameterArray;

	private void OnEnable()
	{
		Singleton<Game>.Instance.S2CBattleAlliancePowerEvent += S2CBattleAlliancePower;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.S2CBattleAlliancePowerEvent -= S2CBattleAlliancePower;
	}

	private void S2CBattleAlliancePower(net_pb.S2CBattleAlliancePowers pbdata)
	{
		// For each entry, updates the matching alliance in the current duel and then the blue or
		// red label whose stored id matches the key. Both ids stay 0 until InitData sets them.
		for (int i = 0; i < pbdata.alliancePowers.Count; i++)
		{
			if (Game.LeagueMatchMgr.GetCurrentDuelBean() != null)
			{
				BattleAllianceBean battleAllianceBean = Game.LeagueMatchMgr.GetCurrentDuelBean().Find(pbdata.alliancePowers[i].key);
				if (battleAllianceBean != null)
				{
					battleAllianceBean.SetPower(pbdata.alliancePowers[i].value);
				}
			}
			if (pbdata.alliancePowers[i].key == blueId)
			{
				BlueScore.text = pbdata.alliancePowers[i].value.ToString();
			}
			else if (pbdata.alliancePowers[i].key == redId)
			{
				RedScore.text = pbdata.alliancePowers[i].value.ToString();
			}
		}
	}

	public void InitCrossWorldBattleGuideUI()
	{
		InitData();
		Title.text = ExlDataMgr.GetText(2001021);
		Index = 1;
		AllCount = ExlDataMgr.BattleNewbie.GetRowCount();
		InitLine();
		// Requests current powers only if the player has joined, no request was sent yet and a
		// duel exists.
		if (Game.LeagueMatchMgr.GetJoinState() && !isGet && Game.LeagueMatchMgr.GetCurrentDuelBean() != null)
		{
			GameSendMsg.C2SBattleAlliancePower(Game.LeagueMatchMgr.GetCurrentDuelBean().GetBattleTimeId());
			isGet = true;
		}
	}

	private void InitData()
	{
		DuelFieldBean currentDuelBean = Game.LeagueMatchMgr.GetCurrentDuelBean();
		if (currentDuelBean == null)
		{
			// Without a duel, both scores show 0 and the default order is used: blue, the side
			// text for type 2, then red.
			BlueScore.text = "0";
			RedScore.text = "0";
			if (firstParameterArray == null)
			{
				firstParameterArray = new string[3]
				{
					GetColorStr(2),
					GetLeftRightStr(2),
					GetColorStr(3)
				};
			}
			return;
		}
		// 0 is used as the alliance id when the player is in no alliance.
		long groupAliance = 0L;
		if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
		{
			groupAliance = Game.AlliancesMgr.AllianceInfo.id;
		}
		BattleAllianceBean battleAllianceBean = currentDuelBean.GetBattleAllianceBean(groupAliance);
		BattleAllianceBean battleAllianceBean2 = currentDuelBean.GetBattleAllianceBean(groupAliance, isEqual: false);
		if (battleAllianceBean != null)
		{
			if (battleAllianceBean.GetColorType() == 2)
			{
				BlueScore.text = battleAllianceBean.GetPower().ToString();
				blueIconStr = battleAllianceBean.GetIconStr();
				blueId = battleAllianceBean.GetAllianceId();
			}
			else
			{
				RedScore.text = battleAllianceBean.GetPower().ToString();
				redIconStr = battleAllianceBean.GetIconStr();
				redId = battleAllianceBean.GetAllianceId();
			}
			// Only the first bean decides the order: colour type 2 puts blue first, any other
			// value puts red first, with that bean's side text in the middle.
			if (firstParameterArray == null)
			{
				if (battleAllianceBean != null && battleAllianceBean.GetColorType() == 2)
				{
					firstParameterArray = new string[3]
					{
						GetColorStr(2),
						GetLeftRightStr(battleAllianceBean.GetColorType()),
						GetColorStr(3)
					};
				}
				else if (battleAllianceBean != null)
				{
					firstParameterArray = new string[3]
					{
						GetColorStr(3),
						GetLeftRightStr(battleAllianceBean.GetColorType()),
						GetColorStr(2)
					};
				}
			}
		}
		if (battleAllianceBean2 != null)
		{
			if (battleAllianceBean2.GetColorType() == 2)
			{
				BlueScore.text = battleAllianceBean2.GetPower().ToString();
				blueIconStr = battleAllianceBean2.GetIconStr();
				blueId = battleAllianceBean2.GetAllianceId();
			}
			else
			{
				RedScore.text = battleAllianceBean2.GetPower().ToString();
				redIconStr = battleAllianceBean2.GetIconStr();
				redId = battleAllianceBean2.GetAllianceId();
			}
		}
		// Both icons are requested even if one side was not found, using whatever name that side
		// last stored.
		BlueIcon.mainTexture = GameAssetCache.LoadTexture(blueIconStr, istoDestory: true, isNeedNetwork: true, cacheToMomery: true, isNeedCache: true, isNeedVersion: true, null, DownLoadAssetCallback);
		RedIcon.mainTexture = GameAssetCache.LoadTexture(redIconStr, istoDestory: true, isNeedNetwork: true, cacheToMomery: true, isNeedCache: true, isNeedVersion: true, null, DownLoadAssetCallback);
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// Reloads whichever icon's name matches the finished download, compared without case, and
		// only while the application is playing.
		if (!string.IsNullOrEmpty(assetName) && blueIconStr != null && blueIconStr.ToLower() == assetName.ToLower() && Application.isPlaying)
		{
			BlueIcon.mainTexture = GameAssetCache.LoadTexture(blueIconStr, istoDestory: true, isNeedNetwork: true, cacheToMomery: true, isNeedCache: true, isNeedVersion: true, null, DownLoadAssetCallback);
		}
		if (!string.IsNullOrEmpty(assetName) && redIconStr != null && redIconStr.ToLower() == assetName.ToLower() && Application.isPlaying)
		{
			RedIcon.mainTexture = GameAssetCache.LoadTexture(redIconStr, istoDestory: true, isNeedNetwork: true, cacheToMomery: true, isNeedCache: true, isNeedVersion: true, null, DownLoadAssetCallback);
		}
	}

	public void ClickFrontPage()
	{
		Index--;
		// Clamped at 1; pressing back on page 1 just redraws page 1.
		if (Index <= 0)
		{
			Index = 1;
		}
		InitLine();
	}

	public void ClickNextPage()
	{
		Index++;
		// Clamped at AllCount, so next on the last page redraws it.
		if (Index > AllCount)
		{
			Index = AllCount;
		}
		InitLine();
	}

	private void InitLine()
	{
		// The last page shows only the finish button; the first shows only next, at x 0; middle
		// pages show both arrows with next at x 126. With one row, AllCount is 1 and this branch
		// wins.
		if (Index == AllCount)
		{
			FininBtn.gameObject.SetActive(value: true);
			RightBtn.gameObject.SetActive(value: false);
			LeftBtn.gameObject.SetActive(value: false);
		}
		else if (Index == 1)
		{
			FininBtn.gameObject.SetActive(value: false);
			RightBtn.gameObject.SetActive(value: true);
			LeftBtn.gameObject.SetActive(value: false);
			RightBtn.transform.localPosition = new Vector3(0f, 92f, 0f);
		}
		else
		{
			FininBtn.gameObject.SetActive(value: false);
			RightBtn.gameObject.SetActive(value: true);
			LeftBtn.gameObject.SetActive(value: true);
			RightBtn.transform.localPosition = new Vector3(126f, 92f, 0f);
		}
		ExlRow rowById = ExlDataMgr.BattleNewbie.GetRowById(Index);
		if (rowById != null)
		{
			if (Index == 1)
			{
				if (firstParameterArray == null)
				{
					firstParameterArray = new string[3]
					{
						GetColorStr(2),
						GetLeftRightStr(2),
						GetColorStr(3)
					};
				}
				// Only page 1 supplies the three strings; other pages call string.Format with no
				// arguments, so their text must not contain {0}-style placeholders.
				Dec.text = string.Format(ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_BattleNewbie.Text).ToString()), firstParameterArray);
			}
			else
			{
				Dec.text = string.Format(ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_BattleNewbie.Text).ToString()));
			}
		}
		ShowTexture();
	}

	private void ShowTexture()
	{
		for (int i = 0; i < GuideDetail.Length; i++)
		{
			if (GuideDetail[i] != null)
			{
				// Shows only the object for the current page; null entries are skipped.
				GuideDetail[i].SetActive(i == Index - 1);
			}
		}
	}

	public void CloseWindows()
	{
		// Destroys this window's cached prefab and then unloads assets that are no longer
		// referenced.
		GameAssetCache.DestroyAndUnloadPrefag("Prefabs/LeagueMatch/CrossWorldBattleGuideUI");
		Resources.UnloadUnusedAssets();
	}

	public string GetColorStr(int colortype)
	{
		// Type 2 returns text wrapped in NGUI colour markup [RRGGBBAA]...[-] in the colour used
		// for the blue side, and type 3 does the same for red; other types return an empty string.
		if (colortype.Equals(2))
		{
			return $"[51B0FFFF]{ExlDataMgr.GetText(2000967)}[-]";
		}
		if (colortype.Equals(3))
		{
			return $"[FF0000FF]{ExlDataMgr.GetText(2000966)}[-]";
		}
		return string.Empty;
	}

	public string GetLeftRightStr(int colortype)
	{
		// Same type mapping to side text, without colour markup.
		if (colortype.Equals(2))
		{
			return ExlDataMgr.GetText(2000968);
		}
		if (colortype.Equals(3))
		{
			return ExlDataMgr.GetText(2000969);
		}
		return string.Empty;
	}
}
