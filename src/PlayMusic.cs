/*
 * Plays the clip named by ClipPath on this GameObject's AudioSource, adding one when it is absent.
 * It can also play the clip once through the shared BackSoundMgr source. Clips come from
 * GameAssetCache: a download callback swaps in the clip once it arrives, and an AutoAudioClip
 * component supplies one when the cache returns none. Volume is read from the MusicSound setting
 * each time Play runs.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
    public string ClipPath = "Musics/gnmusic/TanChuang/Ms_TC_HouZhong";
    public bool StartPlay = true;
    public bool IsLoop;
    private AudioClip _Clip;
    private AudioSource _AudioSource;
    void Start()
    {
        if (StartPlay)
        {
            Play();
        }
    }

    void Update()
    {

    }

    public void Play()
    {
        // An empty path or "-1" means no sound, so nothing plays.
        if (string.IsNullOrEmpty(ClipPath) || ClipPath == "-1")
        {
            return;
        }
        // The clip is reloaded only when none is held or its name differs from ClipPath.
        if (_Clip == null || _Clip.name != ClipPath)
        {
            _Clip = GameAssetCache.LoadAudioClip(ClipPath, ExlField_FunctionSound.GetSoundLanguage(ClipPath), new DownLoadEndCallback(DownLoadAssetCallback));
        }
        if (_AudioSource == null)
        {
            _AudioSource = gameObject.GetComponent<AudioSource>();
        }
        if (_AudioSource == null)
        {
            _AudioSource = gameObject.AddComponent<AudioSource>();
        }
        _AudioSource.loop = IsLoop;
        LoadClip();

        _AudioSource.clip = _Clip;
        // Skipping Play on a source that is already playing keeps a running track from restarting.
        if (!_AudioSource.isPlaying)
        {
            _AudioSource.Play();
        }

        int tempValue = Singleton<CacheDataManager>.Instance.GetCacheIntData("MusicSound");
        // -1 means no cached value; PlayerPrefs.GetInt then returns 0 for a missing key, and the
        // result is cached.
        if (tempValue == -1)
        {
            tempValue = PlayerPrefs.GetInt("MusicSound");
            Singleton<CacheDataManager>.Instance.SaveCacheIntData("MusicSound", tempValue);
        }
        _AudioSource.volume = tempValue;
    }

    private void DownLoadAssetCallback(string assetName)
    {
        // Reacts only when the asset name equals ClipPath, ignoring case.
        if (!string.IsNullOrEmpty(assetName) && ClipPath.ToLower() == assetName.ToLower())
        {
            // Callbacks that arrive outside play mode are ignored.
            if (Application.isPlaying)
            {
                // Loading again after the download ends picks up the clip that is now available
                // and hands it to the existing source.
                _Clip = GameAssetCache.LoadAudioClip(ClipPath, ExlField_FunctionSound.GetSoundLanguage(ClipPath), new DownLoadEndCallback(DownLoadAssetCallback));

                if (_AudioSource != null)
                {
                    _AudioSource.clip = _Clip;
                }
            }
        }
    }

    public void PlayOneShot()
    {
        if (string.IsNullOrEmpty(ClipPath) || ClipPath == "-1")
        {
            return;
        }
        if (_Clip == null || _Clip.name != ClipPath)
        {
            _Clip = GameAssetCache.LoadAudioClip(ClipPath, ExlField_FunctionSound.GetSoundLanguage(ClipPath), null);
        }
        LoadClip();

        BackSoundMgr.Instance.SoundRes.PlayOneShot(_Clip);
    }

    /// <summary>
    /// Fallback for when GameAssetCache returned no clip.
    /// </summary>
    private void LoadClip()
    {
        if (_Clip == null)
        {
            AutoAudioClip auto = GetComponent<AutoAudioClip>();
            if (auto != null)
            {
                _Clip = auto.LoadClip();
            }
        }
    }

    public void Stop()
    {
        if (_AudioSource != null && _AudioSource.isPlaying)
        {
            _AudioSource.Stop();
        }
    }

    public void Pause()
    {
        if (_AudioSource != null && _AudioSource.isPlaying)
        {
            _AudioSource.Pause();
        }
    }

    public bool IsPlaying
    {
        get
        {
            if (_AudioSource == null)
            {
                return false;
            }
            else
            {
                return _AudioSource.isPlaying;
            }
        }
    }
}
