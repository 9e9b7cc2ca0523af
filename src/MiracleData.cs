using UnityEngine;

/// <summary>
/// A data record for IMiracle. It holds a march message and integer fields, each exposed through a
/// property that reads and writes its backing field with no checks.
/// </summary>
public class MiracleData : IMiracle
{
    private net_pb.PBMarchInfo _MriacleMarch;
    private int _addOrdel;
    private int _nextId;
    private int _lastId;
    private int _fight;

    /// <summary>
    /// This field is also public, so writing it directly and writing Index change the same value.
    /// </summary>
    public int _index;

    public net_pb.PBMarchInfo MriacleMarch
    {
        get { return _MriacleMarch; }
        set { _MriacleMarch = value; }
    }

    public int AddOrDel
    {
        get { return _addOrdel; }
        set { _addOrdel = value; }
    }

    public int NextId
    {
        get { return _nextId; }
        set { _nextId = value; }
    }

    public int LastId
    {
        get { return _lastId; }
        set { _lastId = value; }
    }

    public int Fight
    {
        get { return _fight; }
        set { _fight = value; }
    }

    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }

}
