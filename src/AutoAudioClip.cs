/*
 * Gives this object's AudioSource the clip for audioId, mutes it while the game's sound state is 0
 * and unmutes it at 1, and plays that clip one-shot through BackSoundMgr when a Button on the
 * object is clicked. OnDestroy removes what Awake subscribed.
 */
using UnityEngine;

public class AutoAudioClip : MonoBehaviour
{
	public int audioId;
	public AudioType audioType = AudioType.UIControll;

	void Awake ()
	{
		AudioSource audio = GetComponent<AudioSource>();
		// Only Effect and Plane types add an AudioSource and load a clip; other types just use a
		// source already on the object, if there is one.
		if (audioType == AudioType.Effect || audioType == AudioType.Plane)
		{
			if (audio == null)
			{
				audio = this.gameObject.AddComponent<AudioSource>();
			}
			
			if (audio.clip == null)
			{
				// The callback lets a download that finishes later reload the clip into the
				// source.
				AudioClip clip = GameAssetCache.LoadAudioClip (audioId, new DownLoadEndCallback(DownLoadAssetCallback));
				audio.clip = clip;
			}
		}

		if(audio != null)
		{
			// Subscribed only when a source exists; OnDestroy checks the same condition before
			// unsubscribing.
			Singleton<Game>.Instance.ChangSoundStateEve += SoundStateChanged;
		}

		UnityEngine.UI.Button btn = GetComponent<UnityEngine.UI.Button> ();
		if (btn != null)
		{
			btn.onClick.AddListener(OnUGUIClick);
		}

		if(BackSoundMgr.Instance != null)
		{
			SoundStateChanged(BackSoundMgr.Instance.MusicState);
		}
	}

	private void DownLoadAssetCallback(string assetName)
	{
		if(!string.IsNullOrEmpty(assetName))
		{
			// Names are matched ignoring case, so downloads of other assets are ignored.
			if (ExlField_FunctionSound.GetSoundRes(audioId).ToLower() == assetName.ToLower())
			{
				AudioSource audio = GetComponent<AudioSource>();
				if (audio != null)
				{
					audio.clip = GameAssetCache.LoadAudioClip (audioId, new DownLoadEndCallback(DownLoadAssetCallback));
				}
			}
		}
	}

	void OnUGUIClick()
	{
		// Sound state 0 also silences clicks.
		if(BackSoundMgr.Instance != null && BackSoundMgr.Instance.MusicState == 0)
		{
			return;
		}
		AudioClip clip = LoadClip ();
		if (clip != null && BackSoundMgr.Instance != null)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot (clip);
		}
	}

	public AudioClip LoadClip ()
	{
		AudioClip clip = GameAssetCache.LoadAudioClip (audioId);
		return clip;
	}

	void OnDestroy ()
	{
		AudioSource audio = GetComponent<AudioSource>();
		if(audio != null)
		{
			Singleton<Game>.Instance.ChangSoundStateEve -= SoundStateChanged;
		}

		UnityEngine.UI.Button btn = GetComponent<UnityEngine.UI.Button>();
		if (btn != null)
		{
			btn.onClick.RemoveListener (OnUGUIClick);
		}
	}
	
	void SoundStateChanged(int state)
	{
		AudioSource audio = GetComponent<AudioSource>();
		if(audio != null)
		{
			if(state ==1) 
			{
				audio.mute = false;
			}
			else if(state ==0)
			{
				audio.mute = true;
			}
		}
	}
}
