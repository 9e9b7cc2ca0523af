/*
 * Reads a version descriptor from UTF-8 XML and compares a local version against it part by part.
 * VersionManager_bw splits the version string into code, resource and data numbers. Each IsNew
 * method reports whether the given version's part is lower than the configured one.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Text;
//--------------------------------------------
public class ResVersionUrlConfig_bw
{
    private VersionManager_bw mGameVersion;
    private string channelType;
    private string mUpdatePath;
    private ArrayList servers = new ArrayList();

    public ResVersionUrlConfig_bw(byte[] data)
    {
        XmlDocument doc = new XmlDocument();
        string _data = Encoding.UTF8.GetString(data);
        doc.LoadXml(_data);

        // ChildNodes[1] is the second top-level node, which is the root element when the text
        // begins with an XML declaration.
        XmlNode node = doc.ChildNodes[1];
        this.mGameVersion = VersionManager_bw.FormatVersion(node.Attributes["version"].Value);
        this.mChannelType = node.Attributes["channelType"].Value;
        this.mUpdatePath = node.Attributes["androidupdateserver"].Value;
    }

    public ArrayList serverList
    {
        get
        {
            return this.servers;
        }
    }
    public VersionManager_bw gameversion
    {
        get
        {
            return this.mGameVersion;
        }
    }
    public string mChannelType
    {
        get
        {
            return this.channelType;
        }
        set
        {
            this.channelType = value;
        }
    }
    public string updatepath
    {
        get { return this.mUpdatePath; }
    }

    public bool IsNewCode(VersionManager_bw version)
    {
        // True only when the given version is strictly lower in this part; equal parts give false.
        return ((version._nCode < this.mGameVersion._nCode) ? true : false);
    }

    public bool IsNewData(VersionManager_bw version)
    {
        return ((version._nData < this.mGameVersion._nData) ? true : false);
    }

    public bool IsNewResource(VersionManager_bw version)
    {
        return ((version._nRes < this.mGameVersion._nRes) ? true : false);
    }
}

//----------------------------------------------------
public class VersionManager_bw
{
    public int _nCode;
    public int _nData;
    public int _nRes;
    private string _strVersion = string.Empty;

    public string strVersion
    {
        get
        {
            return _strVersion;
        }
        set
        {
            this._strVersion = value;
        }
    }
    //----------------------------------------------------
    public static VersionManager_bw FormatVersion(string version)
    {
        VersionManager_bw tempVersion = new VersionManager_bw();
        string[] valus = version.Split('.');
        if (valus.Length == 4)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric part.
            tempVersion._nCode = System.Convert.ToInt32(valus[1]);
            tempVersion._nData = System.Convert.ToInt32(valus[3]);
            tempVersion._nRes = System.Convert.ToInt32(valus[2]);
        }
        tempVersion.strVersion = version;
        return tempVersion;
    }

    public override string ToString()
    {
        return this._nCode.ToString() + "." + this._nRes.ToString() + "." + this._nData.ToString();
    }
}

public class ServerNode
{
    public string server_name;
    public int server_ID;
    public int is_new;
    public string server_ip;
}


//-------------------------------------------------------------------------------
