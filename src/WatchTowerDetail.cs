/*
 * Builds a scrollable list of detail rows under Grid for one watch-tower entry, which is either a
 * server S2CWatchInfo or a PirateAnimationData spawn point. Each Init clears Grid, reloads the row
 * prefabs, and calls SetCommonPara to work out display strings, palette and row type. It then
 * appends title, player-info, support, troop and add-time rows according to type and tower level,
 * and asks the UITable to reposition. Update drives the cached progress bar and time label from
 * the stored entry, and for watch entries closes the window once the remaining time truncates to
 * zero. Buttons inside rows call back into this object by method name (OnGoto, OnAddTimeBtnClick).
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class WatchTowerDetail : MonoBehaviour
{
    public UIScrollView view;
    public GameObject Grid;
    public UILabel AddTimeBtnLabel;
	public UISprite contrlBg;
	
	
	/// <summary>
	/// Suffix for generated row names; each Init resets it to 100, so rows are named DetailItem100,
	/// DetailItem101 and so on in creation order.
	/// </summary>
	int index = 100;

    /// <summary>
    /// Row-layout selector that drives the branch table in Init and several checks in the row
    /// builders. It stays -1 until SetCommonPara sets it from hint.target.intent (watch type 1) or
    /// to 5 (watch type 2). Init(PirateAnimationData) never changes it.
    /// </summary>
    int type = -1;

    //总体数据
    private S2CWatchInfo watch = null;
    /// <summary>
    /// The pirate branches in AddTitle, AddPlayInfo, setPlayinfo and Update also require watch to
    /// be null, so they apply only while no S2CWatchInfo Init has run on this instance.
    /// </summary>
    private PirateAnimationData pirate = null; // 副本刷怪点信息。  
    //分类的资源
    private GameObject titlePrefab;
    private GameObject supprotPrefab;
    private GameObject labelPrefab;
    private GameObject lv5Prefab;
    private GameObject progressPrefab;
    private GameObject lv6Prefab;
    private GameObject marchTypePrefab;
    private GameObject positionPrefab;
    private GameObject addTimePrefab;
    private GameObject keyOnePrefab;
    private GameObject keyTwoPrefab;
    private GameObject valOnePrefab;
    private GameObject valTwoPrefab;
    private GameObject valTwoPrefab1;

    private GameObject atkTroopPrefab;
    private GameObject helpTroopPrefab;
    //local val
    private UILabel TimeLabel;
    private int level;
    private UIProgressBar bar;
    private UILabel barLabel; 
    /// <summary>
    /// Palette selector: 1 picks the first colour set and 2 the second. It is used by AddTitle,
    /// setPlayinfo and SetLableColor, and SetCommonPara sets it per intent.
    /// </summary>
    private int _playInfoColor = 1;
    private const string ItemName = "DetailItem";
    UITable test;

    string _MarchingType;
    string _AttackPurp;
    string _PosName;
    string _PosInfo;
    string _PlayerName;
    string _AllianceName;
        int timecolseOpen = -1;
    string _OnlyPlayName;
    string _OnlyAllianceName;
    string _linshiziduan;
    WorldUnit unit;

    /// <summary>
    /// Set by each Init; cleared once the countdown reaches zero and the window is closed, which
    /// stops later close checks.
    /// </summary>
    bool isUpdate = false;

    /// <summary>
    /// Realtime timestamp that throttles the close check in Update to at most once per
    /// delayUpdateTime seconds.
    /// </summary>
    float nextUpdateTime = 0f;
    float delayUpdateTime = 1f;

    private UIButtonMessage _PosClick;

    /// <summary>
    /// Separate from watch: set only by Init(S2CWatchInfo) and never refreshed by Update;
    /// JoinAlliance reads it.
    /// </summary>
    private S2CWatchInfo _watch;
    /// <summary>
    /// Rebuilds the panel only when the broadcast entry matches both the id and the type of the one
    /// shown. It does nothing while no watch Init has run.
    /// </summary>
    private void OnWatchTowerUpdate(S2CWatchInfo watch)
    {
        if (this.watch != null && this.watch.id == watch.id && this.watch.type == watch.type)
        {
            Init(watch);
        }
    }

    void OnEnable()
    {
        // Rows may be added while the object is inactive, so the layout is requested again
        // whenever the panel is re-enabled.
        Grid.GetComponent<UITable>().RepositionLate();
    }

    // Use this for initialization
    void Start()
    {
        // Subscription to the global update event; OnDestroy removes it, so the handler does not
        // outlive this component.
        Game.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
    }

    /// <summary>
    /// Recomputes the shared strings and writes _PlayerName into the info row's name label and the
    /// title label. It relies on wat and barLabel, which are set by a prior Init. Both branches do
    /// the same work.
    /// </summary>
    private void JoinAlliance()
    {
        if (_watch != null)
        {
            SetCommonPara();
            wat.playerName.text = _PlayerName;
            barLabel.text = _PlayerName;
        }
        else if (pirate != null)
        {
            SetCommonPara();
            wat.playerName.text = _PlayerName;
            barLabel.text = _PlayerName;
        }
    }

    void OnDestroy()
    {
        Game.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
    }

    private WatchTowerDetailMarchTypeItem wat;

    private int TestInt;
    public void Init(S2CWatchInfo watch)
    {

        // Order matters: the old rows are cleared and index reset before anything is added, and
        // watch must be set before SetCommonPara reads it.
        _watch = watch;
        NGUITools.ClearChildren(Grid.transform);
        index = 100;
        this.watch = watch;
        isUpdate = true;


        // Read before SetCommonPara because the title text and the row prefab chosen depend on
        // whether the level is below 6.
        level = Game.CityMgr.GetWatchTowerLevel();

        lv5Prefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5") as GameObject;
        lv6Prefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv6") as GameObject;
        labelPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5") as GameObject;
        progressPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailProgressBarItem") as GameObject;
        titlePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailTitleItem") as GameObject;
        marchTypePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5") as GameObject;
        positionPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailPositionItem") as GameObject;
        supprotPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailTitleItemSupport") as GameObject;
        keyOnePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailKeyOne") as GameObject;
        keyTwoPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailKeyTwo") as GameObject;
        valOnePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailValOne") as GameObject;
        valTwoPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailValTwo") as GameObject;
        valTwoPrefab1 = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailValTwo1") as GameObject;
        atkTroopPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailTroopsAtk") as GameObject;
        helpTroopPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailTroopsHelp") as GameObject;

        // Must run before the branch below because it assigns type from the watch data.
        SetCommonPara();

        // Types 1 and 4 get troop rows, type 2 gets the support row only above level 10, type 3
        // gets just title and info, and type 5 gets the add-time button. Any other value,
        // including -1, leaves Grid empty.
        if (type == 1)
        {
            AddTitle(type);
            AddPlayInfo();
            AddTroopInfo();

        }
        else if (type == 2)
        {
            AddTitle(type);
            AddPlayInfo();
            if (level > 10)
                AddSupport();
        }
        else if (type == 3)
        {
            AddTitle(type);
            AddPlayInfo();

        }
        else if (type == 4)
        {
            AddTitle(type);
            AddPlayInfo();
            AddTroopInfo();
        }
        else if (type == 5)
        {
            AddTitle(type);
            AddPlayInfo();
            AddAddTimeBtn();

        }
        // RepositionLate defers the table layout so the newly added children are measured before
        // positioning.
        Grid.GetComponent<UITable>().RepositionLate();

        //preFab void
        labelPrefab = null;
        progressPrefab = null;
    }



    /// <summary>
    /// Same build sequence for a pirate spawn, with the layout fixed to the type 1 shape (title,
    /// info, troops). It does not touch watch or type.
    /// </summary>
    public void Init(PirateAnimationData watch)
    {
        pirate = watch;

        NGUITools.ClearChildren(Grid.transform);
        index = 100;

        isUpdate = true;


        level = Game.CityMgr.GetWatchTowerLevel();

        lv5Prefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5") as GameObject;
        lv6Prefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv6") as GameObject;
        labelPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5") as GameObject;
        progressPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailProgressBarItem") as GameObject;
        titlePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailTitleItem") as GameObject;
        marchTypePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailMarchTypeItemLv5") as GameObject;
        positionPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailPositionItem") as GameObject;
        supprotPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailTitleItemSupport") as GameObject;
        keyOnePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailKeyOne") as GameObject;
        keyTwoPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailKeyTwo") as GameObject;
        valOnePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailValOne") as GameObject;
        valTwoPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailValTwo") as GameObject;
        valTwoPrefab1 = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailValTwo1") as GameObject;
        atkTroopPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailTroopsAtk") as GameObject;
        helpTroopPrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailTroopsHelp") as GameObject;

        SetCommonPara();

        AddTitle(1);
        AddPlayInfo();
        AddTroopInfo();

        Grid.GetComponent<UITable>().RepositionLate();

        //preFab void
        labelPrefab = null;
        progressPrefab = null;
    }
    void Update()
    {
        double down = 0;
        double up = 0;

        //副本刷怪
        if (watch == null && pirate != null)
        {
            // For pirates, down is the remaining countdown and up is the total duration, so the
            // bar shows the elapsed fraction. For example, total 600 and countdown 150 give a bar
            // value of (600-150)/600 = 0.75 and a time label of 150.
            down = pirate.GetCountDown();
            up = pirate.PVEInfo.endTime - pirate.PVEInfo.startTime;
            // When the countdown is not below the total, the bar and label are left untouched.
            if (down < up)
            {
                float tempValue = ((float)(up - down) / (float)up);

                if (bar != null)
                {
                    bar.value = tempValue;
                }

                int value = (int)down;
                TimeLabel.text = ExlDataMgr.GetText(1036) + " " + DateTimeExtend.ToSmartTimeFormatString(value);
            }
            // The pirate path returns here, so it never reaches the auto-close check below.
            return;
        }
        //玩家信息
        if (watch.hint != null || watch.track != null)
        {
            // Pulls the latest copy of the same id/type entry so the times advance. If none is
            // found, the old entry stays in use.
            S2CWatchInfo temp = Game.MyMarchListMgr.GetWatchTowerInfoByIdAndType(watch.id, watch.type);
            if (temp != null)
            {
                watch = temp;
            }

            // Type 1 entries time the march (currTime of targetTime); other entries use the
            // track's time of totalTime.
            if (watch.type == 1)
            {
                down = watch.hint.march.currTime;
                up = watch.hint.march.targetTime;
            }
            else
            {
                down = watch.track.time;
                up = watch.track.totalTime;
            }

            // Here down counts elapsed time, so the bar shows down/up and the label shows what is
            // left. For example, time 30 of 120 gives a bar value of 0.25 and a label of 90.
            if (type == 5)
            {
                if (down < up)
                {
                    float tempValue = ((float)down / (float)up);

                    if (bar != null)
                    {
                        bar.value = tempValue;
                    }
                    int value = (int)(up - down);
                    TimeLabel.text = ExlDataMgr.GetText(1036) + " " + DateTimeExtend.ToSmartTimeFormatString(value);
                }
            }
            else
            {
                // Below level 6 the info row is the lv5 prefab without a bar or time display, so
                // only level 6 and above refresh them.
                if (level >= 6)
                {
                    if (down < up)
                    {
                        float tempValue = ((float)down / (float)up);

                        if (bar != null)
                        {
                            bar.value = tempValue;
                        }
                        int value = (int)(up - down);
                        TimeLabel.text = ExlDataMgr.GetText(1036) + " " + DateTimeExtend.ToSmartTimeFormatString(value);
                    }
                }
            }
        }
        else
        {
            // With neither hint nor track data there is nothing to time, so the close check is
            // skipped as well.
            return;
        }


        if (!isUpdate)
        {
            return;
        }


        // At most once per delayUpdateTime seconds, the remaining time is truncated to an int. It
        // becomes 0 for any remainder under one second, for example up 120 and down 119.6 give 0,
        // which closes the window and stops further checks.
        if (Time.realtimeSinceStartup > nextUpdateTime)
        {
            nextUpdateTime = Time.realtimeSinceStartup + delayUpdateTime;

            timecolseOpen = (int)(up - down);
			if(timecolseOpen == 0){
				CloseWindow ();
				isUpdate = false;
			}
        }
    }

    /// <summary>
    /// Gives each added row a unique, sequential name under Grid.
    /// </summary>
    private void SetUIDragObjectAndObjName(GameObject obj)
    {
        obj.name = ItemName + index;
        index++;
    }

    private void AddTitle(int type)
    {

        // The pirate title always uses palette 1 and shows the pirate name looked up from the
        // spawn's num and level.
        if (watch == null && pirate != null)
        {
            GameObject newObj = NGUITools.AddChild(Grid, titlePrefab);
            string titleText = WatchTowerMain.GetTitleText(type);
            RadarChengColor chengeColor = newObj.GetComponent<RadarChengColor>();
            chengeColor.init(1);
            barLabel = newObj.GetComponentInChildren<UILabel>();
            Color tempColor = new Color(255 / 255f, 227 / 255f, 194 / 255f, 1f);
            barLabel.color = tempColor;
            barLabel.text = ExlField_PirateData.GetPirateNameByID(ExlField_PirateData.GetPirateID(pirate.PVEInfo.num, pirate.PVEInfo.level));
            SetUIDragObjectAndObjName(newObj);
            return;
        }
        GameObject titleObj = NGUITools.AddChild(Grid, titlePrefab);
        string barLabelText = WatchTowerMain.GetTitleText(type);
        RadarChengColor chengeColor1 = titleObj.GetComponent<RadarChengColor>();
        chengeColor1.init(_playInfoColor);
        // Cached so JoinAlliance can later overwrite the title text.
        barLabel = titleObj.GetComponentInChildren<UILabel>();

        Color barLabelTextColor;
        if (_playInfoColor == 1)
        {
            barLabelTextColor = new Color(255 / 255f, 227 / 255f, 194 / 255f, 1f);
        }
        else
        {
            barLabelTextColor = new Color(223 / 255f, 255 / 255f, 194 / 255f, 1f);
        }

        barLabel.color = barLabelTextColor;
        if (type == 5)
        {
            barLabel.text = _OnlyPlayName;
        }
        else
        {
            barLabel.text = _OnlyPlayName;
        }
        SetUIDragObjectAndObjName(titleObj);
    }

    /// <summary>
    /// Caches the row's UIProgressBar and time label into bar and TimeLabel so Update can drive
    /// them. Only the pirate branch writes an initial bar value; the watch branches leave that to
    /// the first Update.
    /// </summary>
    private void SetTrackProgressBar(GameObject go, UILabel timeLable)
    {
        //副本刷怪
        if (pirate != null)
        {
            double down = pirate.GetCountDown();
            double up = pirate.PVEInfo.endTime - pirate.PVEInfo.startTime;
            float tempValue = ((float)(up - down) / (float)up);
            bar = go.GetComponentInChildren<UIProgressBar>();

            bar.value = tempValue;
            TimeLabel = timeLable;
        }
        else if (type == 5)
        {
            if (watch.track != null)
            {
                bar = go.GetComponentInChildren<UIProgressBar>();

                if (timeLable != null)
                {
                    TimeLabel = timeLable;
                }
            }
        }
        else
        {
            if (watch.hint.march != null)
            {
                bar = go.GetComponentInChildren<UIProgressBar>();
                float tempC = (watch.hint.march.targetTime - watch.hint.march.currTime);

                TimeLabel = timeLable;
            }
        }
    }

    private void AddPlayInfo()
    {
        //副本怪只使用lv5的
        if (watch == null && pirate != null)
        {
            // Pirate rows pick the lv5 prefab below level 6 and the lv6 prefab from level 6 on; a
            // type 5 pirate case does not exist here.
            if (level < 6)
            {
                GameObject newObj = NGUITools.AddChild(Grid, lv5Prefab);

                setPlayinfo(newObj);
                SetUIDragObjectAndObjName(newObj);

            }
            else if (level > 5)
            {
                GameObject newObj = NGUITools.AddChild(Grid, lv6Prefab);
                setPlayinfo(newObj);
                SetUIDragObjectAndObjName(newObj);
            }
            return;
        }
        // Watch rows use lv5 below level 6 and lv6 otherwise. Type 5 always uses lv6 and wires its
        // button to OnGoto regardless of level.
        if (level < 6 && type != 5)
        {
            GameObject newObj = NGUITools.AddChild(Grid, lv5Prefab);
            setPlayinfo(newObj);
            SetUIDragObjectAndObjName(newObj);
        }
        else if (level > 5 && type != 5)
        {
            GameObject newObj = NGUITools.AddChild(Grid, lv6Prefab);
            setPlayinfo(newObj);
            SetUIDragObjectAndObjName(newObj);
        }
        else if (type == 5)
        {
            GameObject newObj = NGUITools.AddChild(Grid, lv6Prefab);
            setPlayinfo(newObj);
            _PosClick = newObj.GetComponentInChildren<UIButtonMessage>();
            _PosClick.target = gameObject;
            _PosClick.functionName = "OnGoto";
            SetUIDragObjectAndObjName(newObj);
        }


    }

    /// <summary>
    /// Fills the support row from the march's rss pairs: key 2 goes to URANIUM, 3 to ELECTRIC and 4
    /// to OIL, each shown with a leading "+". Other keys are ignored, and a key seen twice keeps
    /// the last value.
    /// </summary>
    private void AddSupport()
    {
        GameObject newObj = NGUITools.AddChild(Grid, supprotPrefab);
        WatchTowerDetailTitleItemSupport support = newObj.GetComponentInChildren<WatchTowerDetailTitleItemSupport>();
        foreach (PBIntKeyValue item in watch.hint.march.rss)
        {
            if (item.key == 2)
                support.URANIUM.text = "+" + GameCoinUtil.ToQianFenHaoString(item.value);
            else if (item.key == 3)
                support.ELECTRIC.text = "+" + GameCoinUtil.ToQianFenHaoString(item.value);
            else if (item.key == 4)
                support.OIL.text = "+" + GameCoinUtil.ToQianFenHaoString(item.value);
        }
    }

    /// <summary>
    /// Fills one info row's labels and colours and wires its button to OnGoto. When the row shows
    /// position and timing, it also hands the bar and time label to SetTrackProgressBar.
    /// </summary>
    private void setPlayinfo(GameObject go)
    {
        //副本怪只使用lv5的
        if (watch == null && pirate != null)
        {
            wat = go.GetComponent<WatchTowerDetailMarchTypeItem>();
            UILabel[] Labs;

            Labs = go.transform.GetComponentsInChildren<UILabel>();
            // Pirate rows use fixed table texts instead of the strings built by SetCommonPara, and
            // hide the player name label.
            wat.marchingType.text = ExlDataMgr.GetText(1015) + ":";
            wat.attackPurp.text = ExlDataMgr.GetText(1000);


                wat.playerName.text = _PlayerName;

            TimeLabel = wat.ShowTime;


            UITexture contrlBg = go.GetComponentInChildren<UITexture>();


            if (level < 6)
            {
                // Only the first sprite found in the row is recoloured, using the palette 1
                // colour.
                UISprite[] sps = go.GetComponentsInChildren<UISprite>();
                if (sps != null)
                {
                    Color tempColor = new Color(1f, 6f / 255, 6f / 255, 1f);
                    sps[0].color = tempColor;
                }
            }


            _PosClick = go.GetComponentInChildren<UIButtonMessage>();
            _PosClick.target = gameObject;
            _PosClick.functionName = "OnGoto";


            wat.playerName.gameObject.SetActive(false);

            // && binds tighter than ||, so this is true for level above 5 with a seventh label, or
            // for type 5 at any level.
            if (level > 5 && Labs[6] != null || type == 5)
            {
                Labs[6].gameObject.SetActive(true);
                SetTrackPos(wat.posLable);
                SetTrackProgressBar(go, wat.ShowTime);
            }
            SetLableColor(Labs, wat);
            return;
        }

        wat = go.GetComponent<WatchTowerDetailMarchTypeItem>();
        UILabel[] Labs1;

        Labs1 = go.transform.GetComponentsInChildren<UILabel>();
        wat.marchingType.text = _MarchingType + ":";
        wat.attackPurp.text = _AttackPurp;


        TimeLabel = wat.ShowTime;

        UITexture contrlBg1 = go.GetComponentInChildren<UITexture>();

        // lv5 rows (below 6, not type 5) recolour their first sprite from the palette. lv6 and
        // type 5 rows instead take the bar from the row root, wire OnGoto and colour the sixth
        // sprite.
        if (level < 6 && type != 5)
        {
            UISprite[] sps = go.GetComponentsInChildren<UISprite>();
            if (sps != null)
            {
                Color tempColor;
                if (_playInfoColor == 1)
                {
                    tempColor = new Color(1f, 6f / 255, 6f / 255, 1f);
                }
                else
                {
                    tempColor = new Color(6f / 255, 1f, 18f / 255, 1f);
                }
                sps[0].color = tempColor;
            }
        }
        else
        {
            UISprite[] sps0 = go.GetComponentsInChildren<UISprite>();
            if (sps0 != null)
            {
                Color tempColor;
                if (_playInfoColor == 1)
                {
                    tempColor = new Color(1f, 6f / 255, 6f / 255, 1f);
                }
                else
                {
                    tempColor = new Color(6f / 255, 1f, 18f / 255, 1f);
                }
                if (type == 5)
                {
                    if (watch.track != null)
                    {
                        float down = (float)watch.track.time / (float)watch.track.totalTime;
                        this.bar = go.GetComponent<UIProgressBar>();
                    }
                }
                else
                {
                    if (watch.hint.march != null)
                    {
                        float down = (float)watch.hint.march.currTime / (float)watch.hint.march.targetTime;
                        this.bar = go.GetComponent<UIProgressBar>();
                    }
                }

                    _PosClick = go.GetComponentInChildren<UIButtonMessage>();
                    _PosClick.target = gameObject;
                    _PosClick.functionName = "OnGoto";

                sps0[5].color = tempColor;
            }
        }

        // The player name is shown on lv6 and type 5 rows; on lv5 rows it is hidden when the row
        // has more than two labels.
        if (level > 5 || type == 5)
        {
            wat.playerName.text = _PlayerName;
        }
        else if (Labs1.Length > 2)
        {
            wat.playerName.gameObject.SetActive(false);
        }

        if (level > 5 && Labs1[6] != null || type == 5)
        {
            Labs1[6].gameObject.SetActive(true);
            SetTrackPos(wat.posLable);
            SetTrackProgressBar(go, wat.ShowTime);
        }

        SetLableColor(Labs1, wat);
    }

    /// <summary>
    /// Reached only through UIButtonMessage by the string "OnGoto", so renaming it breaks every row
    /// button. It jumps the world view to unit, which SetCommonPara last computed.
    /// </summary>
    private void OnGoto()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        DockRedLightAlert.CloseRedLight();
        DockRedLightTip.CloseRedLight();
        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
        BackPanel.Close();
    }


    /// <summary>
    /// Only labels active at this point get the palette colour, so labels hidden earlier keep their
    /// prefab colour. The position, underline and time labels are then set to fixed colours,
    /// overriding the palette.
    /// </summary>
    private void SetLableColor(UILabel[] Labs, WatchTowerDetailMarchTypeItem wat)
    {
        Color tempColor;
        if (_playInfoColor == 1)
        {
            tempColor = new Color(255 / 255f, 227 / 255f, 194 / 255f, 1f);
        }
        else
        {
            tempColor = new Color(223 / 255f, 255 / 255f, 194 / 255f, 1f);
        }

        for (int i = 0; i < Labs.Length; i++)
        {
            if (Labs[i].gameObject.activeSelf)
                Labs[i].color = tempColor;
        }
        if (wat.posLable != null)
        wat.posLable.color = new Color(96/255f, 236/255f, 228/255f, 1f);
         if (wat.xiaHuaxian != null)
        wat.xiaHuaxian.color = new Color(96 / 255f, 236 / 255f, 228 / 255f, 1f);
         if (wat.ShowTime != null)
        wat.ShowTime.color = new Color(1f, 1f, 1f, 1f);
    }

    private void SetTrackPos(UILabel setPos)
    {
        setPos.text = _PosInfo;
    }

    /// <summary>
    /// Sums item.count over the list; an empty list gives 0.
    /// </summary>
    private int GetTroopCount(List<S2CWatchTroopInfo> troop)
    {
        int sum = 0;
        foreach (S2CWatchTroopInfo item in troop)
        {
            sum += item.count;
        }

        return sum;
    }
    private int GetTroopsCount(List<S2CTypeTroop> troops)
    {
        int sum = 0;
        foreach (S2CTypeTroop item in troops)
        {
            sum += item.count;
        }

        return sum;
    }
    /// <summary>
    /// Derives the display strings, palette, unit position and type from whichever entry is set.
    /// The pirate data is checked first and wins if both are present; with neither set, nothing
    /// changes.
    /// </summary>
    private void SetCommonPara()
    {
        
        if (pirate != null)
        {
            _playInfoColor = 1;

            _AttackPurp = ExlDataMgr.GetText(1000);
            // Below level 6 the name is a generic table text; from level 6 on it is formatted with
            // the pirate name.
            if (level < 6)
            {
                _OnlyPlayName = ExlDataMgr.GetText(4304);//副本打怪
            }
            else if (level > 5)
            {
                _OnlyPlayName = string.Format(ExlDataMgr.GetText(4305), ExlField_PirateData.GetPirateNameByID(ExlField_PirateData.GetPirateID(pirate.PVEInfo.num, pirate.PVEInfo.level)));//副本打怪
            }

            // The land point becomes a world unit, kept for OnGoto, and then a view unit for
            // display. For example, a view unit of (12, 34) yields "X:12 Y:34".
            unit = World.TransformLandToUnit(pirate.PVEInfo.origin.x, pirate.PVEInfo.origin.y);
            WorldUnit wos = World.TransformUnitToViewUnit(unit.x, unit.y);


            _MarchingType = ExlDataMgr.GetText(1015);
            _PosName = ExlDataMgr.GetText(1014);
            _PosInfo = "X:" + wos.x + " Y:" + wos.y;

            _OnlyAllianceName = string.Empty;

            _PlayerName = ExlDataMgr.GetText(2201)+ ExlField_PirateData.GetPirateNameByID(ExlField_PirateData.GetPirateID(pirate.PVEInfo.num, pirate.PVEInfo.level));
            return;
        }


        if (watch == null)
        {
            return;
        }

        if (watch.type == 1)
        {
            // The intent of the hinted march becomes the row type. Each case pairs a palette with
            // a purpose text and a level-dependent title; case 5 sets no title text, so
            // _OnlyPlayName keeps its previous value.
            type = watch.hint.target.intent;
            if (watch.hint != null)
            {
                switch (type)
                {
                    case 1:


                        _playInfoColor = 1;

                        _AttackPurp = ExlDataMgr.GetText(1000);
                        if (level < 6)
                        {
                            _OnlyPlayName = ExlDataMgr.GetText(4304);
                        }
                        else if (level > 5)
                        {
                            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4305),watch.hint.march.owner);
                        }

                        
                        break;
                    case 2:


                        _playInfoColor = 2;

                        _AttackPurp = ExlDataMgr.GetText(1004);
                         if (level < 6)
                        {
                            _OnlyPlayName = ExlDataMgr.GetText(4308);
                        }
                        else if (level > 5)
                        {
                            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4309),watch.hint.march.owner);
                        }

                        break;
                    case 3:


                        _playInfoColor = 1;

                        _AttackPurp = ExlDataMgr.GetText(1002);
                         if (level < 6)
                        {
                            _OnlyPlayName = ExlDataMgr.GetText(4302);
                        }
                        else if (level > 5)
                        {
                            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4303),watch.hint.march.owner);
                        }

                        break;
                    case 4:


                        _playInfoColor = 2;

                        _AttackPurp = ExlDataMgr.GetText(1006);
                        if (level < 6)
                        {
                            _OnlyPlayName = ExlDataMgr.GetText(4306);
                        }
                        else if (level > 5)
                        {
                            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4307),watch.hint.march.owner);
                        }

                        break;
                    case 5:

                        _playInfoColor = 1;

                        _AttackPurp = ExlDataMgr.GetText(1015);
                        break;
                }

                // Position, alliance and player strings are set for every intent, including values
                // outside 1 to 5.
                unit = World.TransformLandToUnit(watch.hint.march.point.x, watch.hint.march.point.y);
                WorldUnit wos = World.TransformUnitToViewUnit(unit.x, unit.y);

                _MarchingType = ExlDataMgr.GetText(1015);
                _PosName = ExlDataMgr.GetText(1014);
                _PosInfo = "X:" + wos.x + " Y:" + wos.y;

                _OnlyAllianceName = watch.hint.troop.alliance_name;

                _PlayerName = ExlDataMgr.GetText(2201)+ watch.hint.march.owner;
            }
        }
        else if (watch.type == 2)
        {
            // Track entries (watch type 2) always use the type 5 layout: info row plus the
            // add-time button.
            type = 5;

            unit = World.TransformLandToUnit(watch.track.point.x, watch.track.point.y);
            TestInt = unit.x;
            WorldUnit wos = World.TransformUnitToViewUnit(unit.x, unit.y);

            _MarchingType = ExlDataMgr.GetText(1015);
            _AttackPurp = ExlDataMgr.GetText(1009);
            _PosName = ExlDataMgr.GetText(1014);
            _PosInfo = "X:" + wos.x + " Y:" + wos.y;

            // An empty alliance tag shows just the name; otherwise the tag is wrapped in
            // parentheses before it, for example "(ABC)Foo".
            if (watch.track.allianceTag.Length == 0)
            {
                _OnlyPlayName = ExlDataMgr.GetText(4310) + watch.track.name;
                _PlayerName = ExlDataMgr.GetText(2201)+watch.track.name;
            }
            else
            {
                _OnlyPlayName = ExlDataMgr.GetText(2201) + "(" + watch.track.allianceTag + ")" + watch.track.name;
                _PlayerName = ExlDataMgr.GetText(2201)+"(" + watch.track.allianceTag + ")" + watch.track.name;
            }

            _OnlyAllianceName = watch.track.allianceTag;
        }
    }
    private void AddTroopInfo()
    {
        // Troop rows need level 11 or more. For pirates, the carrier summary and warship list are
        // built from pirate table lookups keyed by the pirate id.
        if (pirate != null)
        {
           if (level >= 11)
           {
               S2CAirCraftCarrierMini kongjuan = new S2CAirCraftCarrierMini();
               int pirateId = ExlField_PirateData.GetPirateID(pirate.PVEInfo.num, pirate.PVEInfo.level);
               kongjuan.infoId = ExlField_PirateData.GetCVIdByPirateId(pirateId);//脚本ID
               kongjuan.level = ExlField_PirateData.GetCVLvByPirateId(pirateId);
               kongjuan.currentHp = ExlField_PirateData.GetCVHp(pirateId);
               //warships list;
               List<S2CGridWarShip> carriValue = ExlField_PirateData.GetCVTroopList(pirateId);
               GameObject newObj = NGUITools.AddChild(Grid, atkTroopPrefab);
               newObj.GetComponent<WatchTowerDetailTroop>().Init(1, level, kongjuan, carriValue);
               SetUIDragObjectAndObjName(newObj);
           }
            return;
        }

        // Watch troop rows also need troopInfo; type 1 uses the attack prefab and type 4 the help
        // prefab, and other types add nothing.
        if (level >= 11 && watch.hint.troopInfo != null)
        {
            if (type == 1)
            {
                GameObject newObj = NGUITools.AddChild(Grid, atkTroopPrefab);
                newObj.GetComponent<WatchTowerDetailTroop>().Init(type, level, watch.hint.troopInfo.airCraft, watch.hint.troopInfo.typeTroop);
                SetUIDragObjectAndObjName(newObj);
            }
            else if (type == 4)
            {
                GameObject newObj = NGUITools.AddChild(Grid, helpTroopPrefab);
                newObj.GetComponent<WatchTowerDetailTroop>().Init(type, level, watch.hint.troopInfo.airCraft, watch.hint.troopInfo.typeTroop);
                SetUIDragObjectAndObjName(newObj);
            }
        }
    }

    public void CloseWindow()
    {
		WorldUIMain.Instance.CloseUIWindow(0);
    }

    /// <summary>
    /// Linear scan of the troop table that returns the translated name of the first row with a
    /// matching type, or null if no row matches.
    /// </summary>
    private string GetTroopTypeNameByType(int type)
    {
        for (int i = 0; i < ExlDataMgr.Troop.GetRowCount(); i++)
        {
            ExlRow troopRow = ExlDataMgr.Troop.GetRowByIndex(i);
            int troopType = (int)troopRow.GetRowField(ExlField_Troop.TroopType);
            if (troopType == type)
            {
                string TroopTypeNameById = ExlDataMgr.GetTranslation(troopRow.GetRowField(ExlField_Troop.TroopTypeName).ToString());
                return TroopTypeNameById;
            }
        }

        return null;
    }

    /// <summary>
    /// Loads its prefab into a local that hides the field of the same name, labels the button and
    /// routes its click to OnAddTimeBtnClick.
    /// </summary>
    private void AddAddTimeBtn()
    {

        GameObject addTimePrefab = GameAssetCache.LoadPrefab("Prefabs/Radar/WatchTowerDetailBtnItem") as GameObject;
        GameObject newObj = NGUITools.AddChild(Grid, addTimePrefab);
        var AddTimeBtnLabel = newObj.GetComponentInChildren<UILabel>();
        if (AddTimeBtnLabel != null)
        {
            AddTimeBtnLabel.text = ExlDataMgr.GetText(4300);
        }
        UIButtonMessage btnClick = newObj.GetComponentInChildren<UIButtonMessage>();
        btnClick.target = gameObject;
        btnClick.functionName = "OnAddTimeBtnClick";
        SetUIDragObjectAndObjName(newObj);

    }

    private void OnAddTimeBtnClick()
    {
		// Opens the item window and gives it OnAddTracking as the use callback. The prompt
		// includes "(tag)" before the target name when the track has an alliance tag.
		ComponentBase panel = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0, 0);
		if (panel == null) return;
		ItemSingle tempItem = (ItemSingle)panel;
        //使用第二种构造函数   信息头   信息内容   提示标题 
        if (watch.track.allianceTag == string.Empty || watch.track == null)
        {
            tempItem.InitItemSingle(150, new ItemSingle.ItemUseFunction(OnAddTracking), null, ExlDataMgr.GetText(1082) + ":" + watch.track.name, 0, "Target");
        }
        else
        {
            tempItem.InitItemSingle(150, new ItemSingle.ItemUseFunction(OnAddTracking), null, ExlDataMgr.GetText(1082) + ":" + "(" + watch.track.allianceTag + ")" + watch.track.name, 0, "Target");
        }
    }

    /// <summary>
    /// Sends the tracking request with the current track's role id, point, name, country and
    /// alliance fields.
    /// </summary>
    private void OnAddTracking(System.Object data)
    {
        GameSendMsg.C2SAddTracking(watch.track.trackRoleId, watch.track.point, watch.track.name, watch.track.countryId, watch.track.allianceName, watch.track.allianceTag);
    }
}
