/*
 * Shows one language option as a translated name and icon taken from a config row, and switches
 * the game to that language when clicked. Init must run before a click. The language-change event,
 * subscribed in Start, translates the name again. A click starts the loader prefab for the chosen
 * language, stores the choice in PlayerPrefs and in the cache, and reports it to the server.
 */
using System;
using System.Text;
using UnityEngine;

public class SetItemValue_Language : MonoBehaviour
{
    public UILabel desc;
    public UITexture image;

    private ExlRow row;
    String _CurrImage;

    void Start()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt+=RefreshLanguage;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt-=RefreshLanguage;
    }

    void RefreshLanguage()
    {
        // A language change that arrives before Init leaves the label unchanged.
        if(row!=null)
        {
            desc.text=ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Language.LanguageName).ToString());
        }
    }

    public void Init(ExlRow row)
    {
        this.row = row;
        desc.text=ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Language.LanguageName).ToString());
        _CurrImage=row.GetRowField(ExlField_Language.IconRes).ToString();

        GameDebug.Log("Init _CurrImage : "+_CurrImage);

        image.mainTexture=GameAssetCache.LoadTexture(_CurrImage,true,true,true,true,true,null,DownLoadAssetCallback);
    }

    void DownLoadAssetCallback(String assetName)
    {
        GameDebug.Log("DownLoadAssetCallback _CurrImage : "+_CurrImage +",  assetName :"+assetName);
        // Reloads only when the finished asset, compared case-insensitively, is this item's icon.
        if(!String.IsNullOrEmpty(_CurrImage) && _CurrImage.ToLower()==assetName.ToLower())
        {
            image.mainTexture = GameAssetCache.LoadTexture(_CurrImage,true,true,true,true,true,null,DownLoadAssetCallback);
        }
    }

    void OnClick()
    {
        // A value of 0 turns off switching entirely.
        if(GameDataLoaderConfig.IfContainLanguage == 0)
        {
            return;
        }

        string name=row.GetRowField(ExlField_Language.SystemName).ToString();
        // Both system names map to one stored value, so either one reaches the loader as
        // "chinese".
        if(name=="Chinese" || name=="ChineseSimplified")
        {
            name="Chinese";
        }

        GameObject obj=GameAssetCache.LoadPrefab("Prefabs/Update_GD/Update_GD",false,true,true,null) as GameObject;
        GameObject uiguide=GameObject.Instantiate(obj);

        // The flag is set before load is called on the new instance.
        Singleton<GameDataLoader_bw>.Instance.flag = 2;
        Loadddd dddd = uiguide.GetComponent<Loadddd>();
        dddd.load(name.ToLower());

        PlayerPrefs.SetString("SystemLanguage",name);
        Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage",name);

        // Reads back from the cache the value just saved there. Only if that comes back empty does
        // it fall back to PlayerPrefs and save that value again, so the server receives whichever
        // store holds a value.
        Singleton<Game>.Instance.languageStr = Singleton<CacheDataManager>.Instance.GetCacheStringData("SystemLanguage");

        if(String.IsNullOrEmpty(Singleton<Game>.Instance.languageStr))
        {
            Singleton<Game>.Instance.languageStr = PlayerPrefs.GetString("SystemLanguage");
            Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage",Singleton<Game>.Instance.languageStr);
        }

        GameSendMsg.C2S_UPDATE_LANGUAGE(Singleton<Game>.Instance.languageStr);
    }

    void SelectAudio(ExlRow row)
    {
        if (null != row)
        {
            AudioClip ac = GameAssetCache.LoadAudioClip(row.FieldList[4].ToString()
            , ExlField_FunctionSound.GetSoundLanguage(row.FieldList[4].ToString())
            , null);
            if (ac != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(ac);
            }
        }
    }
}
