/*
 * Keeps small key–value settings on disk as JSON, one file per value type, with each file mirrored
 * by an in-memory manager object. The int, double and string Save calls wrap the key and value in
 * a record and pass it to a private save routine. That routine loads the file into memory when the
 * list is empty, updates or appends the record by key, then rewrites the whole file. Get calls
 * lazily load the same way and scan for the key, and Clear calls delete the file and empty the
 * list. Every file read goes through LoadCacheData, which returns an empty string when the file
 * cannot be opened.
 */
using UnityEngine;
using System;
using LitJson;
//------------------------------------------------------------------------------------------------------------------------
public class CacheDataManager : Singleton<CacheDataManager>
{
    /// <summary>
    /// Paths are built once per instance from Unity's persistentDataPath. Each value type has its
    /// own file, so clearing one type leaves the others intact.
    /// </summary>
    private string CACHE_DATA_INT_PATH = Application.persistentDataPath + "/JsonInt.txt";
    private string CACHE_DATA_DOUBLE_PATH = Application.persistentDataPath + "/JsonDouble.txt";
    //JsonString
    private string CACHE_DATA_STRING_PATH = Application.persistentDataPath + "/JsonString.txt";
    private string CACHE_DATA_PIRATE_PATH = Application.persistentDataPath + "/JsonPirate.txt";

    /// <summary>
    /// In-memory copies of each file's contents. They start as new managers and are replaced by the
    /// parsed object whenever a file is loaded.
    /// </summary>
    private CacheDataIntMgr ownCacheIntList = new CacheDataIntMgr();
    private CacheDataDoubleMgr ownCacheDoubleList = new CacheDataDoubleMgr();
    private CacheDataStringMgr ownCacheStringList = new CacheDataStringMgr();
    private CacheDataPirateMgr ownCachePirateList = new CacheDataPirateMgr();

    //------------------------------------------------------------------------------------------------------------------------
    #region IntCacheOperation
    //------------------------------------------------------------------------------------------------------------------------
    bool SaveCacheInt_Data(CacheSaveDataInt data)
    {
        //不存在则创建这个路径，并且创建集合
        if (!System.IO.File.Exists(CACHE_DATA_INT_PATH))
        {
            // With no file on disk, whatever was cached in memory is discarded and the list
            // restarts with just this record; the save step below then writes that one-record list
            // out.
            if(ownCacheIntList != null && ownCacheIntList.cacheDataIntList.Count > 0)
            {
                ownCacheIntList.cacheDataIntList.Clear();
            }

            ownCacheIntList.cacheDataIntList.Add(data);
        }
        else //反之则读取路径数据装载数据集合
        {
            // Recreated if null so the load and lookup below have an object to fill.
            if (ownCacheIntList == null)
            {
                ownCacheIntList = new CacheDataIntMgr();
            }

            // The file is read only while the list is missing or empty. After the first load, the
            // in-memory list is treated as the current contents, and the file is not read again on
            // later saves.
            if (ownCacheIntList.cacheDataIntList == null || ownCacheIntList.cacheDataIntList.Count == 0)
            {
                string obj = LoadCacheData(CACHE_DATA_INT_PATH);
                // An empty or whitespace-only file leaves the current list untouched.
                // LoadCacheData also yields this for an unreadable file. A parse failure is logged
                // and likewise keeps the previous object.
                if (!string.IsNullOrEmpty(obj.Trim()))
                {
                    try
                    {
                        ownCacheIntList = JsonMapper.ToObject<CacheDataIntMgr>(obj);
                    }
                    catch
                    {
                        GameDebug.Log("JsonInt解析失败");
                    }
                }
            }
            // A null list here means neither the in-memory object nor the file supplied one, so
            // the save is refused without touching the file.
            if (ownCacheIntList == null || ownCacheIntList.cacheDataIntList == null)
            {
                return false;
            }

            // Update-or-append by key, examining only the first entry with a matching key.
            // Example: the list holds {a:1}. Saving a:1 returns true with no write. Saving a:2
            // changes that entry and rewrites the file. Saving b:5 finds no match and appends.
            bool bSaveBool = false;
            for (int i = 0; i < ownCacheIntList.cacheDataIntList.Count; i++)
            {
                if (data.StrID == ownCacheIntList.cacheDataIntList[i].StrID)
                {
                    if (data.StrContent == ownCacheIntList.cacheDataIntList[i].StrContent)
                    {
                        return true;
                    }
                    else
                    {
                        ownCacheIntList.cacheDataIntList[i].StrContent = data.StrContent;
                        bSaveBool = true;
                        break;
                    }
                }
            }
            if (!bSaveBool)
            {
                // A new key goes at the end, so list order follows the order keys were first
                // saved.
                ownCacheIntList.cacheDataIntList.Add(data);
            }
        }

        //保存数据
        try
        {
            // CreateText creates or truncates the file, so every successful save rewrites the
            // whole list as one JSON line, not just the changed record.
            System.IO.FileInfo t = new System.IO.FileInfo(CACHE_DATA_INT_PATH);
            System.IO.StreamWriter sw = t.CreateText();
            string obj = JsonMapper.ToJson(ownCacheIntList);
            sw.WriteLine(obj);
            sw.Close();
            sw.Dispose();
        }
        catch
        {
            // A write or serialization failure returns false, but the in-memory list already holds
            // the change, so later Get calls in this session still see the new value.
            GameDebug.Log("JsonInt保存数据失败");
            return false;
        }
        return true;
    }

