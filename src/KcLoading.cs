/*
 * Plays a chain of loading cutscenes and feeds them deferred particle and coroutine work. A
 * coroutine in KcLoadingMgr loads one KcLoadingData prefab every four seconds, in list order, and
 * instantiates it under the manager. It then calls KcLoading.Init, which hides the animation
 * object, prepares the cutscene and has each child ParticleSystemLoader queue its particle through
 * KcLoadingMgr.LoadParticle. When the entry whose Id equals startLoadingId arrives, it starts
 * playing. After that, each LoadNextScene(int) call stops the current scene and plays the entry
 * its NextId names. A second coroutine, LoadCutInit, runs queued coroutines before queued particle
 * loads, and loadingState tracks which phase it is in.
 */
using UnityEngine;
using System.Collections.Generic;
using CinemaDirector;
public class KcLoading : MonoBehaviour
{
    public GameObject animResource;
    public Cutscene cutScene;
    /// <summary>
    /// Leaves the scene ready but not playing: animResource stays hidden until Loading shows it.
    /// The cutscene object is activated before InitLoadScene so that call runs on an active object.
    /// Passing true also finds ParticleSystemLoaders on inactive children, so their particles are
    /// queued too.
    /// </summary>
    public void Init()
    {
        if (animResource != null
            && animResource.activeInHierarchy) 
        {
            animResource.SetActive(false);
        }
        if (cutScene != null)
        {
            if (!cutScene.gameObject.activeInHierarchy)
            {
                cutScene.gameObject.SetActive(true);
            }
            cutScene.InitLoadScene();
        }
        var particlesLoader = GetComponentsInChildren<ParticleSystemLoader>(true);
        if (particlesLoader == null) return;
        for (int i = 0; i < particlesLoader.Length; i++)
        {
            particlesLoader[i].Load();
        }
    }

    /// <summary>
    /// Inspector menu entry for playing the cutscene by hand; it needs cutScene assigned.
    /// </summary>
    [ContextMenu("Loading")]
    public void LoadingEditor()
    {
        cutScene.Play();
    }


    /// <summary>
    /// Returns false when there is no cutscene, which makes KcLoadingMgr.LoadNextScene skip to the
    /// following entry. Otherwise it shows animResource, activates the cutscene object and plays
    /// it.
    /// </summary>
    public bool Loading()
    {
        if(cutScene==null)return false;

        if (animResource != null && !animResource.activeInHierarchy)
        {
            animResource.SetActive(true);
        }
       
        cutScene.gameObject.SetActive(true);
        cutScene.Play();
        return true;
    }

    /// <summary>
    /// Tears the scene down by destroying the cutscene, the animation object and this object, then
    /// asks Unity to unload assets that are no longer referenced.
    /// </summary>
    [ContextMenu("StopScene")]
    public void StopScene()
    {
        if (cutScene != null)
        {
            Destroy(cutScene.gameObject);
        }
        if (animResource != null)
        {
            Destroy(animResource);
        }
        
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }
}

/// <summary>
/// Static entry in KcLoadingMgr's scene chain; NextId names the entry played after this one, and -1
/// ends the chain.
/// </summary>
public class KcLoadingData
{
    public sbyte Id;
    public sbyte NextId;
    public string PrefabName;
    public KcLoading kcLoadingObj;
    ResourceRequest resourceRequest = null;
    /// <summary>
    /// Starts an asynchronous Resources load of folder + PrefabName; with the manager's default
    /// folder, "Kc_01" becomes "Prefabs/Kc_Prefabs/Kc_Prefabs_NoneParticle/Kc_01".
    /// </summary>
    public ResourceRequest Loading(string folder)
    {
        string prefabPath = string.Format("{0}{1}",folder, PrefabName);
        resourceRequest = Resources.LoadAsync(prefabPath);
        return resourceRequest;
    }

    /// <summary>
    /// Returns quietly at any missing step (no request, no asset, no KcLoading on the instance) and
    /// leaves kcLoadingObj null, which the manager treats as a scene to skip. Otherwise the
    /// instance is parented under parent's transform and initialised at once.
    /// </summary>
    public void InitCutSceneData(ResourceRequest resourceRequest,GameObject parent)
    {
        if (resourceRequest == null)return;
        GameObject prefab = (GameObject)resourceRequest.asset;
        if (prefab == null) return;
        GameObject objInstace = GameObject.Instantiate(prefab, parent.transform);
        if (objInstace == null)return;
        kcLoadingObj = objInstace.GetComponent<KcLoading>();
        if (kcLoadingObj == null) return;
        kcLoadingObj.Init(); 
        prefab = null;
    }
} 



