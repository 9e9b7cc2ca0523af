/*
 * Builds a lookup of downloadable resource names per level from UTF-8 XML. Each key is a level
 * number and a check code joined with '$'. GetThisLevelRes takes a key of the same form. It
 * accepts the key only when its code matches what MyMD5.Encrypt gives for its level, then gathers
 * the names stored for every level at or below it.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Text;

//-------------------------------------------------------------------------------
public class ResLevelUrlConfig
{
    public Dictionary<string, List<string>> LevelResDic = new Dictionary<string, List<string>>();

    //构造函数
    public ResLevelUrlConfig(byte[] data)
    {
        XmlDocument doc = new XmlDocument();
        string _data = Encoding.UTF8.GetString(data);
        doc.LoadXml(_data);
        XmlNodeList nodelist = doc.DocumentElement.ChildNodes;
        // Each LevelRes element contributes the Name attribute of each of its child elements. A
        // later element with the same level and code replaces the earlier list. Any other element
        // name is logged as an error and skipped.
        foreach (XmlElement node in nodelist)
        {
            if (node.Name == "LevelRes")
            {                
                List<string> ObjUpdateInfo = new List<string>();
                string Level = node.Attributes["Level"].Value;
                string MD5Code = node.Attributes["MD5Code"].Value;
                XmlNodeList lv_nodeList = node.ChildNodes;
                if (lv_nodeList.Count > 0)
                {
                    foreach (XmlElement _node in lv_nodeList)
                    {
                        ObjUpdateInfo.Add(_node.Attributes["Name"].Value);
                    }                    
                }
                string key = Level + "$" + MD5Code;
                if (!LevelResDic.ContainsKey(key))
                {
                    LevelResDic.Add(key, ObjUpdateInfo);
                }
                else
                {
                    LevelResDic[key] = ObjUpdateInfo;
                }
            }
            else
            {
                Debug.LogError("Node 'LevelRes' cannot find");
            }
        }
     }

    /// <summary>
    /// 获得当前以及前面所有级别应下载资源
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public List<string> GetThisLevelRes(string key)
    {
        List <string> list=new List<string>();
        // GetLevel returns 0 for a null or empty key, so this call can run before the null check.
        int iLevel = GetLevel(key);
        string strMd5 = MyMD5.Encrypt(iLevel.ToString());

        if (key != string.Empty && key != null)
        {
            string[] keyname = key.Split('$');
            // Example: with stored keys at levels 1, 2 and 3 and a request for level 2 whose code
            // matches, the names of levels 1 and 2 are appended in the dictionary's enumeration
            // order. A mismatched or missing code returns null.
            if (keyname.Length > 1 && keyname[1].Equals(strMd5))
            {
                foreach (string s in LevelResDic.Keys)
                {
                    if (GetLevel(s) <= iLevel)
                    {
                        if (LevelResDic.ContainsKey(s))
                        {
                            for (int i = 0; i < LevelResDic[s].Count; i++)
                            {
                                list.Add(LevelResDic[s][i]);
                            }                           
                        }
                    }
                }
                return list;
            }
            else
            {
                Debug.LogError("Level MD5Code Error");
                return null;
            }
        }
        return null;	
	}

    /// <summary>
    /// 提取等级
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private int GetLevel(string key)
    {
        int level=0;
        if (key != string.Empty && key != null)
        {           
            string[] keyname = key.Split('$');
            // A prefix that is not an integer parses as 0.
            int.TryParse(keyname[0], out level);
            return level;
        }
        return level;		
	}
}
