/*
 * Shows one node of a carrier skill tree. InitSkillList reads the skill's type row and layout row,
 * places the node on a grid, turns on its link points, sizes and rotates its top link lines toward
 * the prerequisite skills, and then calls Refresh. Refresh asks CheckLinkSkillLv whether a
 * prerequisite has reached UnlockSkillLevel and passes the resulting SKILLSTATE to SetSkillState,
 * which tints the frame, icon, lines and level label. The node keeps its carrier id, skill id and
 * level so that CVSkillUpdateEvent, ResetSkill and a click can reuse them. CheckLinkSkillLv sets
 * the liangLine flags that SetSkillState reads to light lines, so the check must run before the
 * state is applied.
 */
using UnityEngine;
using net_pb;

public class CVSkillList : MonoBehaviour
{
    public UITexture SkillIcon;           //技能图片  
    /// <summary>
    /// Asset path of the icon; DownLoadAssetCallback compares finished downloads against it
    /// case-insensitively.
    /// </summary>
    string SkillIconStr;
    string SkillQualityBgStr;
    public UILabel SkillLvLabel;          //等级

    public UILabel SkillNameLabel;        //技能名称
    public UISprite SkillMaxFlag;         //是否满级

    public UISprite SkillQualityBg1;      //技能品质底
    public UITexture SkillQualityBg2;     //技能品质框

    public UISprite[] TopIconPoints;    //顶连接点图片数组
    public UISprite[] SkillTopXians;    //顶连线图片数组
    public UISprite BottomIconPoint;     //底连接点图片
    public UISprite SkillBottomXian;       //底连线图片
    public UISprite LeftIconPoint;    //左连接点图片
    public UISprite SkillLeftXian;      //左连线图片
    public UISprite RightIconPoint;    //右连接点图片
    public UISprite SkillRightXian;      //右连线图片

    /// <summary>
    /// Identifies the carrier; CheckLinkSkillLv uses it to ask the carrier manager for prerequisite
    /// levels, and OnClick passes it to the skill box.
    /// </summary>
    int curCVProduceId;		//现在的航母id
    [HideInInspector]
    public int curCVSkillId;		//技能Id
    /// <summary>
    /// Holds the level last received through InitSkillList or CVSkillUpdateEvent; OnClick passes it
    /// to the skill box.
    /// </summary>
    int curSkillLv;			//现在的品质
    int curCVSkillMaxLv;	//技能的总等级
    int skillState;			//技能状态

    /// <summary>
    /// Grid spacing used to place the node: column times OffsetX to the right of -200, row times
    /// OffsetY below 200.
    /// </summary>
    public float OffsetX = 165f;    //x轴偏移量
    public float OffsetY = 200f;        //y轴偏移量
    /// <summary>
    /// Grid column and row read from the SkillPlace field, whose first value is the row.
    /// </summary>
    float PlaceX;
    float PlaceY;

    /// <summary>
    /// Prerequisite skill ids from the LinkSkillId field; -1 marks a skill with no prerequisite,
    /// which CheckLinkSkillLv treats as already met. The panel reads LinkSkillID and
    /// UnlockSkillLevel to decide which nodes to refresh.
    /// </summary>
    [HideInInspector]
    public int LinkSkillID;    //连接技能
    [HideInInspector]
    public int LinkSkillID2;    //连接技能
    [HideInInspector]
    public int LinkSkillID3;    //连接技能
    [HideInInspector]
    public int UnlockSkillLevel;    //解锁技能等级

    /// <summary>
    /// True when LinkSkillId lists more than one id, which makes CheckLinkSkillLv test all three
    /// links.
    /// </summary>
    bool isMultiLink = false;
    /// <summary>
    /// Grid position of the prerequisite currently being drawn to; it keeps the previous link's
    /// value when a linked skill has no layout row.
    /// </summary>
    float LinkPlaceX;
    float LinkPlaceY;

    SKILLSTATE curSkillState;
    GameObject CVSkillBoxPrefab;