public class KcLoadingMgr : MonoBehaviour 
{
   public static KcLoadingMgr Instance = null;
   /// <summary>
   /// List index drives load order, while Id and NextId drive play order; Id 8 is last, and
   /// stopping it ends the start animation (see StopScene).
   /// </summary>
   private static List<KcLoadingData> kcDataList = new List<KcLoadingData>
   {
      new KcLoadingData(){Id=1,PrefabName="Kc_01",NextId = 2},
      new KcLoadingData(){Id=2,PrefabName="Kc_02",NextId = 3},
      new KcLoadingData(){Id=3,PrefabName="Kc_03",NextId = 4},
      new KcLoadingData(){Id=4,PrefabName="Kc_04",NextId = 5},
      new KcLoadingData(){Id=5,PrefabName="Kc_05",NextId = 6},
      new KcLoadingData(){Id=6,PrefabName="Kc_06",NextId = 7},
      new KcLoadingData(){Id=7,PrefabName="Kc_07",NextId = 8},
      new KcLoadingData(){Id=8,PrefabName="Kc_logo",NextId = -1},
   };


   public StartAnimationControl startAnimCtl;
   public int startLoadingId;

   /// <summary>
   /// Must end with '/', since KcLoadingData.Loading joins it to the prefab name without a
   /// separator.
   /// </summary>
   public string cutResFolder = "Prefabs/Kc_Prefabs/Kc_Prefabs_NoneParticle/";

   /// <summary>
   /// Seconds waited before each prefab load, the first included, so all eight entries take at
   /// least 32 seconds to load.
   /// </summary>
   public const float refreshTime =4;
   private float currentTime = 0;


   private bool isLoadingAll = false;
   public bool isDelete = true;
   private bool isLoadNext = false;
   private int loadingIndex = 0;
   /// <summary>
   /// Id of the scene currently playing; it is -1 before any plays, so the first stop request finds
   /// nothing.
   /// </summary>
   private int jtId = -1;
   ResourceRequest resourceRequest = null;


   //文字
   public UnityEngine.UI.Text talkText;

   /// <summary>
   /// 粒子的加载请求
   /// </summary>
   private Dictionary<string, ResourceRequest> pathParticleDic = new Dictionary<string, ResourceRequest>();        
   
   /// <summary>
   /// 加载状态（-1-空闲，1-加载协程，2-加载粒子）
   /// </summary>
   private sbyte loadingState = -1;                                                       

   //协程队列
   private Queue<System.Collections.IEnumerator> ratorQueue = new Queue<System.Collections.IEnumerator>();

   //粒子挂点队列
   private Queue<GameObject> particleQueue = new Queue<GameObject>();
   //粒子挂点映射表
   private Dictionary<GameObject, string> particleDataDic = new Dictionary<GameObject, string>();                                                 

   //音频
   public AudioSource source;

   WaitForEndOfFrame frame = new WaitForEndOfFrame();

   void Awake()
   {
       // Published so ParticleSystemLoader components can reach the particle queue.
       Instance = this;
   }

   void Start()
   {
       isLoadingAll = kcDataList == null ? true : loadingIndex >= kcDataList.Count;
       Game.Instance.EnterBeginAnimServerState = true; //首次加载不需要检查断线，loading时候禁止操作
       Global.Instance.GamePingWorking = true;
       StartCoroutine(LoadAllLoading());
   }

   /// <summary>
   /// Loads one entry per pass. If the request is not done after the yield, the same entry and
   /// request are kept and awaited again on the next pass. loadingIndex advances only once an entry
   /// has been instantiated or has quietly failed, and the loop ends when it reaches the list
   /// count.
   /// </summary>
   System.Collections.IEnumerator LoadAllLoading()
   {
       KcLoadingData currentLoading = null;
       while (!isLoadingAll)
       {
           isLoadNext = false;
           yield return new WaitForSeconds(refreshTime);

           if (currentLoading == null)
           {
               currentLoading = GetLoadingData();
               if (currentLoading != null)
               {
                   resourceRequest = currentLoading.Loading(cutResFolder);
               }
           }
           if (currentLoading != null && resourceRequest != null)
           {
               yield return resourceRequest;
               if (resourceRequest.isDone)
               {
                   currentLoading.InitCutSceneData(resourceRequest, gameObject);
                   // The start scene plays as soon as it is instantiated, while later entries are
                   // still loading; the stop request targets jtId, which is still -1 here.
                   if(currentLoading.Id==startLoadingId)
                   {
                         LoadNextScene(currentLoading, true);
                         isLoadNext = true;
                   }
                   currentLoading = null;
                   resourceRequest = null;
                   loadingIndex++;
               }
           }
           isLoadingAll = kcDataList == null ? true : loadingIndex >= kcDataList.Count;
       }
   }
 

