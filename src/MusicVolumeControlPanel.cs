/*
 * Drives two on/off switches, one for background sound and one for music. On enable, each saved
 * state is read from the cache. If it is not cached, the PlayerPrefs value is used and copied into
 * the cache, and otherwise the state defaults to 1. Each switch is drawn from BackSoundMgr's
 * BgState or MusicState, with 0 placing the knob at x -60 and 1 at x 0. A click flips the
 * BackSoundMgr state, stores it in PlayerPrefs and the cache, applies it to the audio and redraws
 * the switch.
 */
using System.Linq;
using UnityEngine;

public class MusicVolumeControlPanel : ComponentBase
{
    public GameObject BgStateFlag;
    public UISprite BgStateBgSpr;

    public GameObject MusicStateFlag;
    public UISprite MusicStateBgSpr;
    private int bgState = -1;
    private int musicState = -1;

    /// <summary>
    /// Records whether a switch has been drawn yet: the first draw snaps the knob into place and
    /// later draws tween it. These flags are not reset in OnEnable, so the switches tween when the
    /// panel is opened again.
    /// </summary>
    private bool isBgFirst = true;
    private bool isMusicFirst = true;

    void OnEnable()
    {
        // A cached value of -1 means nothing is cached yet.
        bgState = Singleton<CacheDataManager>.Instance.GetCacheIntData("BgSound");
        if (bgState == -1)
        {
            if (PlayerPrefs.HasKey("BgSound"))
            {
                bgState = PlayerPrefs.GetInt("BgSound");
                Singleton<CacheDataManager>.Instance.SaveCacheIntData("BgSound", bgState);
            }
            else
            {
                bgState = 1;
            }
        }
        musicState = Singleton<CacheDataManager>.Instance.GetCacheIntData("MusicSound");
        if (musicState == -1)
        {
            if (PlayerPrefs.HasKey("MusicSound"))
            {
                musicState = PlayerPrefs.GetInt("MusicSound");
                Singleton<CacheDataManager>.Instance.SaveCacheIntData("MusicSound", musicState);
            }
            else
            {
                musicState = 1;
            }
        }

        BgInit();
        MusicInit();
    }
    /// <summary>
    /// Sets the background switch from BackSoundMgr.Instance.BgState; any value other than 0 or 1
    /// leaves it unchanged. It also closes any open loading indicator.
    /// </summary>
    void BgInit()
    {
        LittleLoading.Close();
        if (BackSoundMgr.Instance.BgState == 0)
        {
            if (isBgFirst)
            {
                BgStateFlag.transform.localPosition = new Vector3(-60, 0, 0);
                isBgFirst = false;
            }
            else
            {
                // Moves the knob from x 0 to x -60 over 0.1 seconds and plays once; the from and
                // to values replace the target passed to Begin.
                TweenPosition change = TweenPosition.Begin(BgStateFlag, 0.1f, Vector3.zero);
                change.from = new Vector3(0, 0, 0);
                change.to = new Vector3(-60, 0, 0);
                change.style = UITweener.Style.Once;
            }

            BgStateBgSpr.spriteName = "TY_shurukuang2";
        }
        else if (BackSoundMgr.Instance.BgState == 1)
        {
            if (isBgFirst)
            {
                BgStateFlag.transform.localPosition = new Vector3(0, 0, 0);
                isBgFirst = false;
            }
            else
            {
                TweenPosition change = TweenPosition.Begin(BgStateFlag, 0.1f, Vector3.zero);
                change.from = new Vector3(-60, 0, 0);
                change.to = new Vector3(0, 0, 0);
                change.style = UITweener.Style.Once;
            }

            BgStateBgSpr.spriteName = "TY_kaiguan";
        }
    }
    /// <summary>
    /// Same layout as BgInit, but for the music switch and without closing the loading indicator.
    /// </summary>
    void MusicInit()
    {
        if (BackSoundMgr.Instance.MusicState == 0)
        {
            if (isMusicFirst)
            {
                MusicStateFlag.transform.localPosition = new Vector3(-60, 0, 0);
                isMusicFirst = false;
            }
            else
            {
                TweenPosition change = TweenPosition.Begin(MusicStateFlag, 0.1f, Vector3.zero);
                change.from = new Vector3(0, 0, 0);
                change.to = new Vector3(-60, 0, 0);
                change.style = UITweener.Style.Once;
            }
            MusicStateBgSpr.spriteName = "TY_shurukuang2";
        }
        else if (BackSoundMgr.Instance.MusicState == 1)
        {
            if (isMusicFirst)
            {
                MusicStateFlag.transform.localPosition = new Vector3(0, 0, 0);
                isMusicFirst = false;
            }
            else
            {
                TweenPosition change = TweenPosition.Begin(MusicStateFlag, 0.1f, Vector3.zero);
                change.from = new Vector3(-60, 0, 0);
                change.to = new Vector3(0, 0, 0);
                change.style = UITweener.Style.Once;
            }
            MusicStateBgSpr.spriteName = "TY_kaiguan";
        }
    }
    /// <summary>
    /// Any state other than 0 becomes 0. The new state is written to both PlayerPrefs and the cache
    /// so that both lookups in OnEnable agree.
    /// </summary>
    public void OnClickChangeBg()
    {
        if (BackSoundMgr.Instance.BgState == 0)
        {
            BackSoundMgr.Instance.BgState = 1;
        }
        else
        {
            BackSoundMgr.Instance.BgState = 0;
        }

        PlayerPrefs.SetInt("BgSound", BackSoundMgr.Instance.BgState);
        Singleton<CacheDataManager>.Instance.SaveCacheIntData("BgSound", BackSoundMgr.Instance.BgState);
        // The state is also used as the volume, so 0 mutes the background source and 1 plays it at
        // full volume.
        BackSoundMgr.Instance.BackgroudSoundRes.volume = BackSoundMgr.Instance.BgState;
        BgInit();
    }

    public void OnClickChangeMusic()
    {
        if (BackSoundMgr.Instance.MusicState == 0)
        {
            BackSoundMgr.Instance.MusicState = 1;
        }
        else
        {
            BackSoundMgr.Instance.MusicState = 0;
        }

        PlayerPrefs.SetInt("MusicSound", BackSoundMgr.Instance.MusicState);
        Singleton<CacheDataManager>.Instance.SaveCacheIntData("MusicSound", BackSoundMgr.Instance.MusicState);

        // The music state is applied through BackSoundMgr and Game rather than through a volume,
        // and only then is the switch redrawn.
        BackSoundMgr.Instance.SoundStateChanged(BackSoundMgr.Instance.MusicState);
        Game.ChangSoundState(BackSoundMgr.Instance.MusicState);

        MusicInit();
    }
}
