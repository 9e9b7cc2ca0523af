/*
 * Shows one server-wide buff: its translated title and description, one AllBuffItem per matching
 * AllBuffData row, and a countdown that closes the window when it runs out. Init reuses pooled
 * items by hiding all of them first and reactivating them as needed, so calling it again for
 * another buff creates new objects only when more rows match than before. The remaining time is
 * looked up once in Game.AllBuffMgr and then counted down locally every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class AllBuffeWindow :ComponentBase {
	public UIScrollView m_ScrollView;
	public UIGrid m_Grid;
	public UILabel m_title;
	public UILabel m_Des;
	public UILabel m_RemainingTime;

    private ExlRow AllBUffRow;
    private int m_BuffID;
    private float remainingTime;
    private List<AllBuffItem> ItemList = new List<AllBuffItem>();
    public void Init(ExlRow row){
        AllBUffRow = row;
        m_BuffID = (int)row.GetRowField(ExlField_AllBuff.BuffID);

        m_title.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AllBuff.Name).ToString());
        m_Des.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AllBuff.Info).ToString());
        int count = ExlDataMgr.AllBuffData.GetRowCount();
        ExlRow content = null;

        for(int i = 0; i < ItemList.Count;i++) {
            ItemList[i].gameObject.SetActive(false);
        }

        for(int i = 0; i < count; i++) {
            content = ExlDataMgr.AllBuffData.GetRowByIndex(i);
            // Rows are chosen where the BoostsName column equals this buff's BuffID.
            if((int)content.GetRowField(ExlField_AllBuffData.BoostsName) == m_BuffID) {
                AllBuffItem item = GetAllBuffItem();
                item.Init(content);
            }
        }

        SetRemainingTime();
    }

    private AllBuffItem GetAllBuffItem()
    {
        // Returns the first hidden pooled item. A new one is loaded from the prefab and parented
        // under the grid only when every pooled item is in use.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (!ItemList[i].gameObject.activeSelf)
            {
                ItemList[i].gameObject.SetActive(true);
                return ItemList[i];
            }
        }

        GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/BufferUI/AllBuffItem", false, true, true, null);

        GameObject childGO = NGUITools.AddChild(m_Grid.gameObject, go);

        AllBuffItem avatarToLoad = childGO.GetComponent<AllBuffItem>();

        ItemList.Add(avatarToLoad);

       return avatarToLoad;

    }


	public void CloseWindow(){
		WorldUIMain.Instance.CloseWindowsBase(null);
    }


    private void Update()
    {
		// Counts down by real frame time. The value is truncated to whole seconds for display, so
		// 59.7 is passed as 59.
		remainingTime -= Time.deltaTime;
		if (remainingTime > 0)
		{
			m_RemainingTime.text = DateTimeExtend.ToDayHourMinuteSecondString( (int)(remainingTime));
		}else{
			CloseWindow();
		}
    }

    private void SetRemainingTime()
    {
        int Id = 0;
        int index = 0;
        // The last entry whose AllBuff row has the same OrderId wins. If no entry matches,
        // remainingTime keeps its earlier value, and at 0 Update closes the window on the next
        // frame.
        for (int i = 0; i < Game.AllBuffMgr.AllBuffDistanceEndTime.Count; i++)
        {
            index = Game.AllBuffMgr.AllBuffDistanceEndTime[i].allBuffIndex;
            Id = (int)ExlDataMgr.AllBuff.GetRowByIndex(index).GetRowField(ExlField_AllBuff.OrderId);
			if(Id == (int)AllBUffRow.GetRowField(ExlField_AllBuff.OrderId))
			{
				remainingTime = Game.AllBuffMgr.AllBuffDistanceEndTime[i].distanceTime;
			}
        }
    }
}
