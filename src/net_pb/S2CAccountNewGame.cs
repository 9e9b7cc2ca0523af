/*
 * Carries a single int, platform, as protobuf field 1, with an extension store that keeps any
 * unrecognised fields read from the wire.
 */
namespace net_pb
{
    [global::ProtoBuf.ProtoContract(Name = @"S2CAccountNewGame")]
	[global::System.Serializable]
	public partial class S2CAccountNewGame : global::ProtoBuf.IExtensible
	{
		public S2CAccountNewGame() {}
		
		/// <summary>
		/// A value of 0 matches the DefaultValue, so it is not written, and a missing field reads
		/// back as 0.
		/// </summary>
		private int _platform = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int platform
		{
			get { return _platform; }
			set { _platform = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
