/*
 * Fills one ranking row from a server ranker record and a rank number, and opens that hero's
 * detail window when the row is clicked. Ranks up to 3 show a sprite and other ranks show a
 * number; a null record leaves only the rank visible. The hero icon may load asynchronously, so
 * the requested asset name is kept in a field, and the download callback reapplies the texture
 * only when its name still matches.
 */
using UnityEngine;

public class PowerAreaPandectRankItem : MonoBehaviour 
{
	public UITexture HeroIcon;

	public UISprite HeroQualityRight;

	public UILabel PlayerName;

	public UILabel HeroTalent;

	public UILabel HeroLevel;

	public UILabel RankLabel;

	public UISprite RankSpr;

	public GameObject RankObj;

	public GameObject SelfObj;

	private net_pb.PBPeculiarGeniusRanker Info;

	public void InitPowerAreaPandectRankItem(net_pb.PBPeculiarGeniusRanker info, int rank)
	{
		this.Info = info;

		// Top ranks choose a sprite by appending the rank to a prefix, so rank 2 uses "paihang2".
		// The rank is set before the null check, so empty rows still show their place.
		if(rank <= 3)
		{
			RankLabel.gameObject.SetActive(false);

			RankSpr.gameObject.SetActive(true);

			RankSpr.spriteName = "paihang" + rank;

			RankObj.SetActive(true);
		}
		else
		{
			RankLabel.gameObject.SetActive(true);

			RankLabel.text = rank.ToString();

			RankSpr.gameObject.SetActive(false);

			RankObj.SetActive(false);
		}

		if(info == null)
			return;

		int quality =  ExlField_GeniusLevel.GetQuality(info.level, info.talent);

		HeroTalent.text = ((int)info.talent).ToString();

		HeroLevel.text = ExlDataMgr.GetText(1619) + info.level.ToString();

		HeroQualityRight.color =  Game.PowerAreaMgr.GetQualityColor(quality);

		ExlRow exlHeroRow = ExlDataMgr.Genius.GetRowById(info.geniusId);

		if(exlHeroRow == null)
			return;

		_CurrHeroIcon = exlHeroRow.GetRowField(ExlField_Genius.Head).ToString();

		HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null,DownLoadHeroIconIconCallback);


		// An empty alliance tag shows the bare role name; otherwise the tag is bracketed in front,
		// so tag "AB" and name "X" give "(AB)X".
		if(info.allianceTag == string.Empty)
		{
			PlayerName.text = info.roleName;
		}
		else
		{
			PlayerName.text = "(" + info.allianceTag + ")" + info.roleName;
		}
			
		HeroTalent.text = ((int)info.talent).ToString();

		// SelfObj marks the row that belongs to the local player's own role.
		SelfObj.SetActive(info.roleId == Game.Instance.ClientRoleInfo.role_id);
	}

	private string _CurrHeroIcon = null;
	private void DownLoadHeroIconIconCallback(string assetName)
	{
		// The case-insensitive comparison ignores callbacks for icons requested earlier, so a row
		// reused for another ranker keeps only its latest icon.
		if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
		{
			HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null,DownLoadHeroIconIconCallback);
		}
	}

	void OnClick()
	{
		ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaOtherHeroDetailUI", 0);

		PowerAreaOtherHeroDetailUI ui = (PowerAreaOtherHeroDetailUI)obj;

		ui.InitPowerAreaHeroDetailUI(Info.geniusId, Info.level, Info.talent);
	}
	     
}
