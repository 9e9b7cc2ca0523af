/*
 * Keeps four independent key-value caches (pirate, int, double and string), each an in-memory
 * dictionary mirrored to its own JSON text file under Unity's persistent data path. Each Get
 * method fills its dictionary from the file through LoadCacheData when the dictionary is empty,
 * then looks up the key and returns a fallback value when it is absent. Each Save method loads the
 * same way, adds or updates the entry, and then rewrites the whole dictionary to the file, so
 * every write stores the full map. The Clear methods delete the file and empty the dictionary, so
 * the next Save starts a fresh map. The classes at the end are plain id/content records and list
 * holders.
 */
using System.Collections.Generic;
using System.IO;

public class CacheDataMgr : Singleton<CacheDataMgr>
{
    /// <summary>
    /// The paths are built once per instance when the fields initialize. Each value type has its
    /// own file, so the four caches never share entries.
    /// </summary>
    private string CACHE_DATA_INT_PATH = UnityEngine.Application.persistentDataPath + "/JsonInt.txt";
    private string CACHE_DATA_DOUBLE_PATH = UnityEngine.Application.persistentDataPath + "/JsonDouble.txt";
    private string CACHE_DATA_STRING_PATH = UnityEngine.Application.persistentDataPath + "/JsonString.txt";
    private string CACHE_DATA_PIRATE_PATH = UnityEngine.Application.persistentDataPath + "/JsonPirate.txt";

    /// <summary>
    /// Each dictionary is the in-memory copy of one file. An empty dictionary is treated as not yet
    /// loaded, so a map with no entries is read from disk again on every call.
    /// </summary>
    private Dictionary<string, string> _ownCachePirateList = new Dictionary<string, string>();
    private Dictionary<string, int> _ownCacheIntList = new Dictionary<string, int>();
    private Dictionary<string, double> _ownCacheDoubleList = new Dictionary<string, double>();
    private Dictionary<string, string> _ownCacheStringList = new Dictionary<string, string>();


    #region Json存本地Map(Pirate)

