/*
 * Shows a floating name tag over a world-map land. setPos moves it onto the UI camera and shrinks
 * it with camera distance. InitLand sets the label text, colour and icons by land type.
 * RefresNameplate adds season-honour sprites and a name colour that last until an end time. Update
 * drops that honour look once the time passes, and during a joined league match it recolours the
 * name every frame from the res given to InitLand.
 */
using System;
using net_pb;
using UnityEngine;

public class WorldLandName : MonoBehaviour
{
	public static Color PirateColor = new Color(255f / 255f, 83f / 255f, 83f / 255f);

	public UILabel LandNameLab;

	public UILabel LandLvLab;

	public UITexture TitleIcon;

	public GameObject LevelObj;

	public GameObject NameObj;

	public GameObject PirateFlagObj;

	public UISprite PirageFlage;

	private string _CurrTitleIcon;

	private PBRss res = null;

	public UISprite NamePlateSpr;

	public UISprite LeftSpr;

	public UISprite RightSpr;

	public UISprite CenterSpr;

	/// <summary>
	/// Honour expiry in seconds. It is multiplied by 1000 before being compared with server time in
	/// milliseconds.
	/// </summary>
	private long endTime;

	private ExlRow mlReward;

	/// <summary>
	/// Name colour saved just before the honour colour is applied, so Update can put it back on
	/// expiry.
	/// </summary>
	private Color defaultColor;

	private bool isHaveNameIcon = false;

	private Vector3 targetPos;

	/// <summary>
	/// Camera distance at which the tag reaches full size.
	/// </summary>
	private float m_sacle = 1000f;

	public void setPos(Vector3 v3)
	{
		// Skips the projection when the target world point is unchanged.
		if (this.targetPos == v3)
		{
			return;
		}
		this.targetPos = v3;
		Vector2 screenPoint = World.Instance.WorldCamera.WorldToScreenPoint(v3);
		Vector3 position = WorldInit.Instance.UIMainParent.GetComponent<Camera>().ScreenToWorldPoint(screenPoint);
		// Scale falls off inversely with distance: at 2000 units it is 1000/2000 = 0.5, while at
		// 500 units it would be 2 and is capped to 1 below.
		float scale = this.m_sacle / Vector3.Distance(this.targetPos, World.Instance.WorldCamera.transform.position);
		base.gameObject.transform.position = position;
		base.gameObject.transform.localScale = Vector3.one * Mathf.Min(1f, scale);
	}

