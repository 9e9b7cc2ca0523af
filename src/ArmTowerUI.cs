/*
 * Shows the arm tower's energy with a refill countdown, and lists the alliance rally marches whose
 * pirateId is above zero. OnEnable subscribes to three Game events and sends a request through
 * AllianceWarChangeUpdate. The reply arrives in S2CAllianceMarches, which filters the marches and
 * rebuilds the rows through InitArmTowerRally. Rows are WarItemList instances kept in a pool that
 * only grows. Each rebuild hides every row first, then re-activates and re-fills one row per
 * march. SetEnergy runs on Awake, on InitArmTowerUI and on every energy event, and it sets the
 * value that Update counts down.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArmTowerUI : ComponentBase
{
	public GameObject NoRallyObj;

	public UILabel EnergyNum;

	public UILabel EnergyTime;

	public UISlider EnergySlider;

	public UILabel QuickRallyNum;

	public UILabel TeamRallyNum;

	public UIScrollView SV;

	public UITable Parent;

	public CommonUITitleSmall UITitle;

	/// <summary>
	/// Seconds left until the next refill, taken from ArmTowerMgr in SetEnergy and reduced each
	/// frame in Update while StartCountDown is true.
	/// </summary>
	private float CountDown;

	private bool StartCountDown;

	private GameObject ItemPrefab;

	/// <summary>
	/// Pool of row components; its index i serves AllMarches[i], and rows beyond the current march
	/// count stay inactive.
	/// </summary>
	private List<WarItemList> itemlist = new List<WarItemList>();

	private List<PBMarchInfo> AllMarches = new List<PBMarchInfo>();

	/// <summary>
	/// Last full server reply, kept so its rally_troops can be passed to every row when rows are
	/// filled.
	/// </summary>
	private S2CAllianceMarches marches = new S2CAllianceMarches();

	/// <summary>
	/// True until the first rebuild, which is deferred by 0.1 seconds; later rebuilds run at once.
	/// </summary>
	private bool FristInit = true;

	private void Awake()
	{
		// The row prefab is loaded in Awake, so it exists before OnEnable's request can be
		// answered.
		this.ItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/WarItemList", false, true, true, null);
		this.SetEnergy();
	}

	private void OnEnable()
	{
		// Each subscription here has a matching removal in OnDisable, so a hidden panel stops
		// reacting to energy and rally events.
		Singleton<Game>.Instance.UpdateArmTowerEvent += new Game.OnUpdateArmTowerEnergy(this.SetEnergy);
		Singleton<Game>.Instance.GetPveRallyListEve += new Game.OnS2CGetPveRallyList(this.AllianceWarChangeUpdate);
		Singleton<Game>.Instance.HallWarAllianceMarches += new Game.OnHallWarAllianceMarches(this.S2CAllianceMarches);
		// Asks for the march list on every enable, so the list is fresh each time the panel is
		// shown.
		this.AllianceWarChangeUpdate();
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.UpdateArmTowerEvent -= new Game.OnUpdateArmTowerEnergy(this.SetEnergy);
		Singleton<Game>.Instance.GetPveRallyListEve -= new Game.OnS2CGetPveRallyList(this.AllianceWarChangeUpdate);
		Singleton<Game>.Instance.HallWarAllianceMarches -= new Game.OnHallWarAllianceMarches(this.S2CAllianceMarches);
	}

	private void AllianceWarChangeUpdate()
	{
		// The loading indicator opened here is closed in S2CAllianceMarches when the reply
		// arrives.
		LittleLoading.Open(10f);
		GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
	}

	private void Update()
	{
		if (this.StartCountDown && this.CountDown > 0f)
		{
			// The label shows whole seconds because of the int cast: 59.7 shows as 59. Counting
			// stops once CountDown reaches zero or less.
			this.CountDown -= RealTime.deltaTime;
			this.EnergyTime.text = ExlDataMgr.GetText(2000270, new string[0]) + ((int)this.CountDown).ToSmartTimeFormatString();
		}
	}

	public void InitArmTowerUI()
	{
		if (this.NoRallyObj != null)
		{
			// The empty-state object stays hidden until a march reply decides whether any rallies
			// exist.
			this.NoRallyObj.gameObject.SetActive(false);
		}
		if (this.UITitle == null)
		{
			// The title prefab is added only when no title is assigned, so repeated calls don't
			// stack titles.
			this.UITitle = NGUITools.AddChild(base.gameObject, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true, null)).GetComponent<CommonUITitleSmall>();
		}
		if (this.UITitle != null)
		{
			this.UITitle.TitleLab.text = ExlDataMgr.GetTranslation(ExlDataMgr.Building.GetField(35, ExlField_Building.BuildingName).ToString(), new string[0]);
		}
		this.SetEnergy();
	}

	private void SetEnergy()
	{
		int energy = Game.ArmTowerMgr.GetEnergy();
		int allEnergy = Game.ArmTowerMgr.GetAllEnergy();
		this.EnergyNum.text = ExlDataMgr.GetText(2000269, new string[0]) + energy + "/" + allEnergy;
		// Guards the division below when the maximum is 0.
		if (allEnergy == 0)
		{
			this.EnergySlider.value = 0f;
		}
		else
		{
			// Example: 3 of 10 energy gives a slider value of 0.3.
			this.EnergySlider.value = energy / (float)allEnergy;
		}
		// At or above the maximum nothing is refilling, so the countdown stops and the time label
		// is cleared.
		if (energy >= allEnergy)
		{
			this.StartCountDown = false;
			this.EnergyTime.text = string.Empty;
		}
		else
		{
			this.StartCountDown = true;
			this.CountDown = Game.ArmTowerMgr.GetCountDown();
			// If the countdown has already run out, it asks the server for new energy values and
			// clamps CountDown to 0, so Update does no counting.
			if (this.CountDown <= 0f)
			{
				GameSendMsg.C2SGetArmTowerEnergy();
				this.CountDown = 0f;
			}
			this.EnergyTime.text = ExlDataMgr.GetText(2000270, new string[0]) + ((int)this.CountDown).ToSmartTimeFormatString();
		}
	}

	private void S2CAllianceMarches(S2CAllianceMarches Marches)
	{
		LittleLoading.Close();
		this.marches = Marches;
		if (this.AllMarches.Count > 0)
		{
			this.AllMarches.Clear();
		}
		for (int i = 0; i < Marches.rally_marches.Count; i++)
		{
			// Marches with pirateId 0 or below are left out: for example, 5 marches with two zero
			// ids give 3 rows.
			if (Marches.rally_marches[i].pirateId > 0)
			{
				this.AllMarches.Add(Marches.rally_marches[i]);
			}
		}
		this.InitArmTowerRally();
	}

	private void InitArmTowerRally()
	{
		// Hides every pooled row first, so rows left over from a longer previous list stay hidden.
		this.SetAllItemFalse();
		if (this.FristInit)
		{
			this.FristInit = false;
			// Invoke finds the method by its name as a string, so renaming InitArmTowerRally2
			// would silently stop the first build.
			base.Invoke("InitArmTowerRally2", 0.1f);
		}
		else
		{
			this.InitArmTowerRally2();
		}
	}

	private void InitArmTowerRally2()
	{
		bool hasRally = false;
		for (int i = 0; i < this.AllMarches.Count; i++)
		{
			hasRally = true;
			// An existing pooled row is re-activated and refilled instead of being created again.
			if (i < this.itemlist.Count)
			{
				if (!this.itemlist[i].gameObject.activeSelf)
				{
					this.itemlist[i].gameObject.SetActive(true);
				}
				this.itemlist[i].InitHallOfWarList(this.AllMarches[i], 0, this.marches.rally_troops, this.marches);
			}
			else
			{
				// New rows are parented to the table so that Reposition lays them out.
				GameObject gameObject = NGUITools.AddChild(this.Parent.gameObject, this.ItemPrefab);
				WarItemList newItem = gameObject.GetComponent<WarItemList>();
				this.itemlist.Add(newItem);
				newItem.InitHallOfWarList(this.AllMarches[i], 0, this.marches.rally_troops, this.marches);
			}
		}
		// The empty-state object is shown only when there are no rallies, and hidden otherwise.
		if (this.NoRallyObj != null)
		{
			this.NoRallyObj.gameObject.SetActive(!hasRally);
		}
		// The table is repositioned after every rebuild so active rows close the gaps left by
		// hidden ones.
		this.Parent.Reposition();
	}

	private void SetAllItemFalse()
	{
		for (int i = 0; i < this.itemlist.Count; i++)
		{
			if (this.itemlist[i].gameObject.activeSelf)
			{
				this.itemlist[i].gameObject.SetActive(false);
			}
		}
	}
}
