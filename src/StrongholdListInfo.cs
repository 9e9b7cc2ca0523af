/*
 * Shows a details panel for one stronghold category chosen by ListId: 1 for troops, and 3, 4 and 5
 * for the uranium, energy and oil income boosts. InitStrongholdListInfo sets the row captions
 * through InitInfoDec, then the title, icon and numbers, and then builds the owned list below.
 * OwneCombat adds rows for barrack and wounded troops, and OwnedBuilding adds one row per matching
 * building. For income categories, BoostsStats splits the total hourly bonus into four source
 * shares held in fields, so the total row must be set after those four calls.
 */
using System;
using UnityEngine;
using net_pb;
public class StrongholdListInfo : MonoBehaviour
{
    public GameObject InfoListParents;

    public UITexture TexIcon;

    public UILabel LabName;

    public UILabel LabNameDec;

    public UILabel LabOwn;

    public UILabel OwnBuild;

    public UILabel OwnProduction;

    public UILabel OwnLevel;

    public UILabel OwnNone;

    public GameObject MyTroopsObj;

    public GameObject MyTroopsListObj;

    public UILabel MyTroopsNone;

    public UILabel[] LabDec;

    public UILabel[] LabNum;

    public GameObject[] InfoObj;

    /// <summary>
    /// Title bar created in Awake; InitStrongholdListInfo calls ChangeTitle on it.
    /// </summary>
    private CommonUITitleSmall CommonTitleSmall;

    /// <summary>
    /// Share of the hourly bonus from each source. BoostsStats writes these four fields and
    /// InitStrongholdListInfo sums them into LabNum[7]; they keep earlier values until overwritten.
    /// </summary>
    private int CommonBoostsNum;

    private int HeroBoostsNum;

    private int TitleBoostsNum;

    private int GirlBoostsNum;

    void Awake()
    {
        // The title prefab is instantiated as a child of this panel once, before any Init call
        // changes its title.
        GameObject obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall",false ,true,true,null);
        this.CommonTitleSmall = NGUITools.AddChild(this.gameObject, obj).GetComponent<CommonUITitleSmall>();
        this.CommonTitleSmall.Init("Stronghold", 0, false);
    }

    void Start()
    {
    }

    void OnEnable()
    {
        // Each time the panel is enabled, it requests a deferred reposition of the table and of
        // its parent scroll view.
        this.InfoListParents.GetComponent<UITable>().RepositionLate();

        // The scroll view is expected on the direct parent of InfoListParents; CreateOwneBuildOnce
        // uses the same lookup.
        UIScrollView objScrollView = this.InfoListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        
        objScrollView.RepositionLate();
    }

    void ObjState(int num, bool bol)
    {
        // num indexes InfoObj. Callers pass 6 to 8, so the array needs at least nine entries.
        this.InfoObj[num].gameObject.SetActive(bol);
    }

