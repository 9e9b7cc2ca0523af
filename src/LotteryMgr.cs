/*
 * Caches the turntable list and the chest list sent by the server, and looks up values in the
 * chest list. Each Init method empties its list, copies in the message's items and then calls a
 * Game method, so that call sees the new contents. Lookups take the first chest whose quality
 * equals type plus 2.
 */
using System.Collections.Generic;

public class LotteryMgr
{
    private List<net_pb.S2CTunTable> _LotteryList = new List<net_pb.S2CTunTable>();
    private List<net_pb.S2CTurnChest> _BoxList = new List<net_pb.S2CTurnChest>();
    public List<net_pb.S2CTunTable> LotteryList
    {
        get { return _LotteryList; }
        set { _LotteryList = value; }
    }

    public List<net_pb.S2CTurnChest> BoxList
    {
        get { return _BoxList; }
        set { _BoxList = value; }
    }

    public void InitLotteryList(net_pb.S2CTunTables info)
    {
        // Clearing first means each message replaces the list instead of adding to it.
        if (_LotteryList.Count != 0)
        {
            _LotteryList.Clear();
        }
        _LotteryList.AddRange(info.tunTable);
        Game.S2CLotteryInfo();
    }

    public void InitBoxList(net_pb.S2CTurnChests info)
    {
        if (_BoxList.Count != 0)
        {
            _BoxList.Clear();
        }
        _BoxList.AddRange(info.turnChest);
        Game.S2CLotteryBoxInfo();
    }

    /// <summary>
    /// For example, type 1 matches quality 3. If no chest matches, the result is an empty string.
    /// </summary>
    public string GetBoxRes(int type)
    {
        for (int i = 0; i < _BoxList.Count; i++)
        {
            if (_BoxList[i].quality == type + 2)
            {
                return _BoxList[i].chestRes;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// In the matching chest, the value comes from the entry whose key plus unOpenBoxCount equals
    /// 4. The default of 3 reads key 1, and 0 reads key 4. When ten is true, showGoldHigh is
    /// searched instead of showGold. The result is 0 when nothing matches.
    /// </summary>
    public int GetGoldNum(int type, int unOpenBoxCount = 3, bool ten = false)
    {
        for (int i = 0; i < _BoxList.Count; i++)
        {
            if (_BoxList[i].quality == type + 2)
            {
                if (ten)
                {
                    for (int j = 0; j < _BoxList[i].showGoldHigh.Count; j++)
                    {
                        if (_BoxList[i].showGoldHigh[j].key + unOpenBoxCount == 4)
                        {
                            return _BoxList[i].showGoldHigh[j].value;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < _BoxList[i].showGold.Count; j++)
                    {
                        if (_BoxList[i].showGold[j].key + unOpenBoxCount == 4)
                        {
                            return _BoxList[i].showGold[j].value;
                        }
                    }
                }

            }
        }
        return 0;
    }
}
