/*
 * Shows the country flag picker. RoleAttrbutFlagPanel builds rows of RoleAttrbutFlagItem from the
 * Flag table and lets UIWrapContent recycle six rows as the list scrolls. Clicking an item reports
 * its code to the panel, which deselects the other listed items. OnClickOk sends the chosen code,
 * and the window closes when the game raises the country-flag change event with a nonempty code.
 * Disabling clears the rows and the cached flag list, so the next build starts fresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#region 国旗item
public class RoleAttrbutFlagItem:MonoBehaviour {
	public UITexture FlagIcon;
	public UILabel ContryNameLabel;
	public UISprite BgFrameObj;
	public delegate void ClickFlagItem(string countryCode);
	public ClickFlagItem OnClickFlagItemEvent;
	string curContryCode = string.Empty;
	Color normalChooseColor = new Color (255f/255f,238f/255f,1f/255f);
	string _CurrFlagIcon = string.Empty;
	
	public string CurContryCode{
        get { return curContryCode; }
    }
	
	public void Init(ExlRow line,ClickFlagItem onClickEvent){
		if (line == null) {
			return;
		}
		curContryCode = line.GetRowField (ExlField_Flag.ABB).ToString();
		_CurrFlagIcon = ExlField_Flag.GetRes(curContryCode);
		// The texture may still be downloading; DownLoadAssetCallback loads it again once the
		// asset arrives.
		FlagIcon.mainTexture = GameAssetCache.LoadTexture(_CurrFlagIcon, true, true, true, true, true, null, DownLoadAssetCallback);
		ContryNameLabel.text = ExlField_Flag.GetName(curContryCode);
		// The item starts selected when its code matches the player's current flag.
		if(Singleton<Game>.Instance.ClientRoleInfo.countryFlag.Equals(curContryCode)){
			setChoose (true);
		}else{
			setChoose (false);
		}
		OnClickFlagItemEvent = onClickEvent;
	}

	void DownLoadAssetCallback(string assetName){
		// Compares case-insensitively against the icon this item shows now, so a late download for
		// a flag the item showed before Init rebound it is ignored.
		if (!string.IsNullOrEmpty(_CurrFlagIcon) && _CurrFlagIcon.ToLower() == assetName.ToLower()) {
			FlagIcon.mainTexture = GameAssetCache.LoadTexture(_CurrFlagIcon, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	/// <summary>
	/// Sets the choose.
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	public void setChoose(bool isActive){
		if (isActive) {
			BgFrameObj.gameObject.SetActive(true);
		} else {
			BgFrameObj.gameObject.SetActive(false);
		}
	}
	
	void OnClick(){
		if (OnClickFlagItemEvent != null) {
			// The panel deselects the other items first, and then this item selects itself.
			OnClickFlagItemEvent(curContryCode);
		}
		setChoose (true);
	}
}
#endregion

#region 国旗lIST
public class RoleAttrbutFlagPanel:ComponentBase {
	public GameObject ListTable;
	public GameObject SV;
	RoleAttrbutFlagItem[] itemList;
	UIWrapContent wrapcontent;
	int RowCount;
	[HideInInspector]
	public int RowLength = 4;
	
	int x = -(136 + 68);
	int y = 15;
	string curChooseCode = string.Empty;
	List<ExlRow> listInit = new List<ExlRow>();
	int index = 10;
	void OnEnable(){
		index = 10;
		Singleton<Game>.Instance.OnChangeCountryFlagEvent += changeCountryCode;
		if (wrapcontent != null) {
			wrapcontent.onInitializeItem += InitGetItem;
		}
	}
	void OnDisable(){
		Singleton<Game>.Instance.OnChangeCountryFlagEvent -= changeCountryCode;
		NGUITools.ClearChildren(ListTable.transform,false);
		listInit.Clear();
		Resources.UnloadUnusedAssets();
	}
	
	void changeCountryCode(string newCountryCode){
		if (string.IsNullOrEmpty (newCountryCode)) {
			return;
		}
		CloseBtn();
	}
	
	public void InitFlag(){
		StopAllCoroutines ();
		AddRepetitionFlag ();
	}

	public void AddRepetitionFlag(){
		GameObject line = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagRowLine", false, true, true) as GameObject;
		GameObject singleItem = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagItem", false, true, true) as GameObject;
		itemList = new RoleAttrbutFlagItem[ExlDataMgr.Flag.GetRowCount()];

		// The list is built only while empty. OnDisable clears it, so each enable rebuilds it,
		// while repeated calls during one enable reuse it.
		if (listInit.Count == 0) {
			bool inAuditService = Singleton<Game>.Instance.IfInAuditService();
			for (int i = 0; i < ExlDataMgr.Flag.GetRowCount(); i++) {
				ExlRow flagRow = ExlDataMgr.Flag.GetRowByIndex(i);
				if (flagRow == null) {
					continue;
				}
				int flagId = (int)flagRow.GetRowField(ExlField_Flag.ID);
				// On an audit service, three specific flag ids are left out of the list.
				if (inAuditService && (flagId == 31 || flagId == 12 || flagId == 128)) {
					continue;
				}
				listInit.Add(flagRow);
			}
		}

		int listIndex = 0;
		// Only six rows are made; UIWrapContent reuses them for the rest of the list, and
		// InitGetItem refills them.
		for (int i = 0; i < 6; i++) {
			GameObject rowPrefab = NGUITools.AddChild(ListTable.gameObject,line);
			// Rows sit 122 apart to match itemSize, so y runs 60, -62, -184 and so on.
			rowPrefab.transform.localPosition = new Vector3(0, 60f - 122f * i, 0);
			// x is reset for each row, so SetPostion places the four items at -204, -68, 68 and
			// 204.
			x = -(136 + 68);
			y = 15;
			for (int j = 0; j < RowLength; j++) {
				if (i * RowLength + j < listInit.Count) {
					GameObject itempPrefab = NGUITools.AddChild(rowPrefab,singleItem);
					RoleAttrbutFlagItem temp = itempPrefab.GetComponent<RoleAttrbutFlagItem>();
					temp.Init(listInit[i * RowLength + j],setChooseCountryCode);
					// itemList holds only the items made here, which are the ones
					// setChooseCountryCode can deselect.
					itemList[listIndex] = temp;
					SetPostion(temp.gameObject);
					listIndex++;
				}
			}
		}

		if (wrapcontent == null) {
			wrapcontent = ListTable.AddComponent<UIWrapContent>();
			wrapcontent.onInitializeItem += InitGetItem;
			wrapcontent.cullContent = false;
		}
		if (wrapcontent != null) {
			wrapcontent.itemSize = 122;
			wrapcontent.maxIndex = 0;
			// Ceiling division: 30 flags at 4 per row give 8 rows, so minIndex is -7 and realindex
			// runs from 0 to -7 as the list scrolls down.
			RowCount = listInit.Count % RowLength == 0 ? listInit.Count / RowLength : listInit.Count / RowLength + 1;
			wrapcontent.minIndex = -(RowCount - 1);
		}
		wrapcontent.SortBasedOnScrollMovement();
		// Resets the scroll view to the top so the reused rows line up with realindex 0.
		SV.transform.localPosition = new Vector3(0,-309f,0);
		SV.GetComponent<UIPanel>().clipOffset  = Vector2.zero;
	}

	void InitGetItem(GameObject go, int wapindex, int realindex){
		// Rows advance downward with a negative realindex; any row outside 0 to RowCount-1 is left
		// untouched.
		int rowIndex = -realindex;
		if (rowIndex < 0 || rowIndex >= RowCount) {
			return;
		}
		go.transform.localPosition = new Vector3(0, 60f - 122f * rowIndex, 0);
		int childCount = go.transform.childCount;
		int itemIndex = 0;
		for (int i = 0; i < childCount; i++) {
			RoleAttrbutFlagItem item = go.transform.GetChild(i).GetComponent<RoleAttrbutFlagItem>();
			if (item != null) {
				// With 26 flags, realindex -6 gives row 6 and data indexes 24 to 27, so two items
				// are shown and two are hidden.
				int dataIndex = rowIndex * 4 + itemIndex;
				item.gameObject.SetActive(dataIndex < listInit.Count);
				if (dataIndex < listInit.Count) {
					item.Init(listInit[dataIndex], setChooseCountryCode);
				}
				itemIndex++;
			}
		}
	}
	
	/// <summary>
	/// Builds every row from the full Flag table, taking entries off the front of listInit, so the
	/// list is empty when it finishes.
	/// </summary>
	IEnumerator AddFlag(){
		GameObject line = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagRowLine", false, true, true) as GameObject;
		GameObject singleItem = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbutFlagItem", false, true, true) as GameObject;
		itemList = new RoleAttrbutFlagItem[ExlDataMgr.Flag.GetRowCount()];
		for (int i = 0; i < ExlDataMgr.Flag.GetRowCount(); i++) {
			ExlRow flagRow = ExlDataMgr.Flag.GetRowByIndex(i);
			if (flagRow != null) {
				listInit.Add(flagRow);
			}
		}
		
		UITable table = ListTable.GetComponent<UITable>();
		int listIndex = 0;
		RowCount = listInit.Count % RowLength == 0 ? listInit.Count / RowLength : listInit.Count / RowLength + 1;
		int rowIndex = 0;
		while (rowIndex < RowCount) {
			GameObject rowPrefab = NGUITools.AddChild(ListTable.gameObject,line);
			SetRowName(rowPrefab);
			x = -234;
			y = 15;
			for (int j = 0; j < RowLength; j++) {
				if (listInit.Count != 0 && listInit[0] != null) {
					GameObject itempPrefab = NGUITools.AddChild(rowPrefab,singleItem);
					RoleAttrbutFlagItem temp = itempPrefab.GetComponent<RoleAttrbutFlagItem>();
					temp.Init(listInit[0],setChooseCountryCode);
					itemList[listIndex] = temp;
					SetPostion(temp.gameObject);
					listInit.RemoveAt(0);
					listIndex++;
				}
			}
			rowIndex++;
			if(rowIndex == 5){//这是为了提高初始界面的打开程度，在出现20个以后才给ugui做reposition
				table.Reposition();
				table.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
			}
			// From the fifth row on, every second row repositions the table and yields a frame,
			// spreading the build over several frames.
			if(rowIndex >= 5 && rowIndex % 2 == 0){
				table.Reposition();
				yield return 1;
			}
		}
		table.RepositionLate();
	}
	
	GameObject SetPostion(GameObject obj){
		obj.transform.localPosition = new Vector3(x,y);
		// Each call moves one column to the right; callers reset x at the start of each row.
		x += 136;
		return obj;
	}
	void SetRowName(GameObject obj){
		obj.name = "row" + index;
		index ++;
	}
	
	void setChooseCountryCode(string code){
		curChooseCode = code;
		// Items whose code equals the chosen one are left as they are; OnClick selects the clicked
		// item after this returns.
		for (int i = 0; i < itemList.Length; i++) {
			if(itemList[i] == null){
				continue;
			}
			if (itemList[i].CurContryCode != code) {
				itemList[i].setChoose(false);
			} 
		}
	}
	/// <summary>
	/// Raises the ok event.
	/// </summary>
	public void OnClickOk(){
		// Nothing is sent until a flag has been clicked.
		if (string.IsNullOrEmpty (curChooseCode)) {
			return;
		}
		LittleLoading.Open(20);
        GameSendMsg.C2SChangeCountryFlag(curChooseCode);
	}
	/// <summary>
	/// Raises the close btn event.
	/// </summary>
	public void CloseBtn(){
		WorldUIMain.Instance.CloseWindowsBase (null);
	}
}
#endregion
