/*
 * Drives one slot of a list that points the player at a wanted pirate or at a resource spot on the
 * world map. The owning UI calls InitPirateFindItem or InitResFindItem with a 0-based slot index;
 * these reset the item's state, choose what to show from config tables, server data or defaults,
 * and then render a model or load a texture. GoToPirate and GoToFindRes act on taps: they move the
 * camera to a known target, start a coroutine search through the pirate manager, or send a seek
 * request whose reply returns through the event handler wired in OnEnable. Locked slots only show
 * their unlock level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class PirateFindItem : ComponentBase
{
    public GameObject LockObj;
    public UILabel UnlockLV;
    public GameObject UnLockObj;

    public UISprite Numspr;
 
    public  GameObject CVHeadObj;
    public  GameObject BossObj;
    public GameObject ResNode;
    public UITexture ResNodeTex;
    public GameObject AnimationParent;

    private GameObject ChildAnimation;
    /// <summary>
    /// Target map unit from RefreshUnit; GoToPirate treats null or a zero coordinate as not yet
    /// found and starts a search instead of moving.
    /// </summary>
    private WorldUnit unit;
    private int CVBaseLv;     
	public UILabel Lv;	
	public UILabel Title;
	public UILabel Dis;   

    //存放子体的
    private Dictionary<string, GameObject> AnimationDic = new Dictionary<string, GameObject>();
    private float y;
    private int DisNum;  
    /// <summary>
    /// Set by either Init method; when true, GoToPirate, GoToFindRes and EditPirateTarget return at
    /// once.
    /// </summary>
    private bool Locked = false;
    /// <summary>
    /// Path of the texture the item currently wants; DownLoadPirateIconCallback compares against
    /// it, so a finished load for an older path is ignored.
    /// </summary>
    string _CurrPirateIcon = string.Empty;
    private PirateFindUI FindUI;
    /// <summary>
    /// 0-based slot; server exchanges and table lookups use Index + 1, so slot 0 is position 1.
    /// </summary>
    [HideInInspector]
    public int Index = 0;
    [HideInInspector]
    public int PirateFindId = 0;
    [HideInInspector]
    public int FindPirateLevel = 0;
    [HideInInspector]
    public int num = 0;
    /// <summary>
    /// Number of earlier slots holding the same pirate id; InitPirateUnit passes it on as both
    /// count and OldCount.
    /// </summary>
    [HideInInspector]
    public int count = 0;
    /// <summary>
    /// Base level that EditPirateTarget demands; 8 until config argument 109 parses.
    /// </summary>
    private int NeedCvBaceLv = 8; 
    //一次循环的数量
    const int FindPiratesOnce = 50; 
    public GameObject figerGuide;
	//---------------------------------------------------找资源
	[HideInInspector]
	public int ResFindType = 0;
	[HideInInspector]
	public int FindResLevel = 0;

    /// <summary>
    /// Created on the first setShipShowModel call and reused by later ones, which reparent it
    /// instead of creating another.
    /// </summary>
    ResourceMgr _shipResMgr = null;

    /// <summary>
    /// Paired with OnDisable so only enabled items hear seek-result updates and a disabled item
    /// does not stay subscribed.
    /// </summary>
    public void OnEnable()
    {
        Singleton<Game>.Instance.S2CSeekResUpdateEvent += UpdateResItemShow;
    }

    public void OnDisable()
    {
        Singleton<Game>.Instance.S2CSeekResUpdateEvent -= UpdateResItemShow;
    }

    void UpdateResItemShow(net_pb.PBSeekResUpdate data)
    {
        // data.pos is 1-based while Index is 0-based: the item at Index 2 handles only updates
        // with pos 3, which is how a reply to GoToFindRes reaches the slot that sent it. A type
        // with no target row leaves the item unchanged.
        if (data.pos != Index + 1) return;
        int bType = data.type;
        var rowBuildYield = ExlField_WorldBuilding.GetTargetResRowByType(bType);
        if (rowBuildYield != null)
        {
            num = ExlField_PirateData.GetPrivateNum(bType);
            Lv.text = ExlDataMgr.GetText(2147) + data.level;
            Title.text = ExlField_WorldBuilding.GetBuildingNameByType(bType);
            int id = (int)rowBuildYield.GetRowField(ExlField_WorldBuilding.ID);
            GetResPath(id);
            // DownLoadPirateIconCallback is passed along; it reloads the texture when it is called
            // with the current path.
            ResNodeTex.mainTexture = GameAssetCache.LoadTexture(
                                               _CurrPirateIcon, true, true, true, true, true, null,
                                               DownLoadPirateIconCallback);
            if (ChildAnimation != null)
                ChildAnimation.SetActive(false);
        } 
    }

    /// <summary>
    /// Sets the item up for the pirate list. Below the base level from config argument 109 the
    /// pirate comes from the recommended quest (slot 0 only) or the default table; at or above it,
    /// from the server's wanted list or the GetPirateMiniLv(1) fallback. The model, level and title
    /// then come from that pirate's data row.
    /// </summary>
    public void InitPirateFindItem(PirateFindUI findui, int numcount,bool locked = false)
    {
        try {
            // A parse failure is reported through PostErrer and leaves the previous NeedCvBaceLv,
            // which is 8 on a new item.
            NeedCvBaceLv = int.Parse(ExlField_GameConfig.GetArg1(109));
        }
        catch (Exception e) {
            PostErrer("GameConfigType.PirateWanted 43," + e.Message);
        }
        Locked = locked;
        if(Locked)
        {
            LockObj.SetActive(true);
            UnLockObj.SetActive(false);
            try
            {
                int NeedLv=ExlField_GameConfig.UnlockWantedPirateNeedLV(numcount);
                UnlockLV.text = string.Format(ExlDataMgr.GetText(2000323), NeedLv);
            }
            catch (Exception e)
            {
                PostErrer("UnlockWantedPirateNeedLV 53," + e.Message);
            }
            // Returning here leaves Index, PirateFindId and the other fields as an earlier call
            // set them.
            return;
        }
        else
        {
             LockObj.SetActive(false);
            UnLockObj.SetActive(true);

        }
        // Every field is cleared before being filled, so nothing from an earlier call carries over
        // to this slot.
        count = 0;
        Index = 0;
        PirateFindId = 0;
        FindPirateLevel = 0;
        num = 0;
        FindUI = findui;
        Index = numcount;
        Numspr.gameObject.SetActive(false);
        CVBaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        Dis.text = string.Empty;
        // Defaulting to CVBaseLv makes the test below false if config parsing fails, so a bad
        // config sends the item down the server-list branch.
        int NeedLevelForStronghold = CVBaseLv;
        try
        {
            NeedLevelForStronghold = int.Parse(ExlField_GameConfig.GetArg1(109));
        }
        catch (Exception e)
        {
            PostErrer("GameConfigType.PirateWanted 74," + e.Message);
        }
        if (CVBaseLv < NeedLevelForStronghold)
        {
            if (AjustQuest.Instance != null)
            {
                //如果是第一个则优先给教学
                if (numcount == 0)
                {
                    GameDebug.Log("取任务ID"); 
                    // Only quest types 1020 and 1026 supply a pirate id, both from the quest's
                    // Arg1; any other type leaves PirateFindId at 0 for the default table below.
                    ExlRow RowQuest = ExlDataMgr.EmpireQuest.GetRowById(AjustQuest.Instance.RecommonedID);
                    
                    if (RowQuest != null)
                    {
                        int temptype = (int)RowQuest.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
                        if (temptype == 1020)
                        {
                            //讨伐指定等级的 海盗
                             PirateFindId = int.Parse(RowQuest.GetRowField(ExlField_EmpireQuest.Arg1).ToString());
                        }
                        if (temptype == 1026)
                        {
                             //讨伐所有等级的 海盗     
                            PirateFindId = int.Parse(RowQuest.GetRowField(ExlField_EmpireQuest.Arg1).ToString());
                        }
                    }
                }
            }
            //临时处理 
            if (PirateFindId == 0)
            {
                PirateFindId = ExlField_WantedByDefault.GetPirateID(Index + 1);
            }
        }
        //服务器又的
        else if (Game.PirateMgr.WantedPirate.Count > Index)
        {
            // Server keys are 1-based. The loop counts earlier slots with the same id: with ids A,
            // B, A under keys 1 to 3, the slot at Index 2 gets A and count 1.
            PirateFindId = Game.PirateMgr.GetPirateIdByKey(Index + 1);
            //去重
            for (int i = 0; i < Index; i++)
            {
                if (Game.PirateMgr.GetPirateIdByKey(i + 1) == PirateFindId)
                {
                    count++;
                }
            }
        }
        else
        {
            PirateFindId = ExlField_WantedPirate.GetPirateMiniLv(1);
        }

        // Any branch that ended with id 0, such as a quest whose Arg1 is 0, also gets the
        // GetPirateMiniLv(1) fallback.
        if (PirateFindId == 0)
        {
            PirateFindId = ExlField_WantedPirate.GetPirateMiniLv(1);
        }

        ExlRow TemRow = ExlDataMgr.PirateData.GetRowById(PirateFindId);
        if (TemRow != null)
        {
			FindPirateLevel = ExlField_PirateData.GetLvByID(PirateFindId);
			num =ExlField_PirateData.GetPrivateNum(PirateFindId);

			Lv.text = ExlDataMgr.GetText(2147) + FindPirateLevel;
			Title.text = ExlDataMgr.GetTranslation(TemRow.GetRowField(ExlField_PirateData.PirateTypeName).ToString());
			// AttackType 1, or audit-service mode, shows a model under CVHeadObj; every other type
			// shows a boss model under BossObj and then swaps its materials.
			if ((int)TemRow.GetRowField(ExlField_PirateData.AttackType) == 1 || Singleton<Game>.Instance.IfInAuditService())
			{
				_CurrPirateIcon = ExlField_WorldBuilding.GetPirateRes(FindPirateLevel,num);
                setShipShowModel(_CurrPirateIcon, 1);
            }
			else
			{
				string path1 = ExlField_WorldBuilding.GetPirateRes(FindPirateLevel,num);
				string path2 = ExlField_WorldBuilding.GetPirateMaterialRes(FindPirateLevel,num);
                setShipShowModel(path1, 2);
                SkinnedMeshRenderer tempRenderer = this.GetComponentInChild<SkinnedMeshRenderer>(BossObj);

                if (tempRenderer != null)
                {
                    bool isChange = false;
                    // Materials that have a matching "_ui" variant are replaced, and the others
                    // are kept. The array is assigned only when at least one was found.
                    Material[] mats = new Material[tempRenderer.materials.Length];
                    for (int i = 0; i < tempRenderer.materials.Length; i++)
                    {
                        mats[i] = tempRenderer.materials[i];
                        if (tempRenderer.materials[i] != null)
                        {
                            string mat_name = tempRenderer.materials[i].name;
                            // Taking the text before the first space turns an instanced material
                            // name such as "Hull (Instance)" into "Hull", so the lookup becomes
                            // path2/Hull_ui.
                            string[] strs = mat_name.Split(' ');
                            if (strs.Length > 0)
                            {
                                mat_name = strs[0];
                            }
                            Material mat = GameAssetCache.LoadMaterial(path2 + "/" + mat_name + "_ui");
                            if (mat != null)
                            {
                                mats[i] = mat;
                                isChange = true;
                            }
                        }
                    }

                    if (isChange)
                    {
                        tempRenderer.sharedMaterials = mats;
                    }
                }
            }
        }

        if(SectionTaskBtn.Instance!=null)
        {
			int TType = SectionTaskBtn.Instance.GetTaskTypeByID();
			// The finger guide is shown only when the section task type is 4026 and this object
			// still has the name Unity gives an instantiated prefab copy; otherwise its state is
			// left as it was.
			if (TType == 4026)
			{
				if (figerGuide != null )
				{
                        if(this.gameObject.name=="PirateFindItem(Clone)")
                        {
                            figerGuide.SetActive(true);
                        }
				}
			}
        }
        else
        {
            // With no SectionTaskBtn instance the guide is always hidden.
            figerGuide.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the model with numeric id resId: type 1 under CVHeadObj, type 2 under BossObj, any
    /// other under ResNode, passing 2, 1 and 2 as the last argument to AddRes and SetRes. int.Parse
    /// throws if resId is not a number.
    /// </summary>
    void setShipShowModel(string resId, int type)
    {
        if (type == 1)
        {
            if (_shipResMgr == null)
            {
                _shipResMgr = ResourceAddMgr.AddRes(CVHeadObj, int.Parse(resId), 0, 2);
            }
            if (_shipResMgr != null)
            {
                _shipResMgr.transform.parent = CVHeadObj.transform;
                _shipResMgr.SetRes(int.Parse(resId), 0, 2);
            }
        }
        else if (type == 2)
        {
            if (_shipResMgr == null)
            {
                _shipResMgr = ResourceAddMgr.AddRes(BossObj, int.Parse(resId), 0, 1);
            }
            if (_shipResMgr != null)
            {
                _shipResMgr.transform.parent = BossObj.transform;
                _shipResMgr.SetRes(int.Parse(resId), 0, 1);
            }
        }
        else
        {
            if (_shipResMgr == null)
            {
                _shipResMgr = ResourceAddMgr.AddRes(ResNode, int.Parse(resId), 0, 2);
            }
            if (_shipResMgr != null)
            {
                _shipResMgr.transform.parent = ResNode.transform;
                _shipResMgr.SetRes(int.Parse(resId), 0, 2);
            }
        }
        // Resetting the local transform puts the model at its new parent's origin with no rotation
        // and unit scale, whatever it had under a previous parent.
        _shipResMgr.transform.localPosition = Vector3.zero;
        _shipResMgr.transform.localEulerAngles = Vector3.zero;
        _shipResMgr.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Resource-list counterpart of InitPirateFindItem with the same lock and reset steps; the
    /// unlock level comes from GetWantedResCountOpenLv, and the target from the server's seek data
    /// for position Index + 1, falling back to the configured default.
    /// </summary>
    public void InitResFindItem(PirateFindUI findui, int numcount, bool locked = false)
    {
        try
        {
            NeedCvBaceLv = int.Parse(ExlField_GameConfig.GetArg1(109));
        }
        catch (Exception e)
        {
            PostErrer("GameConfigType.PirateWanted 43," + e.Message);
        }
        Locked = locked;
        if (Locked)
        {
            LockObj.SetActive(true);
            UnLockObj.SetActive(false);
            try
            {
                int NeedLv = ExlField_GameConfig.GetWantedResCountOpenLv(numcount);
                UnlockLV.text = string.Format(ExlDataMgr.GetText(2000323), NeedLv);
            }
            catch (Exception e)
            {
                PostErrer("UnlockWantedPirateNeedLV 53," + e.Message);
            }
            return;
        }
        else
        {
            LockObj.SetActive(false);
            UnLockObj.SetActive(true);

        }
        count = 0;
        Index = 0;
        ResFindType = 0;
        FindResLevel = 0;
        num = 0;
        FindUI = findui;
        Index = numcount;
        Numspr.gameObject.SetActive(false);
        CVBaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        Dis.text = string.Empty;
        int NeedLevelForStronghold = CVBaseLv;
        try
        {
            NeedLevelForStronghold = int.Parse(ExlField_GameConfig.GetArg1(109));
        }
        catch (Exception e)
        {
            PostErrer("GameConfigType.PirateWanted 74," + e.Message);
        }

        net_pb.PBSeekResUpdate temBean = null;
        temBean = Game.PirateMgr.GetResDataByPos(Index + 1);
        if (temBean != null)
        {
            ResFindType = temBean.type;
            FindResLevel = temBean.level;
        }
        else//临时处理
        {
            // The default array holds the type at index 0 and the level at index 1.
            int[] defaultType = ExlField_GameConfig.GetSeekResDefaultType();
            ResFindType = defaultType[0];
            FindResLevel = defaultType[1];
        }

        ExlRow TemRow = ExlField_WorldBuilding.GetTargetResRowByType(ResFindType);
        if (TemRow != null)
        {
            num = ExlField_PirateData.GetPrivateNum(ResFindType);
            Lv.text = ExlDataMgr.GetText(2147) + FindResLevel;
            Title.text = ExlField_WorldBuilding.GetBuildingNameByType(ResFindType);
            int resType = (int)TemRow.GetRowField(ExlField_WorldBuilding.ID);
            GetResPath(resType);
            // The resource icon is a texture on ResNode rather than a model, so setShipShowModel
            // is not used here.
            ResNode.SetActive(true);
            ResNodeTex.mainTexture = GameAssetCache.LoadTexture(
                                               _CurrPirateIcon, true, true, true, true, true, null,
                                               DownLoadPirateIconCallback);
            if (ChildAnimation != null)
                ChildAnimation.SetActive(false);
        }
    }

    /// <summary>
    /// Maps world building ids 6, 7 and 8 to fixed texture paths; any other id is only logged and
    /// _CurrPirateIcon keeps its previous value, so the last path is loaded again.
    /// </summary>
    void GetResPath(int id)
    {
        switch (id)
        {
            case 6:
                _CurrPirateIcon = "Textures/WroldLand/ResLand/world_ss_nongchang";
                break;
            case 7:
                _CurrPirateIcon = "Textures/WroldLand/ResLand/world_ss_famuchang";
                break;
            case 8:
                _CurrPirateIcon = "Textures/WroldLand/ResLand/world_ss_tiekuangchang";
                break;
            default:
                GameDebug.Log("cuo" + id);
                break;
        }
    }

    /// <summary>
    /// Reloads only when the finished asset is the one currently wanted, compared
    /// case-insensitively; a callback for an older path is dropped because _CurrPirateIcon has
    /// moved on.
    /// </summary>
    void DownLoadPirateIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrPirateIcon) && _CurrPirateIcon.ToLower() == assetName.ToLower())
        {
            ResNodeTex.mainTexture = GameAssetCache.LoadTexture(
                                               _CurrPirateIcon, true, true, true, true, true, null, 
                                               DownLoadPirateIconCallback);
        }
    }

    /// <summary>
    /// Stores the found target and, when it has positive coordinates, shows its distance from the
    /// player's home castle and moves the camera to it.
    /// </summary>
    public void RefreshUnit(WorldUnit newunit)
    {
        unit = newunit;
        // The guide position is written only when a unit is given.
        if (UIGuideMgr.Instance != null && newunit != null)
        {
            UIGuideMgr.Instance.PirateUnit.x = newunit.x;
            UIGuideMgr.Instance.PirateUnit.y = newunit.y;
        }
        // A zero or negative coordinate counts as no target: the unit is stored but nothing is
        // shown or moved.
        if (unit == null || unit.x <= 0 || unit.y <= 0) return;

        // The home point is in land coordinates and is converted to units so both distance
        // arguments use the same grid.
        WorldUnit HomeCastleUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x,
                                                               Singleton<Game>.Instance.ClientRoleInfo.point.y);
        DisNum = World.GetDistance(unit.x, unit.y, HomeCastleUnit.x, HomeCastleUnit.y);
        Dis.text = ExlDataMgr.GetText(2000231) + DisNum;
        WorldUIMain.Instance.CloseAllUIPanel();
        GoToTargetBuytween();
      }

    /// <summary>
    /// Handles a tap on a pirate slot. When the manager is not in pirate mode the tap goes to
    /// GoToFindRes. Outside the world scene it only changes scene and returns; without a stored
    /// target it starts a search, otherwise it moves the camera.
    /// </summary>
    public void GoToPirate()
    {
        if (!Game.PirateMgr.IsPirate)
        {
            GoToFindRes();
            return;
        }
        if (Locked)
        {
            return;
        }
        Game.C2CGuide();
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.OnSceneChange(null, true);
            return;
        }

        if (unit == null || unit.x == 0 || unit.y == 0)
        {
            InitPirateUnit();
            return;
        }
        WorldUIMain.Instance.CloseAllUIPanel();
        GoToTargetBuytween();
    }

    /// <summary>
    /// Builds the single search request for this slot and starts FindPirate. A target from an
    /// earlier search is reused when its slot, pirate id, level, num and OldCount all match, it was
    /// found, and JudgeOk still accepts it; count then drops to 0.
    /// </summary>
    void InitPirateUnit()
    {
        LittleLoading.Open();
        List<FindPirateInfo> pirte = new List<FindPirateInfo>();
        FindPirateInfo pinfo = new FindPirateInfo();
        pinfo.unit = new WorldUnit();
        pinfo.PirateFindId = PirateFindId;
        pinfo.Index = Index;
        pinfo.FindPirateLevel = FindPirateLevel;
        pinfo.num = num;
        pinfo.count = count;
        pinfo.OldCount = count;
        pinfo.Geted = false;

        //找出之前寻找到的海盗
        for (int i = 0; i < Game.PirateMgr.info.Count; i++)
        {
            if (Game.PirateMgr.info[i].Index == Index && Game.PirateMgr.info[i].PirateFindId == pinfo.PirateFindId && Game.PirateMgr.info[i].FindPirateLevel == pinfo.FindPirateLevel
              && Game.PirateMgr.info[i].num == pinfo.num && Game.PirateMgr.info[i].OldCount == pinfo.OldCount && Game.PirateMgr.info[i].Geted)
            {
                if (JudgeOk(Game.PirateMgr.info[i].unit, pinfo.num, pinfo.FindPirateLevel))
                {
                    pinfo.unit = Game.PirateMgr.info[i].unit;
                    pinfo.count = 0;
                    pinfo.Geted = true;
                    break;
                }
                else
                {
                    // When the earlier target no longer passes JudgeOk, later entries with the
                    // same pirate id, level and num lose Geted too, so they are not offered again.
                    for (int j = i + 1; j < Game.PirateMgr.info.Count; j++)
                    {
                        if (Game.PirateMgr.info[i].PirateFindId == Game.PirateMgr.info[j].PirateFindId && Game.PirateMgr.info[i].FindPirateLevel == Game.PirateMgr.info[j].FindPirateLevel
                            && Game.PirateMgr.info[i].num == Game.PirateMgr.info[j].num && Game.PirateMgr.info[j].Geted)
                        {
                            Game.PirateMgr.info[j].Geted = false;
                        }
                    }
                }
            }
        }

        pirte.Add(pinfo);
        Game.PirateMgr.InitFindPirateList(pirte);
        // Stopping first keeps one search running per item; it also ends any other coroutine
        // started on this component, including PostErrer posts.
        StopAllCoroutines();
        StartCoroutine(FindPirate());
    }

    /// <summary>
    /// Checks cached pirates in batches: after every 50 checks it waits a frame, so 120 entries
    /// span three frames. The first SetWantedPirate success ends it; an empty list only asks the
    /// server, and a full miss calls RandomForPirate and then SendToGetPirate.
    /// </summary>
    IEnumerator FindPirate()
    {
        bool found = false;
           
        if (Game.PirateMgr.PirateList.Count <= 0)
        {
            Game.PirateMgr.SendToGetPirates();
        }
        else
        {
            int j = 0;
            for (int i = 0; i < Game.PirateMgr.PirateList.Count; i++)
            {
                if (Game.PirateMgr.SetWantedPirate(Game.PirateMgr.PirateList[i]))
                {
                    found = true;
                    yield break;
                }
                j++;
                if (j == FindPiratesOnce)
                {
                    j = 0;
                    yield return null;
                }
            }
            
            if (!found)
            {
                Game.PirateMgr.RandomForPirate();
                Game.PirateMgr.SendToGetPirate();
            }
        }
    }


    /// <summary>
    /// Accepts an earlier target only if its record has the same stronghold level, the current day,
    /// the given level and num, and the spot has no running countdown. The in-memory record is
    /// tried first; if it is missing or differs, the cache is read, then PlayerPrefs, whose value
    /// is copied into the cache.
    /// </summary>
    bool JudgeOk(WorldUnit unit, int num, int lv)
    {
         
        // The key joins x and y with a "_" between, so (1,23) and (12,3) get keys of their own.
        if (Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y) != null)
        {
            int SLevel = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).Level;
            int SNum = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).num;
            int SStrongholddLevel = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).StrongholdLevel;
            int SDayTime = Game.PirateMgr.GetADictionary("Pirate" + unit.x + "_" + unit.y).DayTime;

            if (SStrongholddLevel == Game.PirateMgr.StrongHoldLevelForPirate &&
                SDayTime == Game.PirateMgr.GetDay() && SLevel == lv && SNum == num)
            {
                return JudgeOk(unit);
            }
        }
        string res = Singleton<CacheDataManager>.Instance.GetCachePirateData("Pirate" + unit.x + "_" + unit.y);
        if (string.IsNullOrEmpty(res))
        {
            res = PlayerPrefs.GetString("Pirate" + unit.x + "_" + unit.y);
            if (!string.IsNullOrEmpty(res))
            {
                Singleton<CacheDataManager>.Instance.SaveCachePirateData("Pirate" + unit.x + "_" + unit.y, res);
            }
        }
        if (!string.IsNullOrEmpty(res))
        {
            // The stored JSON must hold integer level, num, StrongholdLevel and DayTime entries;
            // int.Parse throws otherwise.
            Hashtable item = (Hashtable)NGUIJson.jsonDecode(res);
            int CLevel = int.Parse(item["level"].ToString());
            int Cnum = int.Parse(item["num"].ToString());
            int CStrongholddLevel = int.Parse(item["StrongholdLevel"].ToString());
            int CDayTime = int.Parse(item["DayTime"].ToString());


            if (CStrongholddLevel == Game.PirateMgr.StrongHoldLevelForPirate &&
                CDayTime == Game.PirateMgr.GetDay() && CLevel == lv && Cnum == num)
            {

                return JudgeOk(unit);
            }
        }
        return false;
    }

    /// <summary>
    /// True when the countdown at the unit is zero or below.
    /// </summary>
    bool JudgeOk(WorldUnit unit)
    {
        int count = Game.PirateMgr.GetCountDown(unit.x, unit.y);
        if ( count > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Flight time is distance / 20 clamped to 0.5 to 1 second: distance 5 gives 0.5, 14 gives 0.7
    /// and 30 gives 1. SetSendToGetRes runs only when the unclamped time is at most 1, that is for
    /// distances up to 20.
    /// </summary>
    void GoToTargetBuytween()
    {
        WorldUnit unitt = new WorldUnit();
        unitt.x = World.Instance.GetCurrentUnitX();
        unitt.y = World.Instance.GetCurrentUnitY();
        int lingth = World.GetDistance(unit.x, unit.y, unitt.x, unitt.y);
        float time = lingth / 20f;
        if(time<0.5)
        {
            time=0.5f;
        }
        if(time>1)
        {
            time=1;
        }
        else
        {
            World.Instance.SetSendToGetRes();
        }
        World.Instance.GotoPositionByUnit(unit.x, unit.y,true,false,time);
        World.Instance.ShowEffectWhenMoveEnd(unit, true);
    }

    /// <summary>
    /// Returns the point 1000 units from the start along the line toward the end: rate is 1000 over
    /// the distance, so start (0,0) and end (10,0) give rate 100 and the point (1000,0).
    /// </summary>
    WorldUnit GetMoveStartPoint(int startx, int starty, int endx, int endy)
    {
        WorldUnit _startunit = new WorldUnit();
        float rate = 1000 / Mathf.Sqrt((startx - endx) * (startx - endx) + (starty - endy) * (starty - endy));
        _startunit.x = (int)(startx + (endx - startx) * rate);
        _startunit.y = (int)(starty + (endy - starty) * rate);
        return _startunit;
    }

    /// <summary>
    /// Shows the animations only while the item lies in a 490-unit band below parentheight: with
    /// parentheight 100, an item at local y -300 gives 300, inside 100 to 590, so they show.
    /// </summary>
    public void SetParent(float parentheight)
    {
        float itemy = -transform.localPosition.y;
        float parenty = parentheight;
        float parentheight1 = parentheight + 490;
        if (parenty < itemy && itemy < parentheight1)
        {
            AnimationParent.SetActive(true);
        }
        else
        {
            AnimationParent.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the edit UI for this slot unless it is locked, the guide check blocks it, or the base
    /// is below NeedCvBaceLv, in which case message -127041 shows the needed level.
    /// </summary>
    public void EditPirateTarget()//指定讨伐
    {
		if (Locked)
        {
            return;
        }
        if (UIGuideMgr.gettype())
        {
            return;
        }
        if (CVBaseLv < NeedCvBaceLv)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127041, false, new object[] { NeedCvBaceLv });
            return;
        }

        if (FindUI != null)
        {
            FindUI.AddPirateFindEditUI(Index);
        }
    }

    /// <summary>
    /// Sends the text as a log post named WantedPirate, run as a coroutine on this component.
    /// </summary>
    void PostErrer(string errortips)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("name", "WantedPirate");
        dic.Add("data", errortips + " PirateFindItem");
        StartCoroutine(SdkforWin.Post(SdkforWin.logAllURL, dic));
    }
	/// <summary>
	/// Asks the server to seek a resource for position Index + 1; the answer comes back through
	/// UpdateResItemShow, whose pos check routes it to this slot.
	/// </summary>
	public void GoToFindRes()
	{
		if (Locked)
		{
			return;
		}
		Game.C2CGuide();
		if (!WorldUIMain.Instance.isInWorld)
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			WorldUIMain.Instance.OnSceneChange(null, true);
			return;
		}
		GameSendMsg.C2SSeekRes(Index + 1);
	}
}
