/*
 * Controls the background frame of the watch detail window, which has four panel roots. Each Show
 * method hides the other three panels and enables its own. Two tint methods colour the up and down
 * title sprites of the five, eleven-troop and eleven-resource panels, with a red-tinted or a
 * green-tinted value.
 */
using UnityEngine;

public class LevelDiffPanel : MonoBehaviour
{
	public GameObject fivePanel;
	public UISprite fiveCenterBg;
	public UISprite fiveCenterUpBg;
	public UISprite fiveCenterDownBg;

	public GameObject fifteenAttackPanel;
	public UISprite fifteenInfoCenterBg;
	public UISprite fifteenInfoCenterDown;
	public UISprite fifteenInfoCenterUp;
	public UISprite fifteenCenterBg;
	public UISprite fifteenCenterDown;
	public UISprite fifteenCenterUp;
	public UISprite fifteenCenterIcons;

	public GameObject elevenTroopSuppPanel;
	public UISprite elevenTroopInfoCenterBg;
	public UISprite elevenTroopInfoCenterDown;
	public UISprite elevenTroopInfoCenterUp;
	public UISprite elevenTroopInfoUpBg;
	public UISprite elevenTroopInfoDownBg;

	public GameObject elevenResourceSuppPanel;
	public UISprite elevenResourceSuppCenterBg;
	public UISprite elevenResourceSuppCenterDown;
	public UISprite elevenResourceSuppCenterUp;
	public UISprite elevenResourceSuppInfoCenterBg;
	public UISprite elevenResourceSuppInfoCenterDown;
	public UISprite elevenResourceSuppInfoCenterUp;
	public UISprite elevenResourceSuppInfoUpBg;
	public UISprite elevenResourceSuppInfoDownBg;

	private int _cityType;
	private int _RaderLevel;
	public WatchTowerDetailTroop RadarActtrkShipList;
	public WatchTowerDetailTroop RadarTroopShipList;
	/// <summary>
	/// Stores only the type and radar level; the show and tint methods shown here do not read them.
	/// </summary>
	public void levelDiffPanelInit(int type,int level)
	{
		_cityType = type;
		_RaderLevel = level;
	}
	
	/// <summary>
	/// The fifteen-attack sprites are not tinted; only the five, eleven-troop and eleven-resource
	/// title sprites receive the colour.
	/// </summary>
	public void SetRedBgTitleColor()
	{
		Color color = new Color(0.99607843f, 0.3647059f, 0.3647059f, 1f);
		this.fiveCenterUpBg.color = color;
		this.fiveCenterDownBg.color = color;
		this.elevenTroopInfoUpBg.color = color;
		this.elevenTroopInfoDownBg.color = color;
		this.elevenTroopInfoUpBg.color = color;
		this.elevenTroopInfoDownBg.color = color;
		this.elevenResourceSuppInfoUpBg.color = color;
		this.elevenResourceSuppInfoDownBg.color = color;
	}
	
	/// <summary>
	/// Same sprites as SetRedBgTitleColor, given a green-tinted colour instead.
	/// </summary>
	public void SetGreenBgTitleColor()
	{
		Color color = new Color(0.627451f, 1f, 0.5137255f, 1f);
		this.fiveCenterUpBg.color = color;
		this.fiveCenterDownBg.color = color;
		this.elevenTroopInfoUpBg.color = color;
		this.elevenTroopInfoDownBg.color = color;
		this.elevenTroopInfoUpBg.color = color;
		this.elevenTroopInfoDownBg.color = color;
		this.elevenResourceSuppInfoUpBg.color = color;
		this.elevenResourceSuppInfoDownBg.color = color;
	}
	
	/// <summary>
	/// Each Show method closes the other three panels before enabling its own, so at most one panel
	/// stays visible through these calls.
	/// </summary>
	public void ShowfivePanel()
	{
		ClosefifteenAttackPanel();
		ColseelelevenTroopSuppPanel();
		ColseelevenResourceSuppPanel();
		
		if (!fivePanel.gameObject.activeSelf)
		{
			fivePanel.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Checking activeSelf first skips a redundant SetActive call.
	/// </summary>
	private void ClosefivePanel()
	{
		if (fivePanel.gameObject.activeSelf)
		{
			fivePanel.gameObject.SetActive(false);
		}
	}
	
	public void ShowfifteenAttackPanel()
	{
		ClosefivePanel();
		ColseelelevenTroopSuppPanel();
		ColseelevenResourceSuppPanel();
		
		if (!fifteenAttackPanel.gameObject.activeSelf)
		{
			fifteenAttackPanel.gameObject.SetActive(true);
		}
	}
	
	private void ClosefifteenAttackPanel()
	{
		if (fifteenAttackPanel.gameObject.activeSelf)
		{
			fifteenAttackPanel.gameObject.SetActive(false);
		}
	}
	
	public void ShowelelevenTroopSuppPanel()
	{
		ClosefivePanel();
		ClosefifteenAttackPanel();
		ColseelevenResourceSuppPanel();
		
		if (!elevenTroopSuppPanel.gameObject.activeSelf)
		{
			elevenTroopSuppPanel.gameObject.SetActive(true);
		}
	}
	
	private void ColseelelevenTroopSuppPanel()
	{
		if (elevenTroopSuppPanel.gameObject.activeSelf)
		{
			elevenTroopSuppPanel.gameObject.SetActive(false);
		}
	}
	
	public void ShowelevenResourceSuppPanel()
	{
		ClosefivePanel();
		ClosefifteenAttackPanel();
		ColseelelevenTroopSuppPanel();
		
		if (!elevenResourceSuppPanel.gameObject.activeSelf)
		{
			elevenResourceSuppPanel.gameObject.SetActive(true);
		}
	}
	
	private void ColseelevenResourceSuppPanel()
	{
		if (elevenResourceSuppPanel.gameObject.activeSelf)
		{
			elevenResourceSuppPanel.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Closes only the INFO group, unlike LevelDiffInfo.OnColse, which closes all UI panels.
	/// </summary>
	public void OnColse()
	{
		WorldUIMain.Instance.CloseUIWindow(UI_GROUP.INFO);
	}
}