	/// <summary>
	/// Resets icons, honour state and visibility first, so the tag can be reused for another land.
	/// Types outside 1 to 7 get only this reset and keep the previous text.
	/// </summary>
	public void InitLand(int type, long roleId, string landName, int titleId = 0, int pirateid = 0, bool isFire = false, string tt = "", PBRss res = null)
	{
		// Kept for Update, which recolours the name from it while a league match is joined; a null
		// res turns that off.
		this.res = res;
		this.mlReward = null;
		this.isHaveNameIcon = false;
		this.LevelObj.SetActive(true);
		this.NameObj.SetActive(true);
		this.TitleIcon.gameObject.SetActive(false);
		this.PirateFlagObj.gameObject.SetActive(false);
		if (type == 1)
		{
			this.LandNameLab.text = landName;
			this.LandNameLab.color = World.Instance.GetWorldColor(roleId);
			// The title icon is loaded only for positive ids, and the callback reloads it when a
			// download ends.
			if (titleId > 0)
			{
				this._CurrTitleIcon = ExlField_Title.GetRes(titleId);
				this.TitleIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrTitleIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadTitleIconCallback));
				this.TitleIcon.gameObject.SetActive(true);
			}
		}
		else if (type == 2)
		{
			this.LandNameLab.text = ExlField_PirateData.GetPirateWorldName(pirateid) + tt;
			this.LandNameLab.color = WorldLandName.PirateColor;
			string markIcon;
			if (isFire)
			{
				markIcon = GameAssetCache.GetPirateMarkIcon(100);
			}
			else
			{
				markIcon = GameAssetCache.GetPirateMarkIcon(ExlField_PirateData.GetPrivateNum(pirateid));
			}
			// The flag sprite is shown only when the pirate's rally count is exactly 1.
			if (1 == ExlField_PirateData.GetRallyCountByID(pirateid))
			{
				this.PirateFlagObj.SetActive(true);
				this.PirageFlage.spriteName = ExlField_PirateData.GetPirateFlagById(pirateid);
			}
		}
		else if (type == 3)
		{
			this.LandNameLab.text = landName;
			this.LandNameLab.color = Color.white;
		}
		else if (type == 4)
		{
			this.LevelObj.SetActive(false);
			this.LandNameLab.text = landName;
			// Name turns green when roleId equals the player's own alliance id.
			if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == roleId)
			{
				this.LandNameLab.color = new Color(96f / 255f, 166f / 255f, 44f / 255f);
			}
			else
			{
				this.LandNameLab.color = new Color(219f / 255f, 212f / 255f, 206f / 255f);
			}
		}
		else if (type == 5)
		{
			this.LevelObj.SetActive(false);
			this.LandNameLab.text = landName;
			if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == roleId)
			{
				this.LandNameLab.color = new Color(96f / 255f, 166f / 255f, 44f / 255f);
			}
			else
			{
				this.LandNameLab.color = new Color(1f, 83f / 255f, 83f / 255f);
			}
		}
		else if (type == 6)
		{
			this.LevelObj.SetActive(false);
			this.LandNameLab.text = landName;
			this.LandNameLab.color = new Color(1f, 83f / 255f, 83f / 255f);
		}
		else if (type == 7)
		{
			this.LevelObj.SetActive(false);
			this.LandNameLab.text = landName;
			this.LandNameLab.color = new Color(1f, 83f / 255f, 83f / 255f);
		}
		if (res != null)
		{
			base.gameObject.name = res.ToString();
		}
	}

	private void DownLoadTitleIconCallback(string assetName)
	{
		// The case-insensitive match ignores callbacks for icons that are no longer the current
		// one.
		if (!string.IsNullOrEmpty(this._CurrTitleIcon) && this._CurrTitleIcon.ToLower() == assetName.ToLower())
		{
			this.TitleIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrTitleIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadTitleIconCallback));
		}
	}

	public void InitLandLv(string lv)
	{
		if (this.LandLvLab != null)
		{
			this.LandLvLab.text = lv;
		}
	}

	/// <summary>
	/// A missing honour row or an endTime already past leaves the nameplate hidden and the name
	/// colour unchanged.
	/// </summary>
	public void RefresNameplate(int embassy, long endTime)
	{
		this.endTime = endTime;
		this.mlReward = ExlField_SeasonReward.GetHonorLine(embassy);
		if (this.mlReward == null)
		{
			this.isHaveNameIcon = false;
		}
		else
		{
			this.isHaveNameIcon = true;
			this.SetSpr(this.LeftSpr, this.mlReward, ExlField_SeasonReward.Wing);
			this.SetSpr(this.RightSpr, this.mlReward, ExlField_SeasonReward.Wing);
			this.SetSpr(this.NamePlateSpr, this.mlReward, ExlField_SeasonReward.NamePlate);
			this.SetSpr(this.CenterSpr, this.mlReward, ExlField_SeasonReward.Crown);
		}
		this.isHaveNameIcon = (this.isHaveNameIcon && endTime * 1000L > Game.GetServerTimeMilliseconds());
		if (this.NamePlateSpr.gameObject.activeSelf != this.isHaveNameIcon)
		{
			this.NamePlateSpr.gameObject.SetActive(this.isHaveNameIcon);
		}
		if (this.isHaveNameIcon)
		{
			this.defaultColor = this.LandNameLab.color;
			this.LandNameLab.color = ExlField_SeasonReward.GetColor(this.mlReward, this.LandNameLab.color);
		}
	}

	public static string GetFromServer(long roleid)
	{
		// Ids of three digits or fewer have no server prefix and give an empty string.
		if (roleid <= 999L)
		{
			return string.Empty;
		}
		// The first four digits minus 1000 give the server number: roleid 10230000045 reads 1023,
		// which gives "(#23)".
		int serverId = int.Parse(roleid.ToString().Substring(0, 4));
		serverId -= 1000;
		return "(#" + serverId + ")";
	}

	private void Update()
	{
		// Checked every frame: restores the saved colour, and the next block then hides the
		// nameplate.
		if (this.isHaveNameIcon && this.endTime * 1000L < Game.GetServerTimeMilliseconds())
		{
			this.isHaveNameIcon = false;
			this.LandNameLab.color = this.defaultColor;
		}
		if (this.NamePlateSpr != null && this.NamePlateSpr.gameObject.activeSelf != this.isHaveNameIcon)
		{
			this.NamePlateSpr.gameObject.SetActive(this.isHaveNameIcon);
		}
		// League colouring is reapplied every frame while joined, overriding type and honour
		// colours.
		if (Game.LeagueMatchMgr == null)
		{
			return;
		}
		if (!Game.LeagueMatchMgr.GetJoinState())
		{
			return;
		}
		if (this.res != null)
		{
			this.LandNameLab.color = Game.LeagueMatchMgr.GetBuildingColor(this.res, LeagueColorType.BuildName);
		}
	}

	/// <summary>
	/// A null row hides the sprite, and a field of "-1" also hides it but still assigns the name.
	/// </summary>
	private void SetSpr(UISprite spr, ExlRow line, int lineIndex)
	{
		if (line == null)
		{
			if (spr != null)
			{
				spr.gameObject.SetActive(false);
			}
			return;
		}
		string nameIconStr = line.GetRowField(lineIndex).ToString();
		bool isShown = !nameIconStr.Equals("-1");
		if (spr.gameObject.activeSelf != isShown)
		{
			spr.gameObject.SetActive(isShown);
		}
		spr.spriteName = nameIconStr;
		// Only the nameplate keeps its set size; wing and crown sprites are resized to their
		// native pixel size.
		if (lineIndex != ExlField_SeasonReward.NamePlate)
		{
			spr.MakePixelPerfect();
		}
	}
}
