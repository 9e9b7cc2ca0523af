/*
 * Builds and drives the title board. On enable it loads the slot and popup prefabs and reads the
 * change cooldown from GameConfig row 85. It then subscribes to the title-list and set-title
 * events and asks the server for titles while a loading indicator shows. The first title-list
 * event fills the king panel (title 1) and one slot per Title table row, using OfficialArrPos for
 * IDs 101–199 and PrisonerArrPos for IDs above 200, with holder data merged in from
 * Game.MiracleMgr.MiracleNameList. A change enters through changerName, which records the pending
 * change in Game.MiracleMgr.changName and opens a confirmation box; onClicks checks the cooldown
 * and sends the request, and SetChangeInfo applies the server's reply to the slots and to the
 * shared list.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MiracleNameUI : ComponentBase
{
    public UILabel OfficialTitle;   //文官称号
    public UILabel PrisonerTitle;   //将军称号

    /// <summary>
    /// King panel for title 1; InitKingInfo fills it, and SingleInfo shows it only when
    /// Game.MiracleMgr.IsOtherInfo is 0.
    /// </summary>
    public MiracleNameKing miracleKing;

    int _playerType = 0;		  /// 放的名字种类
    [SerializeField]
    public GameObject[] OfficialArrPos;
    [SerializeField]
    public GameObject[] PrisonerArrPos;

    /// <summary>
    /// Both prefabs are loaded in OnEnable; SingleInfo uses the small one when IsOtherInfo is 1 and
    /// the big one otherwise.
    /// </summary>
    private GameObject miracleSingPre;			/// 百人称号单个预制
    private GameObject miracleMinSingPre;        /// 百人称号单个缩小预制

    /// <summary>
    /// Slots are kept in creation order; GetChangeInfo searches these lists by titleId to find the
    /// slot a server reply refers to.
    /// </summary>
    public List<MiracleSinglePre> OfficialInfoList;
    public List<MiracleSinglePre> PrisonerInfoList;

    MiracleSinglePre _oldMiracleSingle;		/// 原称号位置
    MiracleSinglePre _newMiracleSingle;		/// 新称号位置

    Vector3 _Offical;
    Vector3 _Prisoner;

    /// <summary>
    /// Popup prefabs and their instances: SingleInfo creates the instances once under parent,
    /// onClicks hides them and CloseBtn destroys them.
    /// </summary>
    public GameObject noPlayerInfoPre;
    public GameObject PlayerInfoPre;
    public GameObject parent;
    public MiracleChangeInfo noPlayerInfo;
    public MiracleChangeInfo PlayerInfo;

    MiracleSingInfo _nowChangeNameInfo;				/// 目前改变信息

    /// <summary>
    /// Set in Start, so it stays null until this component has run its first frame.
    /// </summary>
    public static MiracleNameUI Single;

    public UIScrollView scrollView;

    void Start() {
        Single = this;
    }
    /// <summary>
    /// Reset on each enable, so the slots are built only on the first title-list event after
    /// opening; later events only reset the scroll view.
    /// </summary>
    bool IsOnce = true;
    void OnEnable()
    {
        IsOnce = true;
        // Prefabs are reloaded on every enable; SingleInfo instantiates from them.
        miracleSingPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleSingleBig", false, true);
        miracleMinSingPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleSingleMin", false, true);
        // parent is filled in only when unset; both info popups are created under it.
        if (parent == null)
        {
            parent = WorldUIMain.Instance.CenterCityUI;
        }
        noPlayerInfoPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleNoPlayerInfoPop", false, true);
        PlayerInfoPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiraclePlayerInfoPop", false, true);
        var line = ExlDataMgr.GameConfig.GetRowById(85);	/// 配置说明 GameConfig--ID=85 改cd时间
		// NameCD is used as seconds: it is added to server milliseconds / 1000 for list entries
		// and multiplied by 1000 for a slot's nameCD. A non-numeric Arg1 makes int.Parse throw
		// here.
		NameCD = int.Parse(line.GetRowField(ExlField_GameConfig.Arg1).ToString());
		
        // The two handlers added here are removed in OnDisable, so repeated opening and closing
        // does not stack them.
        Game.Instance.OnMiracleTitleListEvt += InitMiracleNameInfo;
        Game.Instance.SetTitleSuccess += SetChangeInfo;
        GameSendMsg.C2SGetTitles();
        // The loading indicator stays up until InitMiracleNameInfo closes it on the first
        // title-list event.
        LittleLoading.Open(3);
    }

    void OnDisable()
    {
        Game.Instance.OnMiracleTitleListEvt -= InitMiracleNameInfo;
        Game.Instance.SetTitleSuccess -= SetChangeInfo;
    }

    /// <summary>
    /// Handler for the title-list event.
    /// </summary>
    void InitMiracleNameInfo()
    {
        if (IsOnce)
        {
            IsOnce = false;
            LittleLoading.Close();
            SingleInfo();
        }

        // The scroll reset goes through CallDelay with zero delay instead of running inline.
        CallDelay(() =>
        {
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }

        }, 0f);
    }


    void InitKingInfo(ExlRow line)
    {
		// Text 7012 labels the king panel.
		miracleKing.UiTitle.text = ExlDataMgr.GetText(7012);

        // All five king widgets are hidden first, and only those that apply are shown again, so
        // nothing from a previous state stays visible.
        if (miracleKing.ServeName.gameObject.activeSelf)
        {
            miracleKing.ServeName.gameObject.SetActive(false);
        }
        if (miracleKing.PlayerName.gameObject.activeSelf)
        {
            miracleKing.PlayerName.gameObject.SetActive(false);
        }
        if (miracleKing.AillName.gameObject.activeSelf)
        {
            miracleKing.AillName.gameObject.SetActive(false);
        }
        if (miracleKing.Search.gameObject.activeSelf)
        {
            miracleKing.Search.gameObject.SetActive(false);
        }
        if (miracleKing.State.gameObject.activeSelf)
        {
            miracleKing.State.gameObject.SetActive(false);
        }

        // A non-null MiracleKingInfo means the king title is held; IsOpenName marks the panel as
        // occupied.
        if (Game.MiracleMgr.MiracleKingInfo != null)
        {
            miracleKing.miracleSingInfo.IsOpenName = true;
            if (!miracleKing.PlayerName.gameObject.activeSelf)
            {
                miracleKing.PlayerName.gameObject.SetActive(true);
            }
            // The alliance tag is shown in brackets before the role name, as in "(TAG)Name".
            if (Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceTag != null)
            {
                miracleKing.PlayerName.text = "(" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceTag + ")" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleName;
            }
            else
            {
                miracleKing.PlayerName.text = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleName;
            }
            if (!miracleKing.AillName.gameObject.activeSelf)
            {
                miracleKing.AillName.gameObject.SetActive(true);
            }
            miracleKing.AillName.text = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceName;
            miracleKing.SetHeadIcon("Textures/HeadIcons/" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatar);
            GameDebug.Log("=== MiracleNameUI MiracleKingInfo avatarCustom====" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatarCustom);
            miracleKing.SetAvatarHeadIcon("Textures/HeadIcons/" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatar, Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatarCustom);
            // State and Search are shown only when the local player's own title is 1.
            if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
            {
                if (!miracleKing.State.gameObject.activeSelf)
                {
                    miracleKing.State.gameObject.SetActive(true);
                }
                if (!miracleKing.Search.gameObject.activeSelf)
                {
                    miracleKing.Search.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // With no king, the panel is marked vacant and SetKing is called instead.
            miracleKing.miracleSingInfo.IsOpenName = false;
            miracleKing.SetKing();
        }
    }

    /// <summary>
    /// Walks the Title table in row order and sorts each row by ID into the king panel or one of
    /// the two slot arrays. Afterwards it creates the two popups if they are missing.
    /// </summary>
    void SingleInfo()
    {
        int OfficialNums = 0;
        int PrisonerNums = 0;
        int TitleCount = ExlDataMgr.Title.GetRowCount();

        for (int i = 0; i < TitleCount; i++)
        {
			ExlRow line = ExlDataMgr.Title.GetRowByIndex(i);
            // A null row ends the whole method, so the popups below are not created either.
            if (line == null)
            {
                return;
            }
            int titleID = (int)line.GetRowField(ExlField_Title.TitleID);
            switch (titleID)
            {
                // The king panel is filled only when IsOtherInfo is 0.
                case 1:
                    {
                        if (Game.MiracleMgr.IsOtherInfo == 0)
                        {
                            miracleKing.gameObject.SetActive(true);
                            miracleKing.miracleSingInfo = SetInfoStract(1, line);
                            InitKingInfo(line);
                        }
                    }
                    break;
                default:
                    {
                        // IDs 101–199 are official titles, marked with isOff true. ID 200 and IDs
                        // 2–100 get no slot.
                        if (titleID > 100 && titleID < 200)
                        {
                            MiracleSingInfo miracleSingInfo = SetInfoStract(titleID, line);
                            miracleSingInfo.playerID = 0;
                            miracleSingInfo.isOff = true;
                            MiracleSinglePre miracleSinglePre;
                            // An existing MiracleSinglePre under the anchor is reused, so
                            // reopening fills the same objects. Only a missing one is
                            // instantiated, small when IsOtherInfo is 1 and big otherwise.
                            if (Game.MiracleMgr.IsOtherInfo == 1)
                            {
                                miracleSinglePre = OfficialArrPos[OfficialNums].GetComponentInChildren<MiracleSinglePre>();
                                if (miracleSinglePre == null)
                                {
                                    miracleSinglePre = NGUITools.AddChild(OfficialArrPos[OfficialNums].gameObject, miracleMinSingPre).GetComponent<MiracleSinglePre>();
                                }
                            }
                            else
                            {
                                miracleSinglePre = OfficialArrPos[OfficialNums].GetComponentInChildren<MiracleSinglePre>();
                                if (miracleSinglePre == null)
                                {
                                    miracleSinglePre = NGUITools.AddChild(OfficialArrPos[OfficialNums].gameObject, miracleSingPre).GetComponent<MiracleSinglePre>();
                                }
                            }
                            // Zeroing localPosition keeps the slot on its anchor.
                            miracleSinglePre.gameObject.transform.localPosition = Vector3.zero;
                            SetNameInfo(miracleSinglePre, miracleSingInfo);
                            OfficialInfoList.Add(miracleSinglePre);
                            // OfficialArrPos must have at least as many entries as there are
                            // official rows, since this counter indexes it.
                            OfficialNums++;
                        }
                        // IDs above 200 go to the prisoner anchors with isOff false, following the
                        // same reuse-or-create steps; PrisonerArrPos must be long enough for them.
                        if (titleID > 200)
                        {
                            MiracleSingInfo miracleSingInfo = SetInfoStract(titleID, line);
                            miracleSingInfo.playerID = 0;
                            miracleSingInfo.isOff = false;
                            MiracleSinglePre miracleSinglePre;
                            if (Game.MiracleMgr.IsOtherInfo == 1)
                            {
                                miracleSinglePre = PrisonerArrPos[PrisonerNums].GetComponentInChildren<MiracleSinglePre>();
                                if (miracleSinglePre == null)
                                {
                                    miracleSinglePre = NGUITools.AddChild(PrisonerArrPos[PrisonerNums].gameObject, miracleMinSingPre).GetComponent<MiracleSinglePre>();
                                }
                            }
                            else
                            {
                                miracleSinglePre = PrisonerArrPos[PrisonerNums].GetComponentInChildren<MiracleSinglePre>();
                                if (miracleSinglePre == null)
                                {
                                    miracleSinglePre = NGUITools.AddChild(PrisonerArrPos[PrisonerNums].gameObject, miracleSingPre).GetComponent<MiracleSinglePre>();
                                }
                            }
                            miracleSinglePre.gameObject.transform.localPosition = Vector3.zero;
                            SetNameInfo(miracleSinglePre, miracleSingInfo);
                            PrisonerInfoList.Add(miracleSinglePre);
                            PrisonerNums++;
                        }
                    }
                    break;
            }
        }
        // Popups are created only if missing; CloseBtn destroys and nulls them, so the next open
        // creates fresh ones.
        if (noPlayerInfo == null)
        {
            noPlayerInfo = NGUITools.AddChild(parent, noPlayerInfoPre).GetComponent<MiracleChangeInfo>();
            noPlayerInfo.gameObject.SetActive(false);
        }
        if (PlayerInfo == null)
        {
            PlayerInfo = NGUITools.AddChild(parent, PlayerInfoPre).GetComponent<MiracleChangeInfo>();
            PlayerInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hands the data to the slot and lets the slot redraw itself.
    /// </summary>
    void SetNameInfo(MiracleSinglePre singleObj, MiracleSingInfo singleInfo)
    {
        singleObj.miracleSingInfo = singleInfo;
        singleObj.SetInfo();
    }
    MiracleSingInfo SetInfoStract(int titleID, ExlRow line = null)
    {
        return SetOftenData(titleID, line);
    }

    /// <summary>
    /// Builds a slot's data from the Title row, then overlays holder data from every
    /// MiracleNameList entry with the same title, so with duplicates the last entry wins. line must
    /// be non-null despite its default, because its fields are read directly.
    /// </summary>
    MiracleSingInfo SetOftenData(int titleID,ExlRow line = null)
    {
        MiracleSingInfo miracleSingInfo = new MiracleSingInfo();
        miracleSingInfo.line = line;
        miracleSingInfo.titleId = titleID;
        miracleSingInfo.playerName = null;
        miracleSingInfo.titleName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Title.TitleName).ToString());
        miracleSingInfo.titleInfo = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Title.TitleInfo).ToString());
        miracleSingInfo.titleSort = line.GetRowField(ExlField_Title.Array).ToString();
        miracleSingInfo.Res = line.GetRowField(ExlField_Title.Res).ToString();
		
        // Starts as vacant; it becomes open only if a matching list entry has a non-zero roleId.
        miracleSingInfo.IsOpenName = false;
        if (Game.MiracleMgr.MiracleNameList != null)
        {
            for (int i = 0; i < Game.MiracleMgr.MiracleNameList.Count; i++)
            {

                if (titleID == Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.title)
                {
                    // roleId 0 means nobody holds the title, so only the cooldown is copied. The
                    // shared entry's MiracleSingleTime is also set to the server cd, which
                    // onClicks later compares against.
                    if (Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleId == 0)
                    {
                        miracleSingInfo.IsOpenName = false;
                        miracleSingInfo.nameCD = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.cd;

                        Game.MiracleMgr.MiracleNameList[i].MiracleSingleTime = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.cd;
                    }
                    else
                    {
                        miracleSingInfo.IsOpenName = true;
                        miracleSingInfo.roleId = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleId;
                        // Res switches from the table icon to the holder's avatar path; UploadRes
                        // carries the custom avatar.
                        miracleSingInfo.Res = "Textures/HeadIcons/" + Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.avatar;
                        miracleSingInfo.UploadRes = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.avatarCustom;
                        if (Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.allianceTag != null && Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.allianceTag != string.Empty)
                        {
                            miracleSingInfo.playerName = "(" + Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.allianceTag + ")" + Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleName;
                        }
                        else
                        {
                            miracleSingInfo.playerName = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleName;
                        }
                        // The long roleId is narrowed to int for playerID.
                        miracleSingInfo.playerID = (int)Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleId;
                        miracleSingInfo.nameCD = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.cd;
                        Game.MiracleMgr.MiracleNameList[i].MiracleSingleTime = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.cd;

                    }
                }
            }
        }

        return miracleSingInfo;
    }
    /// <summary>
    /// 设置称号信息
    /// </summary>
    /// <param name="NameId">Name identifier.</param>
    void SetChangeInfo(int NameId)
    {
        // Handler for the set-title success event. The reported NameId is combined with
        // Game.MiracleMgr.changName, which changerName recorded, to pick a case: unload (NameId 0,
        // handle 0), take or claim (handle 1), or swap (handle 2). A reply that matches none of
        // these leaves the slots unchanged.
        if (NameId == 0 && Game.MiracleMgr.changName.handle == 0)	/// 直接卸载称号
        {
            // The released title's first entry gets its cooldown end set to now in seconds plus
            // NameCD; for example, 5,000,000 ms and NameCD 60 give 5,060. The slot must exist,
            // because the result below is used without a null check.
            GetMircaleName(Game.MiracleMgr.changName.newTitleID, true, Game.GetServerTimeMilliseconds() / 1000 + NameCD);
            //卸载(称号ID：参数1)成功
            GetChangeInfo(Game.MiracleMgr.changName.newTitleID).SetNormalInfo();
        }
        else if (NameId != 0 && Game.MiracleMgr.changName.handle != 0)
        {
            // Take or claim: handle 1, and the reply names the requested title.
            if (Game.MiracleMgr.changName.handle == 1 && NameId == Game.MiracleMgr.changName.newTitleID)
            {
                _newMiracleSingle = GetChangeInfo(Game.MiracleMgr.changName.newTitleID);
                if (_newMiracleSingle != null)
                {
                    // OtherInfo.title is updated so that a later changerName sees the player's new
                    // title.
                    Game.MiracleMgr.OtherInfo.title = NameId;
                    _newMiracleSingle.miracleSingInfo.roleId = Game.MiracleMgr.OtherInfoRoleId;
                    _newMiracleSingle.miracleSingInfo.playerID = Game.MiracleMgr.OtherInfoRoleId;
                    if (!string.IsNullOrEmpty(Game.MiracleMgr.OtherInfo.allianceTag))
                    {
                        _newMiracleSingle.miracleSingInfo.playerName = "(" + Game.MiracleMgr.OtherInfo.allianceTag + ")" + Game.MiracleMgr.OtherInfo.name;
                    }
                    else
                    {
                        _newMiracleSingle.miracleSingInfo.playerName = Game.MiracleMgr.OtherInfo.name;
                    }

                    _newMiracleSingle.miracleSingInfo.IsOpenName = true;
                    _newMiracleSingle.miracleSingInfo.Res = "Textures/HeadIcons/" + Game.MiracleMgr.OtherInfo.avatar;
                    _newMiracleSingle.miracleSingInfo.UploadRes = Game.MiracleMgr.OtherInfo.avatarCustom;
                    // A new list entry records the title with its cooldown end in seconds, while
                    // the slot's nameCD is in milliseconds. For example, NameCD 60 gives now +
                    // 60,000 ms on the slot but now/1000 + 60 in the entry.
                    IMiracleName mtmp = new MiracleNameData();
                    mtmp.MiracleSingleTime = Game.GetServerTimeMilliseconds() / 1000 + NameCD;
                    mtmp.MiracleNameInfo = new PBTitle();
                    _newMiracleSingle.miracleSingInfo.nameCD = Game.GetServerTimeMilliseconds() + (NameCD)*1000;
                    mtmp.MiracleNameInfo.title = Game.MiracleMgr.changName.newTitleID;
                    mtmp.MiracleNameInfo.avatar = Game.MiracleMgr.OtherInfo.avatar;
                    mtmp.MiracleNameInfo.avatarCustom = Game.MiracleMgr.OtherInfo.avatarCustom;
                    // The entry is appended; GetMircaleName and UpDataTimeList act on the first
                    // entry for a title.
                    Game.MiracleMgr.MiracleNameList.Add(mtmp);

                    // After the new slot redraws, the slot for oldTitleID is reset and its entry
                    // starts a cooldown. When the player had no title, oldTitleID is 0, no slot
                    // has that ID, and this step is skipped.
                    _newMiracleSingle.SetChangeInfo();
                    _newMiracleSingle = GetChangeInfo(Game.MiracleMgr.changName.oldTitleID);
                    if (_newMiracleSingle != null)
                    {
                        _newMiracleSingle.SetNormalInfo();
                        GetMircaleName(Game.MiracleMgr.changName.oldTitleID, true, Game.GetServerTimeMilliseconds() / 1000 + NameCD);
                    }
                }
            }
            else if (Game.MiracleMgr.changName.handle == 2 && NameId == Game.MiracleMgr.changName.newTitleID)
            {
                Game.MiracleMgr.OtherInfo.title = NameId;
                _newMiracleSingle = GetChangeInfo(Game.MiracleMgr.changName.newTitleID);
                if (_newMiracleSingle != null)
                {
                    _newMiracleSingle.miracleSingInfo.roleId = Game.MiracleMgr.OtherInfoRoleId;
                    _newMiracleSingle.miracleSingInfo.playerID = Game.MiracleMgr.OtherInfoRoleId;
                    if (!string.IsNullOrEmpty(Game.MiracleMgr.OtherInfo.allianceTag))
                    {
                        _newMiracleSingle.miracleSingInfo.playerName = "(" + Game.MiracleMgr.OtherInfo.allianceTag + ")" + Game.MiracleMgr.OtherInfo.name;
                    }
                    else
                    {
                        _newMiracleSingle.miracleSingInfo.playerName = Game.MiracleMgr.OtherInfo.name;
                    }
                    _newMiracleSingle.miracleSingInfo.IsOpenName = true;
                    _newMiracleSingle.miracleSingInfo.Res = "Textures/HeadIcons/" + Game.MiracleMgr.OtherInfo.avatar;
                    _newMiracleSingle.miracleSingInfo.UploadRes = Game.MiracleMgr.OtherInfo.avatarCustom;

                    IMiracleName mtmp = new MiracleNameData();
                    mtmp.MiracleNameInfo = new PBTitle();
                    mtmp.MiracleSingleTime = Game.GetServerTimeMilliseconds() / 1000 + NameCD;
                    mtmp.MiracleNameInfo.title = Game.MiracleMgr.changName.newTitleID;
                    mtmp.MiracleNameInfo.avatar = Game.MiracleMgr.OtherInfo.avatar;
                    mtmp.MiracleNameInfo.avatarCustom = Game.MiracleMgr.OtherInfo.avatarCustom;
                    // Unlike the take case, the first list entry for the old title is removed
                    // before the new one is added. The GetMircaleName call below then updates only
                    // another entry for the old title, if one remains.
                    UpDataTimeList(Game.MiracleMgr.changName.oldTitleID);
                    Game.MiracleMgr.MiracleNameList.Add(mtmp);


                    _newMiracleSingle.SetChangeInfo();
                    _newMiracleSingle = GetChangeInfo(Game.MiracleMgr.changName.oldTitleID);
                    if (_newMiracleSingle != null)
                    {
                        _newMiracleSingle.SetNormalInfo();
                        GetMircaleName(Game.MiracleMgr.changName.oldTitleID, true, Game.GetServerTimeMilliseconds() / 1000 + NameCD);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 通过ID返回新的称号ID
    /// </summary>
    /// <returns>The change info.</returns>
    /// <param name="_NameId">Name identifier.</param>
    MiracleSinglePre GetChangeInfo(int _NameId)
    {
        // Returns the slot whose titleId equals the ID, with the last match winning, or null when
        // none matches.
        int nameId = _NameId;
        MiracleSinglePre miracleSingle = null;

        // ID 200 is searched in the prisoner list, though SingleInfo creates no slot for it.
        if (nameId >= 200)		///>200 代表小兵列表
        {
            for (int i = 0; i < PrisonerInfoList.Count; i++)
            {
                if (PrisonerInfoList[i].miracleSingInfo.titleId == nameId)
                {
                    miracleSingle = PrisonerInfoList[i];
                }
            }
        }
        else		/// < 200 代表官军列表
        {
            for (int i = 0; i < OfficialInfoList.Count; i++)
            {
                if (OfficialInfoList[i].miracleSingInfo.titleId == nameId)
                {
                    miracleSingle = OfficialInfoList[i];
                }
            }
        }

        return miracleSingle;
    }

    /// <summary>
    /// InitKingInfo shows the Search widget only when the local player's title is 1.
    /// </summary>
    public void SearchBt()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/PlayerAddAllianceSearchPanel/PlayerAddAllianceSearchPanel", 0);
    }
    /// <summary>
    /// While the icon is pressed, text 7017 is shown as a tip at a fixed offset; RelaseIcon closes
    /// it.
    /// </summary>
    public void PressIcon()
    {
        DesTipMgr.OnenTip("", ExlDataMgr.GetText(7017), this.gameObject, new Vector3(-250, 240, 0));
    }
    public void RelaseIcon()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Dialog state filled by changerName and read by SetName and onClicks: the format text, up to
    /// three arguments, and the roleId, titleID and name sent with C2SSetTitle.
    /// </summary>
    string ReplaceName;
    string UnloadName;
    string AwardNullName;
    string AwardReName;
    int titleID;
    long roleId;
    string ShowUiText;
    string arg1;
    string arg2;
    string arg3;
    /// <summary>
    /// Cooldown in seconds, read in OnEnable.
    /// </summary>
    int NameCD;
    /// <summary>
    /// 改变名字
    /// </summary>
    /// <param name="miracleSingInfo">Miracle sing info.</param>
    public void changerName(MiracleSingInfo miracleSingInfo)
    {
        // Texts 7013–7016 are the format strings. With IsOtherInfo 1 the case depends on the slot
        // and the player's current title: a held slot while the player has no title is a take
        // (handle 1, 3 args); the player's own title is an unload (handle 0); another title is a
        // swap (handle 2, 2 args); and a vacant slot is a claim (handle 1). Otherwise the slot's
        // holder is unloaded.
        ReplaceName = ExlDataMgr.GetText(7013);
        UnloadName = ExlDataMgr.GetText(7014);
        AwardNullName = ExlDataMgr.GetText(7015);
        AwardReName = ExlDataMgr.GetText(7016);
        // miracleSingInfo must be non-null, because its fields are read below.
        _nowChangeNameInfo = miracleSingInfo;
        if(Game.MiracleMgr.IsOtherInfo ==1)
        {
            if (_nowChangeNameInfo.IsOpenName)  //替换称号  已被领取
            {
                // A granted title being taken by someone without a title: three-argument text with
                // current holder, title and new holder. oldTitleID is the player's title, 0 here.
                if (Game.MiracleMgr.OtherInfo.title == 0) 			///没称号
                {
                    ShowUiText = AwardReName;
                    arg1 = _nowChangeNameInfo.playerName;
                    arg2 = ExlField_Title.GetTitleName(_nowChangeNameInfo.titleId);
                    arg3 = Game.MiracleMgr.OtherInfo.name;
                    roleId = Game.MiracleMgr.OtherInfoRoleId;
                    titleID = _nowChangeNameInfo.titleId;
                    // This is the class's string field sent with the request, not
                    // Game.MiracleMgr.changName.
                    changName = Game.MiracleMgr.OtherInfo.name;
                    
                    /// 处理handle 改变状态类型
                    Game.MiracleMgr.changName.handle = 1;
                    Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
                    Game.MiracleMgr.changName.oldTitleID = Game.MiracleMgr.OtherInfo.title;
                    Game.MiracleMgr.changName.roleID = Game.MiracleMgr.OtherInfoRoleId;
                    /// 设置不同处理方式
                    SetName(3);
                }
                else if (Game.MiracleMgr.OtherInfo.title == _nowChangeNameInfo.titleId) 		///称号ID于称号自己相同
                {
                    // Own title: unload it. titleID 0 in the request means no title, and
                    // _changeType 1 lets onClicks skip the cooldown check.
                    ShowUiText = UnloadName;
                    arg1 = _nowChangeNameInfo.titleName;
                    roleId = Game.MiracleMgr.OtherInfoRoleId;
                    titleID = 0;

                    /// 处理handle 改变状态类型
                    Game.MiracleMgr.changName.handle = 0;
                    Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
					// newTitleID is the title that SetChangeInfo's unload branch later resets.
					Game.MiracleMgr.changName.oldTitleID = _nowChangeNameInfo.titleId;
                    Game.MiracleMgr.changName.roleID = Game.MiracleMgr.OtherInfoRoleId;
                    changName = Game.MiracleMgr.OtherInfo.name;
                    _changeType = 1;
                    ///设置不同处理方式
                    SetName(1);
                }
                else if (Game.MiracleMgr.OtherInfo.title != 0 && Game.MiracleMgr.OtherInfo.title != _nowChangeNameInfo.titleId) 			///称号ID于别的称号不相同
                {
                    // Swap dialog: two arguments, the current title name and the target title
                    // name.
                    ShowUiText = ReplaceName;
                    arg1 = ExlField_Title.GetTitleName(Game.MiracleMgr.OtherInfo.title);
                    arg2 = ExlField_Title.GetTitleName(_nowChangeNameInfo.titleId);
                    roleId = Game.MiracleMgr.OtherInfoRoleId;
                    titleID = _nowChangeNameInfo.titleId;

                    /// 处理handle 改变状态类型
                    Game.MiracleMgr.changName.handle = 2;
                    Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
                    Game.MiracleMgr.changName.oldTitleID = Game.MiracleMgr.OtherInfo.title;
                    Game.MiracleMgr.changName.roleID = Game.MiracleMgr.OtherInfoRoleId;
                    changName = Game.MiracleMgr.OtherInfo.name;
                    ///设置不同处理方式
                    SetName(2);
                }
            }
            else 				/// 领取称号
            {
                // Vacant slot: claimed with handle 1, like a take. If the player already has a
                // title, oldTitleID carries it and SetChangeInfo resets that slot.
                ShowUiText = AwardNullName;
                arg1 = _nowChangeNameInfo.titleName;
                roleId = Game.MiracleMgr.OtherInfoRoleId;
                titleID = _nowChangeNameInfo.titleId;

                /// 领取称号，也在变换模式下
                Game.MiracleMgr.changName.handle = 1;
                Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
                Game.MiracleMgr.changName.oldTitleID = Game.MiracleMgr.OtherInfo.title;
                Game.MiracleMgr.changName.roleID = Game.MiracleMgr.OtherInfoRoleId;
                changName = Game.MiracleMgr.OtherInfo.name;
                ///设置不同处理方式
                SetName(1);
            }
        }
        else
        {
            // Outside IsOtherInfo 1, the slot's current holder, identified by the slot's roleId,
            // is unloaded. oldTitleID is left as it was, and changName carries the title name.
            ShowUiText = UnloadName;
            arg1 = _nowChangeNameInfo.titleName;
            titleID = 0;
            roleId = _nowChangeNameInfo.roleId;

            /// 处理handle 改变状态类型
            Game.MiracleMgr.changName.handle = 0;
            Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
            changName = _nowChangeNameInfo.titleName;
            _changeType = 1;
            SetName(1);
        }
    }
	
	//当点击卸载称号的时入场购物cd轻判定，为零才打开卸载界面
	int _changeType = 0;
	
    /// <summary>
    /// argnums is the number of arguments formatted into ShowUiText, and other values show nothing.
    /// The text must have no higher placeholder index than the arguments given, or string.Format
    /// throws FormatException. Every dialog routes its callback to onClicks.
    /// </summary>
    public void SetName(int argnums)
    {
        if (argnums == 1)
        {
            MessageCase mc = new MessageCase();
            mc.Show(string.Format(ShowUiText, arg1), WorldUIMain.Instance.CenterCityUI, (obj) => onClicks(obj));
        }
        else if (argnums == 2)
        {
            MessageCase mc = new MessageCase();
            mc.Show(string.Format(ShowUiText, arg1, arg2), WorldUIMain.Instance.CenterCityUI, (obj) => onClicks(obj));
        }
        else if (argnums == 3)
        {
            MessageCase mc = new MessageCase();
            mc.Show(string.Format(ShowUiText, arg1, arg2, arg3), WorldUIMain.Instance.CenterCityUI, (obj) => onClicks(obj));
        }
    }

    /// <summary>
    /// Callback of the confirmation: hides both popups, then sends C2SSetTitle unless the target
    /// title is still cooling down.
    /// </summary>
    void onClicks(object obj)
    {
        if (noPlayerInfo != null)
        {
            if (noPlayerInfo.gameObject.activeSelf)
            {
                noPlayerInfo.gameObject.SetActive(false);
            }
        }
        if (PlayerInfo != null)
        {
            if (PlayerInfo.gameObject.activeSelf)
            {
                PlayerInfo.gameObject.SetActive(false);
            }
        }

        long time = 0;
        IMiracleName miraMsg = null;
        // The cooldown is looked up on the target title's first list entry.
        miraMsg = GetMircaleName(Game.MiracleMgr.changName.newTitleID);
        if (miraMsg == null)
        {
            time = 0;
        }
        else
        {
            // Remaining seconds: for example, MiracleSingleTime 5,060 with server time 5,000,000
            // ms (5,000 s) gives 60.
            long end = Game.GetServerTimeMilliseconds() / 1000;
            time = miraMsg.MiracleSingleTime - end;
        }
        // The request is sent when there is no entry, the cooldown has run out, or the action is
        // an unload; otherwise message -16026 shows the remaining time.
        if (miraMsg == null || time <= 0 || _changeType == 1)
        {
            GameSendMsg.C2SSetTitle(0, roleId, changName, titleID);
			// _changeType is cleared only on this sending path.
			_changeType = 0;
        }
        else
        {
            // time is positive on this path; it is cast to int for the formatter.
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16026,false,DateTimeExtend.ToSmartTimeFormatString(Mathf.Abs((int)time)));
        }
    }

    string changName;
    public void CloseBtn()
    {
        // Popups are destroyed immediately and their references cleared, so SingleInfo creates new
        // ones on the next open.
        if (noPlayerInfo != null)
        {
            DestroyImmediate(noPlayerInfo.gameObject);
            noPlayerInfo = null;
        }
        if (PlayerInfo != null)
        {
            DestroyImmediate(PlayerInfo.gameObject);
            PlayerInfo = null;
        }
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    /// <summary>
    /// Removes only the first entry for the title; does nothing if the list is null or has no such
    /// entry.
    /// </summary>
    void UpDataTimeList(int indexID)
    {
        if (Game.MiracleMgr.MiracleNameList != null)
        {
            for (int i = 0; i < Game.MiracleMgr.MiracleNameList.Count; i++)
            {
                if (Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.title == indexID)
                {
                    Game.MiracleMgr.MiracleNameList.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Returns the first list entry for the title, or null when the list is null, empty or has no
    /// match. With isUpdateTime true it also overwrites that entry's MiracleSingleTime with time,
    /// in seconds, which is how SetChangeInfo starts a cooldown.
    /// </summary>
    IMiracleName GetMircaleName(int IndexID, bool isUpdateTime = false, long time = 0)
    {
        IMiracleName mtmp = null;
        if (Game.MiracleMgr.MiracleNameList != null && Game.MiracleMgr.MiracleNameList.Count > 0)
        {
            for (int i = 0; i < Game.MiracleMgr.MiracleNameList.Count; i++)
            {
                if (Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.title == IndexID)
                {
                    if (isUpdateTime)
                    {
                        Game.MiracleMgr.MiracleNameList[i].MiracleSingleTime = time;
                    }
                    mtmp = Game.MiracleMgr.MiracleNameList[i];
                    break;
                }
            }
        }
        return mtmp;
    }
}
