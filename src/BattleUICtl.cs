/*
 * Drives the battle screen's heads-up display for both sides: portraits, ship level and quality
 * frame, life bars with damage effects, the fight counter, the skip button, play speed, and a
 * short pop-up naming the acting plane on either side. Battle code reaches it through the static
 * Instance set in Awake and pushes data in through the public setters. CV, pirate and stage rows
 * are read from ExlDataMgr tables and turned into the same level, quality and icon calls. Each
 * portrait remembers its role id and default icon path so a later avatar reply from Game can
 * replace the image. Pop-ups and effect objects are shown, then hidden again by delayed Invoke
 * calls.
 */
using System;
using UnityEngine;

public class BattleUICtl : MonoBehaviour
{
    public UITexture TexAttackRoleIcon = null;
    public UITexture TexDefenseRoleIcon = null;
    public UILabel LabelAttackShipLevel = null;
    public UILabel LabelDefenseShipLevel = null;
    public UILabel LabelFightNum = null;
    public UIProgressBar BarAttackRoleLife = null;
    public UIProgressBar BarDefenseRoleLife = null;
    public UISprite SpriteAttackRoleLevel = null;
    public UISprite SpriteDefenseRoleLevel = null;
    /// <summary>
    /// Lookup table from a quality string to a sprite name, searched in array order by
    /// GetSpriteNameByQuality.
    /// </summary>
    public LevelSprite[] LevelSpritesName = null;
    public GameObject GoButtonSkip = null;

    public GameObject PlaySpeed1Spite;   //显示为1倍播放的图片
    public GameObject PlaySpeed2Spite;   //显示为2倍播放的图片

    public BattleUIPersonItem[] LeftBottomPersons = null;
    public BattleUIPersonItem[] RightTopPersons = null;

    public UILabel LeftBottomName;
    public UILabel RightTopName;
    public UISprite LeftBottomNameBG;
    public UISprite RightTopNameBG;

    public UITexture LeftBottomPlane;
    public UITexture RightTopPlane;

    /// <summary>
    /// Each entry pairs a life threshold with an animation; the life setters pick the first entry,
    /// in array order, whose Life exceeds the new ratio.
    /// </summary>
    public PlayRoleLifeAnim[] AttackRoleAnimCtrlList;
    public PlayRoleLifeAnim[] DefenseRoleAnimCtrlList;
    private TweenPosition _TweenAttackMark = null;
    private TweenPosition _TweenPlaneName = null;
    private float TweenAttackMarkDuration = -10.0f;
    private float TweenPlaneNameDuration = -10.0f;
    public float PlaneNameDisTime = 0.02f;
    private int _PlaneNameIndex = -1;

    private bool _PlaneNameDisBegin = false;
    private string _BottomPlaneName;

    /// <summary>
    /// Last life ratios passed to SetAttackShipLife and SetDefenseShipLife, kept static so they can
    /// be read without the instance; Start resets both to 0.
    /// </summary>
    public static float AttackSilder;
    public static float DefenseSilder;
    public string UploadPhoto
    {
        get { return _uploadPhoto; }
    }
    /// <summary>
    /// Avatar path from the latest avatar reply that matched the attacker's role id; only the
    /// attacker side writes it.
    /// </summary>
    private string _uploadPhoto = string.Empty;
    /// <summary>
    /// Role ids and default icon paths of the two portraits, stored by the icon setters so
    /// s2cGetUploadPhotoDSuccess can match a reply to a side and keep the default icon as the
    /// fallback.
    /// </summary>
    private long leftBottomRoleId;
    private long rightTopRoleId;
    private string leftBottomIconPath = string.Empty;
    private string rightTopIconPath = string.Empty;

