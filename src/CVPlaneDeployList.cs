/*
 * Drives one slot of the carrier-plane deployment list. It fills the slot from an item's plane
 * info and the `AirPlane` config row: head texture, name, level, quality colours, stars, an
 * attack-area grid and a formation badge. `InitPlane` and `SetCurGridPlane` fill the slot and
 * `SetNull` empties it. A click or `NormalChoose` highlights the slot and passes its plane to
 * `CVPlaneDeployUI.Instance`. Head textures may load late, so `DownLoadAssetCallback` re-applies
 * the texture once the asset requested last arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class CVPlaneDeployList : MonoBehaviour 
{
	public UITexture HeadSprite;
	public UILabel NameLabel;
	public UILabel PlaneLvLabel;
	public GameObject PlaneStarLv;
	public GameObject AtkAreaParent;
	public UITexture QualityBg;
	public UISprite BianduiSpr;
	public UILabel BianduiLabel;

    public GameObject ClickSpr;
	
	/// <summary>
	/// Holds the item id after `InitPlane`, 0 after `SetNull` and -99 after `SetCurGridPlane`.
	/// </summary>
	[HideInInspector]
	public int curPlaneProduceId;
	
	private PBPlaneInfo curPlaneInfo;  //对应的舰载机内容
	private ExlRow _line;
	/// <summary>
	/// The callback compares incoming asset names against this, so a late download for a previously
	/// shown plane is ignored.
	/// </summary>
	private string _CurrHeadSprite = string.Empty;
	/// <summary>
	/// Pool of star sprites; `ClearChild` deactivates them and `GetFreeStarSpr` reuses them before
	/// adding new ones.
	/// </summary>
	List<GameObject> totalSpr = new List<GameObject>();//所有Spr对象集
	private bool _isPve = false;
	GameObject starSprPrefab;
	GameObject attackAreaGridPre;
	
	/// <summary>
	/// Cleared only when `InitPlane2` finds a config row and set again by `SetNull`; while it is
	/// true, `OnClick` does nothing.
	/// </summary>
	bool isNull = true;//宕置前舰载机为空

	public void InitPlane(PBItem plane,CVPlaneDeployUI deployUI,bool isPve = false)
	{
		_isPve = isPve;
		// A null item leaves the slot exactly as it was.
		if(plane != null)
		{
			if(HeadSprite.gameObject.activeInHierarchy != true)
			{
				HeadSprite.gameObject.SetActive(true);
			}
            if (QualityBg != null)
            {
                QualityBg.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhibg_hui", true, true, true, true, true, null, DownLoadAssetCallback);
            }
            this.curPlaneProduceId = plane.item_id;
			this.curPlaneInfo = plane.plane;
			// `setBianDui` compares `curPlaneInfo.produce_id`, so it must run after `curPlaneInfo`
			// is assigned.
			setBianDui();
            InitPlane2(curPlaneInfo.plane_id);
		}
	}

    void InitPlane2(int curPlaneId)
    {
        // Both prefabs are loaded once per slot and kept in fields for later calls.
        if (starSprPrefab == null)
        {
            starSprPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr", false, true, true);
        }
        if (attackAreaGridPre == null)
        {
            attackAreaGridPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AttackAreaGrid", false, true, true);
        }
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(curPlaneId);
        // If the plane id has no row, the previous display and `isNull` stay unchanged.
        if (row != null)
        {
            isNull = false;
            this._line = row;
            _CurrHeadSprite = row.GetRowField(ExlField_AirPlane.OneOfRes).ToString();
            Texture2D headTexture = GameAssetCache.LoadTexture(_CurrHeadSprite, true, true, true, true, true, null, DownLoadAssetCallback);
            HeadSprite.mainTexture = headTexture;
            // One quality value colours the name, the level label and the quality background.
            int id = int.Parse(row.GetRowField(ExlField_AirPlane.PlaneQuality).ToString());
            PlaneLvLabel.color = AirItemList.GetqualityLineIcon(id);
            NameLabel.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            NameLabel.color = AirItemList.GetqualityLineIcon(id);
            // The cast requires the field to hold a boxed int.
            int star = (int)row.GetRowField(ExlField_AirPlane.PlaneStart);
            SetPlaneStar(star);
            PlaneLvLabel.text = ExlDataMgr.GetText(2000173) + curPlaneInfo.level;
            PlaneLvLabel.color = AirItemList.GetqualityLineIcon(id);
            if (QualityBg != null)
            {
                QualityBg.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
            }
            int TypeId = (int)row.GetRowField(ExlField_AirPlane.AttackWay);
            ExlRow rowatk = ExlDataMgr.AttackType.GetRowById(TypeId);
            string atkstr = string.Empty;
            if (rowatk != null)
            {
                atkstr = ExlDataMgr.GetTranslation(rowatk.GetRowField(ExlField_AttackType.Info).ToString());
            }
            AttackAreaShow(TypeId);
        }
    }

    void DownLoadAssetCallback(string assetName)
    {
        // The comparison ignores case, so "Textures/A" matches "textures/a".
        if (string.IsNullOrEmpty(assetName))
            return;
        if (_CurrHeadSprite.ToLower() != assetName.ToLower())
            return;
        // The load is repeated now that the asset has arrived, and the result replaces the head
        // texture.
        Texture2D headTexture = GameAssetCache.LoadTexture(_CurrHeadSprite, true, true, true, true, true, null, DownLoadAssetCallback);
        HeadSprite.mainTexture = headTexture;
    }
	
	//表示当前的位置为空
	public void SetNull(CVPlaneDeployUI deployUI)
	{
		// Only the head, produce id, background colour and flag are reset; the name, level, stars
		// and attack grid stay as they were.
		HeadSprite.gameObject.SetActive(false);
        curPlaneProduceId = 0;
        if (QualityBg != null)
        {
            QualityBg.color = Color.white;
        }
        isNull = true;
	}
	
	//把当前Grid制对应的舰载机赋值,点击格子出对应选择背景
    public void SetCurGridPlane(PBItem plane, CVPlaneDeployUI deployUI = null)
	{
		if(plane != null)
		{
			if(HeadSprite.gameObject.activeInHierarchy != true)
			{
				HeadSprite.gameObject.SetActive(true);
			}
            if (QualityBg != null)
            {
                QualityBg.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhibg_hui", true, true, true, true, true, null, DownLoadAssetCallback);
            }
            // -99 separates a slot filled this way from real item ids and from the 0 of an empty
            // slot.
            curPlaneProduceId = -99;//自己随便定义的一个值
		    curPlaneInfo = plane.plane;
			setBianDui();
            InitPlane2(curPlaneInfo.plane_id);
            if (ClickSpr != null)
            {
                ClickSpr.SetActive(true);
            }

            if (CVPlaneDeployUI.Instance != null)
            {
                CVPlaneDeployUI.Instance.SetPlaneProductId(this.curPlaneProduceId, _line, curPlaneInfo);
            }
		}
	}

	void AttackAreaShow(int typeId)
	{
		// Cells from the previous plane are removed before the new ones are built.
		NGUITools.ClearChildren(AtkAreaParent.transform,false);
		ExlRow row = ExlDataMgr.AttackType.GetRowById(typeId);
		if(row != null)
		{
			// An `Enemy_Eff` of "-1" means no enemy area is drawn.
			if(row.GetRowField(ExlField_AttackType.Enemy_Eff).ToString() != "-1")
			{
                // `Enemy_Show` holds "x,y" pairs separated by ';', and a malformed pair makes
                // `int.Parse` throw. Columns sit 78 px apart starting at 3, and rows sit 34 px
                // apart downward with a -10 offset, raised 15 for row 0. For example "2,0" lands
                // at (81, 5) and "1,1" at (3, -44).
                string[] atkEnemys = row.GetRowField(ExlField_AttackType.Enemy_Show).ToString().Split(';');
                for (int i = 0; i < atkEnemys.Length; i++)
                {
                    string[] xy = atkEnemys[i].Split(',');
                    int x = int.Parse(xy[0]);
                    int y = int.Parse(xy[1]);
                    float ycount = 0f;
                    if (y == 0)
                    {
                        ycount = 15f;
                    }
                    else
                    {
                        ycount = 0f;
                    }
						GameObject grid = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    grid.GetComponent<UISprite>().spriteName = "TY_bushu_dongji";
                    grid.name = "EnemyGrid" + i;
                    grid.transform.localPosition = new Vector3((0 + 78 * (x - 1)) + 3, (0 + (-34) * y) - 10f + ycount, 0);
                }
			}
		}
	}

	/// <summary>
	/// Stars are spaced 32 px apart starting at -32, so 3 stars sit at -32, 0 and 32.
	/// </summary>
	void SetPlaneStar(int qua)
	{
		ClearChild();
		int starIndex = 0;
		for (int i = 0; i < qua; i++)
		{
			GameObject spri = GetFreeStarSpr();
			Vector3 pos = new Vector3(starIndex * 32f - 32f,0,0);
			spri.transform.localPosition = pos;
			starIndex ++;
		}
	}	

	void ClearChild()
	{
		if(PlaneStarLv == null) return;
		// Children are only deactivated, not destroyed, so they can be reused from the pool.
		for (int i = 0; i < PlaneStarLv.transform.childCount; i++)
		{
			PlaneStarLv.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	GameObject GetFreeStarSpr()
	{
		// The first inactive pooled sprite is reactivated; if there is none, a new child is
		// created and added to the pool.
		for(int i = 0 ; i < totalSpr.Count ; i++)
		{
			if(totalSpr[i] != null && totalSpr[i].activeSelf == false)
			{
				totalSpr[i].SetActive(true);
				return totalSpr[i];
			}
		}
		GameObject g_curSpr = NGUITools.AddChild(PlaneStarLv,starSprPrefab);
		totalSpr.Add(g_curSpr);
		return g_curSpr;
	}

	void setBianDui()
	{
		// In PvE the formation badge is always hidden.
		if(_isPve)
		{
			if(BianduiSpr != null)
			{
				BianduiSpr.gameObject.SetActive(false);
			}
			return;
		}
        int line = 0;
        // Every carrier's battle planes are scanned for this plane's produce id; if several
        // carriers match, the last one found sets the formation.
        foreach (S2CAirCraftCarrier cvInfo in Game.CVMgr.CVInfoList)
        {
            if (cvInfo.battlePlane != null)
            {
                foreach (PBIntPlaneInfo planeinfo in cvInfo.battlePlane)
                {
                    if (planeinfo.info != null && curPlaneInfo != null && planeinfo.info.produce_id == curPlaneInfo.produce_id)
                    {
                        line = cvInfo.formationId;
                    }
                }
            }
        }
		if(BianduiSpr != null)
		{
			BianduiSpr.gameObject.SetActive(true);
		}
		// A positive formation id shows the badge with that number; 0 or less hides the badge
		// again.
		if(line > 0)
		{
			if(BianduiSpr != null)
			{
				BianduiSpr.gameObject.SetActive(true);
			}
			if(BianduiLabel != null)
			{
				BianduiLabel.text = line.ToString();
			}
		}
		else
		{
			if(BianduiSpr != null)
			{
				BianduiSpr.gameObject.SetActive(false);
			}
		}
	}

	public void SetClickSprUnActive()
    {
        if(ClickSpr != null)
            ClickSpr.SetActive(false);
    }

	public void NormalChoose()
	{
	    // Unlike `OnClick`, this does not clear the other slots' highlight first.
	    if(ClickSpr != null)
            ClickSpr.SetActive(true);
        CVPlaneDeployUI.Instance.curPlaneId = curPlaneInfo.plane_id;
        CVPlaneDeployUI.Instance.curPlaneProduceId = curPlaneProduceId;
        if (CVPlaneDeployUI.Instance != null)
        {
            CVPlaneDeployUI.Instance.SetPlaneProductId(this.curPlaneProduceId, _line, curPlaneInfo);
        }
		
	}
	void OnClick()
    {
        // Empty slots ignore clicks.
        if (isNull) return;
        if (CVPlaneDeployUI.Instance != null)
        {
            CVPlaneDeployUI.Instance.curPlaneId = curPlaneInfo.plane_id;
            CVPlaneDeployUI.Instance.curPlaneProduceId = curPlaneProduceId;
            //设置点击spr的取消功能
            CVPlaneDeployUI.Instance.SetClickSprUnActive();
        }
        if (ClickSpr != null)
        {
            ClickSpr.SetActive(true);
        }

        if (CVPlaneDeployUI.Instance != null)
        {
            CVPlaneDeployUI.Instance.SetPlaneProductId(this.curPlaneProduceId, _line, curPlaneInfo);
        }
    }
}
