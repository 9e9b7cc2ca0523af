/*
 * Fills a start animation with art when it starts: flat textures for carriers, escort ships and
 * aircraft, 3D carrier models placed under UI objects, a water splash effect, and an atlas sprite
 * for the ships ahead of the carrier. Start runs InitStartAnimation first, then the splash, ship
 * and sprite setup. Each setter gets its asset from GameAssetCache and writes it straight onto the
 * serialized slots. Which slot shows what is fixed by the index tables in InitStartAnimation, and
 * the index-based setters skip any slot past the array end or left unassigned.
 */
using System.Linq;
using UnityEngine;

public class StartAnimation3 : MonoBehaviour
{
	public UITexture[] textures;
	//AV
	public UITexture[] AVs;
	//船身
	public GameObject[] shipsObj1;
	public GameObject[] shipsObj2;
	public GameObject[] shipsObj3;
	//航母前的船
	public GameObject[] Ships;
	//水花
	public GameObject[] WaterParent;
	//对应飞机的友方舰载机
	public UITexture Air1;
	public UITexture Air2;
	public UITexture Air3;
	//三级城市战的3D航母
	public GameObject[] CityCVs;
	
	// Use this for initialization
	void Start ()
	{
		InitStartAnimation();
		if(WaterParent != null && WaterParent.Length > 0)
		{
			// The splash prefab is loaded once, and a new instance is added under every water
			// parent; if loading fails, no splash is added anywhere.
			var WaterPanels = GameAssetCache.LoadPrefab("X_particle/prefabs/tx_chuan_shuihua", false, true) as GameObject;
			if(WaterPanels != null)
			{
				for(var i = 0; i < WaterParent.Length; ++i)
				{
					NGUITools.AddChild(WaterParent[i], WaterPanels);
				}
			}
		}
		//驱逐
		SetShipsObj(shipsObj1, "Textures/Ships/BS_Bisimai_yx_101");
		//巡洋
		SetShipsObj(shipsObj2, "Textures/Ships/DS_052D_yx_101");
		//战列
		SetShipsObj(shipsObj3, "Textures/Ships/CS_Changtan_yx_101");
		if(Ships != null && Ships.Length > 0)
		{
			for(var i = 0; i < Ships.Length; ++i)
			{
				// GetComponentsInChildren without includeInactive returns only sprites on active
				// objects, so sprites under inactive children keep their old art.
				UISprite[] texs = Ships[i].GetComponentsInChildren<UISprite>();
				SetSprites(texs, "AnimationAtlas/XinjunAnimation/Hangmu_gensuijiandui", "Shijiexingjun_zss_101");
			}
		}
	}

