/*
 * Each instance draws one node of the alliance tower tech tree. InitTechList reads the node's
 * SkillTypeCVP row and fills its name, quality frames, icon and level cap. It then places the node
 * on a grid, shows its connector points, and sizes and rotates one top line toward each linked
 * node's grid cell. Refresh then picks a lock state from the linked techs' levels in
 * Game.AlliancesMgr, and SetSkillState paints the node for that state. CheckLinkSkillLv sets the
 * liangLine flags that SetSkillState reads, so InitTechList has to run before Refresh or
 * ResetSkill.
 */
using UnityEngine;
using net_pb;
using LitJson;
using UnityEngine.EventSystems;

public class AllianceTowerTechTreeList : MonoBehaviour {

    /// <summary>
    /// Id and level of the node shown; OnClick passes them on to the detail window, and ResetSkill
    /// sets the level back to 0.
    /// </summary>
    private int curCVPTechId;
    private int curCVPTechLv;
    private int curCVPTechMaxLv;

    public UITexture TechIcon;
    /// <summary>
    /// Icon asset name, kept so DownLoadAssetCallback can match a finished download to this node's
    /// icon.
    /// </summary>
    private string TechIconStr;
    public UILabel TechLvLabel;
    public UILabel TechNameLabel;
    public UISprite TechMaxFlag;
    public UISprite TechQualityBg1;
    public UITexture TechQualityBg2;

    public UISprite[] TopIconPoints;
    public UISprite[] TechTopXians;
    public UISprite BottomIconPoint;
    public UISprite TechBottomXian;
    public UISprite LeftIconPoint;
    public UISprite TechLeftXian;
    public UISprite RightIconPoint;
    public UISprite TechRightXian;

    /// <summary>
    /// PlaceX/PlaceY are this node's grid column and row; the LinkTechID fields are prerequisite
    /// ids, where -1 means no prerequisite.
    /// </summary>
    private int TechState;
    private float PlaceX;
    private float PlaceY;
    private int LinkTechID;
    private int LinkTechID2;
    private int LinkTechID3;
    private int UnlockTechLevel;
    private bool isMultiLink;

    private float LinkPlaceX;
    private float LinkPlaceY;

    /// <summary>
    /// Grid step in local units: column PlaceX=2, row PlaceY=1 gives localPosition (-200+330,
    /// 200-200) = (130, 0).
    /// </summary>
    private float OffsetX = 165f;
    private float OffsetY = 200f;

    private SKILLSTATE curSkillState;

    private GameObject techTreeList;

    private void Awake()
    {
        techTreeList = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerTechTreeList") as GameObject;
    }
    // Use this for initialization
    void Start()
    {
     
    }

