/*
 * Shows one alliance row in the search results. AllianceItems fills the labels and icon from a
 * PBAlliance and stores its id and country id. Clicking the row shows a loading indicator and
 * requests that alliance's details. The reply arrives through the game's OtherAllianceInfo event,
 * which the row listens to only while enabled, and it opens the information window.
 */
using UnityEngine;
using net_pb;

public class AllianceItem : MonoBehaviour
{
    public UITexture AllianceIcon;
    public UILabel AllianceName;
    public UILabel AllianceLeader;
    public UILabel AlliancePower;
    public UILabel AllianceGiftLevel;
    public UILabel KillsNum;
    long Id;
    int CityId;

    void Start()
    {

    }

	void OnEnable()
	{
		Singleton<Game>.Instance.OtherAllianceInfo += OtherAllianceInfo;
	}
	
	void OnDisable()
	{
		Singleton<Game>.Instance.OtherAllianceInfo -=  OtherAllianceInfo;
	}	
	
	void OtherAllianceInfo(PBAlliance otherAInfo)
	{
		LittleLoading.Close();
		// Every enabled row receives the reply, and all of them close the indicator, but only the
		// row whose stored id matches opens the window.
		if (otherAInfo.id == Id)
		{
			ComponentBase win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation");
			((AllianceInformation)win).InitAllianceInfo(otherAInfo, 1);
		}
	}

    public  void AllianceItems(PBAlliance allianList)
    {
        Id = allianList.id;
        CityId = allianList.country_id;
        AllianceName.text = "(" + allianList.tag + ")" +  allianList.name;
        AllianceLeader.text = allianList.role_name;
        AlliancePower.text = GameCoinUtil.ToQianFenHaoString(allianList.power);
        int level = allianList.gift_level;
        AllianceGiftLevel.text = ExlDataMgr.GetText(1619) + level;
        KillsNum.text = GameCoinUtil.ToQianFenHaoString(allianList.kills);

        string path = "Textures/AllianceIcon/" + allianList.symbol;
        AllianceIcon.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null,null);
    }

	void OnClick()
	{
		LittleLoading.Open(10);
		GameSendMsg.AllianceShowOtherInfo(Id, CityId);
	}
}
