/*
 * Drives a ship-skin panel with two list modes and two preview views. Shop mode (curOpenType 1)
 * lists every ShipSkin table row whose display flag is non-zero. My-skins mode (curOpenType 2)
 * lists a first entry set up through SetNormal, then one entry per skin in the server data. List
 * items come from a reusable pool under CVSkinGrid. Choosing an item leads to setChooseSkinId,
 * which calls setShow to refill the texts, the countdown, the preview textures and the buy/use
 * button states. Textures load through GameAssetCache, and DownLoadAssetCallback reloads any slot
 * whose recorded path matches a finished download. Game's use and buy events rebuild the list or
 * refresh the current-skin icon.
 */
using System.Collections.Generic;
using UnityEngine;


public class CVSkinUI : ComponentBase
{
    /// <summary>
    /// Assigned in Awake, so it always refers to the most recently awakened panel.
    /// </summary>
    private static CVSkinUI _instance;

    public UILabel CVSkinName;
    public UILabel CVSkinLimitTime;
    public UILabel CVSkinDes;
    public UISprite World_CityBtnSpr;
    public UILabel World_CityBtnLab;
    public UITexture My_ShopBtnSpr;
    public UILabel My_ShopBtnLab;
    public UIButton BuySkinBtn;
    public UIButton UseSkinBtn;

    public UIGrid CVSkinGrid;

    public UITexture OldCVSkinTexture;

    public GameObject ChooseCVSkinObj_City;
    public UITexture ChooseCVSkinTexture_City;

    public GameObject ChooseCVSkinObj_World;
    public UITexture ChooseCVSkinTexture_World;

    private const string citySpriteName = "ZJM-map";
    private const string worldSpriteName = "SJ-huicheng_01";

    private const string shopBtnIcon = "Textures/NewCommonIcons/TY-shangdian";
    private const string mySkinBtnIcon = "Textures/NewCommonIcons/TY-zhuangban";

    private const string normalSkinPath = "Textures/CVBaseSkin/HZ_GM_zhucheng";

    /// <summary>
    /// Loaded once in Awake; GetFreePayInfo clones it under CVSkinGrid only when the pool has no
    /// inactive item.
    /// </summary>
    GameObject skinItemPrefab;

    /// <summary>
    /// Pool of list items; items are deactivated rather than destroyed, so the list only grows, up
    /// to the largest count shown at once.
    /// </summary>
    List<CVSkinList> itemList = new List<CVSkinList>();

    /// <summary>
    /// Stays -1 until Init sets it to 1; only the value 2 makes the refresh handlers rebuild the
    /// list.
    /// </summary>
    private int curOpenType = -1;

    /// <summary>
    /// Id and index of the selected item, both sent with the use request.
    /// </summary>
    private int curChooseSkinId;
    private int curChooseSkinIdx;

    /// <summary>
    /// Remaining active seconds of the selected owned skin, counted down by Update while
    /// isActiveCdTime is true.
    /// </summary>
    private float activeCdTime;
    private bool isActiveCdTime = false;

    private bool canUseSkin = false;

    /// <summary>
    /// Realtime stamp of the last countdown step; Update does nothing until delayCuredTime seconds
    /// have passed since it.
    /// </summary>
    private float nextCuredTime;
    private const float delayCuredTime = 1f;

    private bool isMySkin;
    private bool isWorld;

    /// <summary>
    /// Path last requested for each texture slot; DownLoadAssetCallback compares against these so
    /// that a finished download only refills a slot that still wants that asset.
    /// </summary>
    private string _CurrMyShopBtnSpr = string.Empty;
    private string _CurrOldCVSkinTexture = string.Empty;
    private string _CurrChooseCVSkinTextureCity = string.Empty;
    private string _CurrChooseCVSkinTextureWorld = string.Empty;

