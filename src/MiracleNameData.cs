using UnityEngine;

/// <summary>
/// A data holder for IMiracleName: another role's attribute message, two title records and a long
/// time value. Each is behind a get/set property with no logic.
/// </summary>
public class MiracleNameData : IMiracleName
{
    net_pb.S2COtherAttbrInfo _otherInfo;
    net_pb.PBTitle _miracleNameInfo;
    net_pb.PBTitle _miracleKingInfo;

    long _miracleSingleTime;

    public net_pb.S2COtherAttbrInfo OtherInfo
    {
        get { return _otherInfo; }
        set { _otherInfo = value; }
    }

    public net_pb.PBTitle MiracleNameInfo
    {
        get { return _miracleNameInfo; }
        set { _miracleNameInfo = value; }
    }

    public net_pb.PBTitle MiracleKingInfo
    {
        get { return _miracleKingInfo; }
        set { _miracleKingInfo = value; }
    }

    public long MiracleSingleTime
    {
        get { return _miracleSingleTime; }
        set { _miracleSingleTime = value; }
    }
}