    /// <summary>
    /// 兵营列表
    /// </summary>
    /// <param name="listId"></param>
    void InitInfoDec(int listId)
    {
        // ListId 1 fills six captions and hides rows 6 to 8. ListId 2 fills nine and hides row 7.
        // Any other value fills eight and hides rows 6 and 8. No branch sets a row active again.
        if (listId == 1)
        {
            this.LabDec[0].text = ExlDataMgr.GetText(2219);
            this.LabDec[1].text = ExlDataMgr.GetText(2220);
            this.LabDec[2].text = ExlDataMgr.GetText(2221);
            this.LabDec[3].text = ExlDataMgr.GetText(2222);
            this.LabDec[4].text = ExlDataMgr.GetText(2223);
            this.LabDec[5].text = ExlDataMgr.GetText(2250);
            this.ObjState(6, false);
            this.ObjState(7, false);
            this.ObjState(8, false);

        }
        else if (listId == 2)
        {
            this.LabDec[0].text = ExlDataMgr.GetText(2225);
            this.LabDec[1].text = ExlDataMgr.GetText(2226);
            this.LabDec[2].text = ExlDataMgr.GetText(2227);
            this.LabDec[3].text = ExlDataMgr.GetText(2228);
            this.LabDec[4].text = ExlDataMgr.GetText(2229);
            this.LabDec[5].text = ExlDataMgr.GetText(2230);
            this.LabDec[6].text = ExlDataMgr.GetText(2231);
            this.LabDec[7].text = ExlDataMgr.GetText(2232);
            this.LabDec[8].text = ExlDataMgr.GetText(2233);
            this.ObjState(7, false);
        }
        else
        {
            this.LabDec[0].text = ExlDataMgr.GetText(2225);
            this.LabDec[1].text = ExlDataMgr.GetText(2226);
            this.LabDec[2].text = ExlDataMgr.GetText(2227);
            this.LabDec[3].text = ExlDataMgr.GetText(2229);
            this.LabDec[4].text = ExlDataMgr.GetText(2230);
            this.LabDec[5].text = ExlDataMgr.GetText(2231);
            this.LabDec[6].text = ExlDataMgr.GetText(2232);
            this.LabDec[7].text = ExlDataMgr.GetText(2233);
            this.ObjState(6, false);
            this.ObjState(8, false);
        }
    }

