/*
 * Drives a scripted opening sequence with Unity Invoke timers: a guide panel is shown and
 * dismissed twice, and each dismissal schedules the next steps. The first HideGuide queues a cloud
 * cover, async loads of the attack and city prefabs, and a held preload of the Loading scene.
 * HideGuideOver then swaps the world view for the search and attack views and pans the world
 * camera. The clouds reopen on the city and the guide returns; the second dismissal tears
 * everything down and releases the preloaded scene. Update eases the camera's orthographic size
 * toward the target given to SetScale.
 */
using System.Collections;
using UnityEngine;

public class StartAnimationControl : MonoBehaviour
{
    public GameObject Parent;
    public GameObject Clouds;
    public GameObject Guideman;
    public UITexture GuideIcon;
    public UILabel GuideDes;
    public GameObject GuideFinger;
    public TweenPosition[] CloudsTPS;
    public GameObject HeiPian;
    /// <summary>
    /// Seconds of real time left during which Update keeps easing the world camera's size; at zero
    /// or below, easing stops.
    /// </summary>
    private float ScaleCountDown;
    public Camera WorldCamera;
    private float EndWorldRange;
    private float EndWorldWaterRange;
    private float StartWorldRange;
    private float StartWorldWaterRange;
    /// <summary>
    /// Per-second change of orthographicSize: EndWorldRange minus the size sampled when SetScale
    /// ran, so the whole distance is covered in about one second.
    /// </summary>
    private float WorldRange;
    private float WorldWaterRange;
    private float EndCityRange;
    private float EndCityWaterRange;
    private float StartCityRange;
    private float StartCityWaterRange;
    private float CityRange;
    private float CityWaterRange;
    /// <summary>
    /// Set by the first ExitScenceEnd, so the scene switch is requested only once.
    /// </summary>
    private bool EnterGame;
    public float EndFirstGuideCountDown;
    public float ChangeScenceCountDown;
    public float EnterGameCountDown;
    public float AttackOverCountDown;
    public StartAnimationCity AnimationCity;
    public GameObject CityObj;
    public GameObject WorldObj;
    public GameObject WorldAttackObj;
    public GameObject SearchObj;
    /// <summary>
    /// Starts true, so the first ChangeScence switches to the city view.
    /// </summary>
    private bool IsInworld = true;
    /// <summary>
    /// Remembers that the city attack was requested, so a city object instanced later starts it at
    /// once.
    /// </summary>
    private bool _IsPlayAttackCtiyObj;
    /// <summary>
    /// Loading scene held back by LoadNextScene; null until that runs.
    /// </summary>
    private AsyncOperation asyn;
    /// <summary>
    /// Prefab handed over by LoadCityObj and kept until InstanceCityObj uses and clears it.
    /// </summary>
    private GameObject _CityPrefab;
    /// <summary>
    /// True for the first guide pass. HideGuideOver clears it, which selects the second text in
    /// ShowGuide and the exit path in HideGuide.
    /// </summary>
    private bool StartGuide = true;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void AddCityObj()
    {
        LoadAsyncPrefab("StartAnimation/Kaichang_jingtou_03", LoadCityObj);
    }


    /// <summary>
    /// Only stores the prefab; instancing waits for InstanceCityObj on its own timer.
    /// </summary>
    private void LoadCityObj(GameObject Child)
    {
        _CityPrefab = Child;
    }
    private void InstanceCityObj()
    {
        if (Parent == null)
        {
            return;
        }
        // Instances whatever LoadCityObj has stored by this time, as a child of Parent.
        CityObj = NGUITools.AddChild(Parent, _CityPrefab);
        AnimationCity = CityObj.GetComponent<StartAnimationCity>();
        if (AnimationCity != null)
        {
            AnimationCity.InitStartAnimationCity();
            // ShowCityAttack may already have run before any city object existed, so it is
            // replayed here.
            if (_IsPlayAttackCtiyObj)
            {
                ShowCityAttack();
            }
        }
        // Drops the prefab reference once it has been instanced.
        _CityPrefab = null;
    }

    private void AddSearchObj()
    {
        LoadAsyncPrefab("StartAnimation/Kaichang_jingtou_04", LoadSearchObj);
    }

