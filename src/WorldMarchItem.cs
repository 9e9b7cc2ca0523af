/*
 * Shows one march on the world map. It moves the march along a list of path segments, picks a 3D
 * craft model from table rows by heading angle and craft id, and shows an icon, a name and up to
 * six skill icons. Init stores the segments and calls ProcessMove, which takes the next segment
 * from GetNextNode and starts a TweenPosition; when the tween finishes, MoveCallback calls
 * ProcessMove again until no segments remain. Models are cached in ACDic by prefab path, and the
 * asset callbacks rebuild the icon or model when a download for the current path completes.
 * InitPVEAnimation sets IsPVE and drives the same model and icon code from pirate level data
 * instead of march data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// a march item object for yun or nan
/// </summary>
public class WorldMarchItem : MonoBehaviour
{
    public Text roleName;
    public RawImage image;
    /// <summary>
    /// Parent for the 3D craft models; Set3DANimation does nothing while this is unassigned.
    /// </summary>
    public GameObject _3Dparent;
    /// <summary>
    /// OnEnable adds the water particle under this object, once per item.
    /// </summary>
    public GameObject WaterParent;
    public GameObject FollowShips;
    public PBMarchInfo myMarch;
    /// <summary>
    /// Created once in OnEnable and hidden again by SetOtherMarch for spy marches.
    /// </summary>
    GameObject WaterEffect;

    Vector3 _OldVector;
    Vector2 _StartVec = Vector2.zero;
    Vector2 _EndVec = Vector2.zero;
    /// <summary>
    /// Path segments consumed in order; _CurrIndex is the index of the next segment GetNextNode
    /// will return.
    /// </summary>
    List<WorldMarchItemNode> nodeList;
    int _CurrIndex = 0;
    WorldMarchItemNode currNode;
    /// <summary>
    /// v1 and v2 are the corners of the rectangle tested by JudgeThroughForest; Init swaps them so
    /// that v1 is the corner nearer the start point.
    /// </summary>
    Vector2 v1;
    Vector2 v2;
    /// <summary>
    /// Found lazily on first use in SetAnimationFrames and then kept.
    /// </summary>
    UISpriteAnimation _SpriteAnimation;
    //遁行相关
    private string _3DStr = string.Empty;
    /// <summary>
    /// Local position and scale that Init3DAnimationPosition gives a model once it appears after an
    /// asynchronous download.
    /// </summary>
    private Vector3 _3DPosition = new Vector3(0, 0, -333);
    private Vector3 _3DScale = new Vector3(80, 80, 80);
    /// <summary>
    /// Instantiated models keyed by prefab path, so switching back to a path reactivates the
    /// existing child instead of adding another; ACChild is the one currently shown.
    /// </summary>
    Dictionary<string, GameObject> ACDic = new Dictionary<string, GameObject>();
    bool IsPVE = false;
    S2CPirate PVEInfo;
    /// <summary>
    /// Heading angle used to choose table rows and to rotate a downloaded model.
    /// </summary>
    float Angle = 0;
    float LittleAngle = 0;
    GameObject ACChild;

    //速度没有变化标记
    private bool noChangeSpeed = false;

    /// <summary>
    /// Stored and returned as is by SetAnimationFlag and GetAnimationFlag.
    /// </summary>
    private string AnimationFlag = "";

    public UITable SkillGrid;
    /// <summary>
    /// Path of the texture in image; DownLoadIconCallback reloads it only when a finished download
    /// has this path.
    /// </summary>
    private string _CurrImage = string.Empty;
    private string _CurrCvAtlas = string.Empty;
    public bool isLookat = true;

    /// <summary>
    /// 设置动画尾气的路径
    /// </summary>
    /// <param name="path"></param>
    public void SetAnimationFlag(string path)
    {
        AnimationFlag = path;
    }

    public string GetAnimationFlag()
    {
        return AnimationFlag;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled item does not react to symbol
        // changes.
        Game.Instance.AllianceChangeSymbolSuccess += Instance_AllianceChangeSymbolSuccess;
        // Both checks keep a re-enable from adding a second water particle.
        if (WaterParent != null && WaterEffect == null)
        {
            GameObject temp = GameAssetCache.LoadPrefab("X_particle/prefabs/tx_chuan_shuihua", false, true, true) as GameObject;
            if (temp != null)
            {
                WaterEffect = NGUITools.AddChild(WaterParent, temp);
            }
        }
    }

    /// <summary>
    /// After an alliance symbol change, closes the loading indicator. For a non-PVE march whose
    /// icon is not a number, it asks the server to set the march icon to the alliance's new symbol.
    /// SetMarchIcon treats such icons as names under Textures/AllianceIcon. Numeric icons are table
    /// ids and are left as they are.
    /// </summary>
    void Instance_AllianceChangeSymbolSuccess()
    {
        LittleLoading.Close();
        //行军加入并且是pve关卡
        if (IsPVE)
        {
            return;
        }
        //允许更换icon
        if (!string.IsNullOrEmpty(myMarch.icon))
        {
            int tmp;
            if (!int.TryParse(myMarch.icon, out tmp))
            {
                GameSendMsg.C2SSETMARCHICON(myMarch.marchId.ToString(), Game.AlliancesMgr.AllianceInfo.symbol);
            }
        }
    }    


    void OnDisable()
    {
        Game.Instance.AllianceChangeSymbolSuccess -= Instance_AllianceChangeSymbolSuccess;
        CloseResInfo();

    }

    //收起资源信息界面
    void CloseResInfo()
    {
        // The panels are closed only when the resource info UI holds this very march object.
        if (myMarch != null &&World.Instance !=null)
        {
            WorldResInfo ResInfo = World.Instance.GetWorldResInfoUI();
            if (ResInfo != null && ResInfo.GetMarchInfo() == myMarch)
            {
                World.Instance.NullLandSetFalse();
                World.Instance.NullMinMiracleUISetFalse();
                World.Instance.NullMiracleUISetFlaset();
            }
        }
    }

    /// <summary>
    /// Starts a moving march. If the list is empty, only the fields are stored and the method
    /// returns before any icon or model is set. Example for the corner swap: with start (0,0), v11
    /// (10,10) and v22 (2,2), len1 is greater than len2, so v1 becomes (2,2) and v2 becomes
    /// (10,10).
    /// </summary>
    public void Init(PBMarchInfo march, Vector2 start, Vector2 v11, Vector2 v22, List<WorldMarchItemNode> list,bool rotation, float Angle, float littleangel)
    {
        this.Angle = Angle;
        LittleAngle = littleangel;
        nodeList = list;
        myMarch = march;
        this.v1 = v11;
        this.v2 = v22;
        _OldVector = transform.localPosition;
        if (list.Count <= 0)
        {
            return;
        }
        // Resets the index so that a reused item starts from the first segment.
        _CurrIndex = 0;

        // Runs before the corner swap; ProcessMove reads only nodeList and _CurrIndex.
        ProcessMove();

        float len1 = WorldMarchMgr.GetDistance(start, v1);
        float len2 = WorldMarchMgr.GetDistance(start, v2);
        if (len1 > len2)
        {
            v1 = v22;
            v2 = v11;
        }

        SetMarchIcon(march);
        // The model chosen here can be replaced by SetMarchAnimation, which falls back to
        // SetOtherMarch when the table has no row.
        Set3DANimation(Angle, littleangel, march.airCraftId,rotation);

        SetMarchAnimation();
        if (image != null && image.transform.parent != null)
        {
            image.transform.parent.rotation = Quaternion.Euler(canvasWorldRot);
        }

    }

    /// <summary>
    /// Sets up a march with no path segments, so no tween runs and noChangeSpeed is set at once.
    /// </summary>
    public void Init(PBMarchInfo march, bool rotation, float Angle, float littleangel)
    {
        this.Angle = Angle;
        LittleAngle = littleangel;
        myMarch = march;
        noChangeSpeed = true;
        SetMarchIcon(march);
        Set3DANimation(Angle, littleangel, march.airCraftId,rotation);

        SetMarchAnimation();
        if (image != null && image.transform.parent != null)
        {
            image.transform.parent.rotation = Quaternion.Euler(canvasWorldRot);
        }
    }

    /// <summary>
    /// HaveShips is set by SetMarchAnimation, so this must run after Init to show the follow ships
    /// and delay the attack effect.
    /// </summary>
    public void SetBattleAnimation()
    {
        if (myMarch == null)
        {
            return;
        }
        GameObject BattleAssetObj = GameAssetCache.LoadPrefab("Prefabs/World/BattleAnimation", false, true, true) as GameObject;
        if (BattleAssetObj != null)
        {
            GameObject _BattleObj = NGUITools.AddChild(gameObject, BattleAssetObj);
            if (_BattleObj != null)
            {
                BattleAnimation barr = _BattleObj.GetComponent<BattleAnimation>();
                if (barr != null)
                {
                    barr.InitBattleAnimation(myMarch, HaveShips);
                }
            }
        }
        if (HaveShips)
        {
            ShowFollowShips();
            // Invoke calls the method by its name after 0.5 seconds, so renaming AddAttackEffect
            // stops the call without a compile error.
            Invoke("AddAttackEffect", 0.5f);
        }
    }

    void AddAttackEffect()
    {
        if (myMarch == null)
        {
            return;
        }
        // Plays the effect only when the target land is loaded and the world view is active.
        WorldUnit landUnit = World.TransformLandToUnit(myMarch.target.x, myMarch.target.y);
        WorldLandData wld = World.Instance.GetWorldLandData(landUnit.x, landUnit.y);
        if (wld != null && wld.worldLandObj != null && WorldUIMain.Instance.isInWorld)
        {
            wld.PlayAttackEffect();
        }
    }

    /// <summary>
    /// 获取下一个节点
    /// </summary>
    /// <returns></returns>
    public WorldMarchItemNode GetNextNode()
    {
        // Returns null once every segment is used; each call that returns a node moves the index
        // forward by one.
        if (_CurrIndex >= nodeList.Count)
        {
            return null;
        }
        WorldMarchItemNode temp = nodeList[_CurrIndex];
        _CurrIndex++;
        return temp;
    }

    /// <summary>
    /// When no segments are left, or none were ever set, the item hands itself to
    /// World.PlayOverMarchMgr; otherwise the next segment starts.
    /// </summary>
    public void AnimationPlayOver()
    {
        if (nodeList == null || _CurrIndex >= nodeList.Count)
        {
            World.Instance.PlayOverMarchMgr(this);
            return;
        }
        ProcessMove();
    }

    public void OnClickItem()
    {
        // Clicks are ignored when the click type is 2 or the guide blocks them; otherwise the info
        // panel opens with the pirate data or the march data.
        if (CityBuildingText.OnClickType() == 2)
        {
            return;
        }

        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            return;
        }
        
        if (IsPVE)
        {
            World.Instance.AddPVEAttackInfo(gameObject, PVEInfo, 0);
        }
        else
        {
            World.Instance.AddMarchInfoObj(gameObject, myMarch, 0);
        }
    }

    void Update()
    {
    }

    void ProcessMove()
    {
        // When segments run out, the tween is left as it was and only noChangeSpeed is set.
        currNode = GetNextNode();
        if (currNode == null)
        {
            noChangeSpeed = true;
            return;
        }
        // The item must carry a TweenPosition component on the same object.
        TweenPosition tp = GetComponent<TweenPosition>();
        // Both ends use the fixed depth -100.
        tp.from = new Vector3(currNode.from.x, currNode.from.y, -100);
        tp.to = new Vector3(currNode.to.x, currNode.to.y, -100);
        tp.duration = currNode.time;
        tp.enabled = true;
        // Restarts from the from point even if the tween finished earlier.
        tp.ResetToBeginning();

        //move over call
        tp.callWhenFinished = "MoveCallback";
        tp.eventReceiver = gameObject;

        //计算速度
        WorldUnit f = World.TransfromPixelToUnit(currNode.from.x, currNode.from.y);
        WorldUnit t = World.TransfromPixelToUnit(currNode.to.x, currNode.to.y);
        float dis = WorldMarchMgr.GetDistance(new Vector2(f.x, f.y), new Vector2(t.x, t.y));
        float speed = dis / currNode.time;
        SetAnimationFrames(speed);
    }

    void MoveCallback()
    {
        // The next segment is started first, then the position reached is recorded.
        ProcessMove();
        _OldVector = transform.localPosition;
    }
    
    public void SetAnimationFrames(float speed)
    {
        if (_SpriteAnimation == null)
        {
            _SpriteAnimation = GetComponent<UISpriteAnimation>();
        }
        if (_SpriteAnimation == null)
        {
            return;
        }
 
        // Frames per second are ceil(5 + speed * 30): a speed of 0.5 gives 20 and a speed of 0.01
        // gives ceil(5.3) = 6. The lower bound of 5 handles negative speeds.
        _SpriteAnimation.framesPerSecond = (int)Mathf.Ceil(5f + speed * 30f);
        if (_SpriteAnimation.framesPerSecond < 5) _SpriteAnimation.framesPerSecond = 5;
    }

    /// <summary>
    /// 是否已经到了目标点
    /// </summary>
    bool JudgeThroughForest(WorldUnit unit)
    {

        bool is1 = false, is2 = false;

        float startx = v1.x;
        float endx = v2.x;
        float starty = v1.y;
        float endy = v2.y;

        if (startx > v2.x)
        {
            startx = v2.x;
            endx = v1.x;
        }
        if (starty > v2.y)
        {
            starty = v2.y;
            endy = v1.y;
        }
        if (unit.x >= startx && unit.x <= endx)
        {
            is1 = true;
        }
        if (unit.y >= starty && unit.y <= endy)
        {
            is2 = true;
        }
        if (is1 && is2)
        {
            return true;
        }
        return false;
    }

    #region 图标

    /// <summary>
    /// 根据行军的icon设置头像
    /// </summary>
    /// <param name="march"></param>
    void SetMarchIcon(PBMarchInfo march)
    {
        #region 新版行军界面

        DisplaySkillIcon(march);
        
        // The icon stays hidden unless the march icon resolves to a texture below.
        image.gameObject.SetActive(false);

        if (!string.IsNullOrEmpty(march.icon))
        {
            int iconId = 0;
            // A numeric icon is a MarchIcon row id, shown only when its IfResource field is
            // nonzero and loaded from its Res field. A non-numeric icon is a texture name under
            // Textures/AllianceIcon.
            if (int.TryParse(march.icon , out iconId))
            {               
                if (!int.Parse(ExlDataMgr.MarchIcon.GetRowById(iconId).GetRowField(ExlField_MarchIcon.IfResource).ToString()).Equals(0))
                {
                    image.gameObject.SetActive(true);
                    _CurrImage = ExlDataMgr.MarchIcon.GetRowById(iconId).GetRowField(ExlField_MarchIcon.Res).ToString();
                    // The texture may not be loaded yet; DownLoadIconCallback loads it again when
                    // the download for _CurrImage completes.
                    image.texture = GameAssetCache.LoadTexture(_CurrImage, true, true, true, true, true, null, DownLoadIconCallback);
                }
           }
            else
            {
                    image.gameObject.SetActive(true);
                    _CurrImage = "Textures/AllianceIcon/" + march.icon;
                    image.texture = GameAssetCache.LoadTexture(_CurrImage, true, true, true, true, true, null, DownLoadIconCallback);
            }
            if (image != null && image.gameObject.activeSelf)
            {
                image.rectTransform.sizeDelta = new Vector2(40, 40);
            }
        }
        
        // When roleName is not assigned, the method returns before any name colour or text is
        // set or the icon canvas is rotated.
        if (roleName == null)
        {
            return;
        }
        roleName.gameObject.SetActive(true);
        if (march.roleId > 0 && march.roleId.Equals(World.Instance.KingRoleId))
        {
            // The march of the king role is drawn in gold (255, 200, 0); others get the world
            // colour for their role.
            roleName.color = new Color(255f / 255f, 200f / 255f, 0f / 255f);
        }
        else
        {
            roleName.color = World.Instance.GetWorldColor(march.roleId);
        }
        roleName.gameObject.transform.localEulerAngles = roleName.transform.parent.localEulerAngles;
        roleName.fontSize = 22;
        // With tag "ABC" and hero name "X", the text is "(ABC)X"; without a tag, it is just the
        // hero name.
        roleName.text = !string.IsNullOrEmpty(march.originAllianceTag) ? "(" + march.originAllianceTag + ")" + march.heroName : march.heroName;
        // 这里的image 为收集物icon
        if (image != null && image.transform.parent != null)
        {
            image.transform.parent.rotation = Quaternion.Euler(canvasWorldRot);
        }

        #endregion
    }

    /// <summary>
    /// One callback serves the main icon and the skill icons, matching paths without regard to
    /// case. If any skill slot is unassigned, only the main icon can be refreshed.
    /// </summary>
    void DownLoadIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrImage) && _CurrImage.ToLower() == assetName.ToLower())
        {
            image.texture = GameAssetCache.LoadTexture(_CurrImage, true, true, true, true, true, null, DownLoadIconCallback);
        }
        for(int i=0;i<SkillIcon.Length;i++)
        {
            if (SkillIcon[i] == null)
            {
                return;
            }
        }
        for(int i=0;i<SkillIcon.Length;i++)
        {
            if(!string.IsNullOrEmpty(skillStr[i]) && skillStr[i].ToLower() == assetName.ToLower())
            {
                SkillIcon[i].texture = GameAssetCache.LoadTexture(skillStr[i], true, true, true, true, true, null, DownLoadIconCallback);
            }
        }
    }
    /// 技能图标的显示和管理
    public RawImage[] SkillIcon = new RawImage[6];
    /// <summary>
    /// Texture path per skill slot, kept so that DownLoadIconCallback can match finished downloads.
    /// </summary>
    string[] skillStr = new string[6];
    /// <summary>
    /// Does nothing unless all six slots are assigned. Otherwise it hides every slot, then shows
    /// one slot per skill effect, up to six, and stops at the first effect that has no icon path.
    /// </summary>
    void DisplaySkillIcon(PBMarchInfo march)
    {
        for (int i = 0; i < SkillIcon.Length;i++ )
        {
            if (SkillIcon[i] == null)
            {
                return;
            }
        }
        for (int i = 0; i < SkillIcon.Length; i++)
        {
            SkillIcon[i].gameObject.SetActive(false);
        }
        List<int> effectlist = march.skillEffects;
        if (effectlist == null || effectlist.Count == 0)
        {
            return;
        }
        for (int i = 0; i < effectlist.Count;i++ )
        {
            if (i >= 6)
            {
                return;
            }
            SkillIcon[i].gameObject.SetActive(true);
            skillStr[i] = ExlField_EquipmentSkill.GetIconById(ExlField_CVEquipment.GetSkillidById(effectlist[i]));
            if (skillStr[i] == null)
            {
                return;
            }
            SkillIcon[i].texture = GameAssetCache.LoadTexture(skillStr[i], true, true, true, true, true, null, DownLoadIconCallback);
            SkillIcon[i].rectTransform.sizeDelta = new Vector2(40, 40);
        }
        if (SkillGrid != null)
        {
            // Lays the visible slots out again after their number changed.
            SkillGrid.RepositionLate();
        }
    }
    #endregion

    /// <summary>
    /// HaveShips is read later by SetBattleAnimation to decide on follow ships and the attack
    /// effect.
    /// </summary>
    void SetShips(bool temp)
    {
        HaveShips = temp;
        if (FollowShips != null)
        {
            FollowShips.SetActive(temp);
        }
    }


    /////////////////////////////////////////////////////////特殊的PVE相关
    /// <summary>
    /// 初始化行军动画
    /// </summary>
    /// <param name="PVEInfo">关卡信息</param>
    public void InitPVEAnimation(S2CPirate PVEInfo, bool rotation, float Angle = 0, float littleangel = 0)
    {
        // roleName and image are used without null checks here, so both must be assigned for PVE
        // items.
        IsPVE = true;
        this.PVEInfo = PVEInfo;
        this.Angle = Angle;
        LittleAngle = littleangel;
        roleName.gameObject.SetActive(false);
        image.gameObject.SetActive(true);
        _CurrImage = GameAssetCache.GetPirateMarkIcon(PVEInfo.num);
        image.texture = GameAssetCache.LoadTexture(_CurrImage, true, true, true, true, true, null, DownLoadIconCallback);
        SetMarchAnimationForPVE();//拿到飞机后再执行此方法不会相互影响

        #region 变身掩饰
        string limit = string.Empty;
        // Used when no Direction row matches the level and the angle.
        int VCID=10001;    //默认蒸汽飞艇

        // Takes the first row, other than ResType 1, whose "min,max" CVLimit contains the level
        // and whose FromAngle to ToAngle range contains Angle. Example: CVLimit "5,10", level 7,
        // range 0 to 90 and Angle 45 select that row's PirateAC_id. Null rows are skipped.
        for (int i = 0; i <= ExlDataMgr.Direction.GetRowCount(); i++)
        {
            ExlRow ACRow = ExlDataMgr.Direction.GetRowByIndex(i);
            if (ACRow != null)
            {
                //如果ACtype是1无人机类型，则不予判断（实有飞机类型ropetype默认为0或空，ir表示为0）/// 以免无人机和母舰显示混乱
                if ((int)ACRow.GetRowField(ExlField_Direction.ResType) == 1)
                {
                    continue;
                }
                limit=ACRow.GetRowField(ExlField_Direction.CVLimit).ToString();
                string[] levellimit = limit.Split(',');
                // Limits that do not split into exactly two parts are skipped.
                if (levellimit.Length == 2)
                {
                    if (PVEInfo.level <= int.Parse(levellimit[1]) && PVEInfo.level >= int.Parse(levellimit[0]))
                    {
                        //匹配允许的角度范围
                        if ((float)ACRow.GetRowField(ExlField_Direction.FromAngle) <= Angle && (float)ACRow.GetRowField(ExlField_Direction.ToAngle) >= Angle)
                        {
                            VCID = (int)ACRow.GetRowField(ExlField_Direction.PirateAC_id);
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        Set3DANimation(Angle, littleangel, VCID,rotation);
        if (image != null && image.transform.parent != null)
        {
            image.transform.parent.rotation = Quaternion.Euler(canvasWorldRot);
        }
    }

    void SetMarchAnimationForPVE()
    {
        if (PVEInfo == null)
        {
            return;
        }
        //行军特效要根据关卡的等级来判定
        ExlRow row = ExlField_MarchAnimation.getBattleLine(Angle, ExlField_PirateData.GetCVIdByPirateId(ExlField_PirateData.GetPirateID(PVEInfo.num, PVEInfo.level)));
        // Since IsPVE is true on this path, the ships are shown whenever the table returns a row.
        if (row != null && ((myMarch != null && myMarch.airCraftId != 0) || IsPVE))
        {
            SetShips(true);
        }
        else
        {
            SetOtherMarch();
        }
    }
    #region 3D动画
    /// <summary>
    /// 改行军给其余两种情况
    /// 运输1，行军类型10||26
    /// 侦查 行军类型11
    /// 集结行军类型不是11也不是10
    /// </summary>
    void SetOtherMarch()
    {
        // For non-PVE marches, picks a prefab by march type: scout for Spy, transport for Produce
        // or Expedition, rally for everything else. For PVE, _3DStr keeps its previous value.
        // Unlike Set3DANimation, no table scale is applied to a new instance here.
        if (myMarch != null && !IsPVE )
        {
            if (myMarch.marchType == (int)EnumMarchType.Spy)
            {
                _3DStr = "Prefabs/Animation/Zhencha/zhenchaying";
                if (WaterEffect != null)
                {
                    WaterEffect.SetActive(false);
                }
            }
            else if (myMarch.marchType == (int)EnumMarchType.Produce || myMarch.marchType == (int)EnumMarchType.Expedition)
            {
                _3DStr = "Prefabs/Animation/Yunshu/yunshuchuan_101";
            }
            else
            {
                _3DStr = "Prefabs/Animation/Jijie/yunbingchuan_101";
            }
        }
        if (ACDic.ContainsKey(_3DStr))
        {
            ACChild = ACDic[_3DStr];
            ACChild.SetActive(true);
        }
        else
        {
            // An empty path or "0" means no model.
            if (_3DStr == string.Empty || _3DStr == "0")
            {
                return;
            }
            GameObject temp = GameAssetCache.LoadPrefab(_3DStr, true, true, true, DownLoadAssetCallback) as GameObject;
            if (temp == null)
            {
                return;
            }
            ACChild = NGUITools.AddChild(_3Dparent, temp);
            ACDic.Add(_3DStr, ACChild);
        } 
    }
    public void SetBattleAnimationForPVE()
    {
        GameObject BattleAssetObj = GameAssetCache.LoadPrefab("Prefabs/World/BattleAnimation", false, true, true) as GameObject;
        if (BattleAssetObj != null)
        {
            GameObject _BattleObj = NGUITools.AddChild(gameObject, BattleAssetObj);
            if (_BattleObj != null)
            {
                BattleAnimation barr = _BattleObj.GetComponent<BattleAnimation>();
                if (barr != null && PVEInfo != null)
                {
                    barr.InitBattleAnimationForPVE(ExlField_PirateData.GetPirateID(PVEInfo.num, PVEInfo.level),true);
                }
            }
        }

        // Called by name after 0.5 seconds, like AddAttackEffect.
        Invoke("AddAttackEffectForPVE", 0.5f);
    }
    void AddAttackEffectForPVE()
    {
        // In PVE the effect plays on the player's own land, not on a march target.
        WorldUnit landUnit = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
        WorldLandData wld = World.Instance.GetWorldLandData(landUnit.x, landUnit.y);
        if (wld != null && wld.worldLandObj != null && WorldUIMain.Instance.isInWorld)
        {
            wld.PlayAttackEffect();
        }
    }


    /// <summary>
    /// Fixed Euler rotation given to the icon's parent canvas at the end of every Init.
    /// </summary>
    private Vector3 canvasWorldRot = new Vector3(-140, -180, 180);
    /// <summary>
    /// Hides the current model first, so at most one model from ACDic shows. Hidden marches get no
    /// model. The row is chosen by angle and by the id passed in, the craft id or the PVE id. Only
    /// a new instance gets the row's scale.
    /// </summary>
    void Set3DANimation(float angle, float littleangel,int HeroID,bool rotation)
    {
        if (_3Dparent == null)
        {
            return;
        }
        if (ACChild != null)
        {
            ACChild.SetActive(false);
        }
        if (IfIsHideAC())
        {
            return;
        }
        ExlRow row = ExlField_MarchAnimation.getBattleLine(angle,HeroID);
        if (row != null)
        {
            _3DStr = row.GetRowField(ExlField_MarchAnimation._3DACRes).ToString();
            if (ACDic.ContainsKey(_3DStr))
            {
                ACChild = ACDic[_3DStr];
                ACChild.SetActive(true);
            }
            else
            {
                if (_3DStr == string.Empty || _3DStr == "0")
                {
                    return;
                }
                GameObject temp = GameAssetCache.LoadPrefab(_3DStr, true, true, true, DownLoadAssetCallback) as GameObject;
                if (temp == null)
                {
                    return;
                }
                ACChild = NGUITools.AddChild(_3Dparent, temp);
                ACChild.transform.localScale = ExlField_MarchAnimation.GetScale(row);
                ACDic.Add(_3DStr, ACChild);
            }
        }
        

    }
    bool HaveShips = false;
    /// <summary>
    /// Hidden marches use Game.CVMgr.SubACId. Ships show only when a row exists, the id is nonzero
    /// and the troop values add up to more than zero; troops of 0 and 0 give a sum of 0 and no
    /// ships. Without a row, SetOtherMarch picks the model by march type.
    /// </summary>
    void SetMarchAnimation()
    {
        if (myMarch == null)
        {
            return;
        }
        int HeroID = myMarch.airCraftId;
        if (IfIsHideAC())
        {
            HeroID = Game.CVMgr.SubACId;
        }
        ExlRow row = ExlField_MarchAnimation.getBattleLine(Angle, HeroID);
        if (row != null && HeroID != 0)//非空
        {
            //加个判断容错，如果出兵兵力为零就不显示行军过程中的飞艇
            if (myMarch.troop != null && myMarch.troop.Count != 0)
            {
                int TroopSum = 0;
                for (int i = 0; i < myMarch.troop.Count; i++) {
                    TroopSum = TroopSum + myMarch.troop[i].value;
                }
                if (TroopSum == 0)
                {
                    SetShips(false);
                }
                else {
                    SetShips(true);
                }
            }            
            else
            {
                SetShips(false);
            }
        }
        else
        {
            SetShips(false);
            SetOtherMarch();
        }
    }
    /// <summary>
    /// Runs when an asynchronous prefab download completes. Only a path equal to the current
    /// _3DStr, ignoring case, is used; other paths are ignored. The cached model is shown or a new
    /// one is added, then placed with the fixed position, scale and rotation.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (_3DStr.ToLower() == assetName)
        {
            if (ACDic.ContainsKey(_3DStr))
            {
                ACChild = ACDic[_3DStr];
                ACChild.SetActive(true);
            }
            else
            {
                GameObject temp = GameAssetCache.LoadPrefab(_3DStr, true, true, true,DownLoadAssetCallback) as GameObject;
                if (temp == null)
                {
                    return;
                }
                ACChild = NGUITools.AddChild(_3Dparent, temp);
                ACDic.Add(_3DStr, ACChild);
            }
            Init3DAnimationPosition(Angle);
        }
    }

    void SetWaterParent(bool visable)
    {
        if (WaterParent != null)
        {
            WaterParent.SetActive(visable);
        }
        if (FollowShips != null)
        {
            FollowShips.SetActive(visable);
        }
    }

    void ShowFollowShips()
    {
        if (FollowShips != null)
        {
            FollowShips.SetActive(true);
        }
    }
    void Init3DAnimationPosition(float angle)
    {
        if (ACChild != null)
        {
            ACChild.transform.localPosition = _3DPosition;
            ACChild.transform.localScale = _3DScale;
            // The z rotation follows the heading: an angle of 30 gives -90 - 30 = -120.
            ACChild.transform.localEulerAngles = new Vector3(-30, -180, -90 - angle);
        }
    }
    #endregion
 
    //测试遁剑相关
    public bool IfIsHideAC()
    {
        if (myMarch != null)
        {
            if (myMarch.hide == 1)
            {
                return true;
            }
        }
        return false;
    }
    
}
