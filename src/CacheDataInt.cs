/*
 * Holds string-keyed int values: each entry pairs an ID with an integer, and the manager keeps
 * them in a public list.
 */
using System.Collections.Generic;

public class CacheSaveDataInt
{
    public string StrID;
    public int StrContent;
    public CacheSaveDataInt()
    { }

    public CacheSaveDataInt(string strId, int strContent)
    {
        StrID = strId;
        StrContent = strContent;
    }
}

public class CacheDataIntMgr
{
    /// <summary>
    /// Starts empty; duplicate IDs are allowed.
    /// </summary>
    public List<CacheSaveDataInt> cacheDataIntList = new List<CacheSaveDataInt>();
    public CacheDataIntMgr()
    { }
}
