/*
 * Wraps a single PBPlaneInfo as field 2 of a protobuf-net message; this contract does not use
 * field number 1.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 飞机建造信息
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBCdTaskPlaneInfo")]
  [global::System.Serializable]
  public class PBCdTaskPlaneInfo : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Stays null until set or decoded, and a null value is not written. An incoming field 1 would
    /// not land here but in the extension store.
    /// </summary>
    private PBPlaneInfo _info;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 基本信息
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="info", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBPlaneInfo info
    {
      get
      {
        return this._info;
      }
      set
      {
        this._info = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
