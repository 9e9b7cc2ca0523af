using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

    /// <summary>
    /// Keeps the client's list of bookmarks received from the server and passes the whole list to
    /// Game.MonitorBookMarkInfo after each change. Init adopts the caller's list instance instead
    /// of copying it, so later edits made here also change that list.
    /// </summary>
    public class BookMarkMgr
    {
        public bool hasInit = false;

        public List<net_pb.S2CBookMarkInfo> bookMarkInfoList = new List<net_pb.S2CBookMarkInfo>();

        public BookMarkMgr() { }

        public void Init(List<net_pb.S2CBookMarkInfo> bookMarkInfoList)
        {
            this.bookMarkInfoList = bookMarkInfoList;

            this.hasInit = true;

            Game.MonitorBookMarkInfo(bookMarkInfoList);

        }

        public void AddAndUpdate(net_pb.S2CBookMarkInfo info)
        {
            foreach (net_pb.S2CBookMarkInfo tempInfo in this.bookMarkInfoList)
            {
                // A matching id is removed and the new entry is appended, so an updated bookmark
                // moves to the end. Returning right away keeps the loop from continuing over the
                // changed list.
                if (tempInfo.id == info.id)
                {
                    this.bookMarkInfoList.Remove(tempInfo);
                    this.bookMarkInfoList.Add(info);
                    Game.MonitorBookMarkInfo(bookMarkInfoList);
                    return;
                }
            }
            this.bookMarkInfoList.Add(info);
            Game.MonitorBookMarkInfo(bookMarkInfoList);
        }

        public void Remove(int id)
        {
            foreach (net_pb.S2CBookMarkInfo tempInfo in this.bookMarkInfoList)
            {
                // Only the first entry with this id is removed, and Game.MonitorBookMarkInfo is
                // called only when such an entry was found.
                if(tempInfo.id == id)
                {
                    this.bookMarkInfoList.Remove(tempInfo);
                    Game.MonitorBookMarkInfo(bookMarkInfoList);
                    break;
                }
            }
        }

    }
