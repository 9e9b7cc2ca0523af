/*
 * Wraps a repeated list of PBSubmarine entries as field 1 of a protobuf-net message.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  using System.Collections.Generic;
  
  
  /// <summary>
  /// 潜艇列表
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBSubmarines")]
  [global::System.Serializable]
  public class PBSubmarines : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Created once and filled through the getter, so decoding appends to whatever the list already
    /// holds. An empty list writes no bytes, and entries keep the order in which they appear on the
    /// wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBSubmarine> _datas = new global::System.Collections.Generic.List<PBSubmarine>();
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 潜艇列表
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name="datas", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBSubmarine> datas
    {
      get
      {
        return this._datas;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