    private void Awake()
    {
        // Each Awake overwrites the static instance, so Instance returns the most recently
        // awakened component.
        _Instance = this;
    }
    void Start()
    {

        // The speed is read from the cache first. When the cache returns -1 it is read from
        // PlayerPrefs instead, which yields 0 for a missing key, and that value is then written to
        // the cache.
        BattleSceneCtl.Instance.PlaySpeed = (float)Singleton<CacheDataManager>.Instance.GetCacheDoubleData(BattleSceneCtl.PlaySpeedName);
        if (BattleSceneCtl.Instance.PlaySpeed == -1)
        {
            BattleSceneCtl.Instance.PlaySpeed = PlayerPrefs.GetFloat(BattleSceneCtl.PlaySpeedName);
            Singleton<CacheDataManager>.Instance.SaveCacheDoubleData(BattleSceneCtl.PlaySpeedName, BattleSceneCtl.Instance.PlaySpeed);
        }
        // The stored value is inverted here and flipped back by OnClickSpeed2Time, which also sets
        // the speed sprites. For example, a stored 2 becomes 1 and then 2 again, while a stored 0
        // or 1 becomes 2 and then 1, so any value above 1 ends at 2 and any other value ends at 1.
        BattleSceneCtl.Instance.PlaySpeed = (BattleSceneCtl.Instance.PlaySpeed > 1f) ? 1f : 2f;
        this.OnClickSpeed2Time();

        DefenseSilder = 0f;
        AttackSilder = 0f;

        // Both plane-name labels start hidden; SetBottomPlaneName and SetTopPlaneName show them
        // for about a second.
        if (RightTopName != null)
        {
            RightTopName.gameObject.SetActive(false);
        }
        if (LeftBottomName != null)
        {
            LeftBottomName.gameObject.SetActive(false);
        }

    }

