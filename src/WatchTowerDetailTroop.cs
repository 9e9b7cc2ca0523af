/*
 * Fills one carrier panel in the watch tower detail view and hands each escorting ship to its
 * slot. Init reads the carrier's row from ExlDataMgr.CVData and reveals more the higher the tower
 * level is: the name, portrait, stars and quality colours from level 11, then the carrier level in
 * the name and a health bar from level 15. SetCVBgColor and SetCVIcon are helpers that Init calls.
 * After the carrier part, every entry of troopList is passed to the WatchTowerSubShip on the
 * matching SubShip slot.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
public class WatchTowerDetailTroop : MonoBehaviour {
	public UISprite CVBg;
	public UISprite CVToumingUp;
	public UISprite CVToumingDown;
	public GameObject CVHead;
	
	public UILabel CVName;
	public UILabel CVLv;
	public UITexture CVQua;
	public UISprite Icons;
	public UISlider CVHealthBar;
	public GameObject[] SubShip;
	public CVBasicInfoUI BasicInfoUI;
	/// <summary>
	/// Created on the first SetCVIcon call and reused after that, so the portrait model is built
	/// under CVHead only once.
	/// </summary>
	private CreateModelHelper _moduleHelper;

	private void Start()  {
	}
	
	/// <summary>
	/// Carrier details are filled only when type is not 4. The troop loop at the end runs for every
	/// type, so troopList must not be null.
	/// </summary>
	public void Init(int type, int level, S2CAirCraftCarrierMini cv,List<S2CGridWarShip> troopList)  {
		if(type!=4)
		{
			int cvID = cv.infoId ;
			ExlRow cvDataRow = ExlDataMgr.CVData.GetRowById(cvID);
			string bodyRes = cvDataRow.GetRowField(ExlField_CVData.BodyRes).ToString();

			// Below level 11 the carrier widgets keep whatever state they already had. Only the
			// sub-ships are initialised.
			if (level>=11) {			
				int cvQuality =  cv.colorQuality;
				if(CVName!=null){
					CVName.gameObject.SetActive(true);
					CVName.text =ExlField_CVData.GetName(cv.infoId);
					CVName.color = Game.DockMgr.GetQualityColor(cvQuality);
					CVQua.color=Game.DockMgr.GetQualityColor(cvQuality);
				}
				if(CVHead!=null) {
					SetCVIcon(cvDataRow) ;
				}
				if(BasicInfoUI!=null)
				{
					BasicInfoUI.SetStarByQualityOld(ExlField_CVData.GetQuality(cv.infoId));
				}
				SetCVBgColor(cvQuality);
				if(Icons != null)
				{
					Icons.gameObject.SetActive(false);
					Icons.spriteName = Game.DockMgr.GetqualityIcon(cvQuality);
				}
				if(CVHealthBar!=null){
					CVHealthBar.gameObject.SetActive(false);
				}
				if(type==4)
				{
					for (int index = 0; index < SubShip.Length; index++) {				
						SubShip[index].GetComponent<WatchTowerSubShip>().SetSprActivity(true);
					}
				}
				// Level 15 and above repeats the level-11 setup. It adds the carrier level to the
				// name and shows the health bar.
				if (level>=15) {			
					if(CVName!=null){
						cvQuality= cv.colorQuality;
						if(!CVName.gameObject.activeSelf){
							CVName.gameObject.SetActive(true);
						}
						CVName.text = ExlField_CVData.GetName(cv.infoId) +" "+ExlDataMgr.GetText(2000051)+cv.level;						
						CVName.color  = Game.DockMgr.GetQualityColor(cvQuality);
						CVQua.color=Game.DockMgr.GetQualityColor(cvQuality);
					}
					if(BasicInfoUI!=null)
					{
						BasicInfoUI.SetStarByQualityOld(ExlField_CVData.GetQuality(cv.infoId));
					}
					if(CVHead!=null) {
						SetCVIcon(cvDataRow) ;
						
					}
					Icons.spriteName = Game.DockMgr.GetqualityIcon(cvQuality);
					int currHp = cv.currentHp;
					long maxHp = cv.maxHp;
					if(CVHealthBar!=null){
						CVHealthBar.gameObject.SetActive(true);
						// The slider takes the ratio of current to maximum health. For example,
						// 300 of 1200 gives 0.25.
						CVHealthBar.value  = (currHp*1.0f)/(maxHp*1.0f);
					}
					if(Icons != null)
					{
						Icons.gameObject.SetActive(false);
					}
					for (int index = 0; index < SubShip.Length; index++) {				
						SubShip[index].GetComponent<WatchTowerSubShip>().SetSprActivity(true);
					}
				}
			}
		}
		foreach (var item in troopList) {			
			// Grid ids start at 4 in slot order, so gridId 4 fills SubShip[0] and gridId 6 fills
			// SubShip[2]. An id below 4 or past the array end throws IndexOutOfRangeException.
			SubShip[item.gridId-4].GetComponent<WatchTowerSubShip>().Init(item,level,type);
		}
	}
	
	/// <summary>
	/// Qualities 1 to 5 each set CVBg, its CVSortSpColor pin and base colours, and both overlay
	/// sprites. Any other value leaves all colours unchanged. CVBg must carry a CVSortSpColor
	/// component.
	/// </summary>
	private void SetCVBgColor(int quality)  {
		if (quality == 1) {
			if(CVBg!=null)
			{
				CVBg.color = Color.white;
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(Color.white);
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(Color.white);
			}
			if(CVToumingUp!=null)
			{
				CVToumingUp.color=Color.white;
			}
			if(CVToumingDown!=null)
			{
				CVToumingDown.color=Color.white;
			}
		} else if (quality == 2) {
			if(CVBg!=null)
			{
				CVBg.color = new Color (44 / 255f, 77 / 255f, 32 / 255f);
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(new Color (109 / 255f, 246 / 255f, 60 / 255f));
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(new Color (99 / 255f, 219 / 255f, 52 / 255f));
			}
			if(CVToumingUp!=null)
			{
				CVToumingUp.color=new Color (58 / 255f, 1, 87 / 255f);
			}
			if(CVToumingDown!=null)
			{
				CVToumingDown.color=new Color (58 / 255f, 1, 87 / 255f);
			}
		} else if (quality == 3) {
			if(CVBg!=null)
			{
				CVBg.color = new Color (38 / 255f, 68 / 255f, 96 / 255f);
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(new Color (105 / 255f, 200 / 255f, 246 / 255f));
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(new Color (15 / 255f, 146 / 255f, 1));
			}
			if(CVToumingUp!=null)
			{
				CVToumingUp.color=new Color (96 / 255f, 222 / 255f, 1);
			}
			if(CVToumingDown!=null)
			{
				CVToumingDown.color=new Color (96 / 255f, 222 / 255f, 1);
			}
		} else if (quality == 4) {
			if(CVBg!=null)
			{
				CVBg.color = new Color (95 / 255f, 53 / 255f, 94 / 255f);
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(new Color (243 / 255f, 105 / 255f, 246 / 255f));
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(new Color (1, 68 / 255f, 250 / 255f));
			}
			if(CVToumingUp!=null)
			{
				CVToumingUp.color=new Color (1, 0, 237 / 255f);
			}
			if(CVToumingDown!=null)
			{
				CVToumingDown.color=new Color (1, 0, 237 / 255f);
			}
		} else if (quality == 5) {
			if(CVBg!=null)
			{
				CVBg.color = new Color (144 / 255f, 51 / 255f, 0);
				CVBg.GetComponent<CVSortSpColor>().SetPinColor(new Color (1, 142 / 255f, 0));
				CVBg.GetComponent<CVSortSpColor>().SetDiColor(new Color (214 / 255f, 66 / 255f, 0));
			}
			if(CVToumingUp!=null)
			{
				CVToumingUp.color=new Color (1, 181 / 255f, 49 / 255f); 
			}
			if(CVToumingDown!=null)
			{
				CVToumingDown.color=new Color (1, 181 / 255f, 49 / 255f); 
			}
			
		}
	}
	
	/// <summary>
	/// Returns white for quality 1 or any unlisted value. For qualities 2 to 4 it returns the same
	/// base colours that SetCVBgColor gives CVBg, but quality 5 differs from that method's
	/// quality-5 colour.
	/// </summary>
	public static Color GetCvColor(int Cvquality)
	{
		Color col = Color.white;
		switch (Cvquality) {
		case 2:
			col = new Color (44 / 255f, 77 / 255f, 32 / 255f);
			break;
		case 3:
			col = new Color (38 / 255f, 68 / 255f, 96 / 255f);
			break;
		case 4:
			col = new Color (95 / 255f, 53 / 255f, 94 / 255f);
			break;
		case 5:
			col =  new Color (84 / 255f, 63 / 255f, 25 / 255f);
			break;
		}
		return col;
	}
	
	private void SetCVIcon(ExlRow cvDataRow)
	{
		if (_moduleHelper == null) {
			GameObject prefabObj = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
			GameObject go = NGUITools.AddChild(CVHead.gameObject, prefabObj);
			_moduleHelper = go.GetComponent<CreateModelHelper>();
		}
		// When this runs more than once, as it does at level 15, later calls only refresh the
		// existing helper with the body resource name.
		_moduleHelper.CreateOrRefresh(cvDataRow.GetRowField(ExlField_CVData.BodyRes).ToString());
	}
}
