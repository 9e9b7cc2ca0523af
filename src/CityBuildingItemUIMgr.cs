/*
 * Drives one row of the building list. Init fills the name and tip labels, and checks whether the
 * wood, stone and silver costs in the level-1 upgrade row are affordable; the result toggles the
 * requirement label. For building types 10, 11 and 12 it also sets a type icon and a resource
 * model under Icon. The model manager is created once and reused, because the list pools rows and
 * calls Init again on them. BuildingInfo is the plain record the list builds for each row.
 */
using UnityEngine;


public class CityBuildingItemUIMgr : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel detailLabel;
	public UILabel requirementLabel;
	public GameObject Icon;
	public UITexture TypeIcon;
	private const int logoWidth = 130;
	int resId = -1;
	ResourceMgr _shipResMgr;
	public void Init(BuildingInfo info)
	{
		nameLabel.text = info.BuildingName;
		detailLabel.text = info.DetailString;
		ShowTextColor(info.BuildingType);
		int buildingId = info.BuildingType;
		
		ExlData Buildingdata = ExlDataMgr.Building;
		ExlRow Buildingrow = Buildingdata.GetRowById(buildingId);
		string upgradeDataName = string.Empty ;
		if(Buildingrow != null)
		{
			upgradeDataName = (string)Buildingrow.GetRowField(ExlField_Building.Upgrade);
		}
	
		ExlData ugraderData = ExlDataMgr.GetDataByName(upgradeDataName);
		ExlRow line = ExlDataMgr.GetRowByBuildingLevel(ugraderData, 1);
		
		// The field table is initialised with this upgrade table's name before CheckNeeds reads
		// its NeedNum columns.
		ExlField_BuildingUpgradeCommon.Init(upgradeDataName);
		bool result = CheckNeeds(line);

		// Both branches place the labels the same way; only the requirement label's visibility
		// differs.
		if(!result)
		{
			nameLabel.transform.localPosition = new Vector3(-90,36,0);
			detailLabel.transform.localPosition = new Vector3(-90,13,0);
			requirementLabel.gameObject.SetActive(true);
		}
		else
		{
			nameLabel.transform.localPosition = new Vector3(-90,36,0);
			detailLabel.transform.localPosition = new Vector3(-90,13,0);
			requirementLabel.gameObject.SetActive(false);
		}

		// Only types 10, 11 and 12 get a resource id and an icon. For other types resId is -1
		// and SetResModel hides any earlier model.
		resId = -1;
		// Resetting resId and the texture first stops a reused row from keeping the previous
		// building's icon or model.
		TypeIcon.mainTexture = null;
		if ( info.BuildingType == 10 )
		{	
			resId = 747;
			TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-uranium");
		}
		else if ( info.BuildingType == 11 )
		{
			resId = 752;
			TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-oil");
		}
		else if ( info.BuildingType == 12 )
		{
			resId = 757;
			TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-electric");
		}

		SetResModel();
	}

	void ShowTextColor(int type)
	{
		switch (type)
		{
		case 10:
			// The three types get identical colours. Other types keep whatever colours the label
			// already had.
			nameLabel.color = new Color(255/255f,239/255f,107/255f);
			detailLabel.color = new Color(255/255f,255/255f,255/255f);
			break;
		case 11:
			nameLabel.color = new Color(255/255f,239/255f,107/255f);
			detailLabel.color = new Color(255/255f,255/255f,255/255f);
			break;
		case 12:
			nameLabel.color = new Color(255/255f,239/255f,107/255f);
			detailLabel.color = new Color(255/255f,255/255f,255/255f);
			break;
		}
		
	}

	
	void SetResModel()
	{
		// With no resource id, any model from an earlier Init is hidden and nothing else is done.
		if ( resId < 0 )
		{
			if ( null != _shipResMgr )
				_shipResMgr.gameObject.SetActive(false);
			return;
		}
		if ( null == _shipResMgr )
		{
			_shipResMgr = ResourceAddMgr.AddRes(Icon.gameObject, resId);
		}
		
		if ( null != _shipResMgr )
		{	
			_shipResMgr.gameObject.SetActive(true);
			// The model is reparented to Icon and reset to the origin with unit scale, so it sits
			// in the same place on every reuse.
			_shipResMgr.transform.parent = Icon.transform;
			_shipResMgr.SetRes(resId, 0, 2, EResourceState.E_Normal);
		}
		
		_shipResMgr.transform.localPosition = Vector3.zero;
		_shipResMgr.transform.localEulerAngles = Vector3.zero;
		_shipResMgr.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// 检查所有需求
	/// </summary>
	/// <returns><c>true</c> if this instance check needs the specified line.</returns>
	/// <param name="line">Line.</param>
	public static bool CheckNeeds(ExlRow line)
	{
		// Checks only the three resource costs and skips any that is 0. A null row fails.
		if(line == null)
			return false;

		// 检查所需资源
		int needBullet = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
		if(needBullet !=0)
		{
			if(!CityBuildNeedChecker.CheckNeedResource(ResourceType.EWood,needBullet))
			{
				return false;
			}
		}

		int neeFood = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
		if(neeFood !=0)
		{
			if(!CityBuildNeedChecker.CheckNeedResource(ResourceType.EStone,neeFood))
			{
				return false;
			}
		}
		int neeMetal = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
		if(neeMetal !=0)
		{
			if(!CityBuildNeedChecker.CheckNeedResource(ResourceType.ESilver,neeMetal))
			{
				return false;
			}
		}
		return true;
	}
}

public class BuildingInfo
{
	/// <summary>
	/// BuildingNumLeft is the table limit minus the number already built. Entries at 0 or below get
	/// no visible row.
	/// </summary>
	public int BuildingType;
	public string BuildingName;
	public string DetailString;
	public int BuildingNumLeft;
}
