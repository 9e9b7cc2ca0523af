/*
 * Mirrors a child ParticleSystem's play, pause and stop onto a PlayMusic on the same GameObject,
 * adding that component if needed. Update compares the particle state with State (-1 unset, 0
 * stopped, 1 playing, 2 paused) and acts only when they differ. OnDisable resets State to -1, so
 * re-enabling plays the sound again.
 */
using UnityEngine;

public class PlayMusicParticle : ComponentBase
{
    public string ClipPath = "Musics/gnmusic/TanChuang/Ms_TC_HouZhong";
    public bool IsLoop;
    public float DelayTime;
    private ParticleSystem _Particle;
    private PlayMusic _MusicCtl;
    private int _State = -1;
    void Start()
    {

    }

    void Update()
    {
        if (ParticleSys == null)
        {
            return;
        }
        if (ParticleSys.isPaused && State != 2)
        {
            Pause();
        }
        if (ParticleSys.isStopped && State != 0)
        {
            Stop();
        }
        if (ParticleSys.isPlaying && State != 1)
        {
            DelayPlay();
        }
    }

    void OnDisable()
    {
        State = -1;
    }

    public void DelayPlay()
    {
        Invoke("Play", DelayTime);
        // Set now rather than when Play fires, so Update does not schedule another Invoke every
        // frame during DelayTime.
        State = 1;
    }

    public void Play()
    {
        if (MusicCtl == null)
        {
            return;
        }
        MusicCtl.ClipPath = ClipPath;
        MusicCtl.IsLoop = IsLoop;
        // Stops PlayMusic's own Start from auto-playing when this component has just added it.
        MusicCtl.StartPlay = false;
        MusicCtl.PlayOneShot();
        State = 1;
    }

    public void Stop()
    {
        if (MusicCtl == null)
        {
            return;
        }
        MusicCtl.Stop();
        State = 0;
    }

    public void Pause()
    {
        if (MusicCtl == null)
        {
            return;
        }
        MusicCtl.Pause();
        State = 2;
    }

    public ParticleSystem ParticleSys
    {
        get
        {
            if (_Particle == null)
            {
                _Particle = GetComponentInChild<ParticleSystem>(gameObject);
            }
            return _Particle;
        }
    }

    public PlayMusic MusicCtl
    {
        get
        {
            if (_MusicCtl == null)
            {
                _MusicCtl = gameObject.GetComponent<PlayMusic>();
            }
            // The lookup result is cached, and a PlayMusic is added when the GameObject has none.
            if (_MusicCtl == null)
            {
                _MusicCtl = gameObject.AddComponent<PlayMusic>();
            }
            return _MusicCtl;
        }
    }

    public int State
    {
        get { return _State; }
        set { _State = value; }
    }
}
