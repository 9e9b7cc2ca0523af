/*
 * Shows one of the player's marches as a row. Init reads a PBMarchInfo and decides which action
 * button, troop count, progress bar and labels appear. Update then polls Game.MyMarchListMgr by
 * marchId to keep the bar and countdown current. Action buttons are bound by method name through
 * UIButtonMessage, or call into WorldUIMain, World and GameSendMsg. Rally troop views are
 * asynchronous: OnTroops sends a request, and the reply arrives through the onS2CGetRallyTroops
 * event that the row subscribes to while enabled. Init must run before the first Update, because
 * Update reads myMarch.marchId.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WorldMarchItemUI : MonoBehaviour {
    public GameObject BtnParent;
    public GameObject Btn1, Btn2, Btn3, Btn4;
    public UILabel Btn1Lable, Name, City, Target, Troop;
    public UITexture Tx1, Tx2;
    public UISprite Sprite2;
    public UIProgressBar bar;
    public UILabel barLabel;
    /// <summary>
    /// Set by Init for the states that show a bar; Update only touches the bar while this is true.
    /// </summary>
    private bool havaProcessBar = false;
    /// <summary>
    /// Static, so the marchId that OnRecall passed to the recall window stays readable by other
    /// classes after this row is gone.
    /// </summary>
    public static int MarchID;
    /// <summary>
    /// True only for state 5, whose bar moves once per second instead of every frame.
    /// </summary>
    private bool refreshOneSecond = false;
    private PBMarchInfo myMarch;
    /// <summary>
    /// The x position given to the Name, City and Target labels when a hero portrait takes the left
    /// side.
    /// </summary>
    const int width1 = -130;
    const int width2 = -220;
    /// <summary>
    /// How far the button group moves up when there is no progress bar to make room for.
    /// </summary>
    const int offset = 40;
    /// <summary>
    /// Seconds left before Update's next once-a-second refresh; at zero or below the refresh runs
    /// and this resets to 1.
    /// </summary>
    float currentTime = 0;

    void OnEnable() {
        Singleton<Game>.Instance.onS2CGetRallyTroops += OnS2CGetRallyTroops;
    }

    void OnDisable() {
        Singleton<Game>.Instance.onS2CGetRallyTroops -= OnS2CGetRallyTroops;
    }

    public void Init(PBMarchInfo march) {
        myMarch = march;
        Btn1.SetActive(true);
        // UIButtonMessage calls the handler by name on this object, so renaming OnRecall, OnGoHome
        // or OnRallyCancel silently unbinds the button. States 1, 2 and 3 get recall, except state
        // 1 with marchType 7 or 999.
        if ((march.state == 1 && march.marchType != 7 && march.marchType != 999) || march.state == 2 || march.state == 3) {
            Btn1Lable.text = ExlDataMgr.GetText(1038);
            Btn1.GetComponent<UIButtonMessage>().target = this.gameObject;
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnRecall";
        }
        else if (march.state == 4 || march.state == 5 || march.state == 8 || march.state == 10) {
            Btn1Lable.text = ExlDataMgr.GetText(1039);
            Btn1.GetComponent<UIButtonMessage>().target = this.gameObject;
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnGoHome";
        }
        else if (march.state == 7 && (march.marchType == 6 || march.marchType == 8)) {
            Btn1Lable.text = ExlDataMgr.GetText(1040);
            Btn1.GetComponent<UIButtonMessage>().target = this.gameObject;
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnRallyCancel";
        }
        else {
            Btn1.SetActive(false);
        }

        // Btn2 and the troop label only appear when the march carries troops; the count shown is
        // the sum of all troop values.
        if (march.troop.Count > 0) {
            Btn2.SetActive(true);
            Troop.gameObject.SetActive(true);
            int troopCount = GetTroopsNum(march.troop);
            Troop.text = ExlDataMgr.GetText(1041) + ":" + GameCoinUtil.ToQianFenHaoString(troopCount);
        }
        else {
            Btn2.SetActive(false);
            Troop.gameObject.SetActive(false);
        }

        // Btn4 is hidden for states 4, 5 and 7 to 11, and shown otherwise.
        if (march.state == 4 || march.state == 5 || march.state == 7 || march.state == 8 || march.state == 9 || march.state == 10 || march.state == 11) {
            Btn4.SetActive(false);
        }
        else {
            Btn4.SetActive(true);
        }

        havaProcessBar = false;
        // States 1, 2, 3, 6 and 7 show the remaining seconds, targetTime minus curTime.
        if (march.state == 1 || march.state == 2 || march.state == 3 || march.state == 6 || march.state == 7) {
            int time = (int)(march.targetTime - march.curTime);
            barLabel.text = ExlDataMgr.GetText(1036) + " " + DateTimeExtend.ToSmartTimeFormatString(time);
            havaProcessBar = true;
            refreshOneSecond = false;
        }
        else if (march.state == 5) {
            float get = march.getCount / march.targetTime * march.curTime;
            barLabel.text = ExlDataMgr.GetText(1037) + " " + GameCoinUtil.ToQianFenHaoString((long)get) + "/" + GameCoinUtil.ToQianFenHaoString((long)march.getCount);
            havaProcessBar = true;
            refreshOneSecond = true;
        }
        if (havaProcessBar) {
            bar.gameObject.SetActive(true);
            float progress = 0f;
            // A zero targetTime leaves the bar empty instead of dividing by zero.
            if (march.targetTime > 0)
                progress = march.curTime / march.targetTime;
            bar.value = progress;
            // With a bar the buttons sit at y 0; without one they move up by offset.
            BtnParent.transform.localPosition = new Vector3(BtnParent.transform.localPosition.x, 0, 0);
        }
        else {
            BtnParent.transform.localPosition = new Vector3(BtnParent.transform.localPosition.x, offset, 0);
            bar.gameObject.SetActive(false);
        }

        SetHero();

        // The icon and title come from the state alone, not from marchType.
        Tx1.mainTexture = WorldUIMain.GetMarchTypeTx(march.state);
        Name.text = WorldUIMain.GetMarchTypeName(march.state);
        
        // The march target is stored in land coordinates and is converted through unit coordinates
        // to the view coordinates the player sees.
        WorldUnit landPos = World.TransformLandToUnit(march.target.x, march.target.y);
        WorldUnit pos = World.TransformUnitToViewUnit(landPos.x, landPos.y);
        City.text = ExlDataMgr.GetText(1034) + ":" + Singleton<Game>.Instance.ClientRoleInfo.city_name;
        Target.text = ExlDataMgr.GetText(1035) + " X:" + pos.x + " Y:" + pos.y;
    }

    /// <summary>
    /// Only acts when the march has a hero: it loads the player's avatar as the portrait and moves
    /// the text labels to width1.
    /// </summary>
    void SetHero() {
        if (myMarch.heroLevel > 0) {
            Sprite2.gameObject.SetActive(true);
            Tx2.gameObject.SetActive(true);
            string path = "Textures/HeadIcons/" + Singleton<Game>.Instance.ClientRoleInfo.avatar;
            Tx2.mainTexture = GameAssetCache.LoadTexture(path);
            Name.transform.localPosition = new Vector3(width1, Name.transform.localPosition.y, 0);
            City.transform.localPosition = new Vector3(width1, City.transform.localPosition.y, 0);
            Target.transform.localPosition = new Vector3(width1, Target.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Adds the value of every entry; an empty list gives 0.
    /// </summary>
    private int GetTroopsNum(List<PBIntKeyValue> troops) {
        int total = 0;
        foreach (PBIntKeyValue good in troops) {
            total += good.value;
        }
        return total;
    }

    void Update() {
        // Picks up the manager's latest copy of this march; if the march has been dropped from the
        // list, the last known copy stays.
        PBMarchInfo info = Game.MyMarchListMgr.GetBattleMarchById(myMarch.marchId);
        //刷新marchInfo
        if (info != null) {
            myMarch = info;
        }
        //普通进度条走这步
        if (havaProcessBar && myMarch.curTime < myMarch.targetTime && myMarch.targetTime > 0 && !refreshOneSecond) {
            float progress = myMarch.curTime / myMarch.targetTime;
            bar.value = progress;
        }

        // Everything below runs at most once per second of real time.
        if (currentTime > 0) {
            currentTime -= RealTime.deltaTime;
            return;
        }
        currentTime = 1;

        if (havaProcessBar && myMarch.curTime < myMarch.targetTime && myMarch.targetTime > 0 && refreshOneSecond) {
            float progress = myMarch.curTime / myMarch.targetTime;
            bar.value = progress;
        }
        //行军进度条走这步
        if ((myMarch.state == 1 || myMarch.state == 2 || myMarch.state == 3 || myMarch.state == 6 || myMarch.state == 7)) {
            int time = (int)(myMarch.targetTime - myMarch.curTime);
            barLabel.text = ExlDataMgr.GetText(1036) + " " + DateTimeExtend.ToSmartTimeFormatString(time);
        }
        else if (myMarch.state == 5) {
            float get = myMarch.getCount / myMarch.targetTime * myMarch.curTime;
            barLabel.text = ExlDataMgr.GetText(1037) + " " +
                GameCoinUtil.ToQianFenHaoString((long)get) + "/" +
                GameCoinUtil.ToQianFenHaoString((long)myMarch.getCount);
        }
    }

    void OnSpeedUp() {
        // Opens the item window in mode 7 with the speed-up handler and this marchId; nothing
        // happens if the window cannot be opened.
        ComponentBase common = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0);
        if (common == null) {
            return;
        }

        ((ItemCommon)common).InitItemCommon(7,
            new ItemCommon.ItemUseFunction(WorldUIMain.Instance.MarchSpeenUpProcess), myMarch.marchId);
    }

    void OnGoto() {
        WorldUIMain.Instance.CloseAllUIPanel();
        // In the world scene the camera jumps to the march's current drawn position and the water
        // is moved to match the camera; otherwise the scene is switched first.
        if (WorldUIMain.Instance.isInWorld) {
            Vector3 pos = World.Instance.GetWorldMarchMgr(myMarch.marchId).MarchGotoPosition;
            World.Instance.GotoPixelPosition(pos.x, pos.y);
            WorldUnit unit = World.TransfromPixelToUnit(pos.x, pos.y);
            WorldUnit landPoint = World.TransformUnitToLand(unit.x, unit.y);

            WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
        }
        else {
            GotoWorld();
        }
    }

    void GotoWorld() {
        // The scene change happens before any checks, so a zero targetTime below still leaves the
        // player in the world view.
        WorldUIMain.Instance.OnSceneChange(null, true);

        if (myMarch.state == 1 || myMarch.state == 2 || myMarch.state == 3 || myMarch.state == 6 || myMarch.state == 11) {
            WorldUnit start = null;
            WorldUnit target = null;
            // State 6 runs from the target back to the origin, so the endpoints are swapped.
            if (myMarch.state == 6) {
                start = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
                target = World.TransformLandToPixel(myMarch.origin.x, myMarch.origin.y);
            }
            else {
                start = World.TransformLandToPixel(myMarch.origin.x, myMarch.origin.y);
                target = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
            }
            if (myMarch.targetTime == 0) {
                return;
            }

            Vector3 startPos = new Vector3(start.x, start.y, -200);
            Vector3 targetPos = new Vector3(target.x, target.y, -200);
            // The position is interpolated by the elapsed fraction; with curTime 30 and targetTime
            // 120 the camera lands a quarter of the way from start to target.
            float t = myMarch.curTime / myMarch.targetTime;
            Vector3 result = Vector3.Lerp(startPos, targetPos, t);

            World.Instance.GotoPixelPosition(result.x, result.y);
            WorldUnit unit = World.TransfromPixelToUnit(result.x, result.y);
            WorldUnit landPoint = World.TransformUnitToLand(unit.x, unit.y);
            WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
        }
        else {
            // Other states centre the view on the target tile.
            WorldUnit unit = World.TransformLandToUnit(myMarch.target.x, myMarch.target.y);
            WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
        }
    }

    /// <summary>
    /// 查看部队
    /// </summary>
    void OnTroops() {
        // Rally marches (marchType 6 or 8 in states 1 or 7, marchType 7 or 999 in states 11 or 7)
        // hold their troops on the server, so they are requested by rallyId and shown when the
        // reply arrives. Other marches show their own troop list at once.
        if ((
            ((myMarch.marchType == 6 || myMarch.marchType == 8)
            && (myMarch.state == 1 || myMarch.state == 7))
            )
            ||
            ((myMarch.marchType == 7 || myMarch.marchType == 999)
            && (myMarch.state == 11 || myMarch.state == 7))
            ) {
            //Loading
            LittleLoading.Open(20);
            GameSendMsg.SendGetRallyTroops(myMarch.rallyId);
        }
        else {
            WorldUIMain.Instance.ViewTroopInfo(myMarch.troop, myMarch.state, myMarch.heroLevel, GetHeroName(myMarch.avatar));
        }
    }

    /// <summary>
    /// Every enabled row receives this reply, so each one closes the loading indicator, but only
    /// the row whose rallyId matches opens the troop view.
    /// </summary>
    void OnS2CGetRallyTroops(PBMarchInfo marchInfo) {
        LittleLoading.Close();
        if (marchInfo.rallyId != myMarch.rallyId) {
            return;
        }
        WorldUIMain.Instance.ViewTroopInfo(marchInfo.troop, myMarch.state, myMarch.heroLevel, GetHeroName(myMarch.avatar));
    }

    /// <summary>
    /// Walks the HeroImage table for the row whose HeadRes equals the player's avatar and returns
    /// its HeroName, or an empty string when no row matches.
    /// </summary>
    private string GetHeroName(string imgPath) {
        for (int i = 0; i <= ExlDataMgr.HeroImage.GetRowCount(); i++) {
            ExlRow row = ExlDataMgr.HeroImage.GetRowByIndex(i);
            if (row != null && row.GetRowField(ExlField_HeroImage.HeadRes).ToString() == Singleton<Game>.Instance.ClientRoleInfo.avatar) {
                return row.GetRowField(ExlField_HeroImage.HeroName).ToString();
            }
        }
        return string.Empty;
    }

    void OnRallyCancel() {
        GameSendMsg.C2SRallyCancel(myMarch.marchId);
    }

    /// <summary>
    /// Opens the single item window in recall mode with item 108 for this march, then records the
    /// march's id in MarchID.
    /// </summary>
    void OnRecall() {
        ComponentBase common = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0);
        if (common == null) {
            return;
        }

        ((ItemSingle)common).InitItemSingleByRecall(108, null, myMarch, null, "Use Item", 0, "Target");
        MarchID = myMarch.marchId;
    }

    void OnGoHome() {
        GameSendMsg.C2SMarchGoHome(myMarch.marchId);
    }
}
