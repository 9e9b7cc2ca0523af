/*
 * Controls background music through the BackSoundMgr on the scene object named BackGroundMusic. On
 * Start it applies the saved volume, mutes when closeMusic is 1, and, if PlayInStart is set, loops
 * the clip loaded from Resources at MusicPath. Each setting is read from CacheDataManager first;
 * on a miss it falls back to PlayerPrefs and writes that value into the cache.
 */
using UnityEngine;

public class MusicChoose_bw : MonoBehaviour {
    public bool PlayInStart = false;
    public string MusicPath = string.Empty;
    BackSoundMgr m_BackMusic;	

	// Use this for initialization
	void Start () {

		GameObject bg = GameObject.Find("BackGroundMusic");
		if (bg != null)
		{
			m_BackMusic = bg.GetComponent<BackSoundMgr>();
		}
		
		float value = 1;
		float tempValue =  (float)Singleton<CacheDataManager>.Instance.GetCacheDoubleData("musicVolume");
		// -1 means no cached value, so PlayerPrefs (default 1) is read and then cached.
		if (tempValue != -1)
		{
			value = tempValue;
		}
		else
		{
			value = PlayerPrefs.GetFloat("musicVolume",1);
			Singleton<CacheDataManager>.Instance.SaveCacheDoubleData("musicVolume",value);
		}
		SetVolume(value);
		
		int iset = 0;
		int tempSet =  Singleton<CacheDataManager>.Instance.GetCacheIntData("closeMusic");
		if (tempSet != -1)
		{
			iset = tempSet;
		}
		else
		{
			iset =  PlayerPrefs.GetInt("closeMusic", 0);
			Singleton<CacheDataManager>.Instance.SaveCacheIntData("closeMusic",iset);
		}
        // This runs after the saved volume is applied, so closeMusic 1 overrides it.
        if (iset == 1)
        {
            SetVolume(0);
        }
		if (PlayInStart)
		{
			PlayDefaultMusic();
		}
	}

    private void PlayDefaultMusic()
    {
        AudioClip defaultClip = Resources.Load(MusicPath) as AudioClip;
        if (defaultClip != null)
        {
            Play(defaultClip, true);
        }
    }

   	public void Play(AudioClip clip,bool loop)
	{	
		// Looks the manager up again if Start found none, for example when Play runs first.
		if(m_BackMusic == null )
		{
			GameObject bg = GameObject.Find("BackGroundMusic");
			if (bg != null)
			{
				m_BackMusic = bg.GetComponent<BackSoundMgr>();
			}
		}
		
		if(m_BackMusic != null)
		{		
			 m_BackMusic.PlaySound_bw(clip,loop);
		}
		
	}
	
	//设置背景音乐音量
	public void SetVolume(float v) 
	{
		if(m_BackMusic != null)
		{
			m_BackMusic.SoundRes.volume = v;
		}
	}
	
	public void Stop()
	{
		m_BackMusic.BackgroundSoundStop();
	}
}