    public static CVSkinUI Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Registers this panel with CVBaseUI after the static instance and the item prefab are set.
    /// </summary>
    void Awake()
    {
        _instance = this;
        skinItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVSkinList", false, true, true, null);
        CVBaseUI.Instane.SetSkinInfo(this);

    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps one handler of each kind per enabled
    /// period, so no refresh runs while the panel is disabled.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OnShipSkinUseEvt += refreshSkin;
        Singleton<Game>.Instance.OnShipSkinBuyEvt += refreshBuySkin;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnShipSkinUseEvt -= refreshSkin;
        Singleton<Game>.Instance.OnShipSkinBuyEvt -= refreshBuySkin;
    }

    /// <summary>
    /// The mode and view flags are set before initListShow because its automatic selection calls
    /// setShow, which reads isWorld and isMySkin.
    /// </summary>
    public void Init()
    {
        this._CurrMyShopBtnSpr = CVSkinUI.mySkinBtnIcon;
        this.My_ShopBtnSpr.mainTexture = GameAssetCache.LoadTexture(this._CurrMyShopBtnSpr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        My_ShopBtnLab.text = ExlDataMgr.GetText(2000498);
        World_CityBtnSpr.spriteName = CVSkinUI.worldSpriteName;
        World_CityBtnSpr.MakePixelPerfect();
        World_CityBtnLab.text = ExlDataMgr.GetText(2000029);
        ChooseCVSkinObj_City.SetActive(true);
        ChooseCVSkinObj_World.SetActive(false);
        BuySkinBtn.gameObject.SetActive(true);
        UseSkinBtn.gameObject.SetActive(false);


        isWorld = false;
        isMySkin = false;

        curOpenType = 1; //战舰商店

        initListShow(curOpenType);
    }

    /// <summary>
    /// Called by GameAssetCache when a download completes; each slot whose recorded path equals the
    /// asset name loads its texture again and passes this callback again.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        // Both sides are lowercased, so the match ignores case; several slots with the same path
        // all refill from one download.
        assetName = assetName.ToLower();
        if (this._CurrMyShopBtnSpr.ToLower() == assetName)
        {            
            this.My_ShopBtnSpr.mainTexture = GameAssetCache.LoadTexture(this._CurrMyShopBtnSpr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        if (this._CurrOldCVSkinTexture.ToLower() == assetName)
        {            
            this.OldCVSkinTexture.mainTexture = GameAssetCache.LoadTexture(this._CurrOldCVSkinTexture, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        if (this._CurrChooseCVSkinTextureCity.ToLower() == assetName)
        {            
            this.ChooseCVSkinTexture_City.mainTexture = GameAssetCache.LoadTexture(this._CurrChooseCVSkinTextureCity, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        if (this._CurrChooseCVSkinTextureWorld.ToLower() == assetName)
        {            
            this.ChooseCVSkinTexture_World.mainTexture = GameAssetCache.LoadTexture(this._CurrChooseCVSkinTextureWorld, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
    }

    /// <summary>
    /// In my-skins mode the list is rebuilt, and its auto-selection runs setShow, which also
    /// redraws the current-skin icon. In shop mode only that icon is reloaded from the current skin
    /// id.
    /// </summary>
    void refreshSkin() //更换皮肤
    {

        if (curOpenType == 2) //1是舰船商店，2是我的装扮
        {
            initListShow(curOpenType);
            return;
        }

        this._CurrOldCVSkinTexture = ExlField_ShipSkin.GetSkinIconPath(Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId, 1);
        this.OldCVSkinTexture.mainTexture = GameAssetCache.LoadTexture(this._CurrOldCVSkinTexture, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));

    }

    /// <summary>
    /// In my-skins mode the list is rebuilt first, and that resets the selection. The confirm
    /// dialog then calls OnClickUseCurSkin2 for whatever skin is selected when the player confirms.
    /// </summary>
    void refreshBuySkin(int skinId) //购买皮肤
    {
        if (curOpenType == 2)
        {
            initListShow(curOpenType);
        }

        var title = ExlDataMgr.GetText(2000517);
        MessageCase message = new MessageCase();
        message.Show(title, WorldUIMain.Instance.CenterCityUI, OnClickUseCurSkin2, null, null, null, string.Empty, 0);
    }

    /// <summary>
    /// Example: activeCdTime 3600 and 1.3 s since the last step leaves 3598.7, shown as 3598
    /// seconds; at 0 or below the value is clamped to 0 and the countdown stops.
    /// </summary>
    void Update()
    {
        if (!isActiveCdTime)
        {
            return;
        }

        if (Time.realtimeSinceStartup - nextCuredTime < delayCuredTime)
        {
            return;
        }

        // The real elapsed time is subtracted, not a fixed second, so a slow frame does not make
        // the countdown drift.
        activeCdTime = activeCdTime - (Time.realtimeSinceStartup - nextCuredTime);

        if (activeCdTime <= 0)
        {
            isActiveCdTime = false;
            activeCdTime = 0;
        }

        CVSkinLimitTime.text = ExlDataMgr.GetText(2653) + ":" + DateTimeExtend.ToDayHourMinuteSecondString((int)activeCdTime);

        // Restarting the stamp after every step keeps elapsed time from being subtracted twice.
        nextCuredTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Rebuilds the grid for the given mode from pooled items, lays it out, then selects an item,
    /// which runs setShow through the item's click handler.
    /// </summary>
    void initListShow(int openType = 1) //openType 1是舰船商店，2是我的装扮
    {
        // Hides the whole pool first; GetFreePayInfo reactivates items in list order, so the first
        // N pooled items become the visible ones.
        setItemAllActive(false);

        if (openType == 2)
        {
            int itemUiIndex = 0;
            //1.透明皮肤为第一项
            var freeSkinItem = GetFreePayInfo();
            // The first entry is always present in my-skins mode, named item0; owned skins follow
            // as item1, item2 and so on in server order.
            freeSkinItem.name = "item" + itemUiIndex;
            freeSkinItem.SetNormal(setChooseSkinId);
            itemUiIndex++;

            //2.从服务器发送过来的数据
            if (Game.CVMgr.ShipSkinInfo != null)
            {
                if (Game.CVMgr.ShipSkinInfo.shipSkins != null)
                {
                    var itemCount = Game.CVMgr.ShipSkinInfo.shipSkins.Count;
                    for (int i = 0; i < itemCount; i++)
                    {
                        var cvItem = GetFreePayInfo();
                        cvItem.name = "item" + itemUiIndex;
                        cvItem.Init(openType, Game.CVMgr.ShipSkinInfo.shipSkins[i].skinId, setChooseSkinId);
                        itemUiIndex++;
                    }
                }
            }
        }
        else
        {
            //舰船商店
            int rowCount = ExlDataMgr.ShipSkin.GetRowCount();
            for (int i = 0; i < rowCount; i++)
            {
                ExlRow er = ExlDataMgr.ShipSkin.GetRowByIndex(i);
                if (er != null)
                {
                    // Rows with display flag 0 are left out; the remaining rows keep the table's
                    // order.
                    var ifShow = (int)er.GetRowField(ExlField_ShipSkin.IfDisplay);
                    if (ifShow == 0)
                    {
                        continue;
                    }
                    var skinId = (int)er.GetRowField(ExlField_ShipSkin.SkinId);
                    var cvItem = GetFreePayInfo();
                    cvItem.Init(openType, skinId, setChooseSkinId);
                }
            }
        }

        // The parent of CVSkinGrid must carry a UIScrollView, otherwise GetComponent returns null
        // and the call throws.
        CVSkinGrid.Reposition();
        CVSkinGrid.transform.parent.GetComponent<UIScrollView>().RepositionLate();


        //初始化选中的皮肤
        if (openType == 1)  //商店
        {
            // Shop mode selects the first grid child in hierarchy order and runs its click handler
            // as if it had been tapped.
            if (CVSkinGrid.transform.childCount > 0 && CVSkinGrid.transform.GetChild(0) != null)
            {
                var cvItem = CVSkinGrid.transform.GetChild(0).GetComponent<CVSkinList>();
                if (cvItem != null)
                {
                    cvItem.setChoose(true);
                    cvItem.OnClickSkinItem();
                }
            }
        }
        else if (openType == 2)
        {
            // With no owned skins only the first entry exists, so it is selected. Otherwise the
            // loop picks the first child whose CurSkinSortIndex is not 0.
            if (Game.CVMgr.ShipSkinInfo == null ||
                Game.CVMgr.ShipSkinInfo.shipSkins == null ||
                Game.CVMgr.ShipSkinInfo.shipSkins.Count == 0)
            {
                if (CVSkinGrid.transform.childCount > 0 && CVSkinGrid.transform.GetChild(0) != null)
                {
                    var cvItem = CVSkinGrid.transform.GetChild(0).GetComponent<CVSkinList>();
                    if (cvItem != null)
                    {
                        cvItem.setChoose(true);
                        cvItem.OnClickSkinItem();
                    }
                }
            }
            else
            {
                var itemCount = CVSkinGrid.transform.childCount;
                if (itemCount > 0)
                {
                    for (int i = 0; i < itemCount; i++)
                    {
                        var cvItem = CVSkinGrid.transform.GetChild(i).GetComponent<CVSkinList>();
                        if (cvItem == null)
                        {
                            continue;
                        }
                        if (cvItem.CurSkinSortIndex == 0)    //透明用皮肤不能选
                        {
                            continue;
                        }
                        else
                        {
                            cvItem.setChoose(true);
                            cvItem.OnClickSkinItem();
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only items whose activeSelf differs are toggled, which avoids redundant SetActive calls.
    /// </summary>
    void setItemAllActive(bool active)
    {
        if (itemList == null)
        {
            return;
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] != null)
            {
                if (itemList[i].gameObject.activeSelf != active)
                {
                    itemList[i].gameObject.SetActive(active);
                }
            }
        }
    }

    /// <summary>
    /// Reuses the first inactive pooled item after activating it, or clones the prefab into the
    /// grid and adds the clone to the pool.
    /// </summary>
    CVSkinList GetFreePayInfo()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] != null)
            {
                if (!itemList[i].gameObject.activeSelf)
                {
                    itemList[i].gameObject.SetActive(true);
                    return itemList[i];
                }
            }
        }

        GameObject go = NGUITools.AddChild(CVSkinGrid.gameObject, skinItemPrefab);
        var item = go.GetComponent<CVSkinList>();
        itemList.Add(item);

        return item;
    }

    /// <summary>
    /// Refreshes everything tied to the selection: name, description and time text, then the city
    /// or world preview, then the buy button, then the current-skin icon, use button and
    /// canUseSkin. It is called on every selection and on every view toggle.
    /// </summary>
    private void setShow()
    {
        isActiveCdTime = false;

        // Skin id 999 takes its own branch throughout: fixed texts, an empty time label, and a
        // separate preview choice below.
        if (curChooseSkinId != 999)
        {
            CVSkinName.text = ExlDataMgr.GetTranslation(ExlField_ShipSkin.GetSkinName(curChooseSkinId));
            CVSkinDes.text = ExlDataMgr.GetTranslation(ExlField_ShipSkin.GetSkinDes(curChooseSkinId));
        }
        else
        {
            CVSkinName.text = ExlDataMgr.GetText(2000515);
            CVSkinLimitTime.text = string.Empty;
            CVSkinDes.text = ExlDataMgr.GetText(2000516);
        }


        // Show type 2 (world) or 1 (city) selects which scale, offset and texture path are read
        // for the selected skin.
        int skinShowType = isWorld ? 2 : 1;  //皮肤显示类型
        int curOpenMode = isMySkin ? 2 : 1;  //装扮打开模式
        float skinScale = ExlField_ShipSkin.GetSkinScale(curChooseSkinId, skinShowType);
        // The offset is applied only when the split yields exactly two parts, e.g. "12,-30" gives
        // x 12 and y -30 with z kept; float.Parse throws on a part that is not a number.
        string[] skinOffset = ExlField_ShipSkin.GetSkinOffset(curChooseSkinId, skinShowType).Split(new char[] { ',' });



        if (curChooseSkinId != 999)
        {
            if (isMySkin)
            {
                var mySkinInfo = Game.CVMgr.getShipSkinInfo(curChooseSkinId);


                if (mySkinInfo != null)
                {
                    // For an active skin the label counts down live; otherwise it shows the skin's
                    // full term in days.
                    if (mySkinInfo.active == 1) //已激活
                    {
                        var SkinLimitTime = 0;
                        ExlRow er = ExlDataMgr.ShipSkin.GetRowById(curChooseSkinId);
                        if (er != null)
                        {
                            SkinLimitTime = (int)er.GetRowField(ExlField_ShipSkin.SkinLimiTime);
                        }

                        // Activation time plus the table limit, minus server time converted from
                        // milliseconds to seconds. Example: activeTime 1000, limit 86400, server
                        // time 2000 s gives 85400 seconds left.
                        activeCdTime = mySkinInfo.activeTime + SkinLimitTime - Game.GetServerTimeMilliseconds() / 1000f;
                        CVSkinLimitTime.text = ExlDataMgr.GetText(2653) + ":" + DateTimeExtend.ToDayHourMinuteSecondString((int)activeCdTime);
                        isActiveCdTime = true;
                        nextCuredTime = Time.realtimeSinceStartup;
                    }
                    else
                    {
                        var terTime = ExlField_ShipSkin.GetSkinTermTime_s(curChooseSkinId);
                        // The term in seconds divided by 86400 per day, e.g. 259200 gives 3, then
                        // the day text is appended.
                        CVSkinLimitTime.text = terTime / (60 * 60 * 24) + ExlDataMgr.GetText(2000205);
                    }
                }
            }
            else
            {
                var terTime = ExlField_ShipSkin.GetSkinTermTime_s(curChooseSkinId);
                CVSkinLimitTime.text = terTime / (60 * 60 * 24) + ExlDataMgr.GetText(2000205);
            }

            // Only the preview object for the current view is refilled; the other keeps its last
            // texture until the view is toggled, which calls setShow again.
            if (skinShowType == 1) //船坞
            {
                ChooseCVSkinTexture_City.gameObject.SetActive(true);
                this._CurrChooseCVSkinTextureCity = ExlField_ShipSkin.GetSkinResPath(curChooseSkinId, 1); //皮肤显示类型 1 船坞  2大地图
                this.ChooseCVSkinTexture_City.mainTexture = GameAssetCache.LoadTexture(this._CurrChooseCVSkinTextureCity, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                ChooseCVSkinTexture_City.transform.localScale = new Vector3(skinScale, skinScale, skinScale);
                if (skinOffset.Length == 2)
                {
                    ChooseCVSkinTexture_City.transform.localPosition = new Vector3(float.Parse(skinOffset[0]), float.Parse(skinOffset[1]), ChooseCVSkinTexture_City.transform.localPosition.z);
                }
            }
            else if (skinShowType == 2)
            {
                this._CurrChooseCVSkinTextureWorld = ExlField_ShipSkin.GetSkinResPath(curChooseSkinId, 2); //皮肤显示类型 1 船坞  2大地图
                this.ChooseCVSkinTexture_World.mainTexture = GameAssetCache.LoadTexture(this._CurrChooseCVSkinTextureWorld, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));

                ChooseCVSkinTexture_World.transform.localScale = new Vector3(skinScale, skinScale, skinScale);
                if (skinOffset.Length == 2)
                {
                    ChooseCVSkinTexture_World.transform.localPosition = new Vector3(float.Parse(skinOffset[0]), float.Parse(skinOffset[1]), ChooseCVSkinTexture_City.transform.localPosition.z);
                }
            }
        }
        else
        {

            // For id 999 the city preview is hidden, while the world preview shows the base
            // building image chosen by building level.
            if (skinShowType == 1)
            {
                ChooseCVSkinTexture_City.gameObject.SetActive(false);
            }
            else if (skinShowType == 2)
            {
                //world baseimage
                this._CurrChooseCVSkinTextureWorld = getWorldBaseRes();
                this.ChooseCVSkinTexture_World.mainTexture = GameAssetCache.LoadTexture(this._CurrChooseCVSkinTextureWorld, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));

                ChooseCVSkinTexture_World.transform.localScale = new Vector3(skinScale, skinScale, skinScale);
                if (skinOffset.Length == 2)
                {
                    ChooseCVSkinTexture_World.transform.localPosition = new Vector3(float.Parse(skinOffset[0]), float.Parse(skinOffset[1]), ChooseCVSkinTexture_City.transform.localPosition.z);
                }
            }
        }

        // Buying is disabled for any skin the player already has.
        if (Game.CVMgr.HaveSkin(curChooseSkinId))
        {
            BuySkinBtn.isEnabled = false;
        }
        else
        {
            BuySkinBtn.isEnabled = true;
        }

        // When no current-skin info exists, the use button and canUseSkin keep their previous
        // values.
        if (Game.CVMgr.CurShipSkinInfo != null)
        {
            if (Game.CVMgr.CurShipSkinInfo.currSkinInfo != null)
            {
                // With skin 999 current, canUseSkin is forced true and the use button is enabled
                // for any selection except 999 itself.
                if (Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId == 999)
                {
                    this._CurrOldCVSkinTexture = CVSkinUI.normalSkinPath;
                    this.OldCVSkinTexture.mainTexture = GameAssetCache.LoadTexture(this._CurrOldCVSkinTexture, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                    canUseSkin = true;
                    if (curChooseSkinId == 999)
                    {
                        UseSkinBtn.isEnabled = false;
                    }
                    else
                    {
                        UseSkinBtn.isEnabled = true;
                    }

                }
                else
                {
                    this._CurrOldCVSkinTexture = ExlField_ShipSkin.GetSkinIconPath(Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId, 1);
                    this.OldCVSkinTexture.mainTexture = GameAssetCache.LoadTexture(this._CurrOldCVSkinTexture, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));

                    // If the selected skin is the one in use, the button is disabled and
                    // canUseSkin is not recomputed; any other selection recomputes it.
                    if (Game.CVMgr.CurShipSkinInfo.currSkinInfo.inUse == 1)  //正在使用的皮肤
                    {
                        if (Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId != curChooseSkinId)
                        {
                            UseSkinBtn.isEnabled = true;
                            setSkinCanUse(curChooseSkinId, Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId);
                        }
                        else
                        {
                            UseSkinBtn.isEnabled = false;
                        }
                    }
                    else
                    {
                        UseSkinBtn.isEnabled = true;
                        setSkinCanUse(curChooseSkinId, Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Sets canUseSkin to the result of canSkinActiveByType for the chosen skin; OnClickUseCurSkin
    /// and OnClickUseCurSkin2 check that flag before sending.
    /// </summary>
    private void setSkinCanUse(int chooseSkinId, int curUseSkinId)
    {
        if (Game.CVMgr.canSkinActiveByType(chooseSkinId))
        {
            canUseSkin = true;
        }
        else
        {
            canUseSkin = false;
        }
    }

    /// <summary>
    /// Returns the Res field of the first WorldBuilding row whose min..max range includes the base
    /// building level, or an empty string if none does. Example: level 12 with row ranges 1–9 and
    /// 10–19 picks the second row.
    /// </summary>
    private string getWorldBaseRes()
    {
        string res = string.Empty;
        var buildLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
        {
            // Only rows 0 to 4 are ever checked, whatever the table holds.
            if (i > 4)
            {
                break;
            }

            var lowLevel = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuilding_Min).ToString());
            var hightLevel = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuilding_Max).ToString());
            if (buildLevel >= lowLevel && buildLevel <= hightLevel)
            {
                res = ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.Res).ToString();
                return res;
            }
        }

        return res;
    }

    /// <summary>
    /// Item click callback: stores the selection, clears the mark on every pooled item with a
    /// different skin id, then redraws through setShow.
    /// </summary>
    public void setChooseSkinId(int skinId, int skinIdx)
    {
        curChooseSkinId = skinId;
        curChooseSkinIdx = skinIdx;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] == null)
            {
                continue;
            }

            if (itemList[i].CurSkinId != skinId)
            {
                itemList[i].setChoose(false);
            }
        }

        setShow();
    }

    /// <summary>
    /// Toggles between shop and my-skins modes. The button then shows the other mode's icon and
    /// text, and the buy or use button is shown to suit the new mode.
    /// </summary>
    public void OnClickMyShopBtn() //更换超市／装饰
    {
        if (!isMySkin)
        {
            curOpenType = 2; //1是舰船商店，2是我的装扮
            isMySkin = true;

            initListShow(curOpenType);

            this._CurrMyShopBtnSpr = CVSkinUI.shopBtnIcon;
            this.My_ShopBtnSpr.mainTexture = GameAssetCache.LoadTexture(this._CurrMyShopBtnSpr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            My_ShopBtnLab.text = ExlDataMgr.GetText(6);
            BuySkinBtn.gameObject.SetActive(false);
            UseSkinBtn.gameObject.SetActive(true);
        }
        else
        {
            curOpenType = 1; //战舰商店
            isMySkin = false;

            initListShow(curOpenType);

            this._CurrMyShopBtnSpr = CVSkinUI.mySkinBtnIcon;
            this.My_ShopBtnSpr.mainTexture = GameAssetCache.LoadTexture(this._CurrMyShopBtnSpr, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));

            My_ShopBtnLab.text = ExlDataMgr.GetText(2000498);
            BuySkinBtn.gameObject.SetActive(true);
            UseSkinBtn.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Toggles the preview between city and world, running setShow after flipping isWorld so that
    /// the new view's texture, scale and offset load. The button then shows the other view's sprite
    /// and text.
    /// </summary>
    public void OnClickWorldCityBtn() //更换船坞/大地图
    {
        if (!isWorld)
        {
            isWorld = true;
            setShow();

            World_CityBtnSpr.spriteName = CVSkinUI.citySpriteName;
            World_CityBtnSpr.MakePixelPerfect();
            World_CityBtnLab.text = ExlDataMgr.GetText(2000005);
            ChooseCVSkinObj_City.SetActive(false);
            ChooseCVSkinObj_World.SetActive(true);
        }
        else
        {
            isWorld = false;
            setShow();

            World_CityBtnSpr.spriteName = CVSkinUI.worldSpriteName;
            World_CityBtnSpr.MakePixelPerfect();
            World_CityBtnLab.text = ExlDataMgr.GetText(2000029);
            ChooseCVSkinObj_City.SetActive(true);
            ChooseCVSkinObj_World.SetActive(false);
        }
    }

    /// <summary>
    /// Asks for confirmation; on confirm OnClickBuyCurSkin2 shows a loading overlay for up to 20
    /// seconds and sends a buy request for the selected skin.
    /// </summary>
    public void OnClickBuyCurSkin()
    {
        var title = ExlDataMgr.GetText(2000518);
        MessageCase message = new MessageCase();
        message.Show(title, WorldUIMain.Instance.CenterCityUI, OnClickBuyCurSkin2, null, null, null, string.Empty, 0);
    }

    private void OnClickBuyCurSkin2(object obj)
    {
        LittleLoading.Open(20.0f);
        GameSendMsg.C2SBuyShipSkin(curChooseSkinId);
    }

    /// <summary>
    /// Refuses with a message while canUseSkin is false; otherwise shows the loading overlay and
    /// sends a use request with the selected id and index.
    /// </summary>
    public void OnClickUseCurSkin()
    {
        if (!canUseSkin)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127085, false);
            return;
        }
        LittleLoading.Open(20.0f);
        GameSendMsg.C2SUseShipSkin(curChooseSkinId, curChooseSkinIdx);
    }

    /// <summary>
    /// Same check and request as OnClickUseCurSkin, in the object-argument form used as the confirm
    /// callback of the dialog opened after a purchase.
    /// </summary>
    public void OnClickUseCurSkin2(object obj)
    {
        if (!canUseSkin)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127085, false);
            return;
        }
        LittleLoading.Open(20.0f);
        GameSendMsg.C2SUseShipSkin(curChooseSkinId, curChooseSkinIdx);
    }

}
