/*
 * Holds one promotion product's store data in Product_Pay through plain setters and getters, and
 * drives the promotion entry button in PromotePay. PromotePay stores itself as the static instance
 * in Awake and subscribes to Game events: main-city data and promote events rebuild the button
 * with Refresh, while reward, rank and promote-pay events recompute its red dot with setRedSpr;
 * OnDestroy removes the same handlers. The button shows only when the CVBase building level
 * reaches a value from game config 145 and PayMsg.PromotePayNew is not empty; Refresh reads that
 * level from arg1 and SetBtnActive from arg3.
 */
using UnityEngine;

/// <summary>
/// 促销豪华包的解析
/// </summary>
public class Product_Pay{

	private string productID = string.Empty;
	/// <summary>
	/// Filled by SetPrice_Micros and read by GetPrice; price_amount_micros is a separate value with
	/// its own setter.
	/// </summary>
	private long price;
	private long priceVirtual;
	private long price_amount_micros;
	/// <summary>
	/// 购买的倒计时时间
	/// </summary>
	private int CND_Start_time;

	private string format_price = string.Empty;
	private string format_price_Virtual = string.Empty;
	private string price_currency_code = string.Empty;
	private string title = string.Empty;
	private string description = string.Empty;
	/// <summary>
	/// 购买的全部次数
	/// </summary>
	private int  allCount = -1;
	/// <summary>
	/// 购买的每日次数
	/// </summary>
	private int  dayCount = -1;
	
	/// <summary>
	///  设置下一次购买倒计时
	/// </summary>
	public void setCND_Start_time(int time)
	{
		this.CND_Start_time = time;

	}
	/// <summary>
	/// 设置每日购买和全部购买上限
	/// </summary>
	public void setCount(int all,int day)
	{
		// Both limits start at -1 and keep that value until this is called.
		this.allCount = all;
		this.dayCount = day;
	}



	public void SetProductID(string value)
	{
		productID = value;
	}

	public void SetPrice_Micros(long value)
	{
		price = value;
	}

	public void SetPrice_Micros_Virtual(long value)
	{
		priceVirtual = value;
	}

	public void SetPrice_amount_micros(long value)
	{
		price_amount_micros = value;
	}

	public void SetPrice_currency_code(string value)
	{
		price_currency_code = value;
	}

	
	public void SetFormattedPrice(string formatPrice)
	{
		format_price = formatPrice;
	}

	public void SetFormattedPriceVirtual(string formatPrice)
	{
		format_price_Virtual = formatPrice;
	}


	public void SetTitle(string value)
	{
		title = value;
	}
	
	public void SetDescription(string value)
	{
		description = value;
	}
	public int GetCND_Start_time()
	{
		return CND_Start_time;
	}
	public string GetProductID()
	{
		return productID;
	}
	public long GetPrice()
	{
		return price;
	}
	public long GetPriceVirtual()
	{
		return priceVirtual;
	}
	public string GetFormat_Price()
	{
		return format_price;
	}
	public string GetFormat_Price_Virtual()
	{
		return format_price_Virtual;
	}
	public long GetPrice_amount_micros()
	{
		return price_amount_micros;
	}
	public string GetPrice_currency_code()
	{
		return price_currency_code;
	}
	public string GetTitle()
	{
		return title;
	}
	public string GetDescription()
	{
		return description;
	}
	public int GetAllCount()
	{
		return allCount;
	}
	public int GetDayCount()
	{
		return dayCount;
	}
}

/// <summary>
/// 促销支付入口按钮
/// </summary>
public class PromotePay : MonoBehaviour {

	public GameObject Btn;

    public GameObject BtnRedSpr;
	 
	public UIGrid Grid;

    /// <summary>
    /// Holds the PromotePay that ran Awake most recently.
    /// </summary>
    private static PromotePay _instance;
    public static PromotePay Instance
    {
        get { return _instance; }
    }

	void Awake ()
	{
		_instance = this;
		Singleton<Game>.Instance.MainCityDataEvt += Refresh;
        Singleton<Game>.Instance.HaveRewardUpdateEvt += setRedSpr;
         
        Singleton<Game>.Instance.HavePowerRankRewardUpdateEvt += setRedSpr;
        Singleton<Game>.Instance.HavePowerRankTargetUpdateEvt += setRedSpr;

        Singleton<Game>.Instance.OnPromoteEvt += Refresh;

        Singleton<Game>.Instance.OnPromotePayEvt += promotePayUpdate;


        // Refresh runs once here so the button matches current data before any event fires.
        Refresh();
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= Refresh;
        Singleton<Game>.Instance.HaveRewardUpdateEvt -= setRedSpr;

        Singleton<Game>.Instance.HavePowerRankRewardUpdateEvt -= setRedSpr;
        Singleton<Game>.Instance.HavePowerRankTargetUpdateEvt -= setRedSpr;


        Singleton<Game>.Instance.OnPromoteEvt -= Refresh;
        Singleton<Game>.Instance.OnPromotePayEvt -= promotePayUpdate;
    }

    void promotePayUpdate(net_pb.S2CPromotePay promotePay)
    {
        // Any promote-pay update only recomputes the red dot from PayMsg.
        setRedSpr();
    }

	public void SetBtnActive(bool isActive)
	{
		// Turning on takes effect only when the level and list conditions hold, otherwise nothing
		// changes; turning off hides both the button and this object without checks. The grid is
		// repositioned in both cases.
		if (isActive)
		{   
			int needLevel = int.Parse(ExlField_GameConfig.GetArg3(145)); 
			if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= needLevel && Game.PayMsg.PromotePayNew.Count > 0)
			{
				this.Btn.SetActive(true);
				this.gameObject.SetActive(true);
			}
		}
		else
		{
				this.Btn.SetActive(false);
				this.gameObject.SetActive(false);
		}
		  
		if (this.Grid != null)
		{
			this.Grid.Reposition();
		}
	}
	/// <summary>
	/// 刷新UI
	/// </summary>
	void Refresh()
	{
		
		// The button is hidden first so it stays hidden whenever the condition fails; the red dot
		// is recomputed only when the button shows.
		Btn.SetActive(false);

		int needLevel = int.Parse(ExlField_GameConfig.GetArg1(145));

		if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= needLevel && Game.PayMsg.PromotePayNew.Count > 0)
		{
			this.Btn.SetActive(true);
            setRedSpr(); 
		}
		 
       if (this.Grid != null)
       {
           this.Grid.Reposition();
       }
	}
	

    void setRedSpr() 
    {
        bool redPoint = false;
        // Stops at the first product for which PayMsg.setRedSpr returns true and shows the dot; if
        // none does, the list being empty included, the dot is hidden. SetActive is called only
        // when the state changes.
        for (int i = 0; i < Game.PayMsg.PromotePayNew.Count; i++)
        {
            redPoint = Game.PayMsg.setRedSpr(Game.PayMsg.PromotePayNew[i]);
            if (redPoint)
            {
                if (!BtnRedSpr.activeSelf)
				{  BtnRedSpr.SetActive(redPoint); }
                 
                return;
            }
        }
        if (BtnRedSpr.activeSelf)
		{ BtnRedSpr.SetActive(false); }

    }

	//点击促销按钮
	void OnClickBtn()
	{
		// Opens the pay activity panel and has it build its contents.
		ComponentBase panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Pay/PayActivityPanel");
		panel.InitUI();
	}
}