	/// <summary>
	/// Maps fixed slot indices to assets. AVs slots 0 to 14 and 16 to 19 get flat textures, and
	/// slot 15 gets a 3D model instead. CityCVs slots 0 to 13 get 3D carriers that mostly alternate
	/// between two models, though slots 6 and 7 use the same one. A call for a slot past an array's
	/// length does nothing.
	/// </summary>
	private void InitStartAnimation()
	{
		//AV
		SetAVs(0, "Textures/Ships/CV_Kuziniezuofu_yx_101");
		SetAVs(1, "Textures/Ships/CV_Liaoningjian_yx_101");
		SetAVs(2, "Textures/Ships/CV_Fute_yx_101");
		SetAVs(3, "Textures/Ships/CV_Daigaole_yx_101");
		SetAVs(4, "Textures/Ships/CV_Nimizi_yx_101");
		SetAVs(5, "Textures/Ships/CV_Fute_yx_101");
		SetAVs(6, "Textures/Ships/CV_Kuziniezuofu_yx_101");
		SetAVs(7, "Textures/Ships/CV_Yilishabainvwang_yx_101");
		SetAVs(8, "Textures/Ships/CV_Shengbaoluo_yx_101");
		SetAVs(9, "Textures/Ships/CV_Shengbaoluo_yx_101");
		SetAVs(10, "Textures/Ships/CV_Chakelinalvbei_yx_101");
		SetAVs(11, "Textures/Ships/CV_Nimizi_yx_101");
		SetAVs(12, "Textures/Ships/CV_Weikelamadiya_yx_101");
		SetAVs(13, "Textures/Ships/CV_Fute_yx_101");
		SetAVs(14, "Textures/Ships/CV_Nimizi_yx_101");
		SetAVs(16, "Textures/Ships/CV_Jiafuer_zs_101");
		SetAVs(17, "Textures/Ships/CV_Jiafuer_zs_101");
		SetAVs(18, "Textures/Ships/CV_Jiafuer_zs_101");
		SetAVs(19, "Textures/Ships/CV_Jiafuer_zs_101");
		Set3DCV(15, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		SetTexture(Air1, "Textures/ZDPlanes/Hongzhaji/ZD_HZ_HuanYing-IV");
		SetTexture(Air2, "Textures/ZDPlanes/Zhandouji/ZD_ZD_Su-33");
		SetTexture(Air3, "Textures/ZDPlanes/Zhandouji/ZD_ZD_Su-47");
		Set3DCV(15, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(0, "Prefabs/Animation/3DAircraftCarrier/mx_chakelinalvbei/mx_chakelinalvbei", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(1, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(2, "Prefabs/Animation/3DAircraftCarrier/mx_chakelinalvbei/mx_chakelinalvbei", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(3, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(4, "Prefabs/Animation/3DAircraftCarrier/mx_chakelinalvbei/mx_chakelinalvbei", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(5, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(6, "Prefabs/Animation/3DAircraftCarrier/mx_chakelinalvbei/mx_chakelinalvbei", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(7, "Prefabs/Animation/3DAircraftCarrier/mx_chakelinalvbei/mx_chakelinalvbei", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(8, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(9, "Prefabs/Animation/3DAircraftCarrier/mx_chakelinalvbei/mx_chakelinalvbei", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(10, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(11, "Prefabs/Animation/3DAircraftCarrier/mx_chakelinalvbei/mx_chakelinalvbei", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(12, "Prefabs/Animation/3DAircraftCarrier/mx_fute/mx_fute", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
		Set3DCV2(13, "Prefabs/Animation/3DAircraftCarrier/mx_chakelinalvbei/mx_chakelinalvbei", new Vector3(-30, -90, 65), new Vector3(5, 5, 5));
	}
	
	//Texture类型 链接
	private void SetTexture(int index, string res)
	{
		if (index < textures.Length && textures [index] != null)
		{
			textures[index].mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true);
		}
	}
	//Texture类型 链接
	private void SetAVs(int index, string res)
	{
		if (index < AVs.Length && AVs [index] != null)
		{
			AVs[index].mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true);
		}
	}
	/// <summary>
	/// Puts a 3D model under the AVs slot's own GameObject with no fade, leaving the slot's scale
	/// untouched.
	/// </summary>
	private void Set3DCV(int index, string resname, Vector3 Vrotation, Vector3 scale)
	{
		if (index < AVs.Length && AVs [index] != null)
		{
			Set3DCV(AVs[index].gameObject, resname, Vrotation, scale);
		}
	}
	/// <summary>
	/// Every CityCVs slot that gets a model has its scale set to 18, but only indices that are
	/// multiples of three fade; of 0 to 13, that is 0, 3, 6, 9 and 12.
	/// </summary>
	private void Set3DCV2(int index, string resname, Vector3 Vrotation, Vector3 scale)
	{
		if (index < CityCVs.Length && CityCVs [index] != null)
		{
			if (index < CityCVs.Length && CityCVs [index] != null)
			{
				if (index % 3 == 0)
				{
					Set3DCV(CityCVs[index].gameObject, resname, Vrotation, scale, true, true);
				}
				else{
					Set3DCV(CityCVs[index].gameObject, resname, Vrotation, scale, false, true);
				}
			}
		}
	}
	/// <summary>
	/// Creates the prefab as a child of Parent, then sets the child's local rotation and scale.
	/// With changeParentScale the parent is set to 18 on every axis, so a child scale of 5 ends up
	/// 5 × 18 = 90 times the scale of the parent's own parent.
	/// </summary>
	private void Set3DCV(GameObject Parent, string resname, Vector3 Vrotation, Vector3 scale, bool addTween = false, bool changeParentScale = false)
	{
		var prefab = GameAssetCache.LoadPrefab(resname, false, true) as GameObject;
		var fd = NGUITools.AddChild(Parent, prefab);
		if (changeParentScale) 
		{
			// Overwrites whatever scale the slot had in the scene.
			Parent.transform.localScale = new Vector3 (18, 18, 18);
		}
		fd.transform.localEulerAngles = Vrotation;
		fd.transform.localScale = scale;
		if(addTween)
		{
			// Fades the added model's alpha from fully opaque to fully clear over 3.2 seconds.
			TweenAlpha tf = fd.AddComponent<TweenAlpha>();
			tf.from = 1f;
			tf.to = 0f;
			tf.duration = 3.2f;
		}
	}


	
	//Texture类型 非链接
	private void SetTexture(UITexture tex, string res)
	{
		if (tex != null)
		{
			tex.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true);
		}
	}
	
	//船类型
	private void SetShipsObj(GameObject[] objs, string resname)
	{
		for (int i = 0; i < objs.Length; ++i)
		{
			if(objs[i] != null)
			{
				UITexture[] texs = objs[i].GetComponentsInChildren<UITexture>();
				if(texs != null && texs.Length > 0)
				{
					for(var j = 0; j < texs.Length; ++j)
					{
						if(texs[j] != null)
						{
							texs[j].mainTexture = GameAssetCache.LoadTexture(resname, true, true, true, true, true);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Skips a null array and null entries, and Setsprite loads the atlas again for each sprite.
	/// </summary>
	private void SetSprites(UISprite[] spr, string resalter, string resname)
	{
		if (spr != null)
		{
			for (int i = 0; i < spr.Length; ++i)
			{
				if(spr[i] !=null)
				{
					Setsprite(spr[i], resalter, resname);
				}
			}
		}
	}
	
	/// <summary>
	/// If the atlas fails to load, the sprite keeps its current atlas, sprite name and object name.
	/// </summary>
	private void Setsprite(UISprite spr, string resalter, string resname)
	{
		if(spr != null)
		{
			var _atlas = GameAssetCache.LoadAtlas(resalter, false, true);
			if (_atlas != null)
			{
				spr.atlas = _atlas;
				// This sets the sprite shown from the atlas and names the GameObject after it.
				spr.spriteName = resname;
				spr.name = resname;
			}
		}
	}
}