    /// <summary>
    /// Returns true when the entry was written or already held the same value. Returns false when
    /// writing the file fails.
    /// </summary>
    public bool SaveCachePirateData(string dataName, string data)
    {
        // A missing file means any entries in memory are stale, for example after
        // ClearPirateCache. The map is reset to just the new entry, and this branch never checks
        // for an equal value, so the file is always rewritten.
        if (!File.Exists(CACHE_DATA_PIRATE_PATH))
        {
            if (_ownCachePirateList != null && _ownCachePirateList.Count > 0)
            {
                _ownCachePirateList.Clear();
            }
            // Dictionary.Add throws on a null dataName, here and in every other Add below.
            _ownCachePirateList.Add(dataName, data);
        }
        else
        {
            if (_ownCachePirateList == null || _ownCachePirateList.Count == 0)
            {
                // LoadCacheData returns an empty string when it cannot open the file, so Trim is
                // never called on null.
                string strData = LoadCacheData(CACHE_DATA_PIRATE_PATH);
                if (!string.IsNullOrEmpty(strData.Trim()))
                {
                    try
                    {

                        // Only the top-level members of the JSON object are read. Each value is
                        // turned into a string.
                        Dictionary<string, object> dic = JSONConvert.DeserializeObject(strData)._dict;
                        foreach (KeyValuePair<string, object> kv in dic)
                        {
                            _ownCachePirateList.Add(kv.Key, System.Convert.ToString(kv.Value));
                        }
                    }
                    catch
                    {
                        // A parse failure is only logged. Entries added before the exception stay
                        // in the map, and the save goes on with that partial map.
                        GameDebug.Log("JsonPirate解析失败");
                    }

                }
            }

            if (_ownCachePirateList == null) return false;

            if (_ownCachePirateList.ContainsKey(dataName))
            {
                // The comparison is ordinal. An unchanged value returns true without touching the
                // file.
                if (_ownCachePirateList[dataName] == data)
                {
                    GameDebug.Log("保存数据已存在：" + data);
                    return true;
                }
                _ownCachePirateList[dataName] = data;
            }
            else
            {
                _ownCachePirateList.Add(dataName, data);
            }
        }


        try
        {
            // CreateText creates or truncates the file, so the serialized map, such as
            // {"a":"x","b":"y"}, replaces all previous content.
            FileInfo fi = new FileInfo(CACHE_DATA_PIRATE_PATH);
            StreamWriter sw = fi.CreateText();
            string json = LitJson.JsonMapper.ToJson(_ownCachePirateList);
            sw.WriteLine(json);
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
    /// Returns the stored text, or string.Empty for a missing key. Callers cannot tell a stored
    /// empty value from an absent one.
    /// </summary>
    public string GetCachePirateData(string str)
    {
        if (_ownCachePirateList == null || _ownCachePirateList.Count == 0)
        {
            string strData = LoadCacheData(CACHE_DATA_PIRATE_PATH);
            if (!string.IsNullOrEmpty(strData.Trim()))
            {
                try
                {
                    Dictionary<string, object> dic = JSONConvert.DeserializeObject(strData)._dict;
                    foreach (KeyValuePair<string, object> kv in dic)
                    {
                        _ownCachePirateList.Add(kv.Key, System.Convert.ToString(kv.Value));
                    }
                }
                catch
                {
                    GameDebug.Log("JsonPirate解析失败");
                }
            }
        }

        if (_ownCachePirateList == null)
            return string.Empty;

        if (_ownCachePirateList.ContainsKey(str))
        {
            return _ownCachePirateList[str];
        }
     
        return string.Empty;
    }

    /// <summary>
    /// The file is deleted first. The next Save then finds no file and takes the reset branch even
    /// if the dictionary was not cleared.
    /// </summary>
    public void ClearPirateCache()
    {
        if (File.Exists(CACHE_DATA_PIRATE_PATH))
        {
            File.Delete(CACHE_DATA_PIRATE_PATH);
        }
        if (_ownCachePirateList != null && _ownCachePirateList.Count > 0)
        {
            _ownCachePirateList.Clear();
        }
    }

    #endregion


    /// <summary>
    /// Opens with OpenOrCreate, so reading a missing path creates an empty file. A Get before any
    /// Save therefore leaves an empty file, and a later Save takes the file-exists branch with
    /// nothing to load. The share flags let other handles read, write or delete the file meanwhile.
    /// </summary>
    private string LoadCacheData(string path)
    {
        string strData = string.Empty;
        FileStream fs = null;
        StreamReader sr = null;

        try
        {
            fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            sr = new StreamReader(fs);
        }
        catch
        {
            GameDebug.Log("文件读取失败");
        }


        if (sr != null)
        {
            // The read sits outside the try, so an error while reading propagates to the calling
            // Get or Save.
            strData = sr.ReadToEnd(); 
        }

        if (sr != null)
            sr.Close();
        if (fs != null)
            fs.Close();
        return strData;
    }


    #region Json存本地Map(int)

    /// <summary>
    /// Follows the same flow as SaveCachePirateData, storing ints. Returns true on a write or an
    /// unchanged value, and false on a write failure.
    /// </summary>
    public bool SaveCacheIntData(string dataName, int data)
    {
        if (!File.Exists(CACHE_DATA_INT_PATH))
        {
            if (_ownCacheIntList != null && _ownCacheIntList.Count > 0)
            {
                _ownCacheIntList.Clear();
            }
            _ownCacheIntList.Add(dataName, data);
        }
        else
        {
            if (_ownCacheIntList == null || _ownCacheIntList.Count == 0)
            {
                string strData = LoadCacheData(CACHE_DATA_INT_PATH);
                if (!string.IsNullOrEmpty(strData.Trim()))
                {
                    try
                    {

                        Dictionary<string, object> dic = JSONConvert.DeserializeObject(strData)._dict;
                        foreach (KeyValuePair<string, object> kv in dic)
                        {
                            // Convert.ToInt32 throws for a value it cannot convert. The catch
                            // below ends the load and keeps the entries already added.
                            _ownCacheIntList.Add(kv.Key, System.Convert.ToInt32(kv.Value));
                        }
                    }
                    catch
                    {
                        GameDebug.Log("JsonInt解析失败");
                    }

                }
            }

            if (_ownCacheIntList == null) return false;

            if (_ownCacheIntList.ContainsKey(dataName))
            {
                if (_ownCacheIntList[dataName] == data)
                {
                    GameDebug.Log("保存数据已存在：" + data);
                    return true;
                }
                _ownCacheIntList[dataName] = data;
            }
            else
            {
                _ownCacheIntList.Add(dataName, data);
            }
        }


        try
        {
            FileInfo fi = new FileInfo(CACHE_DATA_INT_PATH);
            StreamWriter sw = fi.CreateText();
            string json = LitJson.JsonMapper.ToJson(_ownCacheIntList);
            sw.WriteLine(json);
            sw.Close();
            sw.Dispose();
        }
        catch
        {
            GameDebug.Log("JsonInt保存数据失败");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns -1 for a missing key, so a stored -1 looks the same as an absent entry.
    /// </summary>
    public int GetCacheIntData(string str)
    {
        if (_ownCacheIntList == null || _ownCacheIntList.Count == 0)
        {
            string strData = LoadCacheData(CACHE_DATA_INT_PATH);
            if (!string.IsNullOrEmpty(strData.Trim()))
            {
                try
                {
                    Dictionary<string, object> dic =JSONConvert.DeserializeObject(strData)._dict;
                    foreach (KeyValuePair<string, object> kv in dic)
                    {
                        _ownCacheIntList.Add(kv.Key, System.Convert.ToInt32(kv.Value));
                    }
                }
                catch
                {
                    GameDebug.Log("JsonInt解析失败");
                }
            }
        }

        if (_ownCacheIntList == null)
            return -1;

        if (_ownCacheIntList.ContainsKey(str))
        {
            return _ownCacheIntList[str];
        }
         
        return -1;
    }

    public void ClearIntCache()
    {
        if (File.Exists(CACHE_DATA_INT_PATH))
        {
            File.Delete(CACHE_DATA_INT_PATH);
        }
        if (_ownCacheIntList != null && _ownCacheIntList.Count > 0)
        {
            _ownCacheIntList.Clear();
        }
    }
    #endregion


    #region Json存本地Map(double)

    /// <summary>
    /// Follows the same flow as the int variant, storing doubles.
    /// </summary>
    public bool SaveCacheDoubleData(string dataName, double data)
    {
        if (!File.Exists(CACHE_DATA_DOUBLE_PATH))
        {
            if (_ownCacheDoubleList != null && _ownCacheDoubleList.Count > 0)
            {
                _ownCacheDoubleList.Clear();
            }
            _ownCacheDoubleList.Add(dataName, data);
        }
        else
        {

            if (_ownCacheDoubleList == null || _ownCacheDoubleList.Count == 0)
            {
                string strData = LoadCacheData(CACHE_DATA_DOUBLE_PATH);
                if (!string.IsNullOrEmpty(strData.Trim()))
                {
                    try
                    {
                        Dictionary<string, object> dic = JSONConvert.DeserializeObject(strData)._dict;
                        foreach (KeyValuePair<string, object> kv in dic)
                        {
                            _ownCacheDoubleList.Add(kv.Key, System.Convert.ToDouble(kv.Value));
                        }
                    }
                    catch
                    {
                        GameDebug.Log("JsonDouble解析失败");
                    }
                }
            }

            if (_ownCacheDoubleList == null) return false;

            if (_ownCacheDoubleList.ContainsKey(dataName))
            {
                // The equality check is exact. For example, 0.1+0.2 and 0.3 differ in binary, so
                // saving one over the other counts as a change and rewrites the file.
                if (_ownCacheDoubleList[dataName] == data)
                {
                    GameDebug.Log("保存数据已存在：" + data);
                    return true;
                }
                _ownCacheDoubleList[dataName] = data;
            }
            else
            {
                _ownCacheDoubleList.Add(dataName, data);
            }
        }


        try
        {
            FileInfo fi = new FileInfo(CACHE_DATA_DOUBLE_PATH);
            StreamWriter sw = fi.CreateText();
            string json = LitJson.JsonMapper.ToJson(_ownCacheDoubleList);
            sw.WriteLine(json);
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

    /// <summary>
    /// Returns -1 for a missing key, the same fallback as the int cache.
    /// </summary>
    public double GetCacheDoubleData(string str)
    {
        if (_ownCacheDoubleList == null || _ownCacheDoubleList.Count == 0)
        {
            string strData = LoadCacheData(CACHE_DATA_DOUBLE_PATH);
            if (!string.IsNullOrEmpty(strData.Trim()))
            {
                try
                {
                    Dictionary<string, object> dic = JSONConvert.DeserializeObject(strData)._dict;
                    foreach (KeyValuePair<string, object> kv in dic)
                    {
                        _ownCacheDoubleList.Add(kv.Key, System.Convert.ToDouble(kv.Value));
                    }
                }
                catch
                {
                    GameDebug.Log("JsonDouble解析失败");
                }
            }
        }

        if (_ownCacheDoubleList == null)
            return -1;

        if (_ownCacheDoubleList.ContainsKey(str))
        {
            return _ownCacheDoubleList[str];
        }

        return -1;
    }

    public void ClearDoubleCache()
    {
        if (File.Exists(CACHE_DATA_DOUBLE_PATH))
        {
            File.Delete(CACHE_DATA_DOUBLE_PATH);
        }
        if (_ownCacheDoubleList != null && _ownCacheDoubleList.Count > 0)
        {
            _ownCacheDoubleList.Clear();
        }
    }
    #endregion


    #region Json存本地Map(string)

    /// <summary>
    /// Unlike the pirate cache, an empty or null value here means "remove this key". It is never
    /// stored as an entry.
    /// </summary>
    public bool SaveCacheStringData(string dataName, string data)
    {
        // Null is turned into string.Empty, so the checks below only need to handle the empty
        // string.
        if (string.IsNullOrEmpty(data))
        {
            data = string.Empty;
        }

        if (!File.Exists(CACHE_DATA_STRING_PATH))
        {
            if (_ownCacheStringList != null && _ownCacheStringList.Count > 0)
            {
                _ownCacheStringList.Clear();
            }

            // When the file is missing and the value is empty, the map stays empty. The write
            // below still runs and stores an empty JSON object.
            if (data != string.Empty)
            {
                _ownCacheStringList.Add(dataName, data);
            }
        }
        else
        {
            if (_ownCacheStringList == null || _ownCacheStringList.Count == 0)
            {
                string strData = LoadCacheData(CACHE_DATA_STRING_PATH);
                if (!string.IsNullOrEmpty(strData.Trim()))
                {
                    try
                    {
                        Dictionary<string, object> dic = JSONConvert.DeserializeObject(strData)._dict;
                        foreach (KeyValuePair<string, object> kv in dic)
                        {
                            _ownCacheStringList.Add(kv.Key, System.Convert.ToString(kv.Value));
                        }
                    }
                    catch
                    {
                        GameDebug.Log("JsonString解析失败");
                    }
                }
            }

            if (_ownCacheStringList == null) return false;

            if (_ownCacheStringList.ContainsKey(dataName))
            {
                if (_ownCacheStringList[dataName] == data)
                {
                    GameDebug.Log("保存数据已存在：" + data);
                    return true;
                }
                // Saving an empty value over an existing key removes the key, and the smaller map
                // is written back.
                if (data == string.Empty)
                {
                    _ownCacheStringList.Remove(dataName);
                }
                else
                {
                    _ownCacheStringList[dataName] = data;
                }
            }
            else if(data != string.Empty)
            {
                _ownCacheStringList.Add(dataName, data);
            }
            else
            {
                // Removing a key that is not present returns false and skips the write.
                return false;
            }
        }


        try
        {
            FileInfo fi = new FileInfo(CACHE_DATA_STRING_PATH);
            StreamWriter sw = fi.CreateText();
            string json = LitJson.JsonMapper.ToJson(_ownCacheStringList);
            sw.WriteLine(json);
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

    /// <summary>
    /// Returns the stored text, or string.Empty when the key is missing or loading failed.
    /// </summary>
    public string GetCacheStringData(string str)
    {

        if (_ownCacheStringList == null || _ownCacheStringList.Count == 0)
        {
            string strData = LoadCacheData(CACHE_DATA_STRING_PATH);
            if (!string.IsNullOrEmpty(strData.Trim()))
            {
                try
                {
                    Dictionary<string, object> dic = JSONConvert.DeserializeObject(strData)._dict;
                    foreach (KeyValuePair<string, object> kv in dic)
                    {
                        _ownCacheStringList.Add(kv.Key, System.Convert.ToString(kv.Value));
                    }

                    LitJson.JsonData jd = LitJson.JsonMapper.ToObject(strData);
                    int msg = (int)jd["msg"];
                    string data = (string)jd["data"];
                }
                catch
                {
                    GameDebug.Log("JsonString解析失败");
                }
            }
        }

        if (_ownCacheStringList == null)
            return string.Empty;

        if (_ownCacheStringList.ContainsKey(str))
        {
            return _ownCacheStringList[str];
        }
         
        return string.Empty;
    }

    /// <summary>
    /// Deletes the file and empties the map. The next Save starts from a fresh map.
    /// </summary>
    public void ClearStringCache()
    {
        if (File.Exists(CACHE_DATA_STRING_PATH))
        {
            File.Delete(CACHE_DATA_STRING_PATH);
        }
        if (_ownCacheStringList != null && _ownCacheStringList.Count > 0)
        {
            _ownCacheStringList.Clear();
        }
    }

    #endregion
}


#region 新版本数据

/// <summary>
/// A plain record pairing an id with its content. The parameterless constructor allows creating an
/// instance and filling the public fields afterwards.
/// </summary>
public class CacheSaveDataPirate
{
    public string StrID;
    public string StrContent;

    public CacheSaveDataPirate()
    {
    }

    /// <summary>
    /// Copies both arguments into the fields unchanged, with no null checks.
    /// </summary>
    public CacheSaveDataPirate(string strId, string strContent)
    {
        StrID = strId;
        StrContent = strContent;
    }
}

/// <summary>
/// Holds pirate records in a list, which starts empty and is initialized on construction.
/// </summary>
public class CacheDataPirateMgr
{
    public List<CacheSaveDataPirate> cacheDataPirateList = new List<CacheSaveDataPirate>();

}


/// <summary>
/// Has the same shape as CacheSaveDataPirate, with separate id and content fields for string
/// entries.
/// </summary>
public class CacheSaveDataString
{
    public string StrID;
    public string StrContent;

    public CacheSaveDataString()
    {
    }

    public CacheSaveDataString(string strId, string strContent)
    {
        StrID = strId;
        StrContent = strContent;
    }
}

/// <summary>
/// Holds string records in a list that starts empty. Duplicate ids are not prevented by this class.
/// </summary>
public class CacheDataStringMgr
{
    public List<CacheSaveDataString> cacheDataStringList = new List<CacheSaveDataString>();
}

#endregion
