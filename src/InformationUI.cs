/*
 * Builds an information window whose rows are instantiated under Grid, a UITable that lays them
 * out, so rows are only named here and never positioned. Each Set method loads a row prefab
 * through a per-path cache, fills its UILabels in hierarchy order, may style it through the row's
 * CommonInfoList, and names it via SetDragObj. SetTitle chooses which fixed header row is visible,
 * and ClearChild empties the grid and hides the headers. Repositionlater asks the table to lay out
 * again after a short delay once rows are added.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class InformationUI : ComponentBase
{
   #region object definition

    public const string InfoTitle = "Prefabs/InformationUI/InfoTitle";
    public const string InfoValueLabelRadarThreeCenter = "Prefabs/InformationUI/InfoValueLabelRadarThreeCenter";
	public const string InfoKeyLabelOneCenter = "Prefabs/InformationUI/InfoKeyLabelOneCenter";
    public const string InfoKeyLabelTwoCenter = "Prefabs/InformationUI/InfoKeyLabelTwoCenter";
    public const string InfoValueLabelOneCenter = "Prefabs/InformationUI/InfoValueLabelOneCenter";
    public const string InfoValueLabelOneLeft = "Prefabs/InformationUI/InfoValueLabelOneLeft";
    public const string InfoValueLabelOneResizeHeight = "Prefabs/InformationUI/InfoValueLabelOneResizeHeight";
    public const string InfoValueLabelTwoCenter = "Prefabs/InformationUI/InfoValueLabelTwoCenter";
    public const string InfoValueLableTwoBgTwoLevel = "Prefabs/InformationUI/InfoValueLableTwoBgTwoLevel";
    public const string InfoValueLabelTwoLevel = "Prefabs/InformationUI/InfoValueLabelTwoLevel";
    public const string InfoValueLabelTwoLevelAndDesResize = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResize";
    public const string InfoValueLabelThreeCenter = "Prefabs/InformationUI/InfoValueLabelThreeCenter";
	public const string InfoValueLabelFourCenter = "Prefabs/InformationUI/InfoValueLabelFourCenter";
    public const string InfoValueLabelFourCenterDock = "Prefabs/InformationUI/InfoValueLabelFourCenterDock";
    public const string InfoValueLabelTwoColumn = "Prefabs/InformationUI/InfoValueLabelTwoColumn";
    public const string InfoValueLabelTwoLevelAndDesResizeHeight = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResizeHeight";

    /// <summary>
    /// Must carry a UITable component, which Start and Repositionlater2 read.
    /// </summary>
    public GameObject Grid;
    public UILabel InfoHeading;
    public UILabel DesBottom;

    public InfoTitleItem Title2;
    public InfoTitleItem Title3;
    public InfoTitleItem Title4;
    public InfoTitleItem Title5;

    /// <summary>
    /// Shown only for three-column headers when isRodar is set.
    /// </summary>
    public InfoTitleItem TitleRandar;

    /// <summary>
    /// Loaded row prefabs keyed by resource path; a null load result is cached as well.
    /// </summary>
    private Dictionary<string, GameObject> cachedItemPrefabList = new Dictionary<string, GameObject>();
    /// <summary>
    /// Starting at 100 gives three-digit names, so names compare in string order the same as
    /// creation order until the index reaches 1000.
    /// </summary>
    private int index = 100;

    #endregion

    #region private method

    private GameObject GetPrefab(string name)
    {
        GameObject obj = null;
        if (cachedItemPrefabList.TryGetValue(name, out obj))
            return obj;

        obj = GameAssetCache.LoadPrefab(name) as GameObject;

        cachedItemPrefabList.Add(name, obj);

        return obj;
    }

    void Start()
    {
        // Asks the table to lay out the rows that exist when the window starts.
        Grid.GetComponent<UITable>().repositionNow = true;
    }


    //UITable和UITableProxy配合使用，自动排列
    void SetDragObj(GameObject go)
    {
        go.name = "InfoItem" + index;
        // The field is never reset, so after ClearChild new rows keep counting from the last
        // number.
        index += 1;
    }

    #endregion

    #region interface

    public void ClearChild()
    {
        // ClearChildren runs only when Grid exists and has children; the header reset below runs
        // regardless.
        if (Grid != null && Grid.transform.childCount >0)
            NGUITools.ClearChildren(Grid.transform);

        SetTitle(0);
    }

    public void SetTitle(int count, 
        string title1 = "",
        string title2 = "",
        string title3 = "", 
        string title4 = "",
        bool isRodar=false)
    {
		// The radar header is hidden first, so only the three-column branch can show it again;
		// counts other than 0, 2, 3 and 4 change nothing else and leave earlier headers as they
		// were.
		TitleRandar.gameObject.SetActive(false);
        if (count == 0)
        {
            Title2.gameObject.SetActive(false);
            Title3.gameObject.SetActive(false);
            Title4.gameObject.SetActive(false);
            Title5.gameObject.SetActive(false);
            TitleRandar.gameObject.SetActive(false);
        }

        if (count == 2)
        {
            Title3.gameObject.SetActive(false);
            Title4.gameObject.SetActive(false);
            Title2.gameObject.SetActive(true);
            Title5.gameObject.SetActive(false);
            // Unused slots get string.Empty, which InitTitle treats as leaving those labels
            // unchanged.
            Title2.InitTitle(title1, title2, string.Empty, string.Empty);
        }

        else if(count == 3)
        {
            // For three columns isRodar picks TitleRandar instead of Title3; for four columns it
            // picks Title5 instead of Title4.
            if (isRodar)
            {
                Title2.gameObject.SetActive(false);
                Title3.gameObject.SetActive(false);
                Title4.gameObject.SetActive(false);
                Title5.gameObject.SetActive(false);
                TitleRandar.gameObject.SetActive(true);
                TitleRandar.InitTitle(title1, title2, title3, string.Empty);
            }
            else
            {
                Title2.gameObject.SetActive(false);
                Title3.gameObject.SetActive(true);
                Title4.gameObject.SetActive(false);
                Title5.gameObject.SetActive(false);
                TitleRandar.gameObject.SetActive(false);
                Title3.InitTitle(title1, title2, title3, string.Empty);
            }
        }

        else if(count == 4)
        {
            Title2.gameObject.SetActive(false);
            Title3.gameObject.SetActive(false);

            if (isRodar)
            {
                Title4.gameObject.SetActive(false);
                Title5.gameObject.SetActive(true);
                Title5.InitTitle(title1, title2, title3, title4);
            }
            else
            {
                Title5.gameObject.SetActive(false);
                Title4.gameObject.SetActive(true);
                Title4.InitTitle(title1, title2, title3, title4);
            }
        }
    }


    //resize
    public void SetInfoValueLabelTwoLevel(string val0, string val1)
    {
        var itemObk = GetPrefab(InfoValueLabelTwoLevel);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        SetDragObj(addobj);
    }

	//background
    public void SetInfoValueLabelTwoCenter(string val0, string val1, bool ChangeBg = false,bool isTitle = false, int index = -1)
    {
        var itemObk = GetPrefab(InfoValueLabelTwoCenter);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;

        // The index parameter shadows the field here: it is passed to CommonInfoList.Init, while
        // SetDragObj still names the row from the field.
        var commonInfo = addobj.GetComponent<CommonInfoList>();
        commonInfo.Init(index);

        // ChangBg and SetTitleColor both run after Init, and both can apply to the same row.
        if (ChangeBg)
            commonInfo.ChangBg();
        
        if(isTitle)
            commonInfo.SetTitleColor();

        SetDragObj(addobj);
    }

    //resize 
    public void SetInfoValueLableTwoBgTwoLevel(string val0, string val1)
    {
        var itemObk = GetPrefab(InfoValueLableTwoBgTwoLevel);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        SetDragObj(addobj);
    }

    
	public void SetInfoValueLabelThreeCenter(string val0, string val1, string val2, bool ChangeBg = false, bool isTitle = false, int index = -1)
    {
        var itemObk = GetPrefab(InfoValueLabelThreeCenter);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        child[2].text = val2;

        var commonInfo = addobj.GetComponent<CommonInfoList>();
        commonInfo.Init(index);

        if (ChangeBg)
            commonInfo.ChangBg();

        if(isTitle)
            commonInfo.SetTitleColor();

        SetDragObj(addobj);
    }

    public void SetInfoValueLabelRadarThreeCenter(string val0, string val1, string val2, bool ChangeBg = false, bool isTitle = false, int index = -1)
    {
        // Same filling and styling as SetInfoValueLabelThreeCenter, but built from the radar row
        // prefab.
        var itemObk = GetPrefab(InfoValueLabelRadarThreeCenter);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        child[2].text = val2;

        var commonInfo = addobj.GetComponent<CommonInfoList>();
        commonInfo.Init(index);

        if (ChangeBg)
            commonInfo.ChangBg();

        if (isTitle)
            commonInfo.SetTitleColor();

        SetDragObj(addobj);
    }


    public void SetInfoValueLabelFourCenter(string val0, string val1, string val2, string val3, bool ChangeBg = false, bool isTitle = false, int index = -1)
    {
        var itemObk = GetPrefab(InfoValueLabelFourCenter);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        child[2].text = val2;
        child[3].text = val3;

        var commonInfo = addobj.GetComponent<CommonInfoList>();
        commonInfo.Init(index);

        if (ChangeBg)
            commonInfo.ChangBg();

        if (isTitle)
            commonInfo.SetTitleColor();

        SetDragObj(addobj);
    }

    public void SetInfoValueLabelFourCenter(string val0, string val1, string val2, string val3,string Rate, bool ChangeBg = false, bool isTitle = false, int index = -1)
    {
        // In this overload, a fifth Rate string selects the dock prefab, which must have at least
        // five labels; five string arguments resolve to this overload.
        var itemObk = GetPrefab(InfoValueLabelFourCenterDock);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;
        child[2].text = val2;
        child[3].text = val3;
        // Rate is divided by 100 before the percent sign: "1250" becomes 12.5 and shows "12.5%".
        // float.Parse follows the current culture and throws FormatException on non-numeric text,
        // after the row is already under Grid.
        child[4].text = (float.Parse(Rate)/100).ToString() +"%";

        var commonInfo = addobj.GetComponent<CommonInfoList>();
        commonInfo.Init(index);

        if (ChangeBg)
            commonInfo.ChangBg();

        if (isTitle)
            commonInfo.SetTitleColor();

        SetDragObj(addobj);
    }


    //resize 
	public void SetInfoValueLabelTwoLevelAndDesResize(string val0, string val1, bool ChangeBg = false,bool setCenter = false)
    {
        var itemObk = GetPrefab(InfoValueLabelTwoLevelAndDesResize);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;

		if(ChangeBg)
        {
            var bgchild =  addobj.GetComponentsInChildren<UISprite>();
            // Needs at least three sprites, then swaps the first one's background.
            if(bgchild.Length >= 3)
            {
                bgchild[0].spriteName = "TY-tanchu(biaoge)02";
            }
        }
		if(setCenter)
		{
			// Centers only the second label; otherwise it keeps the prefab's pivot.
			child[1].pivot = UIWidget.Pivot.Center;
		}
        SetDragObj(addobj);
    }
    //resize
    public void SetInfoValueLableTwoLevelAndDesResizeHeight( string val0, string val1,bool changeBg = false,bool setCenter = false )
    {
        // Same filling as SetInfoValueLabelTwoLevelAndDesResize, but built from the
        // height-resizing prefab.
        var itemObk = GetPrefab(InfoValueLabelTwoLevelAndDesResizeHeight);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = val0;
        child[1].text = val1;

        if (changeBg)
        {
            var bgchild = addobj.GetComponentsInChildren<UISprite>();
            if (bgchild.Length >= 3)
            {
                bgchild[0].spriteName = "TY-tanchu(biaoge)02";
            }
        }
        if (setCenter)
        {
            child[1].pivot = UIWidget.Pivot.Center;
        }
        SetDragObj(addobj);
    }


    //resize
    public void SetInfoValueLabelOneChange(string val)
    {
        // Builds from the resize-height prefab and sets only its first label.
        var itemObk = GetPrefab(InfoValueLabelOneResizeHeight);
        var addobj = NGUITools.AddChild(Grid,itemObk);
        UILabel child = addobj.GetComponentInChildren<UILabel>();
        child.text = val;
        SetDragObj(addobj);
    }

    //resize
    public void SetInfoValueLabelOneLeft(string val)
    {
        var itemObk = GetPrefab(InfoValueLabelOneLeft);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        UILabel child = addobj.GetComponentInChildren<UILabel>();
        child.text = val;
        SetDragObj(addobj);
    }

    public void SetInfoValueLabelOneCenter(string val)
    {
        var itemObk = GetPrefab(InfoValueLabelOneCenter);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        UILabel child = addobj.GetComponentInChildren<UILabel>();
        child.text = val;
        SetDragObj(addobj);
    }

    public void SetInfoKeyLabelTwoCenter(string keyName0, string keyName1, bool ChangeBg = false, bool isTitle = false, int index = -1)
    {
        var itemObk = GetPrefab(InfoKeyLabelTwoCenter);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = keyName0;
        child[1].text = keyName1;
        var commonInfo = addobj.GetComponent<CommonInfoList>();
        commonInfo.Init(index);

        if (ChangeBg)
            commonInfo.ChangBg();

        if (isTitle)
            commonInfo.SetTitleColor();

        SetDragObj(addobj);
    }

	public void SetInfoKeyLabelOneCenter(string keyName)
    {

        var itemObk = GetPrefab(InfoKeyLabelOneCenter);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        // Only the first UILabel in the row is set; any others keep the prefab text.
        UILabel child = addobj.GetComponentInChildren<UILabel>();
        child.text = keyName;
        SetDragObj(addobj);
    }


    public void SetInfoTitle(string title)
    {

        var itemObk = GetPrefab(InfoTitle);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        UILabel child = addobj.GetComponentInChildren<UILabel>();
        child.text = title;
        SetDragObj(addobj);
    }

    public void SetInfoHeading(string headingStr)
    {
        // The heading and bottom description are fixed labels on the window, not rows in Grid, so
        // ClearChild leaves them as they are.
        InfoHeading.text = headingStr;
    }
    public void SetDesBottom(string des)
    {
        DesBottom.text = des;
    }

     public void SetInfoValueTwoColumn(string column1, string column2, S2CBuildingInfo info, ExlRow row = null)
    {
        var itemObk = GetPrefab(InfoValueLabelTwoColumn);
        var addobj = NGUITools.AddChild(Grid, itemObk);
        var child = addobj.GetComponentsInChildren<UILabel>();
        child[0].text = column1;
        child[1].text = column2;
        // By default both cells get the plain cell sprite and the row frame gets "a0"; the block
        // below swaps these for the row whose ID matches info.level.
        child[0].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "TY-tanchu(biaoge)";
        child[1].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "TY-tanchu(biaoge)";
        child[0].transform.parent.GetComponent<UISprite>().spriteName = "a0";
        // info is read only when row is non-null, since && short-circuits. A match moves the
        // highlight sprite from the cells to the row frame. Each label needs a child named Sprite,
        // or Find returns null and the GetComponent call on it throws NullReferenceException.
        if (row != null && (int)row.GetRowField(ExlField_Gymnos.ID) == info.level)
        {
            child[0].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "a0";
            child[1].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "a0";
            child[0].transform.parent.GetComponent<UISprite>().spriteName = "TY-tanchu(biaoge)02";
        }
        SetDragObj(addobj);
    }

    void OnDestroy()
    {
        // Drops the cached prefab references along with the window.
        cachedItemPrefabList.Clear();
    }

    #endregion

    public  void Repositionlater()
    {
        // Invoke finds Repositionlater2 by its name string, so renaming that method breaks the
        // call without a compile error; the relayout runs 0.1 seconds after this call.
        Invoke("Repositionlater2", 0.1f);
    }

    void Repositionlater2()
    {
        Grid.GetComponent<UITable>().RepositionLate();

    }

    public void CloseWindow()
    {
        // Closes through WorldUIMain rather than by destroying this component directly.
        WorldUIMain.Instance.CloseUIWindow();
    }
}