    CacheSaveDataInt GetCacheInt_Data(string str)
    {
        // Get uses the same lazy load as save: the file is parsed only while the list is missing
        // or empty.
        if (ownCacheIntList == null)
        {
            ownCacheIntList = new CacheDataIntMgr();
        }

        if (ownCacheIntList.cacheDataIntList == null || ownCacheIntList.cacheDataIntList.Count == 0)
        {
            // LoadCacheData opens with OpenOrCreate, so a lookup before any save leaves an empty
            // file on disk. The next save then takes the file-exists branch.
            string obj = LoadCacheData(CACHE_DATA_INT_PATH);
            // With no content on disk no key can be found, so null is returned without parsing.
            if (string.IsNullOrEmpty(obj.Trim()))
            {
                return null;
            }
            try
            {
                // On a parse failure the existing manager stays in place and the scan below finds
                // nothing. Because the list is still empty, the file is parsed again on the next
                // call.
                ownCacheIntList = JsonMapper.ToObject<CacheDataIntMgr>(obj);
            }
            catch
            {
                GameDebug.Log("JsonInt解析失败");
            }
        }
        if (ownCacheIntList == null || ownCacheIntList.cacheDataIntList == null)
        {
            return null;
        }

        // Linear scan in which the first entry whose key equals the argument wins. String.Equals
        // compares ordinally, so keys are case-sensitive.
        for (int i = 0; i < ownCacheIntList.cacheDataIntList.Count; i++)
        {
            if (ownCacheIntList.cacheDataIntList[i].StrID.Equals(str))
            {
                return ownCacheIntList.cacheDataIntList[i];
            }
        }

        return null;
    }

    public int GetCacheIntData(string strId)
    {
        // An absent key yields -1, the same value a stored -1 returns.
        return GetCacheInt_Data(strId) == null ? -1 : GetCacheInt_Data(strId).StrContent;
    }

    public bool SaveCacheIntData(string strId, int content)
    {
        // Returns the private save's result. That is true when the value was already stored or has
        // been written, and false when the list could not be obtained or the write failed.
        return SaveCacheInt_Data(new CacheSaveDataInt(strId, content));
    }

    public void ClearIntCache()
    {
        // The in-memory list is emptied only when the file existed. With no file, any records held
        // in memory stay and remain visible to GetCacheIntData.
        if (System.IO.File.Exists(CACHE_DATA_INT_PATH))
        {
            System.IO.File.Delete(CACHE_DATA_INT_PATH);
            if (ownCacheIntList != null && ownCacheIntList.cacheDataIntList.Count > 0)
            {
                ownCacheIntList.cacheDataIntList.Clear();
            }
        }
    }
    #endregion

