/*
 * Runs a loading screen as a five-step state machine. Each frame, Update calls Loading to advance
 * _LoadStep when _BeginNextLoading is set, then does the current step's work. Step 1 fills an
 * initial empty span of the progress bar. Step 2 loads city prefabs one at a time, loads opening
 * textures, or prepares battle resource items. Step 3 instantiates the loaded prefabs hidden and
 * runs eight city-data init steps. Step 4 starts the async scene load with activation held back,
 * and step 5 sends the load-end message and activates the scene 0.1 s later. The bar shows
 * _CurrNum/_TotalNum, where Init sizes _TotalNum from the scene kind and list lengths.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using net_pb;

public class LoadingUI : MonoBehaviour
{
	/// <summary>
	/// 是否是登录注册的loading界面
	/// </summary>
	public bool IsLoginLoading = false;
    [HideInInspector]
    /// <summary>
    /// 进度条
    /// </summary>
    public UISlider processBar;

    public UITexture mainTexture;
    private AsyncOperation async;
    public UILabel TipTextLabel;
    /// <summary>
    /// Seconds between tip changes in Update. NextRandomTime holds the Time.time of the next
    /// change.
    /// </summary>
    float DelayRandomTime = 3f;
    float NextRandomTime;
    private List<string> _loadPrefabPathList;
    private List<string> _loadTexturePathList;
    private List<object> _loadList;

    List<string> tips = new List<string>();
    /// <summary>
    /// Progress units: _TotalNum is fixed in Init, and each step adds to _CurrNum as work
    /// completes.
    /// </summary>
    private float _TotalNum;
    private float _CurrNum;
    /// <summary>
    /// Current stage, 1 to 5, advanced only by Loading.
    /// </summary>
    private int _LoadStep;
    /// <summary>
    /// City init sub-step: 1 instantiates prefabs, 2 to 8 run manager inits, and a value above
    /// _LoadCityStepNum ends step 3.
    /// </summary>
    private int _LoadCityStep;
    /// <summary>
    /// When set, Update calls Loading at the start of the next frame, and Loading clears it.
    /// </summary>
    private bool _BeginNextLoading;

    /// <summary>
    /// Progress units added into _TotalNum in Init for the city path, the battle path and the city
    /// init sub-steps.
    /// </summary>
    private const int _InitCitySceneTotalNum = 2;
    private const int _InitBattleSceneTotalNum = 3;
    private const int _LoadCityStepNum = 8;

    /// <summary>
    /// Shared cursor: in step 2 it indexes the prefab or texture path list, and in step 3, after
    /// Loading resets it, it indexes _loadList.
    /// </summary>
    private int _LoadIndex;


    /// <summary>
    /// Pool of ResourceItem children, reused by detail id or by matching type and particle name.
    /// </summary>
    private List<ResourceItem> _ResourceItemList = new List<ResourceItem>();

    /// <summary>
    /// Next member index on the player's own side (left-bottom) and on the other side (right-top).
    /// Each UpdatePlayerList call advances both.
    /// </summary>
    private int _LeftBottomIndex;
    private int _RightTopIndex;
    /// <summary>
    /// Set in Init when the opening-animation scene is chosen. It takes the battle-like path in
    /// Loading and InitCity, and the texture path in step 2.
    /// </summary>
    private bool _NextBeginAnim;
    /// <summary>
    /// 最大开始空白时间
    /// </summary>
    private float _BeginEmptyMax = 4f;
    /// <summary>
    /// True while a LoadAsyncPrefab coroutine is running, so step 2 starts no second prefab load.
    /// </summary>
    private bool _LoadingAsyncPrefab;
    /// <summary>
    /// Whether the player's side is the attacker, which picks which team is drawn as left-bottom.
    /// </summary>
    private bool _IsAttack;

    void Start()
    {
		// With IsLoginLoading set, Start does not call Init; _LoadStep stays 0 and no step runs
		// until Init is called.
		if(!IsLoginLoading)//登录注册的加载中界面不需要走下面这段代码
		{
	        Init();
		}
    }

    public void Init()
    {
        {
            //如果是第一次 所有场景都要跳转成第一次
            if(Game.Instance.isLoadingFirst)
            {
                GameSendMsg.C2SAddNewGuide(-1, ExlField_GuideDetail.GetNewGuideID(4));//指引测试
            }
        }
        // Without the quest manager, Init returns before Loading, so the steps never start.
        if (Game.QuestMgr == null)
        {
            return;
        }
        int currId = Game.QuestMgr.GetRecommonedQuestId();
        // The opening-animation path needs all of these: login loading, recommended quest 1004,
        // guide 1 not yet happened, power plant at level 0, GamePlayerConfig.Guide equal to 1, and
        // no server switch in progress.
        if (IsLoginLoading&&currId == 1004 &&
            !Game.FreshmanGuideMgr.ifHappendByID(1) 
            && Game.CityMgr.BuildLevel(BuildingType.PowerPlant)==0
            && GamePlayerConfig.Guide==1
            && !Game.Instance.IsOnClickSwtichServer)
        {
            _NextBeginAnim = true;
            LoadingMgr.Instance.NextScene = "OpenningScene_projectNew";  
        }

        // Only the normal path frees unused assets and sets up a tip and a background image.
        if(!_NextBeginAnim)
        {
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("LoadingUI Init enter zhu Scene : " + LoadingMgr.Instance.NextScene);

            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            tips = LoginTipsText.Instance.GetTipsByLevel();
            RandomTipsLabel(tips);
            NextRandomTime = DelayRandomTime + Time.time;
            randomImg();
        }


        // Example for the battle path: base 3 plus 4 for the empty span, plus the larger team
        // size. Attackers 5 and defenders 3 give _TotalNum = 12, one unit per UpdatePlayer call.
        if (LoadingMgr.Instance.NextScene == "BattleScene"||_NextBeginAnim)
        {
            _TotalNum = _InitBattleSceneTotalNum+_BeginEmptyMax;
            if(LoadingMgr.Instance.NextScene == "BattleScene")
            {
                int defLen = Game.S2CFightResult.attaker.member.Count > Game.S2CFightResult.defender.member.Count ? Game.S2CFightResult.attaker.member.Count : Game.S2CFightResult.defender.member.Count;
                _TotalNum = _TotalNum + defLen;
            }
        }
        else
        {
            // Example for the city path with prefabs not yet loaded: 2 + 4 + 8, plus 28 paths
            // times 2 (one unit when loaded, one when instantiated), gives 70.
            _TotalNum = _InitCitySceneTotalNum+_BeginEmptyMax + _LoadCityStepNum;
            if(_NextBeginAnim)
            {
                _TotalNum = _TotalNum +  _loadTexturePathList.Count;
            }
            if (!Game.Instance.LoadObjectForCityScence)
            {
                InitPlayerPrefabPath();
                _TotalNum += (_loadPrefabPathList.Count * 2);
            }
        }
        
        // The bar starts just above empty. Loading then sets _LoadStep to 1, and Update fills the
        // empty span.
        if (processBar != null)
            processBar.value = 0.01f;
        Loading();
    }
    private void RandomTipsLabel(List<string> tipsList)
    {
        if (TipTextLabel == null)
        {
            return;
        }
        if(tipsList==null)
        {
            return;
        }
        int Random = UnityEngine.Random.Range(0,
             tipsList.Count - 1);
        // The bounds check returns without touching the label when the picked index is outside the
        // list.
        if (Random < 0 || Random > tipsList.Count - 1)
        {
            return;
        }
        TipTextLabel.text = tips[Random];
        GameDebug.Log("Random is " + Random);
    }


    /// <summary>
    /// 随机制造一张图片
    /// </summary>
    private void randomImg()
    {
        if (mainTexture == null)
        {
            return;
        }

        int Random = UnityEngine.Random.Range(0, 4);

        Random = 3;
        // Cases 0 to 2 each load one texture into mainTexture; case 3 leaves the texture as it is.
        switch (Random)
        {
            case 0:
                mainTexture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/XSYD-zhanshitu02");
                break;
            case 1:
                mainTexture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/XSYD-zhanshitu03");
                break;
            case 2:
                mainTexture.mainTexture = GameAssetCache.LoadTexture("Textures/BattleScene/Battle/JS-shibaitu");
                break;
            case 3:
                // 不加载图片
                break;
            default:
                break;
        }
    }

    private void StartloadScene()
    {
        StartCoroutine(loadScene());
    }
    private IEnumerator loadScene()
    {
        // When the socket state is er_Certification no load starts, async stays null, and Update's
        // step 4 keeps waiting.
        if (Game.Instance.SocketState != (byte)nSocketState.er_Certification)
        {
            yield return new WaitForEndOfFrame();

            async = Application.LoadLevelAsync(LoadingMgr.Instance.NextScene);
            if (async != null)
            {
                // Holding activation keeps the new scene from replacing this one until
                // AsyncLoadSceneEnd re-enables it in step 5.
                async.allowSceneActivation = false;
            }
        }

        yield return new WaitForEndOfFrame();
    }

    void Loading()
    {
        _LoadStep++;
        _BeginNextLoading = false;

        // Step 1 does nothing here; Update's case 1 fills the bar and sets _BeginNextLoading.
        if (_LoadStep == 1)
        {
            return;
        }
        else if (_LoadStep == 2)
        {
            ExlData tempData = ExlDataMgr.CVEquipment;//先读表
            StartInitCity();
            return;
        }
        else if (_LoadStep == 3)
        {
            // The cursor restarts at 0 for InitCity to walk _loadList from the start.
            _LoadIndex = 0;
            if (LoadingMgr.Instance.NextScene == "BattleScene"||_NextBeginAnim)
            {
                // The battle and animation paths have no city init, so step 3 ends on the next
                // frame with one unit of progress.
                _BeginNextLoading = true;
                _CurrNum++;
            }
            else
            {
                _LoadCityStep = 1;
            }
        }
        else if (_LoadStep == 4)
        {
            // Step 4 only starts the coroutine; Update's case 4 watches async.progress to move on.
            StartloadScene();
            return;
        }
        else if (_LoadStep == 5)
        {
            if (Game.Instance.isLoadingFirst)
            {
                GameSendMsg.C2SAddNewGuide(-1, ExlField_GuideDetail.GetNewGuideID(5));//指引测试-进入游戏
                if (BackSoundMgr.Instance != null)
                {
                    BackSoundMgr.Instance.BackgroundSoundStop();
                } 
               
                
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().logPost("LoadingUI.Loaded end enter next scene : " + LoadingMgr.Instance.NextScene);
            }
            
            
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            //卸载manifest
            AssetBundleLoadMgr.Instance.DestoryAllBundle(false);




            // Activation waits 0.1 s via Invoke. AsyncLoadSceneEnd uses async unchecked, which
            // relies on step 4 having advanced only after async existed and reached 0.9.
            Invoke("AsyncLoadSceneEnd",0.1f);
            TipMessageMgr.SingleAddValue =false;
            GameSendMsg.C2S_LOAD_END();
            Game.Instance.isLoadingFirst = false;
            Game.Instance.isNeedInitEnterGame = false;
        }
    }
    private void AsyncLoadSceneEnd()
    {
        async.allowSceneActivation =true;
        //卸载manifest
        AssetBundleLoadMgr.Instance.DestoryAllBundle(false);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Fills the list only once; a non-empty list is kept as is, so Init's count of 28 paths stays
    /// stable.
    /// </summary>
    private void InitPlayerPrefabPath()
    {
        if(_loadPrefabPathList == null)
        {
            _loadPrefabPathList = new List<string>();
        }
        if(_loadPrefabPathList.Count>0)
        {
            return;
        }

        _loadPrefabPathList.Add("Prefabs/CityPrefab/CityBuilding");
        _loadPrefabPathList.Add("Prefabs/WorldUI/WorldMainUIObj");
        _loadPrefabPathList.Add("Prefabs/WorldUI/WorldMainUIQueue");
        _loadPrefabPathList.Add("Prefabs/WorldUI/WorldMainUICloud");
        _loadPrefabPathList.Add("Prefabs/World/WorldLandPrefab");
        
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building1");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building2");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building3");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building4");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building6");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building7");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building9");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building10");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building11");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building12");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building13");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building14");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building15");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building16");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building17");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building34");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building35");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building40");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building41");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building42");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building43");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building44");
        _loadPrefabPathList.Add("Prefabs/Model/BuildingModel/Building45");
    }
    private void InitAnimationSceneResourec()
    {
        if(GameDataLoaderConfig.ResLoaderFlag!=0)
        {
            return;
        }
        if (_loadTexturePathList == null)
        {
            _loadTexturePathList = new List<string>();
        }
        if(_loadTexturePathList.Count>0)
        {
            return;
        }

    }

    /// <summary>
    /// For the battle path, this resets both member cursors and decides the player's side. For the
    /// city path with prefabs already loaded, step 2 ends at once.
    /// </summary>
    private void StartInitCity()
    {
        if(_NextBeginAnim)
        {
            UIGuideMgr.IsPlayStartAnimation = true;
        }
        else if (LoadingMgr.Instance.NextScene == "BattleScene")
        {
            _RightTopIndex = 0;
            _LeftBottomIndex = 0;
            InitPlayer();
        }
        else
        {
            if (!Game.Instance.LoadObjectForCityScence)
            {
                if (_loadList==null)
                {
                    _loadList = new List<object>();
                }
                if (_loadList.Count == 0)
                {
                    _LoadIndex = 0;
                }
            }
            else
            {
                _BeginNextLoading = true;
            }
        }
    }


    /// <summary>
    /// Only one load runs at a time: Update starts the next one only while _LoadingAsyncPrefab is
    /// false. _LoadIndex advances after every attempt; a missing asset adds an empty entry and is
    /// skipped.
    /// </summary>
    private IEnumerator LoadAsyncPrefab(string path, bool isCache)
    {
        // Remembers the cursor so the end of the coroutine can tell whether any branch advanced
        // it.
        _LoadingAsyncPrefab = true;
        int startIndex = _LoadIndex;
        if(GameDataLoaderConfig.ResLoaderFlag==0)
        {
            // Bundles are looked up under LOCAL_RESOURCE_PATH by lower-cased path plus ".ab". If
            // that file is missing, the asset comes from Resources instead.
            string lowPath = path.ToLower();
            var info = new System.IO.FileInfo(BundleConfig.LOCAL_RESOURCE_PATH + lowPath + ".ab");
            if (info.Exists)
            {
                AssetBundleCreateRequest resReq = AssetBundle.LoadFromFileAsync(BundleConfig.LOCAL_RESOURCE_PATH + lowPath + ".ab");
                yield return resReq;
                if (resReq.isDone && resReq.assetBundle != null)
                {
                    AssetBundle ab = resReq.assetBundle;
                    UnityEngine.Object obj = ab.LoadAsset(path);
                    if (isCache && obj != null)
                    {
                        GameAssetCache.CachePrefabs[path] = obj;
                    }
                    // Unloading with false frees the bundle but keeps the loaded object usable,
                    // including the cached entry.
                    ab.Unload(false);

                    if (_LoadIndex < _loadPrefabPathList.Count)
                    {
                        _loadList.Add(obj as GameObject);
                        _LoadIndex++;
                        _CurrNum++;
                    }
                }
            }
            else
            {
                ResourceRequest resReq = Resources.LoadAsync(path);
                yield return resReq;
                if (resReq.isDone && resReq.asset != null)
                {
                    if (isCache)
                    {
                        GameAssetCache.CachePrefabs[path] = resReq.asset;
                    }
                    if (_LoadIndex < _loadPrefabPathList.Count)
                    {
                        _loadList.Add(resReq.asset as GameObject);
                        _LoadIndex++;
                        _CurrNum++;
                    }
                }
            }
        }
        else
        {
            ResourceRequest resReq = Resources.LoadAsync(path);
            yield return resReq;
            if(resReq.isDone&&resReq.asset!=null)
            {
                if(isCache)
                {
                    GameAssetCache.CachePrefabs[path] = resReq.asset;
                }
                if (_LoadIndex < _loadPrefabPathList.Count)
                {
                    _loadList.Add(resReq.asset as GameObject);
                    _LoadIndex++;
                    _CurrNum++;
                }
            }
        }

        // After a missing file, a null bundle or a null asset, a null entry is added and the
        // cursor advanced. This keeps _loadList aligned with the path list and step 2 moving.
        if (_LoadIndex == startIndex && _LoadIndex < _loadPrefabPathList.Count)
        {
            _loadList.Add(null);
            _LoadIndex++;
            _CurrNum++;
        }

        // Clearing the flag lets Update start the next path's load on a later frame.
        _LoadingAsyncPrefab = false;
        yield return 0f;
    }
    #region  在这里开始开启异步加载
    private void LoadResoucePrefabOrTexture()
    {
        if(_NextBeginAnim)
        {
            if(GameDataLoaderConfig.ResLoaderFlag!=0)
            {
                _BeginNextLoading = true;
                return;
            }

            if(_loadTexturePathList== null||_loadTexturePathList.Count==0)
            {
                _BeginNextLoading = true;
                return;
            }
            // Loads one texture per frame and adds one progress unit each; after the last one,
            // step 2 ends.
            if(_LoadIndex<_loadTexturePathList.Count)
            {
                GameAssetCache.LoadTexture(_loadTexturePathList[_LoadIndex]);
                _CurrNum++;
                _LoadIndex++;
                GameDebug.Log("_CurrNum : "+_CurrNum+"  _LoadIndex: "+_LoadIndex);
            }
            else
            {
                _BeginNextLoading = true;
            }
        }
        else if (LoadingMgr.Instance.NextScene == "BattleScene")
        {

            // UpdatePlayer returns false once both teams are fully processed; only true calls add
            // progress.
            bool isEnter = UpdatePlayer();
            if (!isEnter)
            {
                _BeginNextLoading = true;
            }
            else
            {
                _CurrNum++;
            }
        }
        else
        {
            if (Game.Instance.LoadObjectForCityScence)
            {
                 _BeginNextLoading = true;
            }
            else
            {
                if (_loadList == null || _loadPrefabPathList != null)
                {
                    // load prefab
                    if (_LoadIndex < _loadPrefabPathList.Count)
                    {
                        // Update only calls this while no prefab coroutine runs, so at most one
                        // load is in flight.
                        StartCoroutine(LoadAsyncPrefab(_loadPrefabPathList[_LoadIndex], true));
                    }
                }
                // The step ends once the coroutine has moved the cursor past the last path.
                if (_LoadIndex >= _loadPrefabPathList.Count)
                {
                    _BeginNextLoading = true;
                }
            }
        }
    }
    #endregion
    private void InitCity()
    {
        if (LoadingMgr.Instance.NextScene == "BattleScene"||_NextBeginAnim)
        {
            return;
        }

        // Sub-step 1 instantiates one prefab per frame; the bar gains a unit on each of these
        // frames in Update.
        if (_LoadCityStep == 1)
        {
            if(Game.Instance.LoadObjectForCityScence)
            {
                _LoadCityStep++;
                return;
            }

            // Past the last entry, LoadObjectForCityScence is set, so later loads skip the prefab
            // work in Init and steps 2 and 3.
            if (_LoadIndex > _loadList.Count - 1)
            {
                _LoadCityStep++;
                Game.Instance.LoadObjectForCityScence = true;
            }
            else
            {
                try
                {
                    // Null placeholders from LoadAsyncPrefab are skipped. Any exception is
                    // swallowed and the cursor still advances.
                    GameObject prefab = (GameObject)_loadList[_LoadIndex];
                    if (prefab != null)
                    {
                        Instantiate(prefab).SetActive(false);
                    }
                }
                catch
                {

                }
                
                _LoadIndex++;
            }
        }
        else
        {
	        try
	        {
	            // Sub-steps 2 to 8 each feed one manager from ays_EnterGame on a single frame.
	            // Step 5 of Loading clears both flags afterwards.
	            if (Game.Instance.isLoadingFirst||Game.Instance.isNeedInitEnterGame)//如果非第一次进游戏的时候 由于数据已经初始化 就没必要再初始化一次了
	            {
                    GameDebug.Log("LoadingUI.InitCity Game.Instance.isLoadingFirst : "+Game.Instance.isLoadingFirst 
                        + "  Game.Instance.isNeedInitEnterGame : "+Game.Instance.isNeedInitEnterGame + " step : "+_LoadCityStep);
                    if (GameFps.GetInstance() != null)
                        GameFps.GetInstance().logPost("LoadingUI.InitCity Game.Instance.isLoadingFirst : " + Game.Instance.isLoadingFirst
                            + "  Game.Instance.isNeedInitEnterGame : " + Game.Instance.isNeedInitEnterGame + " step : " + _LoadCityStep);

	                switch (_LoadCityStep)
	                {
	                    case 2:
	                        Game.Instance.RolePowerDictionary(Game.Instance.ays_EnterGame.powers);
	                        break;
	                    case 3:
                            Game.QueTimeMgr.InitQueueTimeList(Game.Instance.ays_EnterGame.timeQueue.queueTimeList);
	                        break;
	                    case 4:
	                        Game.RewardMgr.InitReward(Game.Instance.ays_EnterGame.onlineReward);
	                        break;
	                    case 5:
	                        Game.HospitalMgr.Init(Game.Instance.ays_EnterGame.wound);
                            Game.AlliancesMgr.InitRepair();
	                        break;
	                    case 6:
	                        Game.ActivityMgr.InitActivityMgr();
	                        break;
	                    case 7:
	                        Game.FreshmanGuideMgr.InitGuide(Game.Instance.ays_EnterGame.new_guide);
	                        break;
	                    case 8:
	                        Game.VIPMgr.VIPTime();
	                        Game.HospitalMgr.SetCutDownTime(Game.Instance.ClientRoleInfo.shipcure_outtime);
	                        break;

	                }
	            }
	            _LoadCityStep++;
	        }
	        catch(Exception e)
	        {
                // A failing sub-step is logged and still advances, so the later sub-steps run.
                _LoadCityStep++;
                GameDebug.Log("LoadingUI.InitCity error  : " + Game.Instance.isLoadingFirst
                    + "  Game.Instance.isNeedInitEnterGame : " + Game.Instance.isNeedInitEnterGame + " step : " + _LoadCityStep+"   error : "+e.Message);
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().logPost("LoadingUI.InitCity error  : " + Game.Instance.isLoadingFirst
                        + "  Game.Instance.isNeedInitEnterGame : " + Game.Instance.isNeedInitEnterGame + " step : " + _LoadCityStep + "   error : " + e.Message);

	        }
        }
    }


    private void InitPlayer()
    {
        if (Game.S2CFightResult == null)
        {
            return;
        }
        int type = JudgeMyselfIsType();
        _IsAttack = true;
        
        // Only type 2 (player in the defender team) sets defender view. Types 1 and 3 (in neither
        // team) keep the attacker view.
        if(type == 2)
        {
            _IsAttack = false;
        }
    }

    private bool UpdatePlayer()
    {
        if (Game.S2CFightResult.attaker == null || Game.S2CFightResult.defender == null)
        {
            return false;
        }
        // The player's own team is drawn left-bottom. Example: own side 3, other side 5: calls 1
        // to 4 return true, and call 5 returns false after handling the other side's index 4.
        if(_IsAttack)
        {
            UpdatePlayerList(Game.S2CFightResult.attaker, Game.S2CFightResult.defender);

            if (_LeftBottomIndex >= Game.S2CFightResult.attaker.member.Count
                && _RightTopIndex >= Game.S2CFightResult.defender.member.Count)
            {
                return false;
            }

        }
        else
        {
            UpdatePlayerList(Game.S2CFightResult.defender, Game.S2CFightResult.attaker);
            if(_LeftBottomIndex >= Game.S2CFightResult.defender.member.Count
                && _RightTopIndex >= Game.S2CFightResult.attaker.member.Count)
            {
                return false;
            }
        }

        return true;
    }

    public bool JudgeIsAttack(S2CFightTeam attacker)
    {
        if(attacker == null || attacker.member == null)
        {
            return false;
        }

        // The team counts as the player's when its roleId contains the player's role_id.
        return attacker.roleId.Contains(Game.Instance.ClientRoleInfo.role_id);
    }

    /// <summary>
    /// Returns 0 with no fight result, 1 if the player is an attacker, 2 if a defender, and 3 if in
    /// neither. Attackers are checked first, so a player in both teams gets 1.
    /// </summary>
    public int JudgeMyselfIsType()
    {
        if(Game.S2CFightResult == null)
        {
            return 0;
        }
        bool isAttack = JudgeIsAttack(Game.S2CFightResult.attaker);
        if (!isAttack)
        {
            isAttack = JudgeIsAttack(Game.S2CFightResult.defender);
            if (isAttack)
            {
                return 2; 
            }
            return 3;

        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Handles one member per side. The troop's Players row gives a resource id, which
    /// ResourcesData maps to an id matched against every ResourcesDetail row.
    /// </summary>
    private void UpdatePlayerList(S2CFightTeam leftBottomList, S2CFightTeam rightTopList)
    {
        if (_LeftBottomIndex < leftBottomList.member.Count)
        {
            S2CFightMember member = leftBottomList.member[_LeftBottomIndex];
            ExlRow row = ExlDataMgr.Players.GetRowById(member.troopId);
            if (row != null)
            {
                int id = int.Parse(row.GetRowField(ExlField_Players.ResourceLeftBottom).ToString());

                id = int.Parse(ExlDataMgr.ResourcesData.GetRowById(id).GetRowField(ExlField_Resources.ID).ToString());

                int Count = ExlDataMgr.ResourcesDetail.GetRowCount();

                List<SResourceDetail> resourceDetails = new List<SResourceDetail>();

                for (int i = 0; i < Count; i++)
                {
                    ExlRow row1 = ExlDataMgr.ResourcesDetail.GetRowByIndex(i);

                    if(row1 != null && int.Parse(row1.GetRowField(ExlField_ResourcesDetail.ResourcesId).ToString()) == id)
                    {
                        ResourceItem resourceItem = GetFreeResItem(row1);
                        if (resourceItem == null)
                        {
                            continue;
                        }
                        SResourceDetail data = new SResourceDetail();
                        data.Id = (int)row1.GetRowField(ExlField_ResourcesDetail.ID);
                        data.ResourceType = (EResourceType)(int)row1.GetRowField(ExlField_ResourcesDetail.ResourcesType);

                        // Marking the item Working keeps later searches from handing out this item
                        // as an idle one.
                        resourceItem.Working = true;
                        resourceItem.Active = true;


                        resourceItem.SetResource(data.Id, 0, 1, EResourceState.E_Normal);
                        // Set up but hidden; particle-type items also start playing.
                        resourceItem.gameObject.SetActive(false);

                        if (resourceItem.ResourceType == EResourceType.E_RES_PARTICLE_EFFECT)
                        {
                            resourceItem.ParticlePlay();
                        }

                        resourceItem.ResId = id;
                        resourceDetails.Add(data);
                    }
                }
            }

        }
        if (_RightTopIndex < rightTopList.member.Count)
        {
            S2CFightMember member = rightTopList.member[_RightTopIndex];
            ExlRow row = ExlDataMgr.Players.GetRowById(member.troopId);
            if (row != null)
            {
                int id = int.Parse(row.GetRowField(ExlField_Players.ResourceRightTop).ToString());
                id = int.Parse(ExlDataMgr.ResourcesData.GetRowById(id).GetRowField(ExlField_Resources.ID).ToString());

                int Count = ExlDataMgr.ResourcesDetail.GetRowCount();
                List<SResourceDetail> resourceDetails = new List<SResourceDetail>();
                for (int i = 0; i < Count; i++)
                {
                    ExlRow row1 = ExlDataMgr.ResourcesDetail.GetRowByIndex(i);

                    if (row1 != null && int.Parse(row1.GetRowField(ExlField_ResourcesDetail.ResourcesId).ToString()) == id)
                    {
                        ResourceItem resourceItem = GetFreeResItem(row1);
                        if (resourceItem == null)
                        {
                            continue;
                        }
                        SResourceDetail data = new SResourceDetail();
                        data.Id = (int)row1.GetRowField(ExlField_ResourcesDetail.ID);
                        data.ResourceType = (EResourceType)(int)row1.GetRowField(ExlField_ResourcesDetail.ResourcesType);

                        resourceItem.Working = true;
                        resourceItem.Active = true;
                        resourceItem.SetResource(data.Id, 0, 1, EResourceState.E_Normal);
                        resourceItem.gameObject.SetActive(false);
                        if (resourceItem.ResourceType == EResourceType.E_RES_PARTICLE_EFFECT)
                        {
                            resourceItem.ParticlePlay();
                        }
                        resourceItem.ResId = id;
                        resourceDetails.Add(data);
                    }
                }
                
            }
        }
        // Both cursors advance on every call, even past a shorter team, which UpdatePlayer's end
        // check relies on.
        _LeftBottomIndex++;
        _RightTopIndex++;
    }

    /// <summary>
    /// 获取一个空闲资源物体
    /// </summary>
    private ResourceItem GetFreeResItem(ExlRow row)
    {
        if (row == null)
        {
            return null;
        }

        // Parses the detail id and type from text; a non-numeric field makes int.Parse throw.
        int detailId = int.Parse(row.GetRowField(ExlField_ResourcesDetail.ID).ToString());
        EResourceType type = (EResourceType)int.Parse(row.GetRowField(ExlField_ResourcesDetail.ResourcesType).ToString());
        return GetFreeResItem(detailId, type);
    }

    /// <summary>
    /// 获取一个空闲资源物体
    /// </summary>
    private ResourceItem GetFreeResItem(int detailId, EResourceType type)
    {
        // Search order: an item already bound to this detail id, even if working; then an idle
        // item of the same type with the same non-empty particle name; then a new item. A detail
        // id below 1 returns null, and callers skip that row.
        lock (_ResourceItemList)
        {
            if (detailId < 1)
            {
                return null;
            }

            ResourceItem resourceItem = GetResItem(detailId);

            if (resourceItem != null)
            {
                return resourceItem;
            }
            string particleName = string.Empty;

            foreach (ResourceItem item in _ResourceItemList)
            {
                if (item != null && !item.Working)
                {
                    particleName = ExlField_ResourcesDetail.GetAtlasName(detailId);
                    if (item.ResourceType == type && item.ParticleName == particleName && !string.IsNullOrEmpty(item.ParticleName))
                    {
                        return item;
                    }
                }
            }

            // A new item is pooled only if it has a ResourceItem component.
            resourceItem = CreateResItem();
            if (resourceItem != null)
            {
                _ResourceItemList.Add(resourceItem);
            }
            return resourceItem;
        }
    }

    /// <summary>
    /// 创建一个物体
    /// </summary>
    /// <returns>ResourceItem</returns>
    private ResourceItem CreateResItem()
    {
        GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/ResourceItem", false);
        // The prefab's layer is set to this object's layer first, then the child is added under
        // this loading UI.
        prefab.layer = gameObject.layer;
        GameObject item = NGUITools.AddChild(gameObject, prefab);
        return item.GetComponent<ResourceItem>();
    }

    public ResourceItem GetResItem(int detailId)
    {
        if (detailId < 1)
        {
            return null;
        }

        // Linear scan; the first item whose ResDetailId matches wins.
        foreach (ResourceItem item in _ResourceItemList)
        {
            if (item != null && item.ResDetailId == detailId)
            {
                return item;
            }
        }
        return null;
    }
    private void Update()
    {
        if (TipTextLabel != null && Time.time > NextRandomTime)
        {
            NextRandomTime = DelayRandomTime + Time.time;
            if (tips == null)
            {
                return;
            }
            // With zero or one tip, a fixed text from table id 10008 is shown instead of rotating.
            if (tips.Count <= 1)
            {
                if (TipTextLabel != null)
                    TipTextLabel.text = ExlDataMgr.GetText(10008);
            }
            else
            {
                // Unity's integer Range excludes the upper bound, so any index in the list can be
                // picked.
                int currIndex = UnityEngine.Random.Range(0, tips.Count);
                if (tips.Count > currIndex && tips[currIndex] != null && TipTextLabel != null)
                {
                    TipTextLabel.text = tips[currIndex];
                }

            }
        }


        // Loading runs before the switch, so the new step's work starts in the same frame it is
        // entered.
        if (_BeginNextLoading)
        {
            Loading();
        }
        
        switch (_LoadStep)
        {
            case 1:
                // Half a unit per frame: with _BeginEmptyMax at 4, the empty span takes 8 frames.
                _CurrNum += 0.5f;
                if(_CurrNum>=_BeginEmptyMax)
                {
                    _CurrNum = _BeginEmptyMax;
                    _BeginNextLoading  = true;
                }
                processBar.value = (float) _CurrNum/_TotalNum;
                break;
            case 2:
                if(!_LoadingAsyncPrefab||_NextBeginAnim)
                {
                    LoadResoucePrefabOrTexture();
                }
                processBar.value = (float)_CurrNum / _TotalNum;
                break;
            case 3:
                InitCity();
                _CurrNum++;
                // Sub-steps 1 to 8 done; the extra unit added this frame also counts.
                if (_LoadCityStep>_LoadCityStepNum)
                {
                    _BeginNextLoading = true;
                }

                if (processBar != null)
                {
                    processBar.value = (float)_CurrNum / _TotalNum;
                }

                break;
            case 4:
                if (async == null) break;
                // The bar blends the scene-load progress into the count. Example: _CurrNum 60,
                // progress 0.45, _TotalNum 70 gives about 0.864.
                processBar.value = (async.progress / 1f + _CurrNum) / _TotalNum;

                // With activation held back, progress stops at 0.9, so this is the point where
                // loading is done.
                if (async.progress >=0.9f)
                {
                    _CurrNum++;
                    _BeginNextLoading  = true;
                }
                break;
            case 5:
                // Step 5 is final: it never sets _BeginNextLoading, and the bar stays full until
                // the scene switches.
                _CurrNum++;
                processBar.value = 1f;
                break;
        }
    }
}
