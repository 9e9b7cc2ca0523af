/*
 * Shows the purchasable pay activities as a horizontally paged NGUI carousel, with one indicator
 * dot per page and timed auto-advance. GetActivityCount filters the server reward list into
 * Activity_exl_List, sorted by rewardOrder. InitPayAcvitityList then builds one PayActivity page
 * per entry of the chosen tab, and InitChangeList builds the dots. When UICenterOnChild finishes
 * centering a page, OnDragFinished moves the highlight to the new dot and restarts the countdown
 * that Update uses to call OnClickRightBtn, which wraps back to the first page. Awake publishes
 * the component through the static Instance.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
using System;

public class PayAcvitityList : MonoBehaviour 
{
	/// <summary>
	/// Pages keyed by their 0-based position within the current tab; the navigation buttons and
	/// GetIndex look pages up here.
	/// </summary>
	public Dictionary<int,GameObject> Children 		= new Dictionary<int, GameObject>(); //	<int,GameObject>
	public UIScrollView _UIScrollView;							//移动scroll
	public GameObject Activity_changeList;						//切换
	/// <summary>
	/// Filled by GetActivityCount and read when building pages and dots; entries of every tab are
	/// kept here, and the tab filter is applied only while building.
	/// </summary>
	public List<S2CPayReward> Activity_exl_List		= new List<S2CPayReward>();		//活动
	public List<GameObject> Activity_change_List 	= new List<GameObject>();		//切换显示
	public UITable actPranet;									//活动Panel
	public UICenterOnChild uiCenterOnChild;
	

	/// <summary>
	/// Index of the page that was centered last, compared in OnDragFinished to find which dot to
	/// grey out.
	/// </summary>
	private int PayIndex;
	private GameObject ObjNow;									
	private GameObject ObjNext;									
	private GameObject prefab;
	private GameObject activityPrefab;
	private GameObject changeSpritePre;
	private List<PayActivity> totalList = new List<PayActivity>();		
	private List<GameObject> total = new List<GameObject>();
	UIScrollView scrollView;

	/// <summary>
	/// While bol is set, times counts down in real-time seconds; reaching zero advances one page
	/// and clears bol.
	/// </summary>
	float times;
	bool bol=false;
	int bgp;
	
	public Texture change_hui_ad, change_lan_ad;
	
	public bool DragBol
	{
		get{ return bol;}
		set{ bol = value;}
	}

    #region ScrollView
    private int _InitActivtyIndex = 0;          // scrollView初始化index
    private bool _InitActivtying = false;       // 是否在scrollView初始化中
    private const float _ScrollTime = 12f;      // scroll滚动时间
    private int _curTabTypeId = 0;              //如果单个模块的活动加入tab分页， 将此typeId传入作为标志区分tab活动
    #endregion

    S2CPayRewardList rewardList;

	/// <summary>
	/// Both handlers are subscribed here; Refresh is removed in OnDisable, but the centering
	/// handler is removed only in OnDestroy.
	/// </summary>
	void OnEnable()
	{
        scrollView = this.transform.GetComponent<UIScrollView>();
        uiCenterOnChild.onFinished += OnDragFinished;
        Singleton<Game>.Instance.OnsetRewardCNDSingle += Refresh;
	}
	
	void OnDisable()
	{
        Singleton<Game>.Instance.OnsetRewardCNDSingle -= Refresh;
	}

    void OnDestroy()
    {
        uiCenterOnChild.onFinished -= OnDragFinished;
    }

    private void OnDragFinished()
    {
        // Falls back to 0 when nothing is centered, so the first dot is highlighted.
        int index = 0;

        if (uiCenterOnChild != null && uiCenterOnChild.centeredObject != null)
        {
            index = uiCenterOnChild.centeredObject.GetComponent<PayActivity>().indexNum;
        }

        GUIDebugger.AddDebugString(index.ToString());

        // The highlight moves only when the centered page changed; both directions pass the new
        // and previous index the same way.
        if (PayIndex < index)
        {//下一页   
            setChangeList(index, PayIndex);
        }
        else if (PayIndex > index)
        {//上一页
            setChangeList(index, PayIndex);
        }
        PayIndex = index;
        // Centering a page, whether by drag, button or auto-advance, re-arms the 7 s countdown,
        // which keeps the carousel cycling.
        TweenPositionFinish();
    }
    void Awake()
    {
        // Instance is set here and never cleared, so it points to the component that woke last.
        _instance = this;
        change_hui_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
        change_lan_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
    }

    /// <summary>
    /// Server time in milliseconds divided by 1000, returned as a string; for example, 5000 ms
    /// gives "5".
    /// </summary>
    public static string xDateSeconds()
    {
        return (Game.GetServerTimeMilliseconds() / 1000).ToString();
    }

    private static PayAcvitityList _instance;             // 活动数据

    public static PayAcvitityList Instance
    {
        get
        {
            return _instance;
        }
    }
	void Update()
	{
		// While this flag is set, every frame rebuilds the pages for the stored tab. Once
		// _InitActivtyIndex reaches the list size, the layout and scroll position are reset and,
		// with more than one activity, the first auto-advance is scheduled after _ScrollTime (12
		// s).
		if (_InitActivtying)
        {
            initActivityForScroll(_curTabTypeId);
            if (_InitActivtyIndex >= Activity_exl_List.Count)
            {
                PayIndex = 0;
                actPranet.Reposition();
                _UIScrollView.ResetPosition();
                _UIScrollView.ResetClipping();

                if (Activity_exl_List.Count > 1)  //滚动函数
                {
                    times = _ScrollTime;
                    bol = true;
                }
                _InitActivtying = false;
            }
        }   
        

		if(bol)
		{
			times-=RealTime.deltaTime;
			if(times<=0)
			{
				OnClickRightBtn();
				bol = false;
			}
		}
	}

    private void Refresh(PBIntKeyValue info)
    {
        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }
    }

    #region
    /// <summary>
    /// Clears the page dictionary, destroys the old page objects and stops auto-advance before
    /// rebuilding; it does not arm a new countdown itself.
    /// </summary>
    public void InitPayAcvitityList(int typeId = 0)
    {
        if (Children != null && Children.Count > 0)
        {
            Children.Clear();
        }

        if (actPranet.transform == null)
        {
            return;
        }
        CleanChildren();

        bol = false;
        _InitActivtyIndex = 0;
        PayIndex = 0;

        initActivityForScroll(typeId);
        actPranet.Reposition();
        _UIScrollView.ResetPosition();
        _UIScrollView.ResetClipping();
    }

    private void initActivityForScroll(int typeId = 0)
    {
        // Remembers the tab so Update can rebuild the same one.
        _curTabTypeId = typeId;

        int index = 0;
        for (int i = 0; i < Activity_exl_List.Count; i++)
        {
            S2CPayReward payReward = Activity_exl_List[i];
            // A null entry ends the build, so no pages are created for the entries after it.
            if (payReward == null)
            {
                return;
            }

            // Only entries of the requested tab become pages, and index counts just those, so page
            // numbers stay consecutive: with tabs [0,1,0] and typeId 0, the third entry becomes
            // page 1.
            if (payReward.tabTypeId != typeId) //分页id检测
            {
                continue;
            }


            PayActivity activity = GetFreePayActive();
            // The d2 format pads to two digits; for example, page 3 is named PayList03.
            activity.name = "PayList" + string.Format("{0:d2}", index);
            activity.indexNum = index;

            activity.InitData(payReward);         

            Children.Add(index, activity.gameObject);
            if (index == 0)
            {
                ObjNow = activity.gameObject;
            }
            else
            {
                // Every page but the first is moved 1024 units to the right of where the prefab
                // placed it.
                Vector3 offset = activity.transform.localPosition;
                offset.x = offset.x + 1024;
                activity.transform.localPosition = offset;
            }

            index++;
        }
    }

    private PayActivity GetFreePayActive()
    {
        // The prefab is loaded once and kept, but each call still instantiates a new page under
        // actPranet.
        if (activityPrefab == null)
        {
            activityPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivity") as GameObject;
        }

        GameObject obj = NGUITools.AddChild(actPranet.gameObject, activityPrefab);

        PayActivity script = obj.GetComponent<PayActivity>();

        return script;
    }

    /// <summary>
    /// 清除子物体
    /// </summary>

    public void CleanChildren()
    {
        // Destroys every child of the page parent; Children must be cleared separately, as
        // InitPayAcvitityList does.
        if (actPranet.transform.childCount > 0)
        {
            NGUITools.ClearChildren(actPranet.transform);
        }
    }
    #endregion

    /// <summary>
    /// 初始化切换按钮
    /// </summary>
    /// <param name="typeId"></param>
    public void InitChangeList(int typeId = 0)
    {
        // Dots are built only when the full list, counting all tabs, has more than one entry.
        if (Activity_exl_List.Count > 1)
        {
            for (int index = 0; index < Activity_exl_List.Count; index++)
            {
                if (typeId != Activity_exl_List[index].tabTypeId)
                {
                    continue;
                }

                GameObject changeObj = GetFreePayChange();

                // index is the position in the full list, so only the entry at list position 0
                // starts blue here; the first dot is forced blue after repositioning in any case.
                if (index == 0)
                {
                    changeObj.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
                }
                else
                {
                    changeObj.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
                }

                // New dots are appended without clearing earlier ones from Activity_change_List.
                Activity_change_List.Add(changeObj);
            }

            if (Activity_changeList != null)
            {
                Activity_changeList.GetComponent<UIGrid>().Reposition();
            }

            if (Activity_changeList.transform.childCount > 0)
            {
                Activity_changeList.transform.GetChild(0).GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
            }
        }
    }

	/// <summary>
	/// Reuses the first inactive dot from the pool before creating a new one under
	/// Activity_changeList.
	/// </summary>
	private GameObject GetFreePayChange()
	{
        if (changeSpritePre == null)
        {
            changeSpritePre = GameAssetCache.LoadPrefab("Prefabs/Pay/Pay_change") as GameObject;
        }
        
		for(int i=0; i<total.Count; i++)
		{
			if(total[i] != null && !total[i].gameObject.activeSelf)
			{
				total[i].gameObject.SetActive(true);
				return total[i].gameObject;
			}
		}
		
        GameObject _changeSpriteObj = NGUITools.AddChild(Activity_changeList, changeSpritePre);
		total.Add(_changeSpriteObj);
		return _changeSpriteObj;
	}
	
	private void setChangeList(int indexNum, int lastNum)
	{
		if(Activity_change_List.Count>1)
		{
			// An index past the last dot wraps to 0; for example, with 3 dots, index 3 lights dot
			// 0.
			if(indexNum > Activity_change_List.Count-1)
			{
				indexNum = 0;
			}

            if (indexNum < Activity_change_List.Count && Activity_change_List[indexNum] != null)
            {
                Activity_change_List[indexNum].GetComponent<UITexture>().mainTexture = change_lan_ad;
            }

            // The previous dot is greyed only if its index is within range.
            if (Activity_change_List.Count > lastNum && Activity_change_List[lastNum] != null)
            {
                Activity_change_List[lastNum].GetComponent<UITexture>().mainTexture = change_hui_ad;
            }
		}
		else if(Activity_change_List.Count==1)
		{
			// A single dot is always blue.
			Activity_change_List[0].GetComponent<UITexture>().mainTexture = change_lan_ad;
		}

        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }
	}
	/// <summary>
	/// 左右移动界面刷新
	/// </summary>
	/// <param name="objNow"></param>
	/// <param name="objNext"></param>
	private void AvtivityLast(GameObject objNow, GameObject objNext)
	{
		// Re-runs InitData on the next page with the reward it already holds; nothing happens when
		// the object or its PayActivity is missing.
		if(objNext ==null) {
			return;
		}
		PayActivity objNextScript = objNext.GetComponent<PayActivity>();
		if (objNextScript == null) {
			return;
		}

		objNextScript.InitData(objNextScript.CurPayReward);
		
        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }
    }
    //滚动停止
    void TweenPositionFinish()
    {
        if (Activity_exl_List.Count > 1)  //滚动函数
        {
            times = 7;
            bol = true;
        }

       
    }
    // 左滑
    public void OnClickLeftBtn()
    {
        // Steps back one page, or two if the previous key is missing; it does not wrap past the
        // first page.
        int index = GetIndex();
        if (Children.ContainsKey(index - 1))
        {
            uiCenterOnChild.CenterOn(Children[index - 1].transform);
        }
        else if (Children.ContainsKey(index - 2))
        {
            uiCenterOnChild.CenterOn(Children[index - 2].transform);
        }
    }
    // 右滑
    public void OnClickRightBtn()
    {
        // Tries the next page, then the one after, then wraps to page 0. When nothing is centered,
        // GetIndex gives -100, so neither neighbour exists and the carousel jumps to page 0.
        int index = GetIndex();
        if (Children.ContainsKey(index + 1))
        {
            uiCenterOnChild.CenterOn(Children[index + 1].transform);
        }
        else if (Children.ContainsKey(index + 2))
        {
            uiCenterOnChild.CenterOn(Children[index + 2].transform);
        }
        else if (Children.ContainsKey(0))
        {
            uiCenterOnChild.CenterOn(Children[0].transform);
        }
    }

    private int GetIndex()
    {
        // Scans keys 0 through childCount inclusive for the page that is currently centered.
        for (int i = 0; i <= actPranet.transform.childCount; i++)
        {
            if (!Children.ContainsKey(i))
            {
                continue;
            }

            if (Children[i] == uiCenterOnChild.centeredObject)
            {
                return i;
            }
        }

        // -100 means no page is centered.
        return -100;
    }
 
	
    /// <summary>
    /// Converts a date string to seconds on the server clock by adding the gap between that date
    /// and the server's current time, formatted to whole seconds, to the server time in ticks. For
    /// example, a date 90 s after the server's current second gives server seconds plus 90.
    /// Unparsable input returns "0".
    /// </summary>
    public static string endDateSeconds(string time)
	{
		try
		{
			DateTime myDate1 = Convert.ToDateTime(time);
			long longnow = Game.GetServerTimeMilliseconds();
			DateTime myDate2 = Convert.ToDateTime(Game.FormatTime(Game.GetServerTimeMilliseconds(), "yyyy/MM/dd HH:mm:ss"));
			TimeSpan end = myDate1.Subtract(myDate2);

			// Multiplying milliseconds by 10000 gives ticks, the unit of end.Ticks.
			long nextNow = longnow * 10000 + end.Ticks;
			long next = nextNow / TimeSpan.TicksPerSecond; //Timespan中的一个Tick表示100纳秒,TicksPerSecond每秒有10000000Tick。  DateTime
            return next.ToString();
		}
		catch (Exception)
		{
			GameDebug.Log("endDateSeconds error");
		}
		
		return "0";
	}


	
	/// <summary>
	/// 刷新活动列表
	/// </summary>
	public void GetActivityCount()
	{
		for(int i=0;i<Game.PayMsg.PayRewardList.Count;i++)
		{
			S2CPayReward payReward = Game.PayMsg.PayRewardList[i];
			if(payReward ==null) {		
				continue;
			}

		    // Below the required base level the whole loop stops, so no later entry is added
		    // either; the threshold comes from the game config table.
		    if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(160)))
		    {
		        return;
		    }
			GameDebug.Log("GetActivityCount payReward=="+payReward + ".goodsId ==" +payReward.goodsId +",,payReward.specialGoods=="+payReward.specialGoods +", isAvailable=="+PayMgr.isAvailable(payReward) + ",,CheckLimitCount=="+PayMgr.CheckLimitCount(payReward)+",, CheckMonthRewardCanBuy=="+PayMgr.CheckMonthRewardCanBuy(payReward)+",checkCreateTime=="+PayMgr.checkCreateTime(payReward));

            // Special goods 3, 5 and 6 need availability, the limit count and the month-reward
            // check. All other goods need availability, the limit count, create time, quest id and
            // a res other than "0".
            if (((payReward.specialGoods != 3 && payReward.specialGoods != 5 && payReward.specialGoods != 6) && PayMgr.isAvailable(payReward) && PayMgr.CheckLimitCount(payReward) && PayMgr.checkCreateTime(payReward) && PayMgr.checkQuestId(payReward) && payReward.res != "0")
                || ((payReward.specialGoods == 3 || payReward.specialGoods == 5 || payReward.specialGoods == 6) && PayMgr.isAvailable(payReward) && PayMgr.CheckLimitCount(payReward) &&  PayMgr.CheckMonthRewardCanBuy(payReward)))
			{
			    // Outside test buying, an entry is added only if the store item list has a product
			    // with the same goodsId.
			    if (!SdkforWin.isTestBuy)
			    {
			        for (int ii = 0; ii < PayMgr.payItemList.Count; ii++)
			        {
			            if (PayMgr.payItemList[ii].GetProductID() == payReward.goodsId)
			            {
			                GameDebug.Log("GetActivityCount PayMgr.payItemList[ii]==" + PayMgr.payItemList[ii].GetAllCount()); 

			                
			                // Entries are appended to Activity_exl_List without clearing it first.
			                Activity_exl_List.Add(payReward);
			                break;
			            }
			        }
			    }
			    else
			    {
			        Activity_exl_List.Add(payReward);
			    }

			    // The list is re-sorted after each accepted entry; List.Sort is not stable, so
			    // entries with equal rewardOrder values may swap places.
			    Activity_exl_List.Sort(CompareLines);
			}
		}
	}


	// 比较顺序
	public static int CompareLines(S2CPayReward a, S2CPayReward b)
	{
		// Orders ascending by rewardOrder; equal orders compare as 0.
		int orderA = a.rewardOrder;
		int orderB = b.rewardOrder;

		if (orderA < orderB)
		{
			return -1;
		}
		else if (orderA > orderB)
		{
			return 1;
		}
		return 0;
	}
}