    //------------------------------------------------------------------------------------------------------------------------
    #region DoubleCacheOperation
    //------------------------------------------------------------------------------------------------------------------------
    bool SaveCacheDouble_Data(CacheSaveDataDouble data)
    {
        //不存在则创建这个路径，并且创建集合
        if (!System.IO.File.Exists(CACHE_DATA_DOUBLE_PATH))
        {
            // Same flow as the int cache: a missing file restarts the list with this record alone.
            if (ownCacheDoubleList != null && ownCacheDoubleList.cacheDataDoubleList.Count > 0)
            {
                ownCacheDoubleList.cacheDataDoubleList.Clear();
            }

            ownCacheDoubleList.cacheDataDoubleList.Add(data);
        }
        else //反之则读取路径数据装载数据集合
        {
            if (ownCacheDoubleList == null)
            {
                ownCacheDoubleList = new CacheDataDoubleMgr();
            }

            // Same lazy-load rule as the int cache: the double file is parsed only while the
            // in-memory list is missing or empty.
            if (ownCacheDoubleList.cacheDataDoubleList == null || ownCacheDoubleList.cacheDataDoubleList.Count == 0)
            {
                string obj = LoadCacheData(CACHE_DATA_DOUBLE_PATH);
                if (!string.IsNullOrEmpty(obj.Trim()))
                {
                    try
                    {
                        ownCacheDoubleList = JsonMapper.ToObject<CacheDataDoubleMgr>(obj);
                    }
                    catch
                    {
                        GameDebug.Log("JsonDouble解析失败");
                    }
                }
            }
            if (ownCacheDoubleList == null || ownCacheDoubleList.cacheDataDoubleList == null)
            {
                return false;
            }

            bool bSaveBool = false;
            for (int i = 0; i < ownCacheDoubleList.cacheDataDoubleList.Count; i++)
            {
                if (data.StrID == ownCacheDoubleList.cacheDataDoubleList[i].StrID)
                {
                    // Doubles are compared with ==, so a value that differs only in its last bits
                    // counts as changed and causes a rewrite.
                    if (data.StrContent == ownCacheDoubleList.cacheDataDoubleList[i].StrContent)
                    {
                        return true;
                    }
                    else
                    {
                        ownCacheDoubleList.cacheDataDoubleList[i].StrContent = data.StrContent;
                        bSaveBool = true;
                        break;
                    }
                }
            }
            if (!bSaveBool)
            {
                ownCacheDoubleList.cacheDataDoubleList.Add(data);
            }
        }

        //保存数据
        try
        {
            System.IO.FileInfo t = new System.IO.FileInfo(CACHE_DATA_DOUBLE_PATH);
            System.IO.StreamWriter sw = t.CreateText();
            string obj = JsonMapper.ToJson(ownCacheDoubleList);
            sw.WriteLine(obj);
            sw.Close();
            sw.Dispose();
        }
        catch
        {
            GameDebug.Log("JsonDouble保存数据失败");
            return false;
        }
        return true;
    }

    CacheSaveDataDouble GetCacheDouble_Data(string str)
    {
        if (ownCacheDoubleList == null)
        {
            ownCacheDoubleList = new CacheDataDoubleMgr();
        }

        if (ownCacheDoubleList.cacheDataDoubleList == null || ownCacheDoubleList.cacheDataDoubleList.Count == 0)
        {
            string obj = LoadCacheData(CACHE_DATA_DOUBLE_PATH);
            if (string.IsNullOrEmpty(obj.Trim()))
            {
                return null;
            }
            try
            {
                ownCacheDoubleList = JsonMapper.ToObject<CacheDataDoubleMgr>(obj);
            }
            catch
            {
                GameDebug.Log("JsonDouble解析失败");
            }
        }
        // A parse that produced no list gives null here, which GetCacheDoubleData turns into -1.
        if (ownCacheDoubleList == null || ownCacheDoubleList.cacheDataDoubleList == null)
        {
            return null;
        }

        for (int i = 0; i < ownCacheDoubleList.cacheDataDoubleList.Count; i++)
        {
            if (ownCacheDoubleList.cacheDataDoubleList[i].StrID.Equals(str))
            {
                return ownCacheDoubleList.cacheDataDoubleList[i];
            }
        }

        return null;
    }

