/*
 * Holds string-keyed double values: each entry pairs an ID with a number, and the manager keeps
 * the entries in a public list.
 */
using System.Collections.Generic;

public class CacheSaveDataDouble
{
    public string StrID;
    public double StrContent;
    public CacheSaveDataDouble()
    { }

    public CacheSaveDataDouble(string strId, double strContent)
    {
        StrID = strId;
        StrContent = strContent;
    }
}

public class CacheDataDoubleMgr
{
    /// <summary>
    /// Starts empty; entries are neither deduplicated nor ordered by ID.
    /// </summary>
    public List<CacheSaveDataDouble> cacheDataDoubleList = new List<CacheSaveDataDouble>();
    public CacheDataDoubleMgr()
    { }
}