    /// <summary>
    /// Builds the whole node from table data and ends with Refresh(techLv); if the row is missing,
    /// the links and position stay as the previous init left them.
    /// </summary>
    public void InitTechList(int techId, int techLv)
    {
        curCVPTechId = techId;
        curCVPTechLv = techLv;

        // Hides every connector point first, so a re-initialised instance shows only the points
        // this row's LinkPoint asks for.
        for (int i = 0; i < TopIconPoints.Length; i++)
        {
            TopIconPoints[i].gameObject.SetActive(false);
        }
        BottomIconPoint.gameObject.SetActive(false);
        LeftIconPoint.gameObject.SetActive(false);
        RightIconPoint.gameObject.SetActive(false);

        ExlRow SkillListItem = null;
        ExlRow SkillListLevelItem = null;

        SkillListItem = ExlDataMgr.SkillTypeCVP.GetRowById(techId);
        SkillListLevelItem = ExlField_SkillCVP.GetRowByIdAndLv(techId, techLv);
        if (SkillListItem != null)
        {
            TechNameLabel.text = ExlDataMgr.GetTranslation(SkillListItem.GetRowField(ExlField_SkillTypeCVP.SkillCVPName).ToString());
            int quality = (int)SkillListItem.GetRowField(ExlField_SkillTypeCVP.SkillCVPQua);
            TechQualityBg2.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityColorPath(quality));
            TechQualityBg1.spriteName = GameAssetCache.GetQualityFrame(quality);

            TechIconStr = SkillListItem.GetRowField(ExlField_SkillTypeCVP.IconRes).ToString();
            TechIcon.mainTexture = GameAssetCache.LoadTexture(TechIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            // int.Parse throws if SkillCVP_LvMax is not a plain integer.
            curCVPTechMaxLv = int.Parse(SkillListItem.GetRowField(ExlField_SkillTypeCVP.SkillCVP_LvMax).ToString());

            // A linked tech counts as learned from level 1; this is the threshold CheckLinkSkillLv
            // compares against.
            UnlockTechLevel = 1;
        }

        string[] LinkSkills = null;
        if (SkillListItem != null)
        {
            // LinkSkillCVPID is a comma list; with more than one entry up to three ids are read,
            // and a two-entry list repeats the second id as the third.
            LinkSkills = SkillListItem.GetRowField(ExlField_SkillTypeCVP.LinkSkillCVPID).ToString().Split(',');
            if (LinkSkills.Length == 1)
            {
                isMultiLink = false;
                LinkTechID = int.Parse(LinkSkills[0]);
            }
            else
            {
                isMultiLink = true;
                LinkTechID = int.Parse(LinkSkills[0]);
                LinkTechID2 = int.Parse(LinkSkills[1]);
                LinkTechID3 = LinkSkills.Length > 2 ? int.Parse(LinkSkills[2]) : LinkTechID2;
            }

            // LinkPoint is a comma list of codes: 1 shows all top points, 2 bottom, 3 left, 4
            // right; any other code is ignored.
            string Places = SkillListItem.GetRowField(ExlField_SkillTypeCVP.LinkPoint).ToString();
            string[] PlacesArray = Places.Split(',');
            int Length = PlacesArray.Length;
            for (int i = 0; i < Length; i++)
            {
                int Pos = int.Parse(PlacesArray[i]);
                if (Pos == 1)
                {
                    for (int k = 0; k < TopIconPoints.Length; k++)
                    {
                        TopIconPoints[k].gameObject.SetActive(true);
                    }
                }
                else if (Pos == 2)
                {
                    BottomIconPoint.gameObject.SetActive(true);
                }
                else if (Pos == 3)
                {
                    LeftIconPoint.gameObject.SetActive(true);
                }
                else if (Pos == 4)
                {
                    RightIconPoint.gameObject.SetActive(true);
                }
            }

            // SkillCVPPlace is read as "row,column": index 0 becomes PlaceY and index 1 becomes
            // PlaceX, so it needs at least two entries.
            string XiePlace = SkillListItem.GetRowField(ExlField_SkillTypeCVP.SkillCVPPlace).ToString();
            string[] places = XiePlace.Split(',');
            PlaceX = float.Parse(places[1]);
            PlaceY = float.Parse(places[0]);

            this.gameObject.transform.localPosition = new Vector3(-200f + OffsetX * PlaceX, 200f - OffsetY * PlaceY, 0);
        }

        // Link i drives TechTopXians[i] and TopIconPoints[i], so both arrays must be at least as
        // long as LinkSkills. A missing link row leaves LinkPlaceX/Y at the previous link's
        // values.
        if (LinkSkills != null)
        {
            int LinkSkillLength = LinkSkills.Length;
            for (int i = 0; i < LinkSkillLength; i++)
            {
                int LinkSkillId = int.Parse(LinkSkills[i]);
                ExlRow SkillType = ExlField_SkillTypeCVP.GetRowById(LinkSkillId);
                if (SkillType != null)
                {
                    string Place = SkillType.GetRowField(ExlField_SkillTypeCVP.SkillCVPPlace).ToString();
                    string[] places = Place.Split(',');
                    LinkPlaceX = float.Parse(places[1]);
                    LinkPlaceY = float.Parse(places[0]);
                }

                // A larger row number sits lower on screen, so this branch means the link is
                // above. Example: PlaceY=3, LinkPlaceY=1, link further right: height (2+2)*60 =
                // 240 and angle -75/2 = -37.5 degrees.
                if (PlaceY > LinkPlaceY)
                {
                    if (PlaceX == LinkPlaceX)
                    {
                        TechTopXians[i].height = 140;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)
                    {
                        TechTopXians[i].height = (int)((2 + (PlaceY - LinkPlaceY)) * 60);
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, (-75f / (PlaceY - LinkPlaceY)));
                    }
                    else if (PlaceX > LinkPlaceX)
                    {
                        TechTopXians[i].height = (int)((2 + (PlaceY - LinkPlaceY)) * 60);
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, (75f / (PlaceY - LinkPlaceY)));
                    }
                }
                else if (PlaceY < LinkPlaceY)
                {
                    if (PlaceX == LinkPlaceX)
                    {
                        TechTopXians[i].height = 70;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)
                    {
                        TechTopXians[i].height = 180;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, (-75f / (PlaceY - LinkPlaceY)));
                    }
                    else if (PlaceX > LinkPlaceX)
                    {
                        TechTopXians[i].height = 180;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, (75f / (PlaceY - LinkPlaceY)));
                    }
                }
                else if (PlaceY == LinkPlaceY)
                {
                    if (PlaceX == LinkPlaceX)
                    {
                        TechTopXians[i].height = 70;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)
                    {
                        TechTopXians[i].height = 200;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX > LinkPlaceX)
                    {
                        TechTopXians[i].height = 200;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
        }
        Refresh(techLv);
    }

    /// <summary>
    /// Re-applies the icon once the downloaded asset's name matches TechIconStr, ignoring case, and
    /// passes itself again as the callback.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
            return;
        assetName = assetName.ToLower();

        if (TechIconStr.ToLower() == assetName)
        {
            TechIcon.mainTexture = GameAssetCache.LoadTexture(TechIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    /// <summary>
    /// Locked nodes are painted with level 0. Reaching the cap then overrides either result with
    /// UNLOCK_MAX, which recolours the node but keeps the label text set by the call before it.
    /// Example: lv=5, cap 5, prerequisite met gives a green "5/5".
    /// </summary>
    public void Refresh(int lv)
    {

        if (CheckLinkSkillLv())
        {
            curSkillState = SKILLSTATE.UNLOCK_UNMAX;
            SetSkillState(curSkillState, lv);
        }
        else
        {
            curSkillState = SKILLSTATE.LOCK;
            SetSkillState(curSkillState, 0);
        }

        if (lv >= curCVPTechMaxLv)
        {
            curSkillState = SKILLSTATE.UNLOCK_MAX;
            SetSkillState(curSkillState, lv);
        }
    }

    private bool liangLine1 = false;
    private bool liangLine2 = false;
    private bool liangLine3 = false;
    /// <summary>
    /// For multiple links the method returns on the first satisfied link, in order 1, 2, 3, so only
    /// that link's flag is set. A single link always sets liangLine1, even when the method returns
    /// false.
    /// </summary>
    private bool CheckLinkSkillLv()
    {
        if (isMultiLink)
        {
            int lv1 = Game.AlliancesMgr.GetTechLvById(LinkTechID);
            int lv2 = Game.AlliancesMgr.GetTechLvById(LinkTechID2);
            int lv3 = Game.AlliancesMgr.GetTechLvById(LinkTechID3);

            if (lv1 >= UnlockTechLevel || LinkTechID == -1)
            {
                liangLine1 = true;
                return true;
            }
            if (lv2 >= UnlockTechLevel || LinkTechID2 == -1)
            {
                liangLine2 = true;
                return true;
            }
            if (lv3 >= UnlockTechLevel || LinkTechID3 == -1)
            {
                liangLine3 = true;
                return true;
            }
        }
        else
        {
            liangLine1 = true;
            int lv1 = Game.AlliancesMgr.GetTechLvById(LinkTechID);
            if (lv1 >= UnlockTechLevel || LinkTechID == -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Drops the node to level 0: nodes with a prerequisite become locked, and root nodes
    /// (LinkTechID -1) stay unlocked at 0.
    /// </summary>
    public void ResetSkill()
    {
        if (LinkTechID != -1)
        {
            curSkillState = SKILLSTATE.LOCK;
            curCVPTechLv = 0;
            SetSkillState(curSkillState, curCVPTechLv);
        }
        else
        {
            curSkillState = SKILLSTATE.UNLOCK_UNMAX;
            curCVPTechLv = 0;
            SetSkillState(curSkillState, curCVPTechLv);
        }
    }

    /// <summary>
    /// LOCK greys every top line and point and blacks out the icon and frames. Both unlock states
    /// light only the lines flagged by CheckLinkSkillLv, by fixed indexes 0 to 2.
    /// </summary>
    private void SetSkillState(SKILLSTATE state, int lv)
    {
        if (state == SKILLSTATE.LOCK)
        {
            for (int i = 0; i < TechTopXians.Length; i++)
            {
                TechTopXians[i].spriteName = "TY_qianghua_lianxian2";
            }

            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = new Color(155f / 255f, 155f / 255f, 155f / 255f);
            }

            TechQualityBg1.color = Color.black;
            TechQualityBg2.color = Color.black;
            TechIcon.color = Color.black;
            TechLvLabel.text = "0/" + curCVPTechMaxLv.ToString();
            TechLvLabel.color = new Color(121f / 255f, 132f / 255, 137f / 255);


        }
        else if (state == SKILLSTATE.UNLOCK_MAX)
        {
            if (liangLine1)
            {
                TechTopXians[0].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine2)
            {
                TechTopXians[1].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine3)
            {
                TechTopXians[2].spriteName = "TY-qianghuaguangtiao";
            }

            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = Color.white;
            }

            TechQualityBg1.color = Color.white;
            TechQualityBg2.color = Color.white;
            TechIcon.color = Color.white;
            TechLvLabel.color = new Color(61f / 255f, 219f / 255f, 41f / 255f);
        }
        else if (state == SKILLSTATE.UNLOCK_UNMAX)
        {
            if (liangLine1)
            {
                TechTopXians[0].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine2)
            {
                TechTopXians[1].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine3)
            {
                TechTopXians[2].spriteName = "TY-qianghuaguangtiao";
            }

            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = Color.white;
            }

            TechQualityBg1.color = Color.white;
            TechQualityBg2.color = Color.white;
            TechIcon.color = Color.white;
            TechLvLabel.text = lv + "/" + curCVPTechMaxLv;
            TechLvLabel.color = new Color(155f / 255f, 255f / 255f, 124f / 255f);
        }
    }

    /// <summary>
    /// NGUI click handler; opens the detail window with this node's id and level.
    /// </summary>
    private void OnClick()
    {
        ComponentBase Temp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceTowerTechDetailUI");
        AllianceTowerTechDetailUI AllianceTowerTechDetailUIs = Temp as AllianceTowerTechDetailUI;
        AllianceTowerTechDetailUIs.Init(curCVPTechId, curCVPTechLv);
    }

    private void setSkillLock(bool active)
    {
        if (active)
        {
            TechQualityBg1.color = Color.white;
            TechQualityBg2.color = Color.white;
            TechIcon.color = Color.white;
        }
        else
        {
            TechQualityBg1.color = Color.black;
            TechQualityBg2.color = Color.black;
            TechIcon.color = Color.black;
        }
    }
}