    public double GetCacheDoubleData(string strId)
    {
        // As with the int cache, an absent key yields -1.
        return GetCacheDouble_Data(strId) == null ? -1 : GetCacheDouble_Data(strId).StrContent;
    }

    public bool SaveCacheDoubleData(string strId, double content)
    {
        return SaveCacheDouble_Data(new CacheSaveDataDouble(strId, content));
    }

    public void ClearDoubleCache()
    {
        if (System.IO.File.Exists(CACHE_DATA_DOUBLE_PATH))
        {
            System.IO.File.Delete(CACHE_DATA_DOUBLE_PATH);
        }
        // Unlike ClearIntCache, the in-memory list is emptied whether or not the file existed.
        if (ownCacheDoubleList != null && ownCacheDoubleList.cacheDataDoubleList.Count > 0)
        {
            ownCacheDoubleList.cacheDataDoubleList.Clear();
        }
    }
    #endregion

    //------------------------------------------------------------------------------------------------------------------------
    #region StringCacheOperation
    //------------------------------------------------------------------------------------------------------------------------
    bool SaveCacheString_Data(CacheSaveDataString data)
    {
        //不存在则创建这个路径，并且创建集合
        if (!System.IO.File.Exists(CACHE_DATA_STRING_PATH))
        {
            if (ownCacheStringList != null && ownCacheStringList.cacheDataStringList.Count > 0)
            {
                ownCacheStringList.cacheDataStringList.Clear();
            }
            // With no file, empty content is not stored, but the save step below still runs and
            // writes the now-empty list to the file.
            if (data.StrContent != string.Empty)
            {
                GameDebug.Log("保存上 " + data.StrID + "|" + data.StrContent);
                ownCacheStringList.cacheDataStringList.Add(data);
            }
        }
        else //反之则读取路径数据装载数据集合
        {
            if (ownCacheStringList == null)
            {
                ownCacheStringList = new CacheDataStringMgr();
            }

            if (ownCacheStringList.cacheDataStringList == null || ownCacheStringList.cacheDataStringList.Count == 0)
            {
                string obj = LoadCacheData(CACHE_DATA_STRING_PATH);
                if (!string.IsNullOrEmpty(obj.Trim()))
                {
                    try
                    {
                        ownCacheStringList = JsonMapper.ToObject<CacheDataStringMgr>(obj);
                    }
                    catch
                    {
                        GameDebug.Log("JsonString解析失败");
                    }
                }
            }
            if (ownCacheStringList == null || ownCacheStringList.cacheDataStringList == null)
            {
                return false;
            }

            bool bSaveBool = false;
            // Same update-or-append match as the int cache, using ordinal string equality for both
            // key and content.
            for (int i = 0; i < ownCacheStringList.cacheDataStringList.Count; i++)
            {
                if (data.StrID == ownCacheStringList.cacheDataStringList[i].StrID)
                {
                    if (data.StrContent == ownCacheStringList.cacheDataStringList[i].StrContent)
                    {
                        return true;
                    }
                    else
                    {
                        GameDebug.Log("保存上 " + data.StrID + "|" + data.StrContent);
                        ownCacheStringList.cacheDataStringList[i].StrContent = data.StrContent;
                        bSaveBool = true;
                        break;
                    }
                }
            }
            // A changed value is written, whether empty or not. A new key with empty content is
            // not added, and returns true without writing.
            if (!bSaveBool && data.StrContent != string.Empty)
            {
                GameDebug.Log("保存上 " + data.StrID + "|" + data.StrContent);
                ownCacheStringList.cacheDataStringList.Add(data);
            }
            else if (!bSaveBool && data.StrContent == string.Empty)
            {
                return true;
            }
        }

        //保存数据
        try
        {
            System.IO.FileInfo t = new System.IO.FileInfo(CACHE_DATA_STRING_PATH);
            System.IO.StreamWriter sw = t.CreateText();
            string obj = JsonMapper.ToJson(ownCacheStringList);
            sw.WriteLine(obj);
            sw.Close();
            sw.Dispose();
        }
        catch
        {
            GameDebug.Log("JsonString保存数据失败");
            return false;
        }
        return true;
    }

