/*
 * Sets up the world-map opening background when it starts: a world scene prefab goes under
 * ChangjingParent, and one water effect instance goes under each water parent.
 */
using UnityEngine;

//世界地图2次元开场动画 背景
public class StartAnimation4 : MonoBehaviour
{
	//水花
	public GameObject[] WaterParent;

	public GameObject ChangjingParent;
	GameObject ChangjingWorld;

	public UITexture AShip;

	// Use this for initialization
	void Start ()
	{
		// ChangjingWorld keeps the instance, so the scene is only added while no instance has been
		// stored; a failed load leaves it null.
		if(ChangjingParent != null && ChangjingWorld == null)
		{
			var shijiChangjing = GameAssetCache.LoadPrefab("StartAnimation/kaichang_world", false, true) as GameObject;
			if(shijiChangjing != null)
			{
				ChangjingWorld = NGUITools.AddChild(ChangjingParent, shijiChangjing);
			}
		}
		
		if(WaterParent != null && WaterParent.Length > 0)
		{
			var WorldIntroPaticle = GameAssetCache.LoadPrefab("Prefabs/World/WorldWaterEffect", false, true) as GameObject;
			if(WorldIntroPaticle != null)
			{
				for(var i = 0; i < WaterParent.Length; ++i)
				{
					NGUITools.AddChild(WaterParent[i], WorldIntroPaticle);
				}
			}
		}
	}
	
	/// <summary>
	/// A failed atlas load leaves the sprite's atlas, name and object name unchanged.
	/// </summary>
	private void Setsprite(UISprite spr, string resalter, string resname)
	{
		if(spr != null)
		{
			var _atlas = GameAssetCache.LoadAtlas(resalter, false, true);
			if (_atlas != null)
			{
				spr.atlas = _atlas;
				spr.spriteName = resname;
				spr.name = resname;
			}
		}
	}

	private void SetTexture(UITexture icon, string res)
	{
		if (icon != null)
		{
			icon.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true);
		}
	}
}
