/*
 * Carries an int type (field 1) and a PBStringMap args (field 2) for protobuf-net, plus an
 * extension store for unrecognised fields.
 */
namespace net_pb
{
    [global::ProtoBuf.ProtoContract(Name = @"S2CAfEvent")]
	[global::System.Serializable]
	public partial class S2CAfEvent : global::ProtoBuf.IExtensible
	{
		public S2CAfEvent() {}
		private int _type = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Stays null when field 2 is absent from the message, so readers must check args for null
		/// before use; a null value is also left out on write.
		/// </summary>
		private PBStringMap _args = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"args", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public PBStringMap args
		{
			get { return _args; }
			set { _args = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