    CacheSaveDataString GetCacheString_Data(string str)
    {
        if (ownCacheStringList == null)
        {
            ownCacheStringList = new CacheDataStringMgr();
        }

        if (ownCacheStringList.cacheDataStringList == null || ownCacheStringList.cacheDataStringList.Count == 0)
        {
            string obj = LoadCacheData(CACHE_DATA_STRING_PATH);
            if (string.IsNullOrEmpty(obj.Trim()))
            {
                return null;
            }
            try
            {
                ownCacheStringList = JsonMapper.ToObject<CacheDataStringMgr>(obj);
            }
            catch
            {
                GameDebug.Log("JsonString解析失败");
            }
        }
        // Null here becomes string.Empty in GetCacheStringData.
        if (ownCacheStringList == null || ownCacheStringList.cacheDataStringList == null)
        {
            return null;
        }

        for (int i = 0; i < ownCacheStringList.cacheDataStringList.Count; i++)
        {
            if (ownCacheStringList.cacheDataStringList[i].StrID.Equals(str))
            {
                return ownCacheStringList.cacheDataStringList[i];
            }
        }

        return null;
    }

    public string GetCacheStringData(string strId)
    {
        // An absent key and a stored empty value both return string.Empty.
        return GetCacheString_Data(strId) == null ? string.Empty : GetCacheString_Data(strId).StrContent;
    }

    public bool SaveCacheStringData(string strId, string content)
    {
        // Null is folded into string.Empty so the empty-content checks in the save routine treat
        // null and empty alike.
        if (string.IsNullOrEmpty(content))
            content = string.Empty;
        return SaveCacheString_Data(new CacheSaveDataString(strId, content));
    }

    public void ClearStringCache()
    {
        if (System.IO.File.Exists(CACHE_DATA_STRING_PATH))
        {
            System.IO.File.Delete(CACHE_DATA_STRING_PATH);
        }
        // Cleared even when no file existed, as with the double cache.
        if (ownCacheStringList != null && ownCacheStringList.cacheDataStringList.Count > 0)
        {
            ownCacheStringList.cacheDataStringList.Clear();
        }
    }
    #endregion

    //------------------------------------------------------------------------------------------------------------------------
    #region PirateCacheOperation

