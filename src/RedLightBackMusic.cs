/*
 * Plays the object's AudioSource while enabled and stops it when disabled, muting it by the
 * "MusicSound" setting. The setting comes from the CacheDataManager first, or else from
 * PlayerPrefs, which is copied into the cache. While enabled, ChangSoundStateEve updates the mute.
 */
using UnityEngine;

public class RedLightBackMusic : MonoBehaviour
{
    AudioSource SoundRes;

    int _musicState = (int)Game.State.on;

    void Awake()
    {
        SoundRes = gameObject.GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        PlayAlertMusck();
        int tempAlertMusckState = Singleton<CacheDataManager>.Instance.GetCacheIntData("MusicSound");
        // -1 from the cache means no value. If neither source has one, the mute is left untouched
        // and _musicState stays on.
        if (tempAlertMusckState != -1)
        {
            _musicState = tempAlertMusckState;
            SoundStateChanged(_musicState);
        }
        else if (PlayerPrefs.HasKey("MusicSound"))
        {
            _musicState = PlayerPrefs.GetInt("MusicSound");
            Singleton<CacheDataManager>.Instance.SaveCacheIntData("MusicSound", _musicState);

            // Mute is applied on both the PlayerPrefs path and the cached-value path.
            SoundStateChanged(_musicState);
        }

        // 设置的状态变更通知事件
        Singleton<Game>.Instance.ChangSoundStateEve += SoundStateChanged;
    }

    void SoundStateChanged(int state)
    {
        // Only the on and off values change the mute; any other value leaves it as it was.
        if (state == (int)Game.State.on)
        {
            SoundRes.mute = false;
        }

        if (state == (int)Game.State.off)
        {
            SoundRes.mute = true;
        }
    }

    void OnDisable()
    {
        StopAlertMusck();

        // 取消监听
        Singleton<Game>.Instance.ChangSoundStateEve -= SoundStateChanged;
    }

    void PlayAlertMusck()
    {
        // Play and Stop are skipped when the object has no AudioSource.
        if (SoundRes != null)
        {
            SoundRes.Play();
        }
    }

    void StopAlertMusck()
    {
        if (SoundRes != null)
        {
            SoundRes.Stop();
        }
    }
}
