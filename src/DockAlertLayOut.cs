/*
 * Dock alert settings window: two toggles show the all-out and auto-defence states, plus a display
 * of one item. While enabled it listens to the item update and the two state events. The toggles
 * are only ever set from Game.DockMgr, and each click sends the opposite of the current state to
 * the server. The toggles then change when the matching state event fires.
 */
using UnityEngine;

public class DockAlertLayOut : ComponentBase
{

    //UI组件

    public UIToggle toggle1;               //全军出击
    public UIToggle toggle2;               //自动防御

    public ItemInfo ItemList;              //出击令物品
    private int itemid;                    //物品ID

	// Use this for initialization
    void Awake()
    {
        itemid = 196;                          //出击令4小时
    }

	void OnEnable () 
    {
        // Builds the item display on each enable; ItemS2CUpdate later refreshes only its count,
        // and only for this item id.
        ItemList.InitSingleItem(itemid);
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.GetGoAllOut += InitGoAllOut;
        Singleton<Game>.Instance.GetAutoDefence += InitAutoDefence;
        InitGoAllOut();
        InitAutoDefence();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.GetGoAllOut -= InitGoAllOut;
        Singleton<Game>.Instance.GetAutoDefence -= InitAutoDefence;

    }

    private void ItemS2CUpdate(int itemId)
    {
        if (itemid == itemId)
        {
            ItemList.InitSingleNum();
        }
    }

    private void InitGoAllOut()
    {
        toggle1.value = Game.DockMgr.GetGoAllOut();
    }

    private void InitAutoDefence()
    {
        toggle2.value = Game.DockMgr.GetAutoDrfence();
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    public void ClickBtn1()
    {
        // Sends 0 if the state is currently on and 1 if it is off, turning it the other way on the
        // server.
        int val = 1;
        if (Game.DockMgr.GetGoAllOut())
        {
            val = 0;
        }
        GameSendMsg.C2SGoAllOutState(val);
    }

    public void ClickBtn2()
    {
        int val = 1;
        if (Game.DockMgr.GetAutoDrfence())
        {
            val = 0;
        }
        GameSendMsg.C2SAutoDefenceState(val);
    }
}