    /// <summary>
    /// label类型
    /// </summary>
    /// <param name="label"></param>
    /// <param name="boostId"></param>
    void BoostsValueType(UILabel label, int boostId)
    {
        // Value type 0 is shown as a formatted number. Any other type is divided by 100 and given
        // a percent sign, so 2500 shows as 25%.
        int type = ExlField_RoleBoosts.GetValueType(boostId);

        if(0== type)
        {
            label.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(boostId));

        }else
        {
            label.text = (Game.RoleBoostsBufferMgr.CommonBufferBoosts(boostId) / 100).ToString() + "%";
        }
    }

    void BoostsStats(UILabel label, int boostSummaryId, int index, int boostId)
    {
        int stats;
        // Total of the summary boost, which is split among the sources in proportion to each one's
        // contribution.
        int total = Game.RoleBoostsMgr.CommonBoosts[boostSummaryId];
        int data = 0;
        int bufData = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(boostId);

        // index picks the source: 1 is common boosts, 2 hero boosts, 3 the BufferMgr sum and 4
        // SexyGirlBoosts. Any other index leaves data at 0.
        switch (index)
        {
            case 1:
                data = Game.RoleBoostsMgr.CommonBoosts[boostId];
                break;
            case 2:
                data = Game.RoleBoostsMgr.HeroBoosts[boostId];
                break;
            case 3:
                data = BufferMgr.GetSumValueByID(boostId);
                break;
            case 4:
                data = Game.RoleBoostsMgr.SexyGirlBoosts[boostId];
                break;
        }
        // 计算公式：要计算的的加成 =（玩家在总和中属性获得的加成/（玩家基础数据在总和中属性获得的加成+基础数据））*总和中的加成
        float stateFloat = data / (bufData + 10000f);
        // The cast truncates toward zero, so the four shares can add up to less than total.
        stats = (int)(total * stateFloat);
        
        // Each share is stored so that InitStrongholdListInfo can add the four into LabNum[7].
        switch (index)
        {
            case 1:
                this.CommonBoostsNum = stats;
                break;
            case 2:
                this.HeroBoostsNum = stats;
                break;
            case 3:
                this.TitleBoostsNum = stats;
                break;            
            case 4:
                this.GirlBoostsNum = stats;
                break;
        }
        label.text = GameCoinUtil.ToQianFenHaoString(stats);
    }

    public void InitStrongholdListInfo(int ListId,int TroopsCount)
    {
        // ListId 2, and any value other than 1, 3, 4 or 5, receives only the captions from
        // InitInfoDec.
        this.InitInfoDec(ListId);
        if (ListId == 1)
        {
            this.LabOwn.text = ExlDataMgr.GetText(2236);
            this.CommonTitleSmall.ChangeTitle(ExlDataMgr.GetText(1614), 0, false);
            this.LabName.text = string.Format(ExlDataMgr.GetText(2234), ExlDataMgr.GetText(1614));
            this.LabNameDec.text = string.Format(ExlDataMgr.GetText(2235), ExlDataMgr.GetText(1614));
            this.TexIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/combat",true, true, true, true, true, null, null);

            // In the troop list only LabNum[1], [4] and [5] are filled; the other number labels
            // keep their current text.
            this.BoostsValueType(this.LabNum[1], (int)BoostsEnum.OTHER_MARCH_SLOTS);

            this.LabNum[4].text = GameCoinUtil.ToQianFenHaoString(Game.BarrackMgr.BarracksNum);

            this.LabNum[5].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_HOSPITAL_CAPACITY));
            this.OwneCombat();

        }
        else if (ListId == 3)
        {
            this.LabOwn.text = ExlDataMgr.GetText(2238);
            this.CommonTitleSmall.ChangeTitle(ExlDataMgr.GetText(14), 0, false);
            this.LabName.text = string.Format(ExlDataMgr.GetText(2234), ExlDataMgr.GetText(14));
            this.LabNameDec.text = string.Format(ExlDataMgr.GetText(2235), ExlDataMgr.GetText(14));
            this.TexIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-you", true, true, true, true, true, null, null);
         
            this.LabNum[0].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME)) + ExlDataMgr.GetText(147);
            this.LabNum[1].text = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalSilver());

            // Storage is shown only once the Storehouse reaches the level in the Arg2 of game
            // config entry 11, and 0 is shown below that. int.Parse throws if that value is not an
            // integer.
            if (Game.CityMgr.BuildLevel(BuildingType.Storehouse)>= int.Parse(ExlField_GameConfig.GetArg2(11)))
            {
                BoostsValueType(this.LabNum[2], (int)BoostsEnum.OTHER_STORAGE);
            }
            else
            {
                this.LabNum[2].text = 0.ToString();
            }

            // All four calls share the same total and buffer boost, so each result is one source's
            // portion of the uranium income bonus.
            this.BoostsStats(this.LabNum[3], (int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME, 1, (int)BoostsEnum.ECONOMICS_URANIUM_OUTPUT);
            this.BoostsStats(this.LabNum[4], (int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME, 2, (int)BoostsEnum.ECONOMICS_URANIUM_OUTPUT);
            this.BoostsStats(this.LabNum[5], (int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME, 3, (int)BoostsEnum.ECONOMICS_URANIUM_OUTPUT);
            this.BoostsStats(this.LabNum[6], (int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME, 4, (int)BoostsEnum.ECONOMICS_URANIUM_OUTPUT);
            // Sums the four shares just computed, so it must follow the four BoostsStats calls.
            this.LabNum[7].text = GameCoinUtil.ToQianFenHaoString(this.CommonBoostsNum + this.HeroBoostsNum + this.TitleBoostsNum + this.GirlBoostsNum);

            this.OwnedBuilding(BuildingType.Villa);

        }
        else if (ListId == 4)
        {
            this.LabOwn.text = ExlDataMgr.GetText(2239);
            this.CommonTitleSmall.ChangeTitle(ExlDataMgr.GetText(11), 0, false);
            this.LabName.text = string.Format(ExlDataMgr.GetText(2234), ExlDataMgr.GetText(11));
            this.LabNameDec.text = string.Format(ExlDataMgr.GetText(2235), ExlDataMgr.GetText(11));
            this.TexIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-dianli", true, true, true, true, true, null, null);
            // Follows the list 3 pattern with the energy boosts and Loggingcamp buildings, but
            // storage is shown without the level check.
            this.LabNum[0].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME)) + ExlDataMgr.GetText(147);
            this.LabNum[1].text = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalWood());
            this.BoostsValueType(LabNum[2], (int)BoostsEnum.OTHER_STORAGE);
            this.BoostsStats(this.LabNum[3], (int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME, 1, (int)BoostsEnum.ECONOMICS_ENGRY_OUTPUT);
            this.BoostsStats(this.LabNum[4], (int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME, 2, (int)BoostsEnum.ECONOMICS_ENGRY_OUTPUT);
            this.BoostsStats(this.LabNum[5], (int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME, 3, (int)BoostsEnum.ECONOMICS_ENGRY_OUTPUT);
            this.BoostsStats(this.LabNum[6], (int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME, 4, (int)BoostsEnum.ECONOMICS_ENGRY_OUTPUT);
            this.LabNum[7].text = GameCoinUtil.ToQianFenHaoString(this.CommonBoostsNum + this.HeroBoostsNum + this.TitleBoostsNum + this.GirlBoostsNum);
            this.OwnedBuilding(BuildingType.Loggingcamp);
        }
        else if (ListId == 5)
        {
            this.LabOwn.text = ExlDataMgr.GetText(2240);
            this.CommonTitleSmall.ChangeTitle(ExlDataMgr.GetText(10), 0, false);
            this.LabName.text = string.Format(ExlDataMgr.GetText(2234), ExlDataMgr.GetText(10));
            this.LabNameDec.text = string.Format(ExlDataMgr.GetText(2235), ExlDataMgr.GetText(10));
            this.TexIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-shiyou", true, true, true, true, true, null, null);
            // Same pattern again with the oil boosts and Quarry buildings.
            this.LabNum[0].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_OIL_HOURLYINCOME)) + ExlDataMgr.GetText(147);
            this.LabNum[1].text = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalStone());
            this.BoostsValueType(this.LabNum[2], (int)BoostsEnum.OTHER_STORAGE);
            this.BoostsStats(this.LabNum[3], (int)BoostsEnum.OTHER_OIL_HOURLYINCOME, 1, (int)BoostsEnum.ECONOMICS_OIL_OUTPUT);
            this.BoostsStats(this.LabNum[4], (int)BoostsEnum.OTHER_OIL_HOURLYINCOME, 2, (int)BoostsEnum.ECONOMICS_OIL_OUTPUT);
            this.BoostsStats(this.LabNum[5], (int)BoostsEnum.OTHER_OIL_HOURLYINCOME, 3, (int)BoostsEnum.ECONOMICS_OIL_OUTPUT);
            this.BoostsStats(this.LabNum[6], (int)BoostsEnum.OTHER_OIL_HOURLYINCOME, 4, (int)BoostsEnum.ECONOMICS_OIL_OUTPUT);
            this.LabNum[7].text = GameCoinUtil.ToQianFenHaoString(this.CommonBoostsNum + this.HeroBoostsNum + this.TitleBoostsNum + this.GirlBoostsNum);
            this.OwnedBuilding(BuildingType.Quarry);

        }
    }

    /// <summary>
    /// index 0 controls the OwnNone label and any other index the MyTroopsNone label. A count above
    /// zero hides the label; zero or less shows it.
    /// </summary>
    private void OwnNoneState(int count, int index)
    {
        if (count > 0)
        {
            if (index == 0)
            {
                this.OwnNone.gameObject.SetActive(false);
            }
            else
            {
                this.MyTroopsNone.gameObject.SetActive(false);
            }
        }
        else
        {
            if (index == 0)
            {
                this.OwnNone.gameObject.SetActive(true);
            }
            else
            {
                this.MyTroopsNone.gameObject.SetActive(true);
            }
        }
    }
    private void OwneCombat()
    {
        // Troop mode shows the troop sections that OwnedBuilding hides.
        this.MyTroopsObj.SetActive(true);
        this.MyTroopsListObj.SetActive(true);
        //自家城内部队
        this.OwnNoneState(Game.BarrackMgr.BarracksNum,1);
        this.OwnBuild.text = ExlDataMgr.GetText(2245);
        this.OwnLevel.text = " ";
        this.OwnProduction.text = " ";
         
        // OwnNone follows the wounded troop count, while MyTroopsNone follows the barracks count.
        this.OwnNoneState(Game.HospitalMgr.WoundTroopInfo.Count,0);

        // Barrack rows and hospital rows are numbered separately from 01. A barrack entry skipped
        // for a zero count still advances j, which leaves a gap in the names.
        int j = 1;
        foreach (net_pb.S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
        {
            CreateOwneBuildOnce(j,null,null,info);
            j++;
        }

        int n = 1;
        foreach (net_pb.S2CTroopInfo info in Game.HospitalMgr.WoundTroopInfo)
        {
            this.CreateOwneBuildOnce(n, null,info,null);
            n++;
        }
        // Repositions at once so that the rows just added are laid out.
        InfoListParents.GetComponent<UITable>().Reposition();
    }

    private void CreateOwneBuildOnce(int index,net_pb.S2CBuildingInfo cityinfo = null,net_pb.S2CTroopInfo hospitTroopsInfo = null,net_pb.S2CTroopInfo myTroopsInfo = null)
    {
        // Only barrack entries are filtered here: one with count 0 or less gets no row, while
        // wounded entries are added whatever their count.
        if (myTroopsInfo != null)
        {
            ///////////////////////////////////////////
            ///这个修改是因为服务器会向队伍里加0数据
            /// ////////////////////////////////////////
            if(myTroopsInfo.count <= 0)
            {
                return;
            }
        }

        GameObject tempPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Stronghold/StrongholdListInfoOwned",false,true,true,null);
        GameObject obj = NGUITools.AddChild(this.InfoListParents, tempPre);
        UIDragScrollView dragObj = obj.GetComponent<UIDragScrollView>();
        // Links the row to the parent scroll view so that dragging the row scrolls the list.
        dragObj.scrollView = this.InfoListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        StrongholdListInfoOwned dragScr = obj.GetComponent<StrongholdListInfoOwned>();
        
        if (cityinfo != null)
        {
            // d2 pads the index, so row 3 becomes fOwnBuild03. The prefix differs for each of the
            // three info kinds.
            obj.name = "fOwnBuild" + string.Format("{0:d2}", index);
            dragScr.InitInfoOwned(cityinfo);
        }

        if (myTroopsInfo != null)
        {
            obj.name = "cMyTroops" + string.Format("{0:d2}", index);
            dragScr.InitMyTroopCount(myTroopsInfo);
        }

        if (hospitTroopsInfo != null)
        {
            obj.name = "fHospitTroops" + string.Format("{0:d2}", index);
            dragScr.InitHospitalTroopCount(hospitTroopsInfo);
        }


    }
     
    private void OwnedBuilding(BuildingType type)
    {
        //自家部队
        this.MyTroopsObj.SetActive(false);
        this.MyTroopsListObj.SetActive(false);
        this.MyTroopsNone.gameObject.SetActive(false);

        // Building mode hides every troop section and the empty label, then relabels the three
        // columns.
        this.OwnBuild.text = ExlDataMgr.GetText(2217);
        this.OwnLevel.text = ExlDataMgr.GetText(1328);
        this.OwnProduction.text = ExlDataMgr.GetText(2243);
         this.OwnNone.gameObject.SetActive(false);

        int i = 1;
        foreach (net_pb.S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
        {
            // Only non-empty slots of the requested type get a row, numbered from 01 in
            // building_info order.
            if(!info.is_empty && info.type == (int)type)
            {
                this.CreateOwneBuildOnce(i, info);
                i++;
            }
        }

        InfoListParents.GetComponent<UITable>().Reposition();
    }
}
