/*
 * Keeps one audio manager alive across scene loads, with three AudioSource channels for effects,
 * background music and speech. Awake restores the background and effect switches from the
 * CacheDataManager cache, then from PlayerPrefs, and otherwise defaults to on. The background
 * switch becomes the background volume, and the effect switch mutes or unmutes the effect and
 * speech sources. Callers reach the object through the static Instance and play background clips
 * with PlaySound_bw. ChangSoundEffectSmaller and Update together lower effect and background
 * volume for the length of a speech clip, then restore it.
 */
using UnityEngine;

public class BackSoundMgr : MonoBehaviour
{
	/// <summary>Values of MusicState: 0 off, 1 on.</summary>
	public enum State
	{
		Off = 0,
		On = 1,
	}

	public const string LoadingMusic = "Musics/backmusic/Loading";

	public const string CityMusic = "Musics/backmusic/citybackmusic";

	public const string WorldMusic = "Musics/backmusic/worldbackmusic";

	private static BackSoundMgr _Instance = null;

	//音效开关 0: 关闭, 1: 打开 ; 默认值打开
	private int _musicState = 1;

	// 音量缩小的倍率
	private float ChangRate = 0.5f;

	// 背景音乐开关
	private int _bgState = 1;

	//播放音效的Audio
	public AudioSource SoundRes;
	//播放背景音乐的Audio
	public AudioSource BackgroudSoundRes;
	//播放讲话音效的Audio
	public AudioSource SpeakSoundRes;

    /// <summary>
    /// 采取音效是小
    /// </summary>
    private bool SoundEffectSmaller = false;
    //倒计时
    private float CountDown = 0f;


	void Awake()
	{
		// Set first so that the Instance calls further down already refer to this object.
		_Instance = this;
		
		if (SoundRes == null) {
			SoundRes = gameObject.AddComponent<AudioSource>();
		}
		
		if(BackgroudSoundRes == null) {
			BackgroudSoundRes = gameObject.AddComponent<AudioSource>();			
		}
		if(SpeakSoundRes == null) {
			SpeakSoundRes = gameObject.AddComponent<AudioSource>();
		}

        // The cache returns -1 for a missing key. In that case PlayerPrefs is read and copied into
        // the cache, and if neither holds the key, the default 1 is written to both. The stored 0
        // or 1 is used directly as the background volume.
        int CacheData = Singleton<CacheDataManager>.Instance.GetCacheIntData("BgSound");
        if (CacheData != -1)
        {
            _bgState = CacheData;
            //背景音乐音量
            Instance.BackgroudSoundRes.volume = _bgState;
		}
        else if (PlayerPrefs.HasKey("BgSound"))
        {
            _bgState = PlayerPrefs.GetInt("BgSound");

            Singleton<CacheDataManager>.Instance.SaveCacheIntData("BgSound", _bgState);
            //背景音乐音量
            Instance.BackgroudSoundRes.volume = _bgState;
		}
		else
		{
			PlayerPrefs.SetInt("BgSound", 1);
            Singleton<CacheDataManager>.Instance.SaveCacheIntData("BgSound", 1);
		}

        int CacheData2 = Singleton<CacheDataManager>.Instance.GetCacheIntData("MusicSound");
        if (CacheData2 != -1)
        {
            _musicState = CacheData2;

            // This value mutes only the effect and speech sources; the background source follows
            // BgState alone.
            Instance.SoundStateChanged(_musicState);
		}
        else if (PlayerPrefs.HasKey("MusicSound"))
        {
            _musicState = PlayerPrefs.GetInt("MusicSound");

            Singleton<CacheDataManager>.Instance.SaveCacheIntData("MusicSound", _musicState);

            Instance.SoundStateChanged(_musicState);
		}
		else
		{
			Singleton<CacheDataManager>.Instance.SaveCacheIntData("MusicSound", 1);
			PlayerPrefs.SetInt("MusicSound", 1);
		}
	}

	void Start()
	{
		if (_Instance == null) {
			_Instance = this;
		}
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{

	}

	/// <summary>
	/// Both setters only store the value and make no audio change themselves.
	/// </summary>
	public int MusicState {
		get {
			return _musicState;
		}
		set {
			_musicState = value;
		}
	}

	public int BgState {
		get {
			return _bgState;
		}
		set {
			_bgState = value;
		}
	}

	public static BackSoundMgr Instance {
		get {
			return _Instance;
		}
		set {
			_Instance = value;
		}
	}

	public void SoundStateChanged(int state)
	{
		// Values other than 0 and 1 leave the mute flags as they are.
		if (state == 1) {
			SoundRes.mute = false;
			SpeakSoundRes.mute = false;
		}

		if (state == 0) {
			SoundRes.mute = true;
			SpeakSoundRes.mute = true;
		}
	}

	// 停止播放背景音乐
	public void BackgroundSoundStop()
	{
		if (BackgroudSoundRes != null) {
			BackgroudSoundRes.Stop();
			BackgroudSoundRes.clip = null;
		}
	}

	public void PlaySound_bw(AudioClip clip, bool loop)
	{
		// 如果clip为空则停止播放背景音乐
		if(clip == null)
		{
			BackgroudSoundRes.Stop();
			BackgroudSoundRes.clip = null;
			return;
		}
		
		BackgroudSoundRes.clip = clip;
		BackgroudSoundRes.loop = loop;
		BackgroudSoundRes.Play();
		
		return;
	}


    void Update()
    {
        if (SoundEffectSmaller)
        {
            // Once the countdown drops below zero, the volumes are restored.
            CountDown -= RealTime.deltaTime;

            if (CountDown < 0)
            {
                //挑用还原音量的方法
                ChangeSoundEffectBigger();
            }
        }
    }

    public void ChangSoundEffectSmaller(AudioClip speakaudioclip)
    {
        // A call while volumes are already lowered is ignored and does not extend the countdown.
        // Example: volume 0.8 becomes 0.4, and ChangeSoundEffectBigger later divides by 0.5 to
        // return it to 0.8. The clip is only measured for its length here, not played.
        if(!SoundEffectSmaller)
        {
            SoundEffectSmaller = true;
            Instance.SoundRes.volume = ChangRate * Instance.SoundRes.volume;
            Instance.BackgroudSoundRes.volume = ChangRate * Instance.BackgroudSoundRes.volume;
            CountDown = speakaudioclip.length;
        }
    }

    void ChangeSoundEffectBigger()
    {
        if (SoundEffectSmaller)
        {
            SoundEffectSmaller = false;
            Instance.SoundRes.volume = Instance.SoundRes.volume / ChangRate;
            Instance.BackgroudSoundRes.volume = Instance.BackgroudSoundRes.volume / ChangRate;
        }
    }

}
