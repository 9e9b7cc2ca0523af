/*
 * Drives one entry of a list built from More table rows. Init picks the entry's role from its ID:
 * 20 shows a lottery badge, 10 an account-bind flag and 18 a support-message badge. It also sets
 * the translated name and an icon, and OnClick opens the panel or action that matches the ID.
 * While enabled, the entry listens to language, role-data and bind events from Game and refreshes
 * itself. The message-count listener is added in Awake and removed in OnDestroy, so it stays
 * attached even while the entry is disabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SetItemValue : MonoBehaviour
{
    public UILabel desc;
    public UITexture image;
    private string ImageStr;
    public GameObject NumAll;
    public UILabel NumLabel;
    public GameObject AccountBindFlagSpr;
    private ExlRow row;
    private net_pb.S2CBuildingInfo infoItem;
    private bool IsLottery;
    private bool isBind;
    private bool isHelpShiftMsg;
    private bool isHealthAnnounce;

    /// <summary>
    /// On the first enable, which can come before Init, row is null and every flag is false, so
    /// these refreshes only hide the badge and the bind flag.
    /// </summary>
    private void OnEnable()
    {
        this.RefreshLanguage();
        this.RefreshNum();
        this.RefreshIsBind();
        this.refreshMsgCount();
        Singleton<Game>.Instance.ChangeLanguageEvt += new Game.OnChangeLanguage(this.RefreshLanguage);
        Singleton<Game>.Instance.RoleDataUpdateTo += new Game.OnRoleDataUpdate(this.RefreshNum);
        Singleton<Game>.Instance.OnS2CAccountBindEvent += new Game.OnS2CAccountBind(this.BindSuccess);
        Singleton<Game>.Instance.OnS2CAccountUnbindEvent += new Game.OnS2CAccountUnbind(this.UnbindSuccess);
        Singleton<Game>.Instance.OnS2CAccountBindTypeEvent += new Game.OnS2CAccountBindType(this.BindTypeSuccess);
        Singleton<Game>.Instance.OnS2CAccountUnBindTypeEvent += new Game.OnS2CAccountUnBindType(this.UnBindTypeSuccess);
    }

    private void OnDisable()
    {
        // Removing with a new delegate instance works because delegates compare equal when they
        // wrap the same method on the same target.
        Singleton<Game>.Instance.ChangeLanguageEvt -= new Game.OnChangeLanguage(this.RefreshLanguage);
        Singleton<Game>.Instance.RoleDataUpdateTo -= new Game.OnRoleDataUpdate(this.RefreshNum);
        Singleton<Game>.Instance.OnS2CAccountBindEvent -= new Game.OnS2CAccountBind(this.BindSuccess);
        Singleton<Game>.Instance.OnS2CAccountUnbindEvent -= new Game.OnS2CAccountUnbind(this.UnbindSuccess);
        Singleton<Game>.Instance.OnS2CAccountBindTypeEvent -= new Game.OnS2CAccountBindType(this.BindTypeSuccess);
        Singleton<Game>.Instance.OnS2CAccountUnBindTypeEvent -= new Game.OnS2CAccountUnBindType(this.UnBindTypeSuccess);
    }

    private void Awake()
    {
        Singleton<Game>.Instance.OnHelpShiftMsgCountEvent += new Game.OnHelpShiftMsgCount(this.refreshMsgCount);
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.OnHelpShiftMsgCountEvent -= new Game.OnHelpShiftMsgCount(this.refreshMsgCount);
    }

    /// <summary>
    /// Only the lottery entry shows a number here; every other entry but the support-message one
    /// forces the badge off, so this must not run before Init has set IsLottery.
    /// </summary>
    private void RefreshNum()
    {
        if (this.IsLottery)
        {
            // For example, RoleData[107] = 1 with RoleData[110] = 3 shows the badge reading "3";
            // RoleData[110] = 0 hides it.
            if (Singleton<Game>.Instance.RoleData[107] == 1L && Singleton<Game>.Instance.RoleData[110] >= 1L)
            {
                this.NumAll.SetActive(true);
                NumLabel.text = Singleton<Game>.Instance.RoleData[110].ToString();
            }
            else
            {
                this.NumAll.SetActive(false);
            }  
        }
        else if (!this.isHelpShiftMsg)
        {
            this.NumAll.SetActive(false);
        }
    }

    /// <summary>
    /// Repeats Init's name and icon choice when the language changes. An entry with no row, such as
    /// the health entry, keeps its text and image.
    /// </summary>
    private void RefreshLanguage()
    {
        if (this.row != null)
        {
            this.desc.text = ExlDataMgr.GetTranslation(this.row.GetRowField(ExlField_More.Name).ToString());
            // An icon field of "0" means the picture depends on the current language rather than
            // on a fixed path.
            if (row.GetRowField(ExlField_More.Icon).ToString() == "0")
            {
                // The language comes from the cache, falling back to PlayerPrefs, and the
                // PlayerPrefs value is saved into the cache. If checkLanguage still yields
                // nothing, the device's system language is checked instead.
                string language = Singleton<CacheDataManager>.Instance.GetCacheStringData("SystemLanguage");
                if (string.IsNullOrEmpty(language))
                {
                    language = PlayerPrefs.GetString("SystemLanguage");
                    Singleton<CacheDataManager>.Instance.SaveCacheStringData("SystemLanguage", language);
                }
                string languageStr = Global.checkLanguage(language);
                if (languageStr == null || languageStr == string.Empty)
                {
                    languageStr = Global.checkLanguage(Application.systemLanguage.ToString());
                }
                else
                {
                    languageStr = Global.checkLanguage(language);
                }
                this.ImageStr = ExlField_Language.getResByLanguageName(languageStr).ToString();
                this.image.mainTexture = GameAssetCache.LoadTexture(this.ImageStr, true, true, true, true, true, null, DownLoadAssetCallback);
            }
            else
            {
                this.ImageStr = this.row.GetRowField(ExlField_More.Icon).ToString();
                this.image.mainTexture = GameAssetCache.LoadTexture(this.ImageStr, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }
    }

    private void UnbindSuccess()
    {
        this.RefreshIsBind();
    }

    private void BindSuccess()
    {
        this.RefreshIsBind();
    }

    /// <summary>
    /// The bind type argument is not used; the flag is recomputed from Game.BindType.
    /// </summary>
    private void BindTypeSuccess(int bindType)
    {
        this.RefreshIsBind();
    }

    private void UnBindTypeSuccess(int bindType)
    {
        this.RefreshIsBind();
    }

    public void Init(ExlRow row)
    {
        // All flags are cleared first so an entry reused for another row does not keep the
        // previous row's badge or bind flag.
        this.IsLottery = false;
        this.isBind = false;
        this.isHelpShiftMsg = false;
        this.isHealthAnnounce = false;
        this.row = row;
        // Only IDs 20, 10 and 18 get a role. Each one refreshes its own indicator immediately,
        // because the OnEnable refresh may already have run with no role set.
        if ((int)row.GetRowField(ExlField_More.ID) == 20)
        {
            this.IsLottery = true;
            this.RefreshNum();
        }
        else if ((int)row.GetRowField(ExlField_More.ID) == 10)
        {
            this.isBind = true;
            this.RefreshIsBind();
        }
        else if ((int)row.GetRowField(ExlField_More.ID) == 18)
        {
            this.isHelpShiftMsg = true;
            this.refreshMsgCount();
        }

        this.desc.text = ExlDataMgr.GetTranslation(this.row.GetRowField(ExlField_More.Name).ToString());

        // This one icon path gets a fixed 56 by 56 size and a small offset. The language-dependent
        // icon below is sized 54 by 36 instead.
        if (row.GetRowField(ExlField_More.Icon).ToString() == "Textures/CommonIcons/ANicom-jinbi")
        {
            image.transform.localPosition = new Vector3(-5, 5, 0);
            image.width = 56;
            image.height = 56;
        }
        if (row.GetRowField(ExlField_More.Icon).ToString() == "0")
        {
            // Same lookup as RefreshLanguage, except that the PlayerPrefs value is not written
            // back into the cache here.
            string language = Singleton<CacheDataManager>.Instance.GetCacheStringData("SystemLanguage");
            if (string.IsNullOrEmpty(language))
            {
                language = PlayerPrefs.GetString("SystemLanguage");
            }
            string languageStr = Global.checkLanguage(language);
            if (languageStr == null || languageStr == string.Empty)
            {
               languageStr = Global.checkLanguage(Application.systemLanguage.ToString());
            }
            else
            {
                languageStr = Global.checkLanguage(language);
            }
            this.ImageStr = ExlField_Language.getResByLanguageName(languageStr).ToString();
            this.image.mainTexture = GameAssetCache.LoadTexture(this.ImageStr, true, true, true, true, true, null, DownLoadAssetCallback);
            image.width = 54;
            image.height = 36;
        }
        else
        {
            this.ImageStr = this.row.GetRowField(ExlField_More.Icon).ToString();
            this.image.mainTexture = GameAssetCache.LoadTexture(this.ImageStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    public void InitHealthAnnounce()
    {
        // Setting row to null makes RefreshLanguage leave this entry alone and sends clicks to the
        // health-window branch of OnClick.
        this.isHealthAnnounce = true;
        this.row = null;
        this.desc.text = ExlDataMgr.GetText(2000688);
        this.image.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/GD-jiankang", true, true, true, true, true, null, null);
    }

    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        // The reported name is compared to ImageStr ignoring case, and a match requests the
        // texture again.
        if (this.ImageStr.ToLower() == assetName)
        {
            this.image.mainTexture = GameAssetCache.LoadTexture(this.ImageStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    private void refreshMsgCount()
    {
        // Only the entry Init marked for ID 18 shows this count, although every entry keeps the
        // listener for its whole lifetime.
        if (!this.isHelpShiftMsg)
        {
            return;
        }
		GameDebug.Log(" SetItemValue Game.Instance.HelpShiftMsgCount  :" + Singleton<Game>.Instance.HelpShiftMsgCount);
        // A count of 3 shows "3". Zero or less hides the badge.
        if (Singleton<Game>.Instance.HelpShiftMsgCount > 0)
        {
            NumAll.SetActive(true);
            NumLabel.text = Singleton<Game>.Instance.HelpShiftMsgCount + string.Empty;
        }
        else
        {
            NumAll.SetActive(false);
        }
    }

    private void RefreshIsBind()
    {
        if (!this.isBind)
        {
            AccountBindFlagSpr.SetActive(false);
            return;
        }

        // The flag shows only when BindType is 1; any other value hides it.
        if (Singleton<Game>.Instance.BindType == 1)
        {
            AccountBindFlagSpr.SetActive(true);
        }
        else
        {
            AccountBindFlagSpr.SetActive(false);
        }
    }

    private void OnClick()
    {
        // With no row, only the health entry reacts, and any other row-less entry ignores the
        // click.
        if (this.row == null)
        {
            if (isHealthAnnounce)
            {
                var view = WorldUIMain.Instance.OpenWindowsBase("Prefabs/HealthAnnounce/HealthAnnounceUI", 0);
                var healthAnouncmentUI = (HealthAnnounceUI)view;
                healthAnouncmentUI.InitHealthAnnounceUI();
            }
            return;
        }
        // The click sound plays first for every ID, including IDs that have no case below.
        this.SelectAudio(this.row);
        // IDs without a case, such as 3 to 8, only play the sound.
        switch ((int)row.GetRowField(ExlField_More.ID))
        {
            case 1:
                Singleton<Game>.Instance.IsAllianceToAttr = false;
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/RoleAttrbutePrefab/RoleAttrbute", 0); ;
                break;
            case 2:
                Game.RankingMgr.IsOpenRank = true;
                var ranking = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Ranking/RankingPanel", 0).GetComponent<RankingUI>();
                ranking.Init();
                break;
            case 9:
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/PlayerAddAllianceSearchPanel/PlayerAddAllianceSearchPanel", 0);
                break;
            case 10:
                var view = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Account/AccountUIPanel", 0);
                var accountUI = (AccountUIPanel)view;
                accountUI.Init(0);
                break;
            case 11:
                var view1 = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Chat/ChatBlockManage", 0);
                ((ChatBlockManage)(object)view1).Init();
                break;
            case 12:
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/PushNotificationPrefab/PushNotificationPanel", 0);
                break;
            case 13:
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/MusicVolumeControl/MusicVolumeControlPanel", 0);
                break;
            case 14:
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/More/BattleVolumeControlPanel", 0);
                break;
            case 15:
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/More/ReconfirmControlPanel", 0);
                break;
            case 16:
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Language/Language", 0);
                break;
            case 17:
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/ExchangeCode/ExchangeCodeUI", 0);
                break;
            case 18:
                Singleton<PluginMgr>.Instance.showFAQs();
                // The count is zeroed and the badge hidden right away instead of waiting for a
                // count event.
                Singleton<Game>.Instance.HelpShiftMsgCount = 0;
				GameDebug.Log("   SetItewmValue  HelpShiftMsgCount ：" + Singleton<Game>.Instance.HelpShiftMsgCount);
                NumAll.SetActive(false);
                break;
            case 19:
                ComponentBase switchServerPanelBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/SwitchServer/SwitchServerPanel", 0);
                if (switchServerPanelBase != null)
                {
                    switchServerPanelBase.InitUI();
                }
                break;
            case 20:
                OpenLottery();
                break;
            case 21:
                Singleton<PluginMgr>.Instance.showSingleFAQ();
                break;
        }
    }

    private void OpenLottery()
    {
        // A value of 0 blocks the lottery, and the message shown depends on the CVBase level
        // versus GameConfig arg2 of entry 64. For example, with 5 needed and CVBase at 3, -20012
        // is pushed with the needed level as its last argument; at level 5 or above, -20014 is
        // pushed.
        if (Singleton<Game>.Instance.RoleData[107] == 0L)
        {
            int needLevel = int.Parse(ExlField_GameConfig.GetArg2(64));
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < needLevel)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, new object[] { 34, 1, needLevel });
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-20014, false);
            }
        }
        else
        {
            ComponentBase view = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Lottery/LotteryUI", 0);
            if (view != null)
            {
                LotteryUI Lottery = (LotteryUI)view;
                Lottery.InitLottery();
            }
        }
    }

    private void SelectBuilding(BuildingType type)
    {
        string path = null;
        ComponentBase view = null;
        MessageCase msgCase = new MessageCase();
        this.infoItem = HasBuildInfo(type);
		
        if (infoItem != null)
        {
            if (infoItem.level == 1 && infoItem.state == 2)
            {
                msgCase.ShowSingleBtn(string.Format(ExlDataMgr.GetText(3303), type.ToString(), GetTextsByType(type)));
                return;
            }
            MoreUI.cityBuildingDict.TryGetValue((BuildingType)infoItem.type, out path);
            if (!string.IsNullOrEmpty(path))
            {
                WorldUIMain.Instance.CloseAllUIPanel();
                view = WorldUIMain.Instance.OpenCommonUIPanelBase(path, 0);
                if (view == null)
                {
                    return;
                }
                switch ((BuildingType)infoItem.type)
                {
                    case BuildingType.Mine:
                    case BuildingType.Quarry:
                    case BuildingType.Loggingcamp:
                    case BuildingType.Farm:
                    case BuildingType.Villa:
                        ((ResourceBuildingMgr)((object)view)).Init(infoItem);
                        break;
                    case BuildingType.Radar:
                        ((WatchTowerMain)((object)view)).Init(infoItem);
                        break;
                    case BuildingType.Barracks:
                        ((DockyardUI)((object)view)).Init(infoItem);
                        break;
                    case BuildingType.WarshipLab:
                        ((WarshipAcademyUI)((object)view)).Init(infoItem);
                        break;
                    case BuildingType.ImprovedLab:
                        ((StrengthenAcademyUI)((object)view)).Init(infoItem);
                        break;
                    case BuildingType.Dock:
                        ((DockUI)((object)view)).Init(infoItem);
                        break;
                    case BuildingType.Storehouse:
                        ((StoreHouseUI)((object)view)).InitStoreHouse(infoItem);
                        break;
                    case BuildingType.Marketplace:
                        ((MarketplaceUI)((object)view)).InitMarketplace(infoItem);
                        break;
                    case BuildingType.PowerArea_MilitaryAcademy:
                        ((HallOfWarUI)((object)view)).InitHallWarUI(infoItem);
                        break;
                    case BuildingType.CVBase:
                        ((CVBaseUI)((object)view)).InitStrongholdUI(infoItem);
                        break;
                }
            }
        }
        else
        {
            msgCase.ShowSingleBtn(string.Format(ExlDataMgr.GetText(3304), ExlDataMgr.GetTranslation(ExlDataMgr.Building.GetField((int)type, ExlField_Building.BuildingName).ToString()),
                GetTextsByType(type), null));
        }
    }

    private net_pb.S2CBuildingInfo HasBuildInfo(BuildingType type)
    {
        foreach (net_pb.S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
        {
            if ((int)type == item.type)
            {
                return item;
            }
        }
        return null;
    }

    private string GetTextsByType(BuildingType type)
    {
        switch (type)
        {
            case BuildingType.Barracks:
                return ExlDataMgr.GetText(3305);
            case BuildingType.Dock:
                return ExlDataMgr.GetText(3306);
            case BuildingType.ImprovedLab:
                return ExlDataMgr.GetText(3307);
            default:
                return string.Empty;
        }
    }

    private void SelectAudio(ExlRow row)
    {
        // The sound path is read from field index 4 of the row. A null clip plays nothing.
        if(row != null)
        {
            AudioClip tempClip = GameAssetCache.LoadAudioClip(row.FieldList[4].ToString(), ExlField_FunctionSound.GetSoundLanguage(
          row.FieldList[4].ToString()), null);
            if (tempClip != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(tempClip);
            }
        }
    }
}