    /// <summary>
    /// Set by CheckLinkSkillLv to mark which top line index is lit; SetSkillState switches those
    /// lines to the bright sprite in both unlocked states.
    /// </summary>
    bool liangLine1, liangLine2, liangLine3;

    void Awake()
    {
        CVSkillBoxPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVSkillBox", false, true, true, null) as GameObject;
    }

    void Start()
    {

    }

    void OnEnable()
    {
        // Subscribed only while enabled, so inactive pooled nodes ignore skill updates.
        Singleton<Game>.Instance.CVSkillUpdateEvent += InitRefreshLater;
 
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.CVSkillUpdateEvent -= InitRefreshLater;
    }

    void InitRefreshLater(int cvproduceId,int skillId,int skilllv)//由航母id跟技能id来判断
    {
        // Runs for every skill update on the event, not just this node's. The level is stored only
        // when both carrier and skill id match, but Refresh runs each time so that nodes whose
        // prerequisite changed can re-evaluate their lock state.
        if (cvproduceId == curCVProduceId && skillId == curCVSkillId)
        {
            curSkillLv = skilllv;
        }
        Refresh(curSkillLv);
    }

    //初始化技能每一项信息
    public void InitSkillList(int curInfoId, int CVProduceId, int skillId, int skilllv)
    {
        // The ids are stored first because Refresh, OnClick and InitRefreshLater read them;
        // curInfoId only selects table rows and is not kept.
        curCVProduceId = CVProduceId;
        curCVSkillId = skillId;
        curSkillLv = skilllv;
        // All link points are hidden before the LinkPoint field re-enables them, since a pooled
        // node still shows the previous skill's points.
        for (int i = 0; i < TopIconPoints.Length; i++)
        {
            TopIconPoints[i].gameObject.SetActive(false);

        }
        BottomIconPoint.gameObject.SetActive(false);
        LeftIconPoint.gameObject.SetActive(false);
        RightIconPoint.gameObject.SetActive(false);


        //根据技能typeid读取基础信息
        ExlRow SkillTypeLine = ExlDataMgr.CVSkillType.GetRowById(skillId);
        // The type row gives name, quality, icon and max level. The info row, looked up by carrier
        // info id and skill id, gives unlock level, links, link directions and grid position. Each
        // part is skipped when its row is missing, leaving the previous values.
        ExlRow SkillInfoLine = ExlField_CVSkill.GetSkillLine(curInfoId, skillId);
        if (SkillTypeLine != null)
        {
            SkillNameLabel.text = ExlDataMgr.GetTranslation(SkillTypeLine.GetRowField(ExlField_CVSkillType.SkillName).ToString());

        }
        if (SkillTypeLine != null)
        {
            // Quality picks both the frame sprite and the background texture; the texture load
            // registers DownLoadAssetCallback so the texture is reassigned once a download
            // finishes.
            int sQuality = (int)SkillTypeLine.GetRowField(ExlField_CVSkillType.SkillQuality);
            SkillQualityBgStr = GameAssetCache.GetQualityColorPath(sQuality);
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(SkillQualityBgStr,
                    true, true, true, true, true, null, DownLoadAssetCallback);
            SkillQualityBg1.spriteName = GameAssetCache.GetQualityFrame(sQuality);
        }
        if (SkillTypeLine != null)
        {
            SkillIconStr = SkillTypeLine.GetRowField(ExlField_CVSkillType.Res).ToString();
            SkillIcon.mainTexture = GameAssetCache.LoadTexture(SkillIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (SkillTypeLine != null)
        {
            // Max level is parsed from text; it is the denominator of the level label and the
            // threshold for UNLOCK_MAX in Refresh.
            curCVSkillMaxLv = int.Parse(SkillTypeLine.GetRowField(ExlField_CVSkillType.SkillMaxLv).ToString());
        }

        if (SkillInfoLine != null)
        {
            UnlockSkillLevel = (int)SkillInfoLine.GetRowField(ExlField_CVSkill.UnlockLv);
        }


        //根据技能InfoId读取连接点和自己所在格子
        string[] LinkSkillIdArray = null;
        if (SkillInfoLine != null)
        {
            // LinkSkillId is a comma-separated list. One entry means a single link; anything else
            // is read as three ids, e.g. "5,6,7" gives LinkSkillID 5, LinkSkillID2 6 and
            // LinkSkillID3 7.
            LinkSkillIdArray = SkillInfoLine.GetRowField(ExlField_CVSkill.LinkSkillId).ToString().Split(',');
            if (LinkSkillIdArray.Length == 1)
            {
                isMultiLink = false;
                LinkSkillID = int.Parse(LinkSkillIdArray[0]);
            }
            else
            {
                isMultiLink = true;
                LinkSkillID = int.Parse(LinkSkillIdArray[0]);
                LinkSkillID2 = int.Parse(LinkSkillIdArray[1]);
                LinkSkillID3 = int.Parse(LinkSkillIdArray[2]);
            }
        }
       
		//连接位置方向判断
        if(SkillInfoLine != null)
        {
        // LinkPoint lists direction codes: 1 shows every top point, 2 the bottom, 3 the left and 4
        // the right, and other codes are ignored. For example, "1,4" shows the top and right
        // points.
        string linkpoint = SkillInfoLine.GetRowField(ExlField_CVSkill.LinkPoint).ToString();
        string[] linkpointArray = linkpoint.Split(',');
        for (int j = 0; j < linkpointArray.Length; j++)
        {
                int linkpointint = int.Parse(linkpointArray[j]);
                if (linkpointint == 1)
                {
                    for(int i=0;i< TopIconPoints.Length;i++)
                    {
                        TopIconPoints[i].gameObject.SetActive(true);
                    }
                    
                }
                else if (linkpointint == 2)
                {
                    BottomIconPoint.gameObject.SetActive(true);
 
                }
                else if (linkpointint == 3)
                {
                    LeftIconPoint.gameObject.SetActive(true);
                    
                }
                else if (linkpointint == 4)
                {
                    RightIconPoint.gameObject.SetActive(true);
                }
            }
        }
        if (SkillInfoLine != null)
        {
            string SkillPlace = SkillInfoLine.GetRowField(ExlField_CVSkill.SkillPlace).ToString();
            string[] SkillPlaceArray = SkillPlace.Split(',');
            // SkillPlace is "row,column"; with the default offsets, "2,1" places the node at (-200
            // + 165, 200 - 400) = (-35, -200).
            PlaceY = float.Parse(SkillPlaceArray[0]);
            PlaceX = float.Parse(SkillPlaceArray[1]);
            base.gameObject.transform.localPosition = new Vector3(-200 + OffsetX * PlaceX, 200 - OffsetY * PlaceY, 0);
        }
        //连接线
        if (LinkSkillIdArray!=null)
        {

            // Draws one top line per linked id, with index k matching TopIconPoints and
            // SkillTopXians. Line height and point rotation depend on where the linked skill sits
            // relative to this one.
            for (int k = 0; k < LinkSkillIdArray.Length; k++)
            {
                int LinkSkillIDint = int.Parse(LinkSkillIdArray[k]);
                ExlRow LinkSKillInfoLine = ExlField_CVSkill.GetSkillLine(curInfoId, LinkSkillIDint);
                //读取连接技能实例的方格坐标
                if (LinkSKillInfoLine != null)
                {
                    string LinkSkillPlace = LinkSKillInfoLine.GetRowField(ExlField_CVSkill.SkillPlace).ToString();
                    string[] LinkSkillPlaceArray = LinkSkillPlace.Split(',');
                    LinkPlaceY = float.Parse(LinkSkillPlaceArray[0]);
                    LinkPlaceX = float.Parse(LinkSkillPlaceArray[1]);
                }
                // Linked skill in a higher row: a straight link uses height 130. A diagonal link
                // uses 60 per row gap plus 120 and tilts by 75 degrees divided by the row gap,
                // e.g. rows 3 and 1 with the link to the right give height 240 and -37.5 degrees.
                if (PlaceY > LinkPlaceY)
                {
                    if (PlaceX == LinkPlaceX)
                    {
                        SkillTopXians[k].height = 130;
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)
                    {

                        SkillTopXians[k].height = (int)((2 + (PlaceY - LinkPlaceY)) * 60);
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, -75 / (PlaceY - LinkPlaceY));

                    }
                    else if (PlaceX > LinkPlaceX)
                    {
                        SkillTopXians[k].height = (int)((2 + (PlaceY - LinkPlaceY)) * 60);
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, 75 / (PlaceY - LinkPlaceY));
                    }

                }
                else if (PlaceY < LinkPlaceY)
                {
                    if (PlaceX == LinkPlaceX)
                    {
                        SkillTopXians[k].height = 70;
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)
                    {

                        SkillTopXians[k].height = 160;
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, -75 / (PlaceY - LinkPlaceY));

                    }
                    else if (PlaceX > LinkPlaceX)
                    {
                        SkillTopXians[k].height = 160;
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, 75 / (PlaceY - LinkPlaceY));
                    }

                }
                else if (PlaceY == LinkPlaceY)
                {
                    // Same row: height 70 for the same cell and 200 for a side neighbour, always
                    // unrotated.
                    if (PlaceX == LinkPlaceX)
                    {
                        SkillTopXians[k].height = 70;
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)
                    {

                        SkillTopXians[k].height = 200;
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, 0);

                    }
                    else if (PlaceX > LinkPlaceX)
                    {
                        SkillTopXians[k].height = 200;
                        TopIconPoints[k].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }

                }

            }
        }
        // Refresh runs after layout, so the freshly set lines and points get the lock tint.
        Refresh(skilllv);

    }

    void DownLoadAssetCallback(string assetName)
    {
        // Called by the asset cache with the name of a finished download. Names are compared
        // lower-cased, and a null or empty name is ignored.
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();

        // The skill icon and the quality frame texture are each reloaded when their download ends.
        if (SkillIconStr.ToLower() == assetName)
        {
            SkillIcon.mainTexture = GameAssetCache.LoadTexture(SkillIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
        if (!string.IsNullOrEmpty(SkillQualityBgStr) && SkillQualityBgStr.ToLower() == assetName)
        {
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(SkillQualityBgStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }

    }

    public void Refresh(int lv)
    {
        //连线判断
        if(CheckLinkSkillLv())
        {
            curSkillState = SKILLSTATE.UNLOCK_UNMAX;
            SetSkillState(curSkillState, lv);
        }
        else
        {
            curSkillState = SKILLSTATE.LOCK;
            SetSkillState(curSkillState,0);
        }
        
        if (lv >= curCVSkillMaxLv)
        {                    //技能解锁，达到最高等级
            curSkillState = SKILLSTATE.UNLOCK_MAX;
            SetSkillState(curSkillState, lv);
        }

    }

    bool CheckLinkSkillLv()//是否解锁
    {
        if (isMultiLink)
        {
            int linklv1 = Game.CVMgr.GetSkillLv(curCVProduceId, LinkSkillID);
            int linklv2 = Game.CVMgr.GetSkillLv(curCVProduceId, LinkSkillID2);
            int linklv3 = Game.CVMgr.GetSkillLv(curCVProduceId, LinkSkillID3);
            if (linklv1 >= UnlockSkillLevel || LinkSkillID == -1)
            {
                liangLine1 = true;
                return true;
            }
            else if (linklv2 >= UnlockSkillLevel || LinkSkillID2 == -1)
            {
                liangLine2 = true;
                return true;
            }
            else if (linklv3 >= UnlockSkillLevel || LinkSkillID3 == -1)
            {
                liangLine3 = true;
                return true;
            }
        }
        else
        {
            liangLine1 = true;
            int linklv = Game.CVMgr.GetSkillLv(curCVProduceId, LinkSkillID);
            if (linklv >= UnlockSkillLevel || LinkSkillID == -1)
            {
                return true;
            }
        }
        return false;
    }

    public void ResetSkill()                                    //技能重置
    {

        //等级变0，线条变灰，形状变灰  
        if (LinkSkillID != -1)
        {
            curSkillState = SKILLSTATE.LOCK;
            curSkillLv = 0;
            SetSkillState(curSkillState, curSkillLv);
        }
        else
        {
            curSkillState = SKILLSTATE.UNLOCK_UNMAX;
            curSkillLv = 0;
            SetSkillState(curSkillState, curSkillLv);
        }

    }
    //根据不同状态设置技能显示
    private void SetSkillState(SKILLSTATE state, int lv)
    {
        if (state == SKILLSTATE.LOCK)                 //未解锁状态
        {
            // Locked: every top line gets the dim sprite, the points turn grey, and the frame,
            // background and icon are blacked out.
            for (int i = 0; i < SkillTopXians.Length; i++)
            {
                SkillTopXians[i].spriteName = "TY_qianghua_lianxian2";
            }
            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = new Color(155f / 255, 155f / 255, 155f / 255);
            }

            SkillQualityBg1.color = Color.black;
            SkillQualityBg2.color = Color.black;
            SkillIcon.color = Color.black;
            SkillLvLabel.text = "0/" + curCVSkillMaxLv;
            SkillLvLabel.color = new Color(121f / 255, 132f / 255, 137f / 255);
        }
        else if (state == SKILLSTATE.UNLOCK_UNMAX)    //解锁状态，但是未达到满级状态
        {
            // Only lines flagged by CheckLinkSkillLv are lit; unflagged lines keep whatever sprite
            // they had before.
            if (liangLine1)
            {
                SkillTopXians[0].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine2)
            {
                SkillTopXians[1].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine3)
            {
                SkillTopXians[2].spriteName = "TY-qianghuaguangtiao";
            }
            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = Color.white;
            }
            SkillQualityBg1.color = Color.white;
            SkillQualityBg2.color = Color.white;
            SkillIcon.color = Color.white;
            SkillLvLabel.text = lv + "/" + curCVSkillMaxLv;
            SkillLvLabel.color = new Color(61f / 255, 219f / 255, 41f / 255);

        }
        else if (state == SKILLSTATE.UNLOCK_MAX)      //解锁状态，达到满级状态    
        {
            if (liangLine1)
            {
                SkillTopXians[0].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine2)
            {
                SkillTopXians[1].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine3)
            {
                SkillTopXians[2].spriteName = "TY-qianghuaguangtiao";
            }
            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = Color.white;
            }
            SkillQualityBg1.color = Color.white;
            SkillQualityBg2.color = Color.white;
            SkillIcon.color = Color.white;
            SkillLvLabel.color = new Color(61f / 255, 219f / 255, 41f / 255);
        }

    }
    //点击技能触发弹出框
    void OnClick()
    {
        // Opens the skill box window and hands it this node's carrier, skill, level and state, so
        // the box reflects what Refresh last decided.
        ComponentBase CVSkillBox = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillBox", -500);
        if (CVSkillBox != null)
        {
            ((CVSkillBox)CVSkillBox).InitRefresh(curCVProduceId, curCVSkillId, curSkillLv, curSkillState);
        }

    }

    void setSkillLock(bool active)//技能的解锁和加锁显示
    {
        // Tints the frame, background and icon white for unlocked or black for locked, without
        // touching the lines or the label.
        if (active)
        {
            SkillQualityBg1.color = Color.white;
            SkillQualityBg2.color = Color.white;
            SkillIcon.color = Color.white;
        }
        else
        {
            SkillQualityBg1.color = Color.black;
            SkillQualityBg2.color = Color.black;
            SkillIcon.color = Color.black;
        }
    }
}