   /// <summary>
   /// Stops scene currentId and plays the entry its NextId names. For example, 3 stops Kc_03 and
   /// plays Kc_04, while 8 stops Kc_logo and, with NextId -1, plays nothing.
   /// </summary>
   public void LoadNextScene(int currentId,bool isStopCurrent = false)
   {
       jtId = currentId;
       LoadNextScene(GetNextKcLoading(),isStopCurrent);
   }

   /// <summary>
   /// If the entry has no instance or its Loading returns false, this recurses through the int
   /// overload with the entry's own Id. That stops the entry and tries its successor, so
   /// unavailable scenes are skipped until one plays or NextId -1 ends the chain.
   /// </summary>
   void LoadNextScene(KcLoadingData kcLoading, bool isStopCurrent = false)
   {
       if (isStopCurrent)
       {
           StopScene(jtId);
       }
       if (kcLoading == null)return;
       if (kcLoading.kcLoadingObj == null)
       {
           LoadNextScene(kcLoading.Id, true);
           return;
       }
       bool isLoaded = kcLoading.kcLoadingObj.Loading();
       if (!isLoaded)
       {
           LoadNextScene(kcLoading.Id, true);
       }
       else
       {
           isLoadNext = true;
       }
   }

   /// <summary>
   /// With isDelete set, the instance is destroyed and its reference cleared, so it cannot be
   /// replayed; otherwise it is only deactivated. Stopping Id 8 also runs startAnimCtl.ExitScence
   /// and clears EnterBeginAnimServerState.
   /// </summary>
   public void StopScene(int targetSceneId)
   {
       KcLoadingData targetScene = GetKcLoading(targetSceneId);
       if (targetScene != null)
       {
           if (targetScene.kcLoadingObj != null)
           {
               if (targetScene.Id == 8 && startAnimCtl != null)
               {
                   startAnimCtl.ExitScence();
                   Game.Instance.EnterBeginAnimServerState = false;
               }
               if (isDelete)
               {
                   targetScene.kcLoadingObj.StopScene();
                   targetScene.kcLoadingObj = null;
                   targetScene = null;
               }
               else
               {
                   targetScene.kcLoadingObj.gameObject.SetActive(false);
               }
           }
       }
   }

   /// <summary>
   /// Re-runs KcLoading.Init on an existing instance, which requeues its particles; nothing happens
   /// for an entry never instantiated or already deleted.
   /// </summary>
   public void InitTargetScene(int targetId)
   {
       KcLoadingData targetScene = GetKcLoading(targetId);
       if (targetScene != null)
       {
           if (targetScene.kcLoadingObj != null)
           {
               targetScene.kcLoadingObj.Init();
           }
       }
   }

   KcLoadingData GetLoadingData()
   {
       if (kcDataList == null)return null;
       if (loadingIndex < 0 || loadingIndex >= kcDataList.Count) return null;
       return kcDataList[loadingIndex];
   }

   /// <summary>
   /// jtId 0 maps to Id 1, since no entry has Id 0. Returns null when jtId is unknown or its NextId
   /// is -1.
   /// </summary>
   KcLoadingData GetNextKcLoading()
   {
       int targetSceneId = -1;
       if (jtId == 0)
       {
           targetSceneId = 1;
       }
       for (int i = 0; i < kcDataList.Count; i++)
       {
           if (kcDataList[i].Id == jtId)
           {
               targetSceneId = kcDataList[i].NextId;
               break;
           }
       }
       for (int i = 0; i < kcDataList.Count; i++)
       {
           if (kcDataList[i].Id == targetSceneId)
           {
               return kcDataList[i];
           }
       }
       return null;
   }

   KcLoadingData GetKcLoading()
   {
       for (int i = 0; i < kcDataList.Count; i++)
       {
           if (kcDataList[i].Id == jtId)
           {
               return kcDataList[i];
           }
       }
       return null;
   }

   KcLoadingData GetKcLoading(int jtId)
   {
       for (int i = 0; i < kcDataList.Count; i++)
       {
           if (kcDataList[i].Id == jtId)
           {
               return kcDataList[i];
           }
       }
       return null;
   }
 
  
    #region 粒子加载

    /// <summary>
    /// 加载粒子
    /// </summary>
    /// <param name="particlePath">粒子路径</param>
    /// <param name="gameObject">粒子挂点</param>
    public void LoadParticle(string particlePath, GameObject gameObject)
    {
        // Each anchor object is queued only once, and a repeat call is ignored until
        // ReleaseParticle removes it. The queue coroutine starts only when idle; otherwise the
        // running pass picks the anchor up.
        if (gameObject == null || particleDataDic.ContainsKey(gameObject))
        {
            return;
        }

        particleQueue.Enqueue(gameObject);
        particleDataDic.Add(gameObject, particlePath);

        if (loadingState == -1)
            StartCoroutine(LoadCutInit());

    }

