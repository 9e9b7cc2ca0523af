/*
 * Submarine headquarters window with a port tab that lists the player's submarines and a factory
 * tab. Awake adds the common title, and each OnEnable returns to the port tab. The port rows are
 * built once from Game.SubmarineMgr.SubmarineInfos. Each SubmarineItem fills its row and reloads
 * its icon when the download finishes. On click it stores its data as CurSelectSubItem before
 * opening the SubmarineInfo window, which reads that value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 潜艇部门
/// </summary>
public class SubmarineCommandPost : ComponentBase
{
    public UIGrid Port;
    public UIGrid Factory;
    public GameObject SubItemTemp;

    //门户
    private bool _isPortInit;

    //工厂
    private bool _isFactoryInit;

    private GameObject titlePrefab;
    private CommonUITitleSmall uiTitle;
    private void Awake()
    {
        // If the instantiated title has no CommonUITitleSmall component, uiTitle stays null and no
        // title text is set.
        titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true) as GameObject;
        if (uiTitle == null)
        {
            GameObject titleObj = NGUITools.AddChild(gameObject, titlePrefab);
            uiTitle = titleObj.GetComponent<CommonUITitleSmall>();
        }
        if (uiTitle != null)
        {
            uiTitle.Init("潜艇指挥部", 0);
        }
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        //默认进入门户
        ShowPort();
    }

    /// <summary>
    /// 进入
    /// </summary>
    public void ShowPort()
    {
        // After the first build, later calls only switch tabs. The first call builds the rows
        // without changing either grid's active state.
        if (_isPortInit)
        {
            Port.gameObject.SetActive(true);
            Factory.gameObject.SetActive(false);
            return;
        }
        _isPortInit = true;

        // Rows reflect the list as it is on first display. Later changes to SubmarineInfos don't
        // add or remove rows.
        for (int i = 0; i < Game.SubmarineMgr.SubmarineInfos.Count; i++)
        {
            SubmarineMgr.SubItem item = Game.SubmarineMgr.SubmarineInfos[i];
            SubmarineItem si = new SubmarineItem(NGUITools.AddChild(Port.gameObject, SubItemTemp).transform, item);
        }
        Port.Reposition();
    }

    /// <summary>
    /// 进入工厂
    /// </summary>
    public void ShowFactory()
    {
        // Switches tabs on every call, and the first call also sets the flag.
        if (_isFactoryInit)
        {
            Port.gameObject.SetActive(false);
            Factory.gameObject.SetActive(true);
            return;
        }
        _isFactoryInit = true;
        Port.gameObject.SetActive(false);
        Factory.gameObject.SetActive(true);

    }

    public class SubmarineItem
    {
        public GameObject Go;
        public UILabel Num;
        public UITexture Icon;
        public UIGrid starGrid;
        public UIEventListener ClickBg;

        private SubmarineMgr.SubItem _data = new SubmarineMgr.SubItem();
        private int SubId;
        private string _currIconimage;

        private List<Transform> childs = new List<Transform>();

        public SubmarineItem(Transform tran, SubmarineMgr.SubItem data)
        {
            childs.AddRange(tran.GetChildArray());
            Go = tran.gameObject;
            Go.SetActive(true);
            _data = data;

            Num = GetUIWidget<UILabel>("Num");
            Icon = GetUIWidget<UITexture>("Icon");
            starGrid = GetUIWidget<UIGrid>("StarGrid");
            ClickBg = GetUIWidget<UIEventListener>("ClickBg");
            // ClickBg must carry a UIEventListener, or this line throws.
            ClickBg.onClick += ShowSelectSub;

            InitInfo();
        }

        private void InitInfo()
        {
            Num.text = _data.SubInfo.airCraftProduceId.ToString();
            _currIconimage = ExlField_Sub.GetResBySubID(_data.SubInfo.dataId);
            Icon.mainTexture = GameAssetCache.LoadTexture(_currIconimage, true, true, true, true, true, null, DownLoadAssetCallback);
            SetStar(_data.SubStar);
        }

        private void ShowSelectSub(GameObject go)
        {
            // Set before opening the window, so SubmarineInfo.OnEnable reads this submarine.
            Game.SubmarineMgr.CurSelectSubItem = _data;
            ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Submarine/SubmarineInfo", 0);
        }

        private T GetUIWidget<T>(string name)
        {
            return childs.Find(x => x.name.Equals(name)).GetComponent<T>();
        }

        private void DownLoadAssetCallback(string assetName)
        {
            if (!string.IsNullOrEmpty(assetName) && _currIconimage.ToLower() == assetName.ToLower())
            {
                Icon.mainTexture = GameAssetCache.LoadTexture(_currIconimage, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }
        /// <summary>
        /// Needs at least five children under the star grid, or GetChild throws. Children with an
        /// index below num are shown, so num 3 lights the first three and 0 hides all.
        /// </summary>
        private void SetStar(int num)
        {
            for (int i = 0; i < 5; i++)
            {
                starGrid.transform.GetChild(i).gameObject.SetActive(i < num);
            }
        }
    }
}
