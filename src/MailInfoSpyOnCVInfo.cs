/*
 * Fills the defender panel of a spy report mail, showing more as the mail's watch level rises: the
 * head icon and quality sprite at any level, then name, stars and a 3D body model from 5, a level
 * suffix and HP bar from 8, and from 11 three plane slots in place of the body model. Init hides
 * the name, body model, HP bar and plane group and calls ResetPlane before applying the
 * thresholds, so parts gated by a higher level start hidden on each call. Plane slots are read
 * from currentPlaneDic, keyed by grid id and seeded in Start. Star icons are pooled in totalSpr
 * and moved between the three star containers by SetPlaneStar.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class MailInfoSpyOnCVInfo : MonoBehaviour
{
    public UITexture CVHeadIcon;
    public GameObject CVBodyIcon;
    /// <summary>
    /// Created on the first Init that reaches watch level 5, as a child of CVBodyIcon, and reused
    /// on later calls so each refresh swaps the model instead of adding another helper.
    /// </summary>
    private CreateModelHelper _modelHelper;
    public UILabel CVNameLabel;
    public UISlider CVHpSlider;
    public UILabel CVHpLabel;
    public UISprite CVPinzhi;
    public CVBasicInfoUI BasicInfoUI;

    public GameObject PlaneParent;

    public UITexture Plane1_Head;

    public UILabel Plane1_Name;
    public UILabel Plane1_Lv;

    public GameObject Plane1_Null;
    public UISprite Plane1_Kuang;
    public GameObject Plane1Stars;
    /// <summary>
    /// Backing info for slot 1; Start registers this object under key 1, and at watch level 11 and
    /// above Init replaces it with the dictionary entry for grid 1. Slots 2 and 3 follow the same
    /// pattern.
    /// </summary>
    private PBPlaneInfo plane1_Info = new PBPlaneInfo();

    public UITexture Plane2_Head;

    public UILabel Plane2_Name;
    public UILabel Plane2_Lv;

    public GameObject Plane2_Null;
    public UISprite Plane2_Kuang;
    public GameObject Plane2Stars;
    private PBPlaneInfo plane2_Info = new PBPlaneInfo();

    public UITexture Plane3_Head;

    public UILabel Plane3_Name;
    public UILabel Plane3_Lv;

    public GameObject Plane3_Null;
    public UISprite Plane3_Kuang;
    public GameObject Plane3Stars;
    private PBPlaneInfo plane3_Info = new PBPlaneInfo();

    /// <summary>
    /// Maps grid id to plane info. Keys 1 to 3 drive the three slots; grid ids outside that range
    /// from the mail are stored too but never displayed.
    /// </summary>
    private Dictionary<int, PBPlaneInfo> currentPlaneDic = new Dictionary<int, PBPlaneInfo>();
    /// <summary>
    /// Star icon prefab, loaded on the first Init and kept for later calls.
    /// </summary>
    private GameObject starSprPrefab;
    /// <summary>
    /// Pool of every star instance created, across all three star containers; inactive entries are
    /// free for reuse.
    /// </summary>
    private List<GameObject> totalSpr = new List<GameObject>();

    /// <summary>
    /// Seeds keys 1 to 3 so the slot sections in Init find an entry for each grid. If Init runs
    /// before Start, only grids named in the mail's battlePlane list have keys, and the other slot
    /// sections are skipped, keeping whatever ResetPlane set.
    /// </summary>
    private void Start()
    {
        if (!currentPlaneDic.ContainsKey(1))
        {
            currentPlaneDic.Add(1, plane1_Info);
        }

        if (!currentPlaneDic.ContainsKey(2))
        {
            currentPlaneDic.Add(2, plane2_Info);
        }

        if (!currentPlaneDic.ContainsKey(3))
        {
            currentPlaneDic.Add(3, plane3_Info);
        }
    }

    public void Init(S2CMaillInfo mailInfo)
    {
        if (starSprPrefab == null)
        {
            starSprPrefab =
                GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr", false, true, true) as GameObject;
        }

        // All values come from the mail's watchMail; watch_level decides how much of the defender
        // is revealed below.
        int watchLv = mailInfo.accessory.watchMail.watch_level;
        int cVid = mailInfo.accessory.watchMail.defend.infoId;
        int pzId = mailInfo.accessory.watchMail.defend.colorQuality;
        string headRes = ExlField_CVData.GetHeadRes(cVid);
        CVHeadIcon.mainTexture = GameAssetCache.LoadTexture(headRes);

        // Level-gated parts start hidden and are re-enabled by the threshold blocks that follow;
        // the head texture and quality sprite are set at every level.
        CVBodyIcon.gameObject.SetActive(false);
        PlaneParent.gameObject.SetActive(false);

        CVNameLabel.gameObject.SetActive(false);
        CVPinzhi.spriteName = Game.DockMgr.GetqualityIcon(pzId);
        CVHpSlider.gameObject.SetActive(false);
        ResetPlane();
        // The 8 threshold is nested inside this one, while the 11 check is separate; since 11 also
        // passes 5, the body model is still created and then hidden again by the plane block.
        if (watchLv >= 5)
        {
            CVNameLabel.gameObject.SetActive(true);
            CVNameLabel.text = ExlField_CVData.GetName(cVid);
            CVNameLabel.color = Game.DockMgr.GetQualityColor(pzId);

            // BasicInfoUI is optional; when unassigned the stars are not updated.
            if (BasicInfoUI != null)
            {
                BasicInfoUI.SetStarByQualityOld(ExlField_CVData.GetQuality(cVid));
            }

            string body = ExlField_CVData.GetBodyRes(cVid);
            if (_modelHelper == null)
            {
                GameObject loadObj =
                    GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true, true) as GameObject;
                GameObject tmp = NGUITools.AddChild(CVBodyIcon.gameObject, loadObj);
                _modelHelper = tmp.GetComponent<CreateModelHelper>();
            }

            _modelHelper.CreateOrRefresh(body);

            CVBodyIcon.gameObject.SetActive(true);
            // Replaces the plain name with name, a space, a looked-up text and the defender level,
            // e.g. level 12 gives name + " " + text + "12".
            if (watchLv >= 8)
            {
                int cvLv = mailInfo.accessory.watchMail.defend.level;
                CVNameLabel.text = ExlField_CVData.GetName(cVid) + " " + ExlDataMgr.GetText(2000051) + cvLv;
                CVNameLabel.color = Game.DockMgr.GetQualityColor(pzId);
                if (BasicInfoUI != null)
                {
                    BasicInfoUI.SetStarByQualityOld(ExlField_CVData.GetQuality(cVid));
                }

                CVHpSlider.gameObject.SetActive(true);
                int currentHp = mailInfo.accessory.watchMail.defend.currentHp;
                int maxHp = mailInfo.accessory.watchMail.defend.maxHp;
                // Clamping keeps the slider at most 1 and the label from showing a current value
                // above the maximum, e.g. 1500 of 1000 becomes 1000/1000 with the slider full.
                if (currentHp > maxHp)
                {
                    currentHp = maxHp;
                }

                CVHpSlider.value = currentHp*1f/(maxHp*1f);
                CVHpLabel.text = GameCoinUtil.ToQianFenHaoString(currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(maxHp);
            }
        }

        // From level 11 the three plane slots replace the body model in the panel.
        if (watchLv >= 11)
        {
            CVBodyIcon.gameObject.SetActive(false);
            PlaneParent.gameObject.SetActive(true);


            List<PBIntPlaneInfo> pBIntPlaneInfos = mailInfo.accessory.watchMail.defend.battlePlane;

            // Resets the three slots to fresh infos so a grid absent from this mail's battlePlane
            // list does not keep a plane from an earlier Init.
            if (currentPlaneDic.ContainsKey(1))
            {
                currentPlaneDic[1] = new PBPlaneInfo();
            }

            if (currentPlaneDic.ContainsKey(2))
            {
                currentPlaneDic[2] = new PBPlaneInfo();
            }

            if (currentPlaneDic.ContainsKey(3))
            {
                currentPlaneDic[3] = new PBPlaneInfo();
            }

            // Copies each reported plane into its grid; the indexer assignment adds the key when
            // missing, so the ContainsKey split and the null branch both end with the grid
            // present.
            foreach (PBIntPlaneInfo queueInfo in pBIntPlaneInfos)
            {
                if (queueInfo.info != null)
                {
                    if (currentPlaneDic.ContainsKey(queueInfo.gridId))
                    {
                        currentPlaneDic[queueInfo.gridId] = queueInfo.info;
                    }
                    else
                    {
                        currentPlaneDic.Add(queueInfo.gridId, queueInfo.info);
                    }
                }
                else
                {
                    // A grid reported without info gets a placeholder with plane_id 0, so the row
                    // lookup below decides whether the slot renders as filled or empty.
                    PBPlaneInfo null1 = new PBPlaneInfo();
                    null1.plane_id = 0;

                    currentPlaneDic[queueInfo.gridId] = null1;
                }
            }

            // A slot is shown filled only when an AirPlane row exists for its plane_id; otherwise
            // it switches to Plane1_Null and hides the level, name and Plane1_Kuang.
            if (currentPlaneDic.ContainsKey(1))
            {
                plane1_Info = currentPlaneDic[1];
                var line = ExlDataMgr.AirPlane.GetRowById(plane1_Info.plane_id);
                if (line != null)
                {
                    Plane1_Head.mainTexture =
                        GameAssetCache.LoadTexture(ExlField_AirPlane.GetChipRes(plane1_Info.plane_id));

                    Plane1_Name.text = ExlField_AirPlane.GetPlaneName(plane1_Info.plane_id);

                    if (line != null)
                    {
                        Plane1_Name.color =
                            Game.DockMgr.GetQualityColor((int) line.GetRowField(ExlField_AirPlane.PlaneQuality));
                    }

                    Plane1_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[1].level;
                    int qua = 0;
                    if (line != null)
                        qua = (int) line.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane1_Lv.color = AirItemList.GetqualityLineIcon(qua);
                    if (line != null)
                        Plane1_Kuang.color =
                            AirItemList.GetqualityLineIcon((int) line.GetRowField(ExlField_AirPlane.PlaneQuality));
                    // PlaneStart from the row sets how many star icons SetPlaneStar lays out under
                    // Plane1Stars.
                    int star = (int) line.GetRowField(ExlField_AirPlane.PlaneStart);
                    Plane1Stars.SetActive(true);
                    SetPlaneStar(1, star);

                    Plane1_Null.SetActive(false);
                    Plane1_Head.gameObject.SetActive(true);
                    Plane1_Kuang.gameObject.SetActive(true);
                    Plane1_Name.gameObject.SetActive(true);
                    Plane1_Lv.gameObject.SetActive(true);
                }
                else
                {
                    // The empty branch hides the head texture, which the filled branch
                    // re-activates. ResetPlane does not restore it.
                    Plane1_Head.gameObject.SetActive(false);
                    Plane1_Null.SetActive(true);
                    Plane1_Lv.gameObject.SetActive(false);
                    Plane1_Name.gameObject.SetActive(false);
                    Plane1_Kuang.color = Color.white;
                    Plane1_Kuang.gameObject.SetActive(false);
                }
            }

            // Slot 2 repeats the slot 1 logic against its own widgets and PlaneStart star count.
            if (currentPlaneDic.ContainsKey(2))
            {
                plane2_Info = currentPlaneDic[2];
                var plane2line = ExlDataMgr.AirPlane.GetRowById(plane2_Info.plane_id);
                if (plane2line != null)
                {
                    Plane2_Head.mainTexture =GameAssetCache.LoadTexture(ExlField_AirPlane.GetChipRes(plane2_Info.plane_id));

                    Plane2_Name.text = ExlField_AirPlane.GetPlaneName(plane2_Info.plane_id);
                    Plane2_Name.color = Game.DockMgr.GetQualityColor((int) plane2line.GetRowField(ExlField_AirPlane.PlaneQuality));


                    Plane2_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[2].level;
                    int qua = (int) plane2line.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane2_Lv.color = AirItemList.GetqualityLineIcon(qua);
                    Plane2_Kuang.color =
                        AirItemList.GetqualityLineIcon((int) plane2line.GetRowField(ExlField_AirPlane.PlaneQuality));
                    int star = (int) plane2line.GetRowField(ExlField_AirPlane.PlaneStart);
                    Plane2Stars.SetActive(true);
                    SetPlaneStar(2, star);

                    Plane2_Null.SetActive(false);
                    Plane2_Head.gameObject.SetActive(true);
                    Plane2_Kuang.gameObject.SetActive(true);
                    Plane2_Name.gameObject.SetActive(true);
                    Plane2_Lv.gameObject.SetActive(true);
                }
                else
                {
                    Plane2_Head.gameObject.SetActive(false);
                    Plane2_Null.SetActive(true);
                    Plane2_Lv.gameObject.SetActive(false);
                    Plane2_Name.gameObject.SetActive(false);
                    Plane2_Kuang.color = Color.white;
                    Plane2_Kuang.gameObject.SetActive(false);
                }
            }


            // Slot 3 uses the same fill-or-empty logic.
            if (currentPlaneDic.ContainsKey(3))
            {
                plane3_Info = currentPlaneDic[3];
                var plane3line = ExlDataMgr.AirPlane.GetRowById(plane3_Info.plane_id);
                if (plane3line != null)
                {
                    Plane3_Head.mainTexture =
                        GameAssetCache.LoadTexture(ExlField_AirPlane.GetChipRes(plane3_Info.plane_id));

                    Plane3_Name.text = ExlField_AirPlane.GetPlaneName(plane3_Info.plane_id);
                    Plane3_Name.color = Game.DockMgr.GetQualityColor((int) plane3line.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane3_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[3].level;
                    int qua = (int) plane3line.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane3_Lv.color = AirItemList.GetqualityLineIcon(qua);
                    Plane3_Kuang.color =
                        AirItemList.GetqualityLineIcon((int) plane3line.GetRowField(ExlField_AirPlane.PlaneQuality));
                    int star = (int) plane3line.GetRowField(ExlField_AirPlane.PlaneStart);
                    Plane3Stars.SetActive(true);
                    SetPlaneStar(3, star);

                    Plane3_Null.SetActive(false);
                    Plane3_Head.gameObject.SetActive(true);
                    Plane3_Kuang.gameObject.SetActive(true);
                    Plane3_Name.gameObject.SetActive(true);
                    Plane3_Lv.gameObject.SetActive(true);
                }
                else
                {
                    Plane3_Head.gameObject.SetActive(false);
                    Plane3_Null.SetActive(true);
                    Plane3_Lv.gameObject.SetActive(false);
                    Plane3_Name.gameObject.SetActive(false);
                    Plane3_Kuang.color = Color.white;
                    Plane3_Kuang.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns all three slots to the empty look at the start of every Init: Null objects on, level
    /// and name hidden, Kuang sprites tinted white and star containers hidden. Only the fill branch
    /// in Init turns a star container back on.
    /// </summary>
    void ResetPlane()
    {
        Plane1_Null.SetActive(true);
        Plane1_Lv.gameObject.SetActive(false);
        Plane1_Name.gameObject.SetActive(false);
        Plane1_Kuang.color = Color.white;
        Plane1Stars.SetActive(false);

        Plane2_Null.SetActive(true);
        Plane2_Lv.gameObject.SetActive(false);
        Plane2_Name.gameObject.SetActive(false);
        Plane2_Kuang.color = Color.white;
        Plane2Stars.SetActive(false);

        Plane3_Null.SetActive(true);
        Plane3_Lv.gameObject.SetActive(false);
        Plane3_Name.gameObject.SetActive(false);
        Plane3_Kuang.color = Color.white;
        Plane3Stars.SetActive(false);
    }

    /// <summary>
    /// Clears the chosen grid's star container, then takes qua stars from the pool and spaces them
    /// 32 units apart centred on x = 0. A qua of 0 leaves the container cleared with no stars.
    /// </summary>
    private void SetPlaneStar(int grid, int qua)
    {
        if (grid == 1)
        {
            ClearChild(Plane1Stars);
        }
        else if (grid == 2)
        {
            ClearChild(Plane2Stars);
        }
        else if (grid == 3)
        {
            ClearChild(Plane3Stars);
        }

        int numStartIndex = 0;
        for (int i = 0; i < qua; i++)
        {
            GameObject starSprIns = null;
            if (grid == 1)
            {
                starSprIns = GetFreeStarSpr(Plane1Stars);
            }
            else if (grid == 2)
            {
                starSprIns = GetFreeStarSpr(Plane2Stars);
            }
            else if (grid == 3)
            {
                starSprIns = GetFreeStarSpr(Plane3Stars);
            }

            // The first star sits at -16*(qua-1) and each next one 32 to the right; for qua = 3
            // the x positions are -32, 0 and 32.
            Vector3 starOffset = new Vector3(-16*(qua - 1) + numStartIndex*32, 0, 0);

            starSprIns.transform.localPosition = starOffset;
            numStartIndex++;
        }
    }

    /// <summary>
    /// Deactivates the children instead of destroying them, which marks them free for
    /// GetFreeStarSpr; a null parent is ignored.
    /// </summary>
    private void ClearChild(GameObject parent)
    {
        if (parent == null)
        {
            return;
        }

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            parent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first inactive pooled star, reactivated and moved under parent, or instantiates
    /// a new one when none is free. Because the pool spans all containers, stars cleared from one
    /// container can be moved into another.
    /// </summary>
    private GameObject GetFreeStarSpr(GameObject parent)
    {
        for (int i = 0; i < totalSpr.Count; i++)
        {
            // Entries that compare equal to null, such as destroyed objects, are skipped rather
            // than removed.
            if (totalSpr[i] != null)
            {
                if (!totalSpr[i].activeSelf)
                {
                    totalSpr[i].SetActive(true);
                    // Assigning Transform.parent keeps the world position; SetPlaneStar sets
                    // localPosition right after, so placement is unaffected.
                    totalSpr[i].transform.parent = parent.transform;
                    return totalSpr[i];
                }
            }
        }
        // New stars are added as children of parent via NGUITools and recorded so later calls can
        // reuse them.
        GameObject starSpr = NGUITools.AddChild(parent, starSprPrefab);
        totalSpr.Add(starSpr);
        return starSpr;
    }
}
