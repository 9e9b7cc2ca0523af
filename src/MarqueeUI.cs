/*
 * Drives the top-of-screen marquee, made of up to two MarqueeItem children in Grid. The normal
 * item drains Game.MarqueeMgr.MarqueeQueue, and the important item reads its ImportantQueueID
 * slot. On enable the bar starts whatever is already pending and listens to TopMessageEve. Each
 * event moves the grid and sets the panel depth for the current view, then uses the message's
 * handle value to decide which item to start. Items are created lazily from the prefab loaded in
 * Awake and are only reactivated after that.
 */
using UnityEngine;

public class MarqueeUI : MonoBehaviour
{
    public UIGrid Grid;

	MarqueeItem QueueMessage;
    MarqueeItem ImportantMessage;

    GameObject Child;
	UIPanel panel;
    void Awake()
    {
        Child = GameAssetCache.LoadPrefab("Prefabs/TipBox/MarqueeItem", false, true, true, null) as GameObject;
		panel=this.gameObject.GetComponent<UIPanel>();

    }
	
	void OnEnable()
	{
        InitTopMessage();
		Game.Instance.TopMessageEve+=DetailNewMessage;
	}

	void OnDisable()
	{
		Game.Instance.TopMessageEve-=DetailNewMessage;
	}

	void DetailNewMessage(int messageid)
	{
        // Inside the world while in the league match, the bar sits lower at y -210 with depth 71.
        // Otherwise it sits at y -104 with depth 300.
        if (Game.LeagueMatchMgr.GetJoinState() && WorldUIMain.Instance.isInWorld)
		{
			Grid.transform.localPosition=new Vector3(0,-210);
			if(panel!=null)
			{
				panel.depth=71;
			}
		}
		else
		{
			Grid.transform.localPosition=new Vector3(0,-104);
			if(panel!=null)
			{
				panel.depth=300;
			}
		}


        int handled=ExlField_TopMessage.GetHandleById(messageid);
        //消息不处理
        if(handled<0)
        {
            return;
        }
        // Handle 0 goes to the normal queue. A running item keeps pulling from the queue by
        // itself, so it is restarted only when it is missing or hidden. Any positive value
        // restarts the important item at once, which replaces a message it is showing with the
        // slot's current content, or hides the item if the slot is empty.
        if(handled==0)
        {
            //跑马灯为空  或者隐藏了
            if(QueueMessage==null ||(QueueMessage!=null && !QueueMessage.gameObject.activeSelf))
            {
                InitQueueMessage();
            }
        }
        else
        {
            InitImportantQueue();
        }      

    }

    void InitTopMessage()
    {
        if(Game.MarqueeMgr==null)
        {
            return;
        }
        if (Game.MarqueeMgr.ImportantQueueID != null)
        {
            InitImportantQueue();
        }

        if (Game.MarqueeMgr.MarqueeQueue.Count > 0)
        {
            InitQueueMessage();
        }
    }

    void InitQueueMessage()
    {
        
        if (QueueMessage == null)
        {
            GameObject childGo = NGUITools.AddChild(Grid.gameObject, Child);
            childGo.name = childGo.name + "1";
            childGo.transform.localPosition = new Vector3(0, 0, -500);
            QueueMessage = childGo.GetComponent<MarqueeItem>();
            QueueMessage.InitMarquee(Grid, false);
           
        }
        else
        {
            QueueMessage.gameObject.SetActive(true);
        }
        QueueMessage.PlayNext();
        reposition();
    }

    void InitImportantQueue()
    {
        
        if (ImportantMessage == null)
        {
            GameObject childGo = NGUITools.AddChild(Grid.gameObject, Child);
            childGo.name = childGo.name + "2";
            childGo.transform.localPosition = new Vector3(0, 0, -500);
            ImportantMessage = childGo.GetComponent<MarqueeItem>();
            ImportantMessage.InitMarquee(Grid, true);
        }
        else
        {
            ImportantMessage.gameObject.SetActive(true);
        }
        ImportantMessage.PlayNext();
        reposition();
        
    }

    void reposition()
    {
        Grid.Reposition();
    }

    


}
