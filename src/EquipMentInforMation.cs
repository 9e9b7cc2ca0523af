/*
 * Shows one equipment entry's name, description, icon and boost table. The table can be recomputed
 * for each of six quality levels. InitEquipMentInforMation finds the row for an equipment id and
 * stores it in thisline, with the level and quality. It then draws the boosts through ShowBoost
 * and selects the matching quality button. The Click1 to Click6 handlers change the stored quality
 * and redraw from the same thisline and level. The per-row prefab and the config value prompttime
 * are loaded once in Awake, and ShowBoost uses both.
 */
using UnityEngine;
using System;

public class EquipMentInforMation : MonoBehaviour
{
    public GameObject Prefabs;
    public UILabel title;
    public UILabel equipmentname;
    public UILabel des;
    public UITexture icon;
    public UITexture bg;
    public GameObject Alldes;
    private int prompttime;
    private int thislevel;

    private int quality;
    private ExlRow thisline;

    private GameObject equipInfoList;
    public UIRadioButton[] Btn;


    void Awake()
    {
        // Loaded here once, this prefab is then cloned for every boost row each time ShowBoost
        // rebuilds the table.
        equipInfoList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentInfoList", false, true, true, null);
        // Config argument 54 is parsed as an int, and int.Parse throws if the value is not
        // numeric. It scales every displayed boost by level in ShowBoost.
        prompttime = int.Parse(ExlField_GameConfig.GetArg2(54).ToString()); 
    }

    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化装备属性信息
    /// </summary>
    /// <param name="id">装备的ID</param>
    /// <param name="level">装备等级</param>
    /// <param name="UpQualityID">品质系数</param>
    public void InitEquipMentInforMation(int id ,int level, int UpQualityID)
    {
        thislevel = level;
        ExlRow line = null;
        quality = UpQualityID;
        // Scans equipment ids 20001 to 20022 and keeps the row whose EquipID field equals id. If
        // several rows match, the last one wins.
        for (int i = 20001; i <= 20022; i++)
        {
            line = ExlDataMgr.Equipment.GetRowById(i);
          
            if (line != null && (int)line.GetRowField(ExlField_EquipMent.EquipID) == id)
            {
                thisline = line;
                equipmentname.text = line.GetRowField(ExlField_EquipMent.EquipName).ToString();
                title.text = equipmentname.text;
                des.text   = line.GetRowField(ExlField_EquipMent.EquipTip).ToString();
                icon.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_EquipMent.Res).ToString());
            }
        }

        // This test uses the row read last by the loop, id 20022, and not the match. ShowBoost is
        // still given thisline, the matched row.
        if (line != null)
        {
            ShowBoost(thisline, quality);
        }
        // Buttons are zero-based, so quality 1 selects Btn[0]. A quality below 1 or above
        // Btn.Length falls outside the array.
        GetQualityMethod(quality - 1);
    }

    private void GetQualityMethod(int quality)
    {
        Btn[quality].Set(true);
    }



    /// <summary>
    /// 装备属性信息
    /// </summary>
    /// <param name="line"></param>
    private void ShowBoost(ExlRow line, int quality)
    {
        // Does nothing when no row was matched, for example if a Click handler fires before
        // InitEquipMentInforMation.
        if (line != null)
        {
            //给背景图片赋值
            if (quality == 1)
            {
                bg.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/DJ-ditu01");
            }
            else if (quality == 2)
            {
                bg.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/DJ-ditu02");
            }
            else if (quality == 3)
            {
                bg.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/DJ-ditu03");
            }
            else if (quality == 4)
            {
                bg.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/DJ-ditu04");
            }
            else if (quality == 5)
            {
                bg.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/DJ-ditu05");
            }
            else if (quality == 6)
            {
                bg.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/DJ-ditu06");
            }



            int promote = 0;
            // The bound is inclusive, so ids 0 to RowCount are tried. Missing ids are skipped, and
            // the last row with this quality sets promote. If none match, promote stays 0.
            for (int i = 0; i <= ExlDataMgr.LevelLimit.GetRowCount(); i++)
            {
                ExlRow LineQuality  = ExlDataMgr.LevelLimit.GetRowById(i);
                if(LineQuality != null)
                {
                    if ((int)LineQuality.GetRowField(ExlField_LevelLimit.Quality) == quality)
                    {
                        promote = (int)LineQuality.GetRowField(ExlField_LevelLimit.QualityPromote);
                    }
                }
            }


            // Removes the rows from any earlier call, so switching quality rebuilds the table and
            // does not stack rows.
            NGUITools.ClearChildren(Alldes.transform);
            int Num = 0;
            // The equipment row has five boost slots. A boost id of -1 marks an empty slot, which
            // gets no row.
            for (int i = 0; i < 5; i++)
            {

                int boostid = (int)line.GetRowField(ExlField_EquipMent.BoostsID[i]);
                if (boostid != -1)
                {
                    // Num counts only the rows shown, so the alternating stripes stay in step when
                    // empty slots are skipped.
                    Num++;
                    string boostsName = String.Empty;
                    for (int j = 0; j <= ExlDataMgr.RoleBoosts.GetRowCount(); j++)
                    {
                        ExlRow boostline = ExlDataMgr.RoleBoosts.GetRowByIndex(j);
                        if (boostline != null && (int)boostline.GetRowField(ExlField_RoleBoosts.ID) == boostid)
                        {
                            // The name comes from the RoleBoosts row whose ID matches. If none
                            // matches, the label stays empty.
                            boostsName = ExlDataMgr.GetTranslation(boostline.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
                        }
                    }
                    int boost = (int)line.GetRowField(ExlField_EquipMent.BoostsNUM[i]);

                    GameObject All = NGUITools.AddChild(Alldes, equipInfoList);
                    UILabel[] L = All.GetComponentsInChildren<UILabel>();
                    L[0].text = boostsName;
                    // The level multiplier is computed in float before the division. For example,
                    // boost 500 at level 3 with prompttime 100 and promote 200 gives 500 × (300 +
                    // 200) / 1000000, which displays as "0.25%".
                    L[1].text = boost * (float)(thislevel * prompttime + promote) / 1000000 + "%";

                    UISprite sprite01 = All.GetComponent<UISprite>();
                    if (Num % 2 == 0)
                    {
                        sprite01.spriteName = "TY-biaogetiao02";
                    }
                    else
                    {
                        sprite01.spriteName = "TY-biaogetiao01";
                    }
                }

            }
            // The grid lays out the newly added children only when Reposition is called.
            Alldes.GetComponent<UIGrid>().Reposition();
        }
    }
    //Quality
    void Click1()
    {
        // Each ClickN stores its quality and redraws with the current thisline and thislevel.
        quality = 1;
        ShowBoost(thisline, quality);
    }
    void Click2()
    {
        quality = 2;
        ShowBoost(thisline, quality);
    }
    void Click3()
    {
        quality = 3;
        ShowBoost(thisline, quality);
    }
    void Click4()
    {
        quality = 4;
        ShowBoost(thisline, quality);
    }
    void Click5()
    {
        quality = 5;
        ShowBoost(thisline, quality);
    }
    void Click6()
    {
        quality = 6;
        ShowBoost(thisline, quality);
    }


    //关闭UI
    public void BtnCloseWindow()
    {
        // Destroys the object assigned to Prefabs, if there is one.
        if (Prefabs != null)
        {
            Destroy(Prefabs);
        }
    }
}
