/*
 * Sets up one permission button from an AllianceLimit table row: its limit id, its translated name
 * and its icon. The button's UIButtonMessage targets the AllianceLimit panel and names the handler
 * for that id. Id 21 shows the icon for the alliance's recommended language. That icon reloads
 * when a language-change event arrives and when its download completes.
 */
using UnityEngine;

public class AllianceLimitList : MonoBehaviour
{
    /// <summary>
    /// Read from the Limits field; AllianceLimit.ClickChangeSignBtn reads it back from the clicked
    /// object.
    /// </summary>
    public int LimitId;
    public UILabel LimitName;
    public UITexture LimitIcon;
    GameObject AllianceLimitObj;
    string iconPath; 
    
    /// <summary>
    /// 记录语言图标下载完成时需要比较的图标值
    /// </summary>
    private string _CurrImage;
    #region unity回调函数
    void OnEnable()
    {
        // Paired with OnDisable, so only active buttons react to language changes.
        Game.Instance.OnChangAllianceLanguageEvent += setLanguage;
    }

    void OnDisable()
    {
        Game.Instance.OnChangAllianceLanguageEvent -= setLanguage;
    }

    #endregion

    /// <summary>
    /// A null row returns early and keeps the previous state. LimitId is set before setIcon and
    /// InitFunctionName because both branch on it.
    /// </summary>
    public void InitAllianceLimitList(ExlRow line,GameObject obj)
    {
        if (line == null)
        {
            return;
        }
        AllianceLimitObj = obj;
        LimitId = (int)line.GetRowField(ExlField_AllianceLimit.Limits);
        LimitName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceLimit.LimitsBtnName).ToString());

        iconPath = "Textures/AllianceIcon/" + line.GetRowField(ExlField_AllianceLimit.Res).ToString();
        setIcon();
        InitFunctionName();
    }

    void setLanguage(string language)
    {
        // A null or empty argument is ignored. The icon itself always follows
        // AllianceInfo.recommend_lang, not the value passed in.
        if (!string.IsNullOrEmpty(language))
        {
            setIcon();
        }
    }

    void setIcon()
    {
        // Id 21 uses a 70x47 texture that may arrive by download. Every other id uses a 72x72 icon
        // loaded from iconPath.
        if (LimitId == 21)
        {
            LimitIcon.width = 70;
            LimitIcon.height = 47;
            _CurrImage = ExlField_Language.getResByLanguageName(Game.AlliancesMgr.AllianceInfo.recommend_lang);
            LimitIcon.mainTexture = GameAssetCache.LoadTexture(_CurrImage, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        else
        {
            LimitIcon.width = 72;
            LimitIcon.height = 72;
            LimitIcon.mainTexture = GameAssetCache.LoadPrefab(iconPath, false, true) as Texture;
        }
    }
    void DownLoadAssetCallback(string assetName)
    {
        // Reloads only when the finished asset matches the current image name, ignoring case;
        // downloads of other assets are ignored.
        if (!string.IsNullOrEmpty(_CurrImage) && _CurrImage.ToLower() == assetName.ToLower())
        {
            LimitIcon.mainTexture = GameAssetCache.LoadTexture(_CurrImage, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
    void InitFunctionName()
    {
        UIButtonMessage bMsg = gameObject.GetComponent<UIButtonMessage>();
        bMsg.target = AllianceLimitObj;
        // Each id maps to a method of the same name on AllianceLimit. Ids not listed leave the
        // functionName the prefab already had.
        switch (LimitId)
        {
            case 1:
                bMsg.functionName = "ClickViewPerTotal";
                break;
            case 2:
                bMsg.functionName = "ClickManageInvite";
                break;
            case 3:
                bMsg.functionName = "ClickManageApplicants";
                break;
            case 4:
                bMsg.functionName = "ClickUpRoleRank";
                break;
            case 5:
                bMsg.functionName = "ClickDownRoleRank";
                break;
            case 6:
                bMsg.functionName = "ClickDeleteRole";
                break;
            case 7:
                bMsg.functionName = "ClickTransterLeader";
                break;
            case 8:
                bMsg.functionName = "ClickChangeRecruitBtn";
                break;
            case 9:
                bMsg.functionName = "ClickChangeNameBtn";
                break;
            case 10:
                bMsg.functionName = "ClickChangeSignBtn";
                break;
            case 11:
                bMsg.functionName = "ClickBlackManage";
                break;
            case 12:
                bMsg.functionName = "ClickDismissBtn";
                break;
            case 13:
                bMsg.functionName = "ClickLeaveBtn";
                break;
            case 14:
                bMsg.functionName = "ClickDescriptionBtn";
                break;
            case 21:
                bMsg.functionName = "OnClickSetLanguage";
                break;
        }
    }
}