    //------------------------------------------------------------------------------------------------------------------------
    bool SaveCachePirate_Data(CacheSaveDataPirate data)
    {
        //不存在则创建这个路径，并且创建集合
        if (!System.IO.File.Exists(CACHE_DATA_PIRATE_PATH))
        {
            // Same update-or-append flow and whole-file rewrite as the other caches, using the
            // pirate file and list.
            if (ownCachePirateList != null && ownCachePirateList.cacheDataPirateList.Count > 0)
            {
                ownCachePirateList.cacheDataPirateList.Clear();
            }

            ownCachePirateList.cacheDataPirateList.Add(data);
        }
        else //反之则读取路径数据装载数据集合
        {
            if (ownCachePirateList == null)
            {
                ownCachePirateList = new CacheDataPirateMgr();
            }

            if (ownCachePirateList == null || ownCachePirateList.cacheDataPirateList == null || ownCachePirateList.cacheDataPirateList.Count == 0)
            {
                string obj = LoadCacheData(CACHE_DATA_PIRATE_PATH);
                if (!string.IsNullOrEmpty(obj.Trim()))
                {
                    try
                    {
                        ownCachePirateList = JsonMapper.ToObject<CacheDataPirateMgr>(obj);
                    }
                    catch
                    {
                        GameDebug.Log("JsonPirate解析失败");
                    }
                }
            }
            if (ownCachePirateList == null || ownCachePirateList.cacheDataPirateList == null)
            {
                return false;
            }

            bool bSaveBool = false;
            for (int i = 0; i < ownCachePirateList.cacheDataPirateList.Count; i++)
            {
                if (data.StrID == ownCachePirateList.cacheDataPirateList[i].StrID)
                {
                    if (data.StrContent == ownCachePirateList.cacheDataPirateList[i].StrContent)
                    {
                        return true;
                    }
                    else
                    {
                        ownCachePirateList.cacheDataPirateList[i].StrContent = data.StrContent;
                        bSaveBool = true;
                        break;
                    }
                }
            }
            if (!bSaveBool)
            {
                ownCachePirateList.cacheDataPirateList.Add(data);
            }
        }

        //保存数据
        try
        {
            System.IO.FileInfo t = new System.IO.FileInfo(CACHE_DATA_PIRATE_PATH);
            System.IO.StreamWriter sw = t.CreateText();
            string obj = JsonMapper.ToJson(ownCachePirateList);
            sw.WriteLine(obj);
            sw.Close();
            sw.Dispose();
        }
        catch
        {
            GameDebug.Log("JsonPirate保存数据失败");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Mirrors GetCacheInt_Data for the pirate list and returns the stored record or null.
    /// </summary>
    CacheSaveDataPirate GetCachePirate_Data(string str)
    {
        if (ownCachePirateList == null)
        {
            ownCachePirateList = new CacheDataPirateMgr();
        }

        if (ownCachePirateList.cacheDataPirateList == null || ownCachePirateList.cacheDataPirateList.Count == 0)
        {
            string obj = LoadCacheData(CACHE_DATA_PIRATE_PATH);
            if (string.IsNullOrEmpty(obj.Trim()))
            {
                return null;
            }
            try
            {
                ownCachePirateList = JsonMapper.ToObject<CacheDataPirateMgr>(obj);
            }
            catch
            {
                GameDebug.Log("JsonPirate解析失败");
            }
        }
        if (ownCachePirateList == null || ownCachePirateList.cacheDataPirateList == null)
        {
            return null;
        }

        for (int i = 0; i < ownCachePirateList.cacheDataPirateList.Count; i++)
        {
            if (ownCachePirateList.cacheDataPirateList[i].StrID.Equals(str))
            {
                return ownCachePirateList.cacheDataPirateList[i];
            }
        }

        return null;
    }

    public string GetCachePirateData(string strId)
    {
        return string.Empty;
    }

    public bool SaveCachePirateData(string strId, string content)
    {
        return false;
    }

    public void ClearPirateCache()
    {
        if (System.IO.File.Exists(CACHE_DATA_PIRATE_PATH))
        {
            System.IO.File.Delete(CACHE_DATA_PIRATE_PATH);
        }
        if (ownCachePirateList != null && ownCachePirateList.cacheDataPirateList.Count > 0)
        {
            ownCachePirateList.cacheDataPirateList.Clear();
        }
    }
    #endregion

    /// <summary>
    /// Returns the whole file text, or an empty string when opening fails. OpenOrCreate creates a
    /// missing file as empty, and the share flags let other handles read, write or delete the file
    /// while it is open.
    /// </summary>
    private string LoadCacheData(string path)
    {
        string str = string.Empty;
        System.IO.FileStream file = null;
        System.IO.StreamReader sr = null;

        try
        {
            file = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
            sr = new System.IO.StreamReader(file);
        }
        catch
        {
            GameDebug.Log("文件读取失败");
        }

        // The reader stays null only when opening failed, so the read is skipped and the empty
        // string is returned.
        if (sr != null)
        {
            str = sr.ReadToEnd();
        }

        if (sr != null)
            sr.Close();
        if (file != null)
            file.Close();
        return str;
    }
}
