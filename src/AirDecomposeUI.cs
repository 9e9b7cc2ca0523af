/*
 * Shows the details of one plane item and starts its decomposition. InitDecomposeUI stores the
 * item, hides every pooled detail row, fills the plane panel from the AirPlane table row, then
 * adds two detail rows and re-lays out the table and scroll view. Detail rows are pooled in
 * ItemParentList: SetAllFalse hides them all and getFreeParentItem reactivates a hidden one or
 * creates a new one from a prefab that is loaded once. The decompose button does not send anything
 * itself; it opens the DecomposeAirTips window with the plane's produce_id.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class AirDecomposeUI : ComponentBase {
    public UILabel Title; //标题
    public UIScrollView SV;//scrollView
    public UITable Parent;//Table
    public UITexture PlaneIcon;//飞机图片
    public GameObject StarParent;//飞机星星父物体
    public UILabel PlaneLevel;//飞机等级
    public UILabel PlaneNumLabel;//飞机兵力
    public UILabel PlaneTypeLabel;//飞机兵种
    public UILabel PlaneAtkLabel;//飞机攻击力
    public UILabel PlaneAtkRange;//飞机攻击范围
    public UISprite InfoBg;//底色
    public CVSortSpColor InfoBgColor;//飞机边框颜色
    public GameObject BtnGroup;//分解按钮组
    public GameObject PlayerPos;
    /// <summary>
    /// Prefab template for detail rows, loaded on the first call to getFreeParentItem that finds no
    /// free row and reused for every later instance.
    /// </summary>
    GameObject Child;
    /// <summary>
    /// Pool of detail rows; entries are never removed, and an inactive entry counts as free.
    /// </summary>
    private List<DecomposeParent> ItemParentList = new List<DecomposeParent>();//分解详情List
    /// <summary>
    /// Set by InitDecomposeUI before InitAir runs, because InitAir and the decompose handlers read
    /// the plane data from it.
    /// </summary>
    private PBItem AirItem;
    /// <summary>
    /// 必然分解的飞机图纸
    /// </summary>
    /// <param name="airItem"></param>
    public void InitDecomposeUI(PBItem airItem, bool ISShowBtnGroup=true) {
        AirItem = airItem;
        Title.text = ExlDataMgr.GetText(2000973);
        BtnGroup.SetActive(ISShowBtnGroup);
        int airID = airItem.plane.plane_id;
        ExlRow ItemAirPlane = ExlDataMgr.AirPlane.GetRowById(airID);
        // Hiding the rows first lets the two getFreeParentItem calls in InitAir reuse them, so the
        // pool stays at two rows however often the window is refilled.
        SetAllFalse();
        InitAir(ItemAirPlane);
        // The table is repositioned after the rows are added so the newly shown rows are laid out,
        // and then the scroll view re-lays out over them.
        Parent.Reposition();
        SV.RepositionLate();
    }
    /// <summary>
    /// 飞机数据刷新
    /// </summary>
    /// <param name="AirRow"></param>
    void InitAir(ExlRow AirRow) {
        //图片设置
        PlaneIcon.mainTexture = GameAssetCache.LoadTexture(
            ExlField_AirPlane.GetRes((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID)),
            true, true, true, true, true, null, null);
        int quality = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);
        PlaneIcon.MakePixelPerfect();
        string[] strShowPos = ExlField_AirPlane.GetDesShowPos((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID));
        // The position is applied only when the string splits into exactly two parts; otherwise
        // PlayerPos keeps whatever position an earlier plane gave it.
        if (strShowPos.Length == 2) {
            PlayerPos.transform.localPosition = new Vector3(float.Parse(strShowPos[0]), float.Parse(strShowPos[1]), 0);
        }
        string[] strShow = ExlField_AirPlane.GetDesShow((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID));
        if (strShow.Length == 2) {
            // Only x and y come from the table; z scale stays 1.
            PlayerPos.transform.localScale = new Vector3(float.Parse(strShow[0]), float.Parse(strShow[1]), 1);
        }
        SetTitleBgColor(quality);
        PlaneLevel.color = AirItemList.GetqualityLineIcon(quality);
        PlaneLevel.text = " " + AirItem.plane.level;
        int airNum = ExlField_AirPlane.GetAirPlaneNum(AirItem.plane.plane_id, AirItem.plane.level);
        PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(airNum);
        PlaneTypeLabel.text = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneTypeName).ToString());
        int atk = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), AirItem.plane.level);
        string atkRange = string.Empty;
        string enemyType = ExlDataMgr.AttackType.GetRowById((int)AirRow.GetRowField(ExlField_AirPlane.AttackWay)).GetRowField(ExlField_AttackType.Enemy_Eff).ToString();
        string[] strNum = enemyType.Split(',');
        int start = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneStart);
        // The star count comes from the PlaneStart field, and the stars are added under StarParent
        // with left alignment.
        PlaneStarsManager.AddPlanStars(start, 28, StarParent, Vector2.zero, 0.8f, PlaneStarsManager.AlignType.Left);
        // A list holding only -1 leaves the range label empty. Otherwise every code except 11 is
        // counted: "3,11,5" gives 2 and shows "2", while "11" alone gives 0 and also leaves the
        // label empty.
        if (strNum.Length < 2 && int.Parse(strNum[0]) == -1) {
            atkRange = string.Empty;
        }
        else {
            int rangeCount = 0;
            for (int i = 0; i < strNum.Length; i++) {
                if (int.Parse(strNum[i]) != 11) //去除鱼雷
                    rangeCount++;
            }
            if (rangeCount > 0) atkRange = rangeCount.ToString();
        }
        PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(atk);
        PlaneAtkRange.text = atkRange;
        DecomposeParent p = getFreeParentItem();
        p.InitAirMaybeDecomposeParent(ExlDataMgr.GetText(2000717), AirItem);
        // Each row gets a fixed name, whichever pooled object was reused for it.
        p.name = "1DecomposeParent";

        DecomposeParent p1 = getFreeParentItem();
        p1.InitAirMustDecomposeParent(ExlDataMgr.GetText(2000716), AirItem);
        p1.name = "2DecomposeParent";
    }
    /// <summary>
    /// 根据品质设置标题背景色，下方标题色
    /// </summary>
    /// <param name="quality"></param>
    void SetTitleBgColor(int quality) {
        // Qualities outside 1 to 6 match no case, so the background and border keep the colors of
        // the previous plane.
        switch (quality) {
            case 1:
                InfoBg.color = new Color(141/255f,141/255f,141/255f);
                InfoBgColor.SetPinColor(new Color(99/255f,99/255f,99/255f));
                InfoBgColor.SetDiColor(new Color(109/255f,109/255f,109/255f));
                break;
            case 2:
                InfoBg.color = new Color(44/255f,77/255f,32/255f);
                InfoBgColor.SetPinColor(new Color(109/255f,247/255f,60/255f));
                InfoBgColor.SetDiColor(new Color(99/255f,219/255f,52/255f));
                break;
            case 3:
                InfoBg.color = new Color(38/255f,68/255f,96/255f);
                InfoBgColor.SetPinColor(new Color(105/255f,200/255f,246/255f));
                InfoBgColor.SetDiColor(new Color(15/255f,146/255f,255/255f));
                break;
            case 4:
                InfoBg.color = new Color(95/255f,53/255f,94/255f);
                InfoBgColor.SetPinColor(new Color(243/255f,105/255f,246/255f));
                InfoBgColor.SetDiColor(new Color(255/255f,68/255f,250/255f));
                break;
            case 5:
                InfoBg.color = new Color(144/255f,51/255f,0);
                InfoBgColor.SetPinColor(new Color(255/255f,142/255f,0));
                InfoBgColor.SetDiColor(new Color(214/255f,66/255f,0));
                break;
            case 6:
                // Quality 6 uses the same red for the background and both border colors.
                Color c = new Color(255/255f,24/255f,24/255f);
                InfoBg.color = c;
                InfoBgColor.SetPinColor(c);
                InfoBgColor.SetDiColor(c);
                break;
        }
    }
    /// <summary>
    /// 图纸分解数量的tips提示
    /// </summary>
    public void ClickAirNumsDown() {
        // The tip is placed at an offset from this window's game object.
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(3280), base.gameObject, new Vector3(-50, 120, 0), false, true);
    }
    /// <summary>
    /// 获取一个空闲的分解物体
    /// </summary>
    /// <returns></returns>
    DecomposeParent getFreeParentItem() {
        // The first hidden row is activated and returned, so with two hidden rows in the pool both
        // InitAir calls reuse them and no new instance is created.
        for (int i = 0; i < ItemParentList.Count; i++) {
            if (ItemParentList[i].gameObject.activeSelf==false) {
                ItemParentList[i].gameObject.SetActive(true);
                return ItemParentList[i];
            }
        }
        if (Child == null) {
            Child = GameAssetCache.LoadPrefab("Prefabs/Decompose/DecomposeParent", false, true, true, null) as GameObject;
        }
        // A new row is added under the table and comes active, so it is returned without calling
        // SetActive.
        GameObject go = NGUITools.AddChild(Parent.gameObject, Child);
        DecomposeParent p = go.GetComponent<DecomposeParent>();
        ItemParentList.Add(p);
        return p;
    }
    /// <summary>
    /// 将物体全部置为false
    /// </summary>
    void SetAllFalse()
    {
        for (int i = 0; i < ItemParentList.Count; i++)
        {
            if (ItemParentList[i].gameObject.activeSelf)
            {
                ItemParentList[i].gameObject.SetActive (false);
            }
        }
    }
    /// <summary>
    /// 分解按钮事件响应-分解前提示
    /// </summary>
    public void ClickDecompose() {
        if (AirItem != null && AirItem.plane!=null) {
            // The tips window is opened at the Normal UI level and cast to DecomposeAirTips, so
            // the prefab at this path must carry that component.
            ComponentBase LineupInfoUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/DecomposeAirTips", WorldUIMain.UILevelNum.Normal);
            DecomposeAirTips ab = (DecomposeAirTips)LineupInfoUI;
            ab.InitDecomposeAirTips(AirItem.plane.produce_id);
        }
    }
    /// <summary>
    /// 分解确认按钮-包括没有勾选时响应。
    /// </summary>
    void ClickDecomposeOk() {
        if (AirItem != null && AirItem.plane != null) {
            // Sends the decompose request for this plane, identified by its produce_id.
            GameSendMsg.C2SPlaneDecompose(AirItem.plane.produce_id);
        }
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseWindows() {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
