using System.Collections.Generic;

/// <summary>
/// One entry of the resource dependency tree (Depend.xml, read by DependControl): a resource by
/// name and type, and the resources it depends on, by name.
/// </summary>
public class DependInfo
{
    public string _resName;
    public string _Type;
    public Dictionary<string, DependInfo> _dictDepends = new Dictionary<string, DependInfo>();

    public DependInfo(string resName)
    {
        _resName = resName;
    }
}