    void OnEnable()
    {
        // The handler is added on enable and removed on disable, so a disabled HUD stops receiving
        // avatar replies through Game's event.
        Singleton<Game>.Instance.OnS2CGetUploadPhotoEvent += s2cGetUploadPhotoDSuccess;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CGetUploadPhotoEvent -= s2cGetUploadPhotoDSuccess;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public static BattleUICtl Instance
    {
        get { return _Instance; }
    }

    private static BattleUICtl _Instance = null;

    //设置攻击方人物半头像和guid
    private void SetAttackRoleIcon(long roleId, string iconPath, string uploadIconPath = "")
    {
        // The id and path are stored before the null check, so an avatar reply can still be
        // matched even when no texture is assigned.
        leftBottomRoleId = roleId;
        leftBottomIconPath = iconPath;

        if (TexAttackRoleIcon != null)
        {
            // The default icon is assigned first, then SetImage is given that same default
            // together with the uploaded avatar path.
            TexAttackRoleIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);

            Game.HeadImageDownAndLoadMgr.SetImage(TexAttackRoleIcon, iconPath, uploadIconPath);
        }
    }
    //设置防守方人物半头像
    private void SetDefenseRoleIcon(long roleId, string iconPath, string uploadIconPath = "")
    {
        rightTopRoleId = roleId;
        rightTopIconPath = iconPath;

        if (TexDefenseRoleIcon != null)
        {
            TexDefenseRoleIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);

            Game.HeadImageDownAndLoadMgr.SetImage(TexDefenseRoleIcon, iconPath, uploadIconPath);
        }
    }
    //获取头像协议
    private void s2cGetUploadPhotoDSuccess(net_pb.S2CRoleAvatar info)
    {

        // The attacker side is checked first, so if both sides carry the same role id, only the
        // attacker portrait is updated from the reply.
        if (leftBottomRoleId == info.roleId)
        {
            _uploadPhoto = info.avatarCustom;
            if (TexAttackRoleIcon != null)
            {
                Game.HeadImageDownAndLoadMgr.SetImage(TexAttackRoleIcon, leftBottomIconPath, info.avatarCustom);
            }
        }
        else if (rightTopRoleId == info.roleId && TexDefenseRoleIcon != null)
        {
            Game.HeadImageDownAndLoadMgr.SetImage(TexDefenseRoleIcon, rightTopIconPath, info.avatarCustom);
        }
    }

    public void SetAttackShipLevel(int level)
    {
        if (LabelAttackShipLevel != null)
        {
            // Text 159 from the string table is used as the prefix before the number on both
            // sides.
            LabelAttackShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
        }
    }
    public void SetDefenseShipLevel(int level)
    {
        if (LabelDefenseShipLevel != null)
        {
            LabelDefenseShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
        }
    }
    public void SetFightAttackNum(int num)
    {
        if (LabelFightNum != null)
        {
            // Fills string 2000001 with the current fight number and the count of entries in the
            // fight result script.
            LabelFightNum.text = string.Format(ExlDataMgr.GetText(2000001), num.ToString(), Game.S2CFightResult.script.Count.ToString());
        }
        // The skip button is shown from the second fight onward, and this method never hides it
        // again.
        if (num > 1 && !ButtonSkipActive)
        {
            ButtonSkipActive = true;
        }
    }
    private string GetSpriteNameByQuality(string quality)
    {
        // Returns null when the table is missing or has no entry for the quality, and the quality
        // setters assign that null as the sprite name.
        if (LevelSpritesName == null)
        {
            return null;
        }
        foreach (LevelSprite levelSprite in LevelSpritesName)
        {
            if (levelSprite.SQuality == quality)
            {
                return levelSprite.SpriteName;
            }
        }
        return null;
    }
    public void SetAttackRoleQuality(string quality)
    {
        if (SpriteAttackRoleLevel != null)
        {
            SpriteAttackRoleLevel.spriteName = GetSpriteNameByQuality(quality);
        }
    }
    public void SetDefenseRoleQuality(string quality)
    {
        if (SpriteDefenseRoleLevel != null)
        {
            SpriteDefenseRoleLevel.spriteName = GetSpriteNameByQuality(quality);
        }
    }

    public void SetAttackShipLife(float lifeRatio)
    {
        if (BarAttackRoleLife != null)
        {
            BarAttackRoleLife.value = lifeRatio;
        }

        // The ratio is stored even when no bar is assigned, and the damage-effect check runs on
        // every call.
        AttackSilder = lifeRatio;
        SetAttackShipLifeAnimShow(lifeRatio);
    }

    /// <summary>
    /// Holds the effect object last shown by SetAttackShipLifeAnimShow; ShowPlayOver hides
    /// whichever object it refers to when the delayed call fires.
    /// </summary>
    GameObject obj = null;
    public void SetAttackShipLifeAnimShow(float life)
    {
        if (AttackRoleAnimCtrlList == null)
            return;
        for (int i = 0; i < AttackRoleAnimCtrlList.Length; i++)
        {
            // Only the first entry whose Life exceeds the new ratio fires. For example, with Life
            // values 0.3, 0.6 and 0.9 in that order, a ratio of 0.5 skips entry 0 and fires entry
            // 1, which uses the second shake asset.
            if (AttackRoleAnimCtrlList[i].Life > life)
            {

                obj = AttackRoleAnimCtrlList[i].AnimationCtrl.gameObject;
                obj.SetActive(true);
                // The shown effect object is hidden again one second later by ShowPlayOver.
                Invoke("ShowPlayOver", 1f);

                // Entries at index 3 and beyond show their effect without any screen shake.
                if (i == 0)
                {
                    BattleSceneCtl.Instance.ScreenShake("ShakeAsset/shake_zhenping_03");
                }
                else if (i == 1)
                {
                    BattleSceneCtl.Instance.ScreenShake("ShakeAsset/shake_zhenping_02");
                }
                else if (i == 2)
                {
                    BattleSceneCtl.Instance.ScreenShake("ShakeAsset/shake_zhenping_01");
                }
                break;
            }
        }
    }


    void ShowPlayOver()
    {
        obj.SetActive(false);
    }

    public void SetDefenseShipLife(float lifeRatio)
    {
        if (BarDefenseRoleLife != null)
        {
            BarDefenseRoleLife.value = lifeRatio;
        }

        DefenseSilder = lifeRatio;
        SetDefenseShipLifeAnim(lifeRatio);


    }

    /// <summary>
    /// Uses the same threshold rule as the attacker side, but plays the matching animation instead
    /// of toggling an object, and does not shake the screen.
    /// </summary>
    public void SetDefenseShipLifeAnim(float life)
    {
        if (DefenseRoleAnimCtrlList == null)
            return;
        for (int i = 0; i < DefenseRoleAnimCtrlList.Length; i++)
        {
            if (DefenseRoleAnimCtrlList[i].Life > life)
            {
                DefenseRoleAnimCtrlList[i].AnimationCtrl.Play();
                break;
            }
        }
    }

    //设置攻击方的cv信息（id，level，头像）
    public void SetAttackCVBaseInfo(long roleId, int cvId, int level, string avatarCustom)
    {
        // An id of zero or less, or an id with no CV row, leaves the previous level, quality and
        // portrait unchanged.
        if (cvId <= 0)
        {
            return;
        }

        ExlRow _row = ExlDataMgr.CVData.GetRowById(cvId);
        if (_row == null)
        {
            return;
        }

        // Level, quality frame and portrait all come from the one CV row, and the role id is kept
        // for matching avatar replies.
        SetAttackShipLevel(level);
        SetAttackRoleQuality(_row.GetRowField(ExlField_CVData.CVQuality_New).ToString());
        SetAttackRoleIcon(roleId, _row.GetRowField(ExlField_CVData.HeadRes).ToString(), avatarCustom);
    }
    //设置防守方的cv信息
    public void SetDefenseCVBaseInfo(long roleId, int cvId, int level, string avatarCustom)
    {
        Debug.Log(cvId + "cvId");
        if (cvId <= 0)
        {
            return;
        }

        ExlRow _row = ExlDataMgr.CVData.GetRowById(cvId);
        if (_row == null)
        {
            return;
        }

        SetDefenseShipLevel(level);
        SetDefenseRoleQuality(_row.GetRowField(ExlField_CVData.CVQuality_New).ToString());
        SetDefenseRoleIcon(roleId, _row.GetRowField(ExlField_CVData.HeadRes).ToString(), avatarCustom);
    }
    //设置攻击方pirate信息
    public void SetAttackPirateInfo(long roleId, int pirateId)
    {
        if (pirateId <= 0)
        {
            return;
        }
        ExlRow _row = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (_row == null)
        {
            return;
        }

        // Pirates show a table portrait with role id 0 and no uploaded avatar. The level field is
        // parsed with int.Parse, which throws for text that is not a number.
        SetAttackRoleIcon(0, _row.GetRowField(ExlField_PirateData.PirateHead).ToString(), string.Empty);
        SetAttackShipLevel(int.Parse(_row.GetRowField(ExlField_PirateData.CV_LV).ToString()));

        // The same variable is reused for the CV row named by the pirate row. If that row is
        // missing, the icon and level stay set but the quality frame is not updated.
        _row = ExlDataMgr.CVData.GetRowById(int.Parse(_row.GetRowField(ExlField_PirateData.CV_ID).ToString()));
        if (_row == null)
        {
            return;
        }
        SetAttackRoleQuality(_row.GetRowField(ExlField_CVData.CVQuality_New).ToString());
    }
    //设置防守方pirate
    public void SetDefensePirateInfo(long roleId, int pirateId)
    {
        if (pirateId <= 0)
        {
            return;
        }

        // In a PVE battle the id is looked up in the PVE stage table, whose enemy picture, level
        // and CV id take the place of the pirate row fields.
        if (BattleRecordMgr._isPveEnter)
        {
            ExlRow _row = ExlDataMgr.PVESubsection.GetRowById(pirateId);
            if (_row == null)
            {
                return;
            }

            SetDefenseRoleIcon(0, _row.GetRowField(ExlField_PVESubsection.EnemyPicture).ToString(), string.Empty);
            SetDefenseShipLevel(int.Parse(_row.GetRowField(ExlField_PVESubsection.CV_LV).ToString()));

            _row = ExlDataMgr.CVData.GetRowById(int.Parse(_row.GetRowField(ExlField_PVESubsection.CVID).ToString()));
            if (_row == null)
            {
                return;
            }
            SetDefenseRoleQuality(_row.GetRowField(ExlField_CVData.CVQuality_New).ToString());
        }
        else
        {
            ExlRow _row = ExlDataMgr.PirateData.GetRowById(pirateId);
            if (_row == null)
            {
                return;
            }

            SetDefenseRoleIcon(0, _row.GetRowField(ExlField_PirateData.PirateHead).ToString(), string.Empty);
            SetDefenseShipLevel(int.Parse(_row.GetRowField(ExlField_PirateData.CV_LV).ToString()));

            _row = ExlDataMgr.CVData.GetRowById(int.Parse(_row.GetRowField(ExlField_PirateData.CV_ID).ToString()));
            if (_row == null)
            {
                return;
            }
            SetDefenseRoleQuality(_row.GetRowField(ExlField_CVData.CVQuality_New).ToString());
        }
    }

    public bool ButtonSkipActive
    {
        get
        {
            // Reports false when no skip button is assigned, and the setter then does nothing.
            if (GoButtonSkip == null)
            {
                return false;
            }
            return GoButtonSkip.activeSelf;
        }
        set
        {
            if (GoButtonSkip != null)
            {
                GoButtonSkip.SetActive(value);
            }
        }
    }

    public void SetAttackerMark(bool top)
    {
    }
    /// <summary>
    /// 左下角头像飞机Init
    /// </summary>
    /// <param name="gridId"></param>
    /// <param name="planeId"></param>
    /// <param name="level"></param>
    public void InitLeftBottomPerson(int gridId, int planeId, int level)
    {
        // Grid ids on this side are 1-based: grid 1 fills slot 0, and the highest accepted grid
        // equals the array length.
        if (gridId <= 0 || gridId > LeftBottomPersons.Length)
        {
            return;
        }
        if (LeftBottomPersons[gridId - 1] == null)
        {
            return;
        }
        LeftBottomPersons[gridId - 1].Init(gridId, planeId, level);
    }

    /// <summary>
    /// 右上角头像飞机Init
    /// </summary>
    /// <param name="gridId"></param>
    /// <param name="planeId"></param>
    /// <param name="level"></param>
    public void InitRightTopPerson(int gridId, int planeId, int level)
    {
        // Grid ids on this side start after 10: grid 11 fills slot 0 and grid 13 fills slot 2,
        // while a grid id of 10 or less is ignored.
        if (gridId <= 10 || gridId - 10 > RightTopPersons.Length)
        {
            return;
        }
        if (RightTopPersons[gridId - 10 - 1] == null)
        {
            return;
        }
        RightTopPersons[gridId - 10 - 1].Init(gridId, planeId, level);
    }

    /// <summary>
    /// 左下角飞机名字
    /// </summary>
    /// <param name="gridId"></param>
    /// <param name="planeID"></param>
    /// <param name="planeName"></param>
    public void SetBottomPlaneName(int gridId, int planeID, string planeName, string planeIocn)
    {
        if (gridId <= 0 || planeID <= 0) { return; }

        if (LeftBottomPersons == null || LeftBottomPersons.Length == 0) { return; }

        // All of the opposite side's items are hidden first, so only one side's highlight is
        // visible.
        for (int i = 0; i < RightTopPersons.Length; i++)
        {
            if (RightTopPersons[i] == null)
            {
                continue;
            }
            RightTopPersons[i].SetShow(false);
        }

        for (int i = 0; i < LeftBottomPersons.Length; i++)
        {
            if (LeftBottomPersons[i] == null)
            {
                continue;
            }

            // An item matches only when both its stored plane id and grid id agree with the call;
            // every other item on this side is hidden.
            if (planeID == LeftBottomPersons[i].CurPlaneId && gridId == LeftBottomPersons[i].CurGridId)
            {
                LeftBottomPersons[i].SetShow(true);
                if (LeftBottomName!=null)
                {
                    LeftBottomName.gameObject.SetActive(true);
                }
                
                if (LeftBottomName != null)
                {
                    LeftBottomName.text = planeName;
                }
                int Quality = ExlField_AirPlane.GetPlaneQuality(planeID);
                // The name background colour follows the plane's quality from the airplane table.
                LeftBottomNameBG.color = GameAssetCache.GetQualityPlaneBgColor(Quality);
                if (LeftBottomPlane != null)
                {
                    LeftBottomPlane.gameObject.SetActive(true);

                }
                // The path is stored so DownLoadAssetCallback can tell which side a finished
                // download belongs to and load it again into this texture.
                bottompath = planeIocn;
                LeftBottomPlane.mainTexture = GameAssetCache.LoadTexture(planeIocn, true, true, true, true, true, null, DownLoadAssetCallback);

                // Hides the name label and plane picture after one second.
                Invoke("Over", 1.0f);
            }
            else
            {
                LeftBottomPersons[i].SetShow(false);
            }

        }
    }

    void Over()
    {
        if (LeftBottomName != null && LeftBottomName.gameObject.activeSelf)
        {
            LeftBottomName.gameObject.SetActive(false);
        }
        if (LeftBottomPlane != null && LeftBottomPlane.gameObject.activeSelf)
        {
            LeftBottomPlane.gameObject.SetActive(false);
        }
    }
    void Over1()
    {
        if (RightTopName != null && RightTopName.gameObject.activeSelf)
        {
            RightTopName.gameObject.SetActive(false);
        }
        if (RightTopPlane != null && RightTopPlane.gameObject.activeSelf)
        {
            RightTopPlane.gameObject.SetActive(false);
        }
    }
    string bottompath;
    string topPath;
    void DownLoadAssetCallback(string assetName)
    {
        // Paths are compared without regard to case, and the bottom path is checked first, so when
        // both sides share a path only the bottom picture is reloaded.
        if (!string.IsNullOrEmpty(assetName) && bottompath != null && bottompath.ToLower() == assetName.ToLower())
        {
            LeftBottomPlane.mainTexture = GameAssetCache.LoadTexture(bottompath, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        else if (!string.IsNullOrEmpty(assetName) && topPath != null && topPath.ToLower() == assetName.ToLower())
        {
            RightTopPlane.mainTexture = GameAssetCache.LoadTexture(topPath, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
    /// <summary>
    /// 右上角飞机名字
    /// </summary>
    /// <param name="gridId"></param>
    /// <param name="planeID"></param>
    /// <param name="planeName"></param>
    public void SetTopPlaneName(int gridId, int planeID, string planeName, string planeIocn)
    {
        if (gridId <= 0 || planeID <= 0) { return; }

        if (RightTopPersons == null || RightTopPersons.Length == 0) { return; }

        for (int i = 0; i < LeftBottomPersons.Length; i++)
        {
            if (LeftBottomPersons[i] == null)
            {
                continue;
            }
            LeftBottomPersons[i].SetShow(false);
        }

        for (int i = 0; i < RightTopPersons.Length; i++)
        {
            if (RightTopPersons[i] == null)
            {
                continue;
            }

            if (planeID == RightTopPersons[i].CurPlaneId && gridId == RightTopPersons[i].CurGridId)
            {

                RightTopPersons[i].SetShow(true);

                if (RightTopName != null)
                {
                    RightTopName.gameObject.SetActive(true);
                }
                if (RightTopName != null)
                {
                    RightTopName.text = planeName;
                }
                int Quality = ExlField_AirPlane.GetPlaneQuality(planeID);
                RightTopNameBG.color = GameAssetCache.GetQualityPlaneBgColor(Quality);
                if (RightTopPlane != null)
                {
                    RightTopPlane.gameObject.SetActive(true);
                }
                // Mirrors SetBottomPlaneName: the stored path lets the download callback reload
                // this side, and Over1 hides the pop-up after one second.
                topPath = planeIocn;
                RightTopPlane.mainTexture = GameAssetCache.LoadTexture(planeIocn, true, true, true, true, true, null, DownLoadAssetCallback);
                Invoke("Over1", 1.0f);
            }
            else
            {
                RightTopPersons[i].SetShow(false);
            }
        }
    }

    /// <summary>
    /// 点击跳过按钮
    /// </summary>
    public void OnClickSkip()
    {
        //防止在连接过程中点击跳过
        if (Singleton<Game>.Instance.SocketState == 4)
        {
            return;
        }
        // The city scene is set as the loading target before the Loading scene is requested, and
        // the city flag is raised last.
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
        Application.LoadLevel("Loading");
        Singleton<Game>.Instance.IsCityScene = true;
    }

    //战斗速度按钮二倍速播放被按下
    void OnClickSpeed2Time()
    {
        // Any speed below 2 switches to 2 and shows PlaySpeed1Spite; a speed of 2 or more switches
        // to 1 and shows PlaySpeed2Spite.
        if (BattleSceneCtl.Instance.PlaySpeed < 2)
        {

            BattleSceneCtl.Instance.PlaySpeed = 2;
            PlaySpeed1Spite.gameObject.SetActive(true);
            PlaySpeed2Spite.gameObject.SetActive(false);

        }
        else
        {
            BattleSceneCtl.Instance.PlaySpeed = 1;
            PlaySpeed1Spite.gameObject.SetActive(false);
            PlaySpeed2Spite.gameObject.SetActive(true);

        }
    }
}
