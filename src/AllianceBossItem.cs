/*
 * Shows one alliance boss entry as a name label, a level label and a 3D model under BossParent.
 * The model is drawn with a normal shader and white tint, or with a lock shader and black tint.
 * SetData resolves the monster row to its part row and then to its boss row, fills the labels and
 * calls RefreshMonsterInfo. RefreshMonsterInfo picks which monster row to display from the
 * manager's battle info and hands its resources to SetChild. SetChild reuses a model cached by
 * resource path or loads a new one. Models are hidden rather than destroyed, and TempBoss is the
 * one currently shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceBossItem : ComponentBase
{
	public UILabel LabBossName ;
	public UILabel LabLv;
	public GameObject BossParent ;	// 怪物的父节点
	public RenderQueueModifier CurTextureIcon;	//正在进行中的提示
    public RenderQueueModifier RenderModifier;
	
	public ExlRow ExlRowDataMonster ;		// 怪物配置
	public ExlRow ExlRowDataPart ;			// 部位配置
	public ExlRow ExlRowDataBoss ;			// boss配置
	
	private GameObject TempBoss ;
	/// <summary>
	/// Keyed by model resource path; nothing here removes entries, so every model loaded stays as a
	/// hidden child of BossParent and a later show of the same path reuses it.
	/// </summary>
	private Dictionary<string,GameObject> BossDic = new Dictionary<string, GameObject> () ;
	private Shader _shaderNormal ;
	private Shader _shaderLock ;
	
	protected void Awake()
	{
        // Looked up once here; RefreshMonsterInfo applies the normal shader to unlocked models and
        // the lock shader to locked ones.
        _shaderNormal = Shader.Find("Legacy Shaders/Transparent/Cutout/Soft Edge Unlit");
        _shaderLock = Shader.Find("FastShader/AlphaSelfIllum");
	}
	
	

	public void SetData(ExlRow bossMonster)
	{
		if(bossMonster == null) return ;
		
		ExlRowDataMonster = bossMonster ;
		// The rows chain: the monster row's BossPartID selects the part row, whose BossID selects
		// the boss row used for the level, model lock check and boss id.
		ExlRowDataPart = ExlDataMgr.AllianceBossPart.GetRowById(bossMonster.GetRowFieldInt(ExlField_AllianceBossMonster.BossPartID)) ;
		
		ExlRowDataBoss = ExlDataMgr.AllianceBoss.GetRowById(ExlRowDataPart.GetRowFieldInt(ExlField_AllianceBossPart.BossID)) ;
		
		int iBossId = ExlRowDataBoss.GetRowFieldInt(ExlField_AllianceBoss.BossID) ;
		
		// Level label is text 2000066 with the boss row's BossLevel appended directly.
		string lvText = ExlDataMgr.GetText(2000066) + ExlRowDataBoss.GetRowField(ExlField_AllianceBoss.BossLevel).ToString();
		
		AllianceBossHelper.SetLableText(LabLv,lvText);
		
		string strTranslation = ExlDataMgr.GetTranslation(ExlRowDataPart.GetRowField(ExlField_AllianceBossPart.PartName).ToString());
		
		AllianceBossHelper.SetLableText(LabBossName,strTranslation);
		
		RefreshMonsterInfo();
		

	}
	
	public void RefreshMonsterInfo()
    {
        // An inactive item returns here, so its model and tint are only updated by a call made
        // while it is active.
        if (!gameObject.activeSelf)
            return;

        ExlRow rowMonster = null;
		int iBossId = ExlRowDataBoss.GetRowFieldInt(ExlField_AllianceBoss.BossID) ;
		bool lockState = true;
        // A battle running on this boss forces the unlocked look and shows the in-progress icon;
        // in battle state 1 the battle's own monsterId is displayed instead of this item's
        // configured monster.
        if (Game.AlliancesBossMgr.BossBattleInfo != null && Game.AlliancesBossMgr.BossBattleInfo.bossId == iBossId)  //设置怪物
        {
            lockState = false;
            AllianceBossHelper.SetActiveObject(CurTextureIcon, true);
            if (Game.AlliancesBossMgr.BossBattleInfo.state == 1)
            {
                rowMonster = ExlDataMgr.AllianceBossMonster.GetRowById(Game.AlliancesBossMgr.BossBattleInfo.monsterId);
            }
            else
            {
                rowMonster = ExlRowDataMonster;
            }
        }
        else  //如果当前怪物正常状态
        {
            AllianceBossHelper.SetActiveObject(CurTextureIcon, false);
            // With no battle on this boss, the lock state comes from the manager and the item's
            // own monster row is shown.
            lockState = Game.AlliancesBossMgr.BossIsLock(iBossId);
            rowMonster = ExlRowDataMonster;
        }

		string path = rowMonster.GetRowField(ExlField_AllianceBossMonster.BossResources).ToString();
		string materialpath = rowMonster.GetRowField(ExlField_AllianceBossMonster.MeshRendererRes).ToString() ;
		Vector3 pos = rowMonster.GetRowFieldVector3(ExlField_AllianceBossMonster.XY_1) ;
		Vector3 rotation = rowMonster.GetRowFieldVector3(ExlField_AllianceBossMonster.Rotation) ;
		Vector3 parentRotation = rowMonster.GetRowFieldVector3(ExlField_AllianceBossMonster.ParentRotation) ;
		// SetChild multiplies this by 10 for the local scale, so a Zoom of 0.5 gives a scale of 5
		// on each axis.
		float scale = rowMonster.GetRowFieldFloat(ExlField_AllianceBossMonster.Zoom) ;

		SetChild(path,materialpath,pos,rotation,scale,parentRotation) ;
		// Renderers come from TempBoss as SetChild left it, so the tint below always targets the
		// model just shown.
		Renderer [] rens = TempBoss.GetComponentsInChildren<Renderer>() ;
		if(rens != null)
		{
            // Locked models become a black silhouette with the lock shader; unlocked ones get the
            // normal shader and white.
            if (lockState)
			{
				for (int i = 0; i < rens.Length; i++)
				{
					for(int j = 0; j < rens[i].sharedMaterials.Length; j++)
					{
						if(rens[i].materials != null)
                        {
							// Renderer.materials hands back per-renderer material instances, so
							// these shader and colour changes don't touch the shared assets.
							rens[i].materials[j].shader = _shaderLock;
							rens[i].materials[j].color = Color.black;
						}
						
					}
				}
			}
			else
			{
				for (int i = 0; i < rens.Length; i++)
				{
					for(int j = 0; j < rens[i].sharedMaterials.Length; j++)
					{
						if(rens[i].materials != null)
						{
							rens[i].materials[j].shader = _shaderNormal;
							rens[i].materials[j].color = Color.white;
						}
					}
				}
			}
        }
    }
	
	/// <summary>
	/// Models are cached by resource path; only the first load sets scale, position, rotation and
	/// material, so later calls reactivate the cached object and reapply the parent rotation.
	/// </summary>
	void SetChild(string path,string materialpath,Vector3 pos,Vector3 rotation,float scale,Vector3 ParentRotation)
	{
		// The previous model is hidden first so only one model under BossParent is visible at a
		// time.
		if(TempBoss != null&&TempBoss.activeSelf)  TempBoss.SetActive(false) ;
		if(BossDic.ContainsKey(path))
		{
			BossDic[path].SetActive(true) ;
			TempBoss = BossDic[path] ;
			TempBoss.transform.parent.localRotation = Quaternion.Euler(ParentRotation) ;
		}
		else
		{
			GameObject TempBossPrefab = GameAssetCache.LoadPrefab(path,false,true,true) as GameObject ;
			if(TempBossPrefab != null)
			{
				TempBoss = NGUITools.AddChild(BossParent,TempBossPrefab) ;
				TempBoss.transform.localScale = new Vector3(scale*10,scale*10,scale*10) ;
				TempBoss.transform.localPosition = pos ;
				TempBoss.transform.localRotation = Quaternion.Euler(rotation) ;
				// The shared parent is rotated and moved to z = 300 each time a new model loads;
				// a cached model reapplies its row's ParentRotation when shown again.
				TempBoss.transform.parent.localRotation = Quaternion.Euler(ParentRotation) ;
				TempBoss.transform.parent.localPosition = new Vector3(0,0,300) ;
				BossDic.Add(path, TempBoss) ;
				// Only the first SkinnedMeshRenderer found gets its materials replaced; other
				// renderers keep their prefab materials.
				SkinnedMeshRenderer modelCache = GetComponentInChild<SkinnedMeshRenderer>(TempBoss) ;
				if(modelCache != null)
				{
					bool bSetMaterial = false;
					// Each non-null slot is filled with the same material loaded from
					// materialpath, and null slots stay null in the replacement array.
					Material[] mat = new Material[modelCache.materials.Length];
					for (int i = 0; i < modelCache.materials.Length; i++)
					{
						if (modelCache.materials[i] != null)
						{
							string temp = modelCache.materials[i].name;
							string[] arr = temp.Split(' ');
							if (arr.Length > 0)
							{
								temp = arr[0];
							}
							Material t_mat = GameAssetCache.LoadMaterial(materialpath, false);
							if (t_mat != null)
							{
								mat[i] = t_mat;
								bSetMaterial = true;
							}
						}
					}
                    // If no load succeeded, the model keeps its original materials.
                    if (bSetMaterial)
                    {
                        modelCache.materials = mat;
                    }
				}
			}
		}
        // Runs after every model switch, whether cached or newly loaded.
        if (RenderModifier != null)
        {
            RenderModifier.Initial();
        }
	}
	


}