    private void LoadSearchObj(GameObject Child)
    {
        if (Parent == null || Child == null)
        {
            return;
        }
        SearchObj = NGUITools.AddChild(Parent, Child);
        // Stays hidden until HideGuideOver shows it.
        SearchObj.SetActive(false);
    }

    private void AddWorldAttackObj()
    {
        LoadAsyncPrefab("StartAnimation/Kaichang_jingtou_02", LoadWorldAttackObj);
    }

    private void LoadWorldAttackObj(GameObject Child)
    {
        if (Parent == null || Child == null)
        {
            return;
        }

        WorldAttackObj = NGUITools.AddChild(Parent, Child);
        // Stays hidden until PlayWorldAttackObj shows it.
        WorldAttackObj.SetActive(false);
    }

    public delegate void OnFinishLoadPrefab(GameObject obj);

     public event OnFinishLoadPrefab FinishLoadPrefabEvt;

    /// <summary>
    /// Holds a single callback in FinishLoadPrefabEvt. A second call before the first load finishes
    /// replaces it, and the finished load calls whichever callback is stored then. Always returns
    /// null; the loaded prefab arrives only through the callback.
    /// </summary>
    public Object LoadAsyncPrefab(string path, OnFinishLoadPrefab OnFinishLoadPrefabEvt = null)
    {
        FinishLoadPrefabEvt = OnFinishLoadPrefabEvt;
        StartCoroutine(loadAsynPrefab(path));
        return null;
    }

