/*
 * Aggregates the egg libraries of one activity and derives the activity's time window from them.
 * AddLibrary keeps one entry per content id. It also lowers the start time to the earliest library
 * start and raises the end time to the latest end among libraries that are in server. IsShow
 * combines the libraries' own visibility with that window, and the egg counter decides whether the
 * next open is the first.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewEggActivityBean
{
    
    private int activityId;
    private long startTime;
    private long endTime;
    private int eggNum;

    private List<NewEggLibraryBean> libBeanList;

    public void SetEggNum(int value)
    {
        eggNum = value;
    }
    public void AddEggNum()
    {
        eggNum++;
    }
    public void AddLibrary(NewEggLibraryBean bean)
    {
        if (libBeanList == null)
        {
            libBeanList = new List<NewEggLibraryBean>();
        }
        bool isHad = false;

        // A start time of 0 means unset: the first library sets it, and later ones only lower it,
        // so starts of 1000 then 800 give 800.
        if (startTime == 0)
        {
            startTime = bean.GetActivityStartTime();
        }
        else
        {
            if (startTime > bean.GetActivityStartTime())
            {
                startTime = bean.GetActivityStartTime();
            }
        }

        for (int i = 0; i < libBeanList.Count; i++)
        {
            // Matches by reference or by content id and replaces the entry in place, so a
            // refreshed library keeps its list position.
            if (bean == libBeanList[i] || bean.GetContentId() == libBeanList[i].GetContentId())
            {
                libBeanList[i] = bean;
                isHad = true;
                break;
            }
        }
        if (!isHad)
        {
            libBeanList.Add(bean);
        }

        if (bean.IsInServer() && bean.GetEndTime() > endTime)
        {
            endTime = bean.GetEndTime();
        }
    }

    public void InitData(NewEggLibraryBean bean)
    {
        this.activityId = bean.GetOrderId();
        this.startTime = bean.GetActivityStartTime();
        if (bean.IsInServer() && bean.GetEndTime() > endTime)
        {
            endTime = bean.GetEndTime();
        }
    }

    public void RefreshLibrayFirstPirceNum(net_pb.S2CSeeFirstPirceContentId ays)
    {
        if (libBeanList != null)
        {
            for (int i = 0; i < this.libBeanList.Count; i++)
            {
                // Walks the message list backwards so RemoveAt is safe. Each matched entry is
                // removed from the message itself, so it updates at most one library and the
                // caller's list shrinks.
                for (int k = ays.contentIds.Count - 1; k > -1; k--)
                {
                    if (ays.contentIds[k].contentId == libBeanList[i].GetContentId())
                    {
                        libBeanList[i].SetFirstPirceNum(ays.contentIds[k].FirstPirceNum);
                        ays.contentIds.RemoveAt(k);
                        break;
                    }

                }
            }
        }
       
    }

    public void RefreshLibrary(long serverTime)
    {
       
        if (libBeanList != null && libBeanList.Count > 0)
        {
            for (int i = 0; i < libBeanList.Count; i++)
            {
                libBeanList[i].RefreshLibrary(serverTime);
            }
        }
    }

    public List<NewEggLibraryBean> GetLibraryList()
    {
        return libBeanList;
    }

    public long GetStartTime()
    {
        return startTime;
    }
    public long GetEndTime()
    {
        return endTime;
    }

    public bool GetFirstOpen()
    {
        return eggNum < 1;
    }

    public int GetActivityId()
    {
        return activityId;
    }


    public bool IsShow(long serverTime)
    {
        if (libBeanList == null)
        {
            return false;
        }
        bool isShow = false;
        for (int i = 0; i < libBeanList.Count; i++)
        {
            if (libBeanList[i].IsShow(serverTime) == 1)
            {
                isShow = true;
            }
        }
        // Any library returning 1 makes the activity visible, but only while serverTime lies
        // between startTime and endTime inclusive.
        if (startTime > serverTime || endTime < serverTime)
        {
            isShow = false;
        }
        return isShow;

    }


}
