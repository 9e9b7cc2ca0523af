/*
 * Counts unused equipment items of one item id, with a new flag, as a protobuf-net message of
 * three optional ints.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 未使用设备道具
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBRoleItemCVEquip")]
  [global::System.Serializable]
  public class PBRoleItemCVEquip : global::ProtoBuf.IExtensible {
    
    private int _itemId;
    
    /// <summary>
    /// Stored as given with no lower bound. A count of 0 is omitted on the wire, so an entry with
    /// num 0 and isNew 0 carries only itemId.
    /// </summary>
    private int _num;
    
    /// <summary>
    /// An int flag rather than a bool, so any value round-trips.
    /// </summary>
    private int _isNew;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 道具Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="itemId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int itemId
    {
      get
      {
        return this._itemId;
      }
      set
      {
        this._itemId = value;
      }
    }
    
    /// <summary>
    /// 数量
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="num", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int num
    {
      get
      {
        return this._num;
      }
      set
      {
        this._num = value;
      }
    }
    
    /// <summary>
    /// 是否新道具
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="isNew", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int isNew
    {
      get
      {
        return this._isNew;
      }
      set
      {
        this._isNew = value;
      }
    }

    /// <summary>
    /// Lets protobuf-net keep fields this contract does not map, so they are written back on the
    /// next serialization.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
