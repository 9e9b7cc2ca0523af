/*
 * Defines a protobuf-net message with three optional int fields, id, receiveTime and activist, at
 * tags 1 to 3. Each field is written as a varint. Each field starts at 0, and because its
 * DefaultValue is also 0 the serializer leaves a 0 out of the stream, so a reader cannot tell a
 * sent 0 from an absent field.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CAnimateReceive")]
  public partial class S2CAnimateReceive : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor when decoding, so it
    /// has to stay public and argument-free.
    /// </summary>
    public S2CAnimateReceive() {}

    private int _id;
    /// <summary>
    /// The tag number 1 identifies this value on the wire. Renaming the property keeps old data
    /// readable, but changing the number does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    private int _receiveTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"receiveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int receiveTime
    {
      get { return _receiveTime; }
      set { _receiveTime = value; }
    }

    private int _activist;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"activist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activist
    {
      get { return _activist; }
      set { _activist = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Fields this class does not declare are stored in extensionObject through this hook, so a
    /// decode-then-encode round trip keeps them. When createIfMissing is false the call can return
    /// null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