    /// <summary>
    /// 释放粒子
    /// </summary>
    /// <param name="gameObject">粒子挂点</param>
    public void ReleaseParticle(GameObject gameObject)
    {
        // Without the mapping, GetParticleRequest returns null for this anchor, so a still-queued
        // anchor is skipped and gets no particle.
        if (particleDataDic.ContainsKey(gameObject))
        {
            particleDataDic.Remove(gameObject);
        }
    }

    #endregion

    #region 协程方式添加动画怪物

    /// <summary>
    /// 添加协程加载
    /// </summary>
    /// <param name="enumerator">协程</param>
    public void AddCoroutine(System.Collections.IEnumerator enumerator)
    {
        if (enumerator == null)
            return;

        ratorQueue.Enqueue(enumerator);

        //如果是等待加载粒子
        if (loadingState == 2)
        {
            // During the particle phase, the switch to 1 makes LoadCutInit restart after the
            // current particle, so this coroutine runs before the remaining particles.
            loadingState = 1;
        }
        //如果完成，且为起始状态，表明队列之前未开启
        else if (loadingState == -1)
        {
            StartCoroutine(LoadCutInit());
        }
    }

    /// <summary>
    /// Each dequeued enumerator is yielded, so Unity runs it as a nested coroutine and this one
    /// resumes only when it ends; queued coroutines therefore run one at a time, in order, before
    /// any particle loads.
    /// </summary>
    System.Collections.IEnumerator LoadCutInit()
    {
        System.Collections.IEnumerator iott = null;
        while (ratorQueue.Count > 0)
        {
            iott = ratorQueue.Dequeue();
            loadingState = 1;
            yield return iott;
        }
        
        loadingState = 2;
        GameObject go = null;
        ResourceRequest tempRqt = null;
        while (particleQueue.Count > 0)
        {
            go = particleQueue.Dequeue();

            if (go == null)
            {
                continue;
            }

            tempRqt = GetParticleRequest(go);
            if (tempRqt == null)
            {
                continue;
            }

            loadingState = 2;

            // Requests are shared per path, so a later anchor with the same path may find its
            // request already done and skip the wait.
            if (!tempRqt.isDone)
            {
                yield return tempRqt;
            }
            if (tempRqt == null || tempRqt.asset == null)
            {
                continue;
            }
            if (go == null)
            {
                continue;
            }
            GameObject prefab = (GameObject)tempRqt.asset;
            if (prefab != null)
            {
                 NGUITools.AddChild(go, prefab);
                prefab = null;
            }

            //如果正好在无资源状态下激活协程，则需要重新开启重载杂物队列
            if (loadingState == 1)
            {
                StartCoroutine(LoadCutInit());
                yield break;
            }
            else
            {
                // Spreads particle instantiation over frames, one anchor per frame.
                yield return null;
            }

          
        }

        // Catches coroutines queued when no remaining particle reached the state check, so none
        // are left waiting once the state returns to idle.
        if (ratorQueue.Count > 0)
        {
            StartCoroutine(LoadCutInit());
            yield break;
        }

        // Idle again, so the next LoadParticle or AddCoroutine starts a new pass.
        loadingState = -1;
    }

    #endregion

    #region 加载相关

    /// <summary>
    /// 获取粒子加载请求
    /// </summary>
    /// <param name="go">粒子挂点</param>
    /// <returns>粒子请求</returns>
    private ResourceRequest GetParticleRequest(GameObject go)
    {
        if (!particleDataDic.ContainsKey(go))
        {
            return null;
        }

        string path = particleDataDic[go];

        if (!pathParticleDic.ContainsKey(path))
        {
            ResourceRequest tempRqt = Resources.LoadAsync(particleDataDic[go]);
            pathParticleDic.Add(path, tempRqt);

            if (tempRqt != null && tempRqt.asset == null)
            {
            }

            return tempRqt;
        }

        return pathParticleDic[path];
    }
    #endregion


    #region 语音 音频
    public void LoadText(int textId)
    {
        // Text id 0 clears the label; any other id is read from ExlDataMgr with a second argument
        // of 1.
        if (textId == 0)
        {
            talkText.text = string.Empty;
            return;
        }
        talkText.text = ExlDataMgr.GetText(textId,1);
    }

    public void LoadAudio(AudioClip clip)
    {
        // An AudioSource is added on first use when none is assigned; each call stops the current
        // clip and plays the new one from the start.
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }

        source.Stop();
        source.clip = clip;
        source.Play();
    }
    #endregion
}
