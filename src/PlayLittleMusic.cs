/*
 * Plays a clip through a PlayMusic component on the same GameObject, passing along this
 * component's inspector fields; with StartPlay set it plays from Start.
 */
using LitJson;

using UnityEngine;
using UnityEngine.UI;

public class PlayLittleMusic : MonoBehaviour
{
    public bool StartPlay = true;
    public bool IsLoop = false;
    public string ClipPath = "Musics/gnmusic/TanChuang/Ms_TC_QingYing";


    private PlayMusic _MusicCtl = null;

    public PlayMusic MusicCtl
    {
        get 
        {
            // Looks up PlayMusic, adds one when the GameObject has none, and caches it so later
            // calls reuse the same component.
            if (_MusicCtl == null)
            {
                _MusicCtl = this.gameObject.GetComponent<PlayMusic>();
            }

            if (_MusicCtl == null)
            {
                _MusicCtl = this.gameObject.AddComponent<PlayMusic>();
            }

            return _MusicCtl;
        }
    }


    // Use this for initialization
    void Start()
    {
        if (StartPlay)
        {
            Play();
        }
    }

    public void Play()
    {
        if (MusicCtl == null)
        {
            return;
        }

        // Settings are copied on every Play, so changes to ClipPath or IsLoop made since the last
        // call take effect.
        MusicCtl.ClipPath = ClipPath;
        MusicCtl.IsLoop = IsLoop;
        MusicCtl.StartPlay = StartPlay;

        MusicCtl.Play();
    }

    public void Stop()
    {
        if (MusicCtl == null)
        {
            return;
        }

        MusicCtl.Stop();
    }
}
