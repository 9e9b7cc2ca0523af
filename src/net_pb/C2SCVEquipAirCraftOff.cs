/*
 * Carries produceId and position as optional varint fields 1 and 2. Both default to 0 and are
 * dropped from the output at that value.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCVEquipAirCraftOff")]
  public partial class C2SCVEquipAirCraftOff : global::ProtoBuf.IExtensible
  {
    private int _produceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }

    /// <summary>
    /// The tag numbers 1 and 2 are the wire identity of these fields. Renumbering them breaks
    /// compatibility with peers using the same schema, while renaming the property does not.
    /// </summary>
    private int _position;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
