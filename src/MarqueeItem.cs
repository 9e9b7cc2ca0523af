/*
 * Scrolls one marquee label from right to left on a loop. When its play time runs out it takes the
 * next message from Game.MarqueeMgr: the single ImportantQueueID slot for the important item, or
 * MarqueeQueue for the normal one. With nothing left it hides itself and repositions the grid.
 */
using UnityEngine;


public class MarqueeItem : MonoBehaviour 
{
    public UILabel Message;
    public TweenPosition Tp;

    UIGrid Grid;

    float CountDown;

    Vector3 StartV3 = new Vector3(330,0,0);   
    bool IsImportantMessage;
    
    public void InitMarquee(UIGrid Grid,bool important)
    {
        this.Grid=Grid;
        IsImportantMessage=important;
    }
    
    void Update()
    {
        // Counts down by RealTime.deltaTime. Once the count drops below zero, the next message is
        // requested.
        if(CountDown>=0)
        {
            CountDown-=RealTime.deltaTime;
        }
        else
        {            
            PlayNext();
        }
    }

    public void PlayNext()
    {
        if(IsImportantMessage)
        {
            if(Game.MarqueeMgr.ImportantQueueID==null)
            {
                gameObject.SetActive(false);
                Grid.Reposition();
            }
            else
            {
                // The slot holds only one message, so clearing it after taking it stops the same
                // message from replaying.
                ReayForPlayMarquee(Game.MarqueeMgr.ImportantQueueID);
                Game.MarqueeMgr.ImportantQueueID=null;
            }            
        }
        else
        {
            if(Game.MarqueeMgr.MarqueeQueue.Count>0)
            {
                ReayForPlayMarquee( Game.MarqueeMgr.MarqueeQueue.Dequeue());
            }
            else
            {
                gameObject.SetActive(false);
                Grid.Reposition();
            }
        }

    }
    
    void ReayForPlayMarquee(MarqueeClass marquee)
    {
        PlayMarquee(marquee.content,marquee.count);        
    }

    void PlayMarquee(string msg,int count)
    {
        Message.text=msg;
        Tp.from=StartV3;
        // Example: a label 200 wide scrolls from x 330 to -520 over 840/60 = 14 seconds. With
        // count 2, CountDown is 28 seconds, so the loop plays twice before PlayNext runs.
        Tp.to=new Vector3(-(Message.width+640)+320,0,0);
        Tp.duration=(Message.width+640f)/60f;
        CountDown=count*Tp.duration;
        Tp.style=UITweener.Style.Loop;
        Tp.ResetToBeginning();
        Tp.PlayForward();

    }
}