    IEnumerator loadAsynPrefab(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            ResourceRequest resRequest = Resources.LoadAsync<GameObject>(path);
            yield return resRequest;

            // Passes the asset, or null if it is missing or not a GameObject, to the stored
            // callback, then clears the callback.
            if (resRequest.isDone)
            {
                if (FinishLoadPrefabEvt != null)
                    FinishLoadPrefabEvt((resRequest.asset as GameObject));
                FinishLoadPrefabEvt = null;
            }
        }
    }

    private void Update()
    {
        // Moves orthographicSize by WorldRange per real second toward EndWorldRange and snaps to
        // it once passed. Example: OpenClouds sets the size to 0.8 and MoveInCity targets 0.6, so
        // WorldRange is -0.2 and the target is reached after one second, although ScaleCountDown
        // runs for 7.5. A countdown under one second stops short of the target.
        if (ScaleCountDown > 0f)
        {
            ScaleCountDown -= RealTime.deltaTime;
            // While the camera object is inactive nothing changes, but the countdown still runs
            // down.
            if (WorldCamera != null && WorldCamera.gameObject.activeSelf)
            {
                // Shrinking case: step down while above the target, then snap to it.
                if (StartWorldRange > EndWorldRange)
                {
                    if (WorldCamera.orthographicSize > EndWorldRange)
                    {
                        WorldCamera.orthographicSize += WorldRange*RealTime.deltaTime;
                    }
                    else if (WorldCamera.orthographicSize != EndWorldRange)
                    {
                        WorldCamera.orthographicSize = EndWorldRange;
                    }
                }
                else if (WorldCamera.orthographicSize < EndWorldRange)
                {
                    // Growing or unchanged case: step up while below the target, then snap to it.
                    WorldCamera.orthographicSize += WorldRange*RealTime.deltaTime;
                }
                else if (WorldCamera.orthographicSize != EndWorldRange)
                {
                    WorldCamera.orthographicSize = EndWorldRange;
                }
            }
        }
    }

    /// <summary>
    /// Reuses the camera's TweenPosition or adds one, then restarts it from start to end over
    /// countdown seconds.
    /// </summary>
    private void SetMove(Vector3 start, Vector3 end, float countdown, Camera cc)
    {
        if (cc != null)
        {
            var tp = cc.gameObject.GetComponent<TweenPosition>();
            if (tp == null)
            {
                tp = cc.gameObject.AddComponent<TweenPosition>();
            }
            if (tp != null)
            {
                tp.from = start;
                tp.to = end;
                tp.duration = countdown;
                tp.ResetToBeginning();
                tp.PlayForward();
            }
        }
    }

    /// <summary>
    /// Stores the target and duration, then ResetCamera samples the current size. Call it when the
    /// camera already has the size the ease should start from.
    /// </summary>
    public void SetScale(float EndWorldWater, float EndWorld, float CityWater, float City, float CountDown)
    {
        ScaleCountDown = CountDown;
        EndWorldWaterRange = EndWorldWater;
        EndWorldRange = EndWorld;
        CityWaterRange = CityWater;
        EndCityRange = City;
        ResetCamera();
    }

    private void ResetCamera()
    {
        if (WorldCamera != null)
        {
            StartWorldRange = WorldCamera.orthographicSize;
            WorldRange = EndWorldRange - StartWorldRange;
        }
    }

    /// <summary>
    /// Destroys the city object and frees unused assets. On the first call only, it points the
    /// loader at the city scene and either releases the scene preloaded by LoadNextScene or starts
    /// loading Loading now.
    /// </summary>
    public void ExitScenceEnd()
    {
        AnimationCity = null;
        if (CityObj != null)
        {
            DestroyImmediate(CityObj);
            CityObj = null;
        }
        Resources.UnloadUnusedAssets();
        // The sound source is disabled during teardown and enabled again only on the first,
        // scene-switching call.
        if (BackSoundMgr.Instance != null)
        {
            BackSoundMgr.Instance.SoundRes.enabled = false;
        }
        if (!EnterGame)
        {
            if (Guideman != null && Guideman.activeSelf)
            {
                Guideman.SetActive(false);
            }
            EnterGame = true;
            Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
            Singleton<Game>.Instance.IsCityScene = true;
            if (BackSoundMgr.Instance != null)
            {
                BackSoundMgr.Instance.SoundRes.enabled = true;
            }
            if (asyn != null)
            {
                asyn.allowSceneActivation = true;
            }
            else
            {
                Application.LoadLevelAsync("Loading");
            }
        }
        // The loading music is played on every call.
        if (BackSoundMgr.Instance != null)
        {
            AudioClip clip = Resources.Load("Musics/backmusic/Loading") as AudioClip;
            BackSoundMgr.Instance.PlaySound_bw(clip, true);
        }
    }

    /// <summary>
    /// Fades the black overlay from half to full opacity over 0.06 seconds and destroys the world,
    /// attack and search objects. It then hands over to ExitScenceEnd.
    /// </summary>
    public void ExitScence()
    {
        if (HeiPian != null)
        {
            HeiPian.SetActive(true);
            var ta = HeiPian.GetComponentInChildren<TweenAlpha>();
            if (ta != null)
            {
                if (!ta.enabled)
                {
                    ta.enabled = true;
                }
                ta.from = 0.5f;
                ta.to = 1f;
                ta.duration = 0.06f;
                ta.ResetToBeginning();
                ta.Play();
            }
        }
        if (WorldObj != null)
        {
            DestroyImmediate(WorldObj);
            WorldObj = null;
        }
        if (WorldAttackObj != null)
        {
            DestroyImmediate(WorldAttackObj);
            WorldAttackObj = null;
        }

        if (SearchObj != null)
        {
            DestroyImmediate(SearchObj);
            SearchObj = null;
        }
        ExitScenceEnd();
    }

    private bool Closed;

    #region 开场动画

    /// <summary>
    /// Runs once; later calls return. The first three cloud tweens close in, and the rest stay
    /// hidden until OpenClouds runs one second later. CloudsTPS needs at least three entries.
    /// </summary>
    public void CloseClouds()
    {
        if (Closed)
        {
            return;
        }
        Closed = true;
        Clouds.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            CloudsTPS[i].gameObject.SetActive(true);
            CloudsTPS[i].ResetToBeginning();
            CloudsTPS[i].PlayForward();
        }
        for (int i = 3; i < CloudsTPS.Length; i++)
        {
            CloudsTPS[i].gameObject.SetActive(false);
        }
        Invoke("OpenClouds", 1f);
    }

    private void ScaleInCity()
    {
        SetScale(0.6f, 0.2f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Behind the cloud cover, jumps the camera to a fixed size and position, stops any running
    /// ease, plays the remaining cloud tweens and switches to the city view. The three closing
    /// clouds are hidden 0.05 s later, the camera pan starts after one second, and the guide
    /// returns after AttackOverCountDown.
    /// </summary>
    private void OpenClouds()
    {
        WorldCamera.orthographicSize = 0.8f;
        ScaleCountDown = 0f;
        WorldCamera.transform.localPosition = new Vector3(163f, -33f, 0f);
        for (int i = 3; i < CloudsTPS.Length; i++)
        {
            CloudsTPS[i].gameObject.SetActive(true);
            CloudsTPS[i].ResetToBeginning();
            CloudsTPS[i].PlayForward();
        }
        Invoke("SetCloud1False", 0.05f);
        ChangeScence();
        Invoke("MoveInCity", 1f);
        Invoke("ShowGuide", AttackOverCountDown);
    }

    private void SetCloud1False()
    {
        for (int i = 0; i < 3; i++)
        {
            CloudsTPS[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the cloud root, then pans the camera for 7.5 s while easing its size toward 0.6.
    /// </summary>
    private void MoveInCity()
    {
        CloudTweenOver();
        SetMove(WorldCamera.gameObject.transform.localPosition, new Vector3(-358f, 134.8f, 0f), 7.5f, WorldCamera);
        SetScale(1.8f, 0.6f, 0f, 0f, 7.5f);
    }

    private void CloudTweenOver()
    {
        Clouds.SetActive(false);
    }

    /// <summary>
    /// Toggles between the world and city views. Entering the city shows CityObj, hides WorldObj,
    /// schedules the city attack one second later and destroys the world attack object. Returning
    /// to the world restores the size sampled by the last SetScale.
    /// </summary>
    public void ChangeScence()
    {
        IsInworld = !IsInworld;
        if (CityObj != null)
        {
            CityObj.SetActive(!IsInworld);
        }
        if (!IsInworld)
        {
            Invoke("ShowCityAttack", 1f);
        }
        if (WorldObj != null)
        {
            WorldObj.SetActive(IsInworld);
        }

        if (WorldAttackObj != null && !IsInworld)
        {
            DestroyImmediate(WorldAttackObj);
            WorldAttackObj = null;
            Resources.UnloadUnusedAssets();
        }

        if (IsInworld && WorldCamera != null)
        {
            WorldCamera.orthographicSize = StartWorldRange;
        }
    }

    /// <summary>
    /// Sets the flag even when no city component exists yet, so InstanceCityObj can start the
    /// attack later.
    /// </summary>
    private void ShowCityAttack()
    {
        if (AnimationCity != null)
        {
            AnimationCity.ShowCityAttack();
        }

        _IsPlayAttackCtiyObj = true;

        if (CityObj != null)
        {
            CityObj.SetActive(true);
        }
    }

    /// <summary>
    /// Fades and scales the guide panel in and picks its text from StartGuide; the second pass also
    /// hides the city attack. Resetting HideGuideOverEnd lets HideGuideOver run again for this
    /// pass. The pointer finger appears two seconds later.
    /// </summary>
    public void ShowGuide()
    {
        Guideman.SetActive(true);
        GuideIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/XSYD-meinv01", true, true, true, true, true, null, null);
        var ta = Guideman.GetComponent<TweenAlpha>();
        if (ta != null)
        {
            ta.from = 0f;
            ta.to = 1f;
            ta.ResetToBeginning();
            ta.PlayForward();
        }

        var ts = Guideman.GetComponentInChildren<TweenScale>();
        if (ts != null)
        {
            ts.ResetToBeginning();
            ts.PlayForward();
        }


        if (StartGuide)
        {
            GuideDes.text = ExlDataMgr.GetText(2000250);
        }
        else
        {
            GuideDes.text = ExlDataMgr.GetText(2000251);
            if (AnimationCity != null)
            {
                AnimationCity.HideCityAttack();
            }
        }
        PlaySpeakSound();
        HideGuideOverEnd = false;
        Invoke("ShowGuideFinger", 2f);
    }

    private void PlaySpeakSound()
    {
    }

    private void ShowGuideFinger()
    {
        if (this.GuideFinger != null)
        {
            this.GuideFinger.SetActive(true);
        }
    }
    /// <summary>
    /// Starts loading the Loading scene with activation held back, so ExitScenceEnd only has to
    /// release it.
    /// </summary>
    private void LoadNextScene()
    {
        asyn = Application.LoadLevelAsync("Loading");
        asyn.allowSceneActivation = false;
    }
    /// <summary>
    /// First pass: the call is ignored while the guide's TweenAlpha is still enabled; otherwise the
    /// guide fades out and the whole transition is queued. Second pass: goes straight to
    /// HideGuideOver, which exits the scene.
    /// </summary>
    public void HideGuide()
    {
        if (this.GuideFinger != null)
        {
            this.GuideFinger.SetActive(false);
        }
        AudioClip clip = GameAssetCache.LoadAudioClip(2, null);
        if (clip != null && BackSoundMgr.Instance != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
        }
        if (StartGuide)
        {
            var ta = Guideman.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                if (ta.enabled)
                {
                    return;
                }
                ta.from = 1f;
                ta.to = 0f;
                ta.ResetToBeginning();
                ta.PlayForward();
            }
            // Cloud cover, zoom and city instancing all fire at ChangeScenceCountDown, and the
            // scene preload fires one second later. Instancing uses the prefab from the six-second
            // AddCityObj; if that load has not finished, _CityPrefab is still null at that point.
            Invoke("CloseClouds", ChangeScenceCountDown);
            Invoke("ScaleInCity", ChangeScenceCountDown);
            Invoke("HideGuideOver", 0.1f);

            if (WorldAttackObj == null)
            {
                Invoke("AddWorldAttackObj", 3f);
            }
            if (CityObj == null)
            {
                Invoke("AddCityObj", 6f);
            }
            if (CityObj == null)
            {
                Invoke("InstanceCityObj", ChangeScenceCountDown);
            }
            Invoke("LoadNextScene", ChangeScenceCountDown + 1f);

        }
        else
        {
            HideGuideOver();
        }
    }

    private bool HideGuideOverEnd;

    /// <summary>
    /// The flag makes it run once per ShowGuide. First pass: hides the world camera, shows the
    /// search view, destroys the world object after 0.04 s and starts the attack view after 4.6 s.
    /// Second pass: exits the scene.
    /// </summary>
    public void HideGuideOver()
    {
        if (HideGuideOverEnd)
        {
            return;
        }
        HideGuideOverEnd = true;
        Guideman.SetActive(false);
        if (StartGuide)
        {
            StartGuide = false;
            if (SearchObj != null)
            {
                SearchObj.SetActive(true);
            }
            if (WorldCamera != null)
            {
                WorldCamera.gameObject.SetActive(false);
            }
            Invoke("PlayWorldAttackObj", 4.6f);
            Invoke("DestroyAnimation01", 0.04f);
            Invoke("PlayMiaoZhunSound", 0.2f);
        }
        else
        {
            ExitScence();
        }
    }

    private void DestroyAnimation01()
    {
        if (WorldObj != null)
        {
            WorldObj.gameObject.SetActive(false);
            DestroyImmediate(WorldObj);
            WorldObj = null;
            Resources.UnloadUnusedAssets();
        }
    }

    private void PlayMiaoZhunSound()
    {
    }

    private void PlaySound()
    {
    }

    /// <summary>
    /// Runs two seconds into PlayWorldAttackObj, when the size is 0.5. WorldRange becomes 0.5, so
    /// the size reaches 1 after one second.
    /// </summary>
    private void BecomeBiger()
    {
        SetScale(3f, 1f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Replaces the search view with the attack view, then reactivates the camera at a fixed
    /// close-up and pans it for three seconds. Move2 runs just as that pan ends.
    /// </summary>
    private void PlayWorldAttackObj()
    {
        if (SearchObj != null)
        {
            SearchObj.SetActive(false);
            DestroyImmediate(SearchObj);
            SearchObj = null;
            Resources.UnloadUnusedAssets();
        }

        if (WorldAttackObj != null)
        {
            WorldAttackObj.SetActive(true);
        }
        if (WorldCamera != null)
        {
            WorldCamera.gameObject.SetActive(true);
            WorldCamera.gameObject.transform.localPosition = new Vector3(472f, -146f, 0f);
            WorldCamera.orthographicSize = 0.5f;
            SetMove(WorldCamera.gameObject.transform.localPosition, new Vector3(362f, -65.4f, 0f), 3f, WorldCamera);
            Invoke("Move2", 3f);
            Invoke("BecomeBiger", 2f);
            Invoke("PlaySound", 4.7f);
        }
    }

    private void Move2()
    {
        // Starts from the current position, so this 1.5 s pan continues from where the first one
        // stopped.
        SetMove(WorldCamera.gameObject.transform.localPosition, Vector3.zero, 1.5f, WorldCamera);
    }

    #endregion
}
