/*
 * Carries an int msgId and an ordered list of string parameters, msgParams, for protobuf-net
 * serialization.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CMarquee")]
	[global::System.Serializable]
	public partial class S2CMarquee : global::ProtoBuf.IExtensible
	{
		public S2CMarquee() {}
		/// <summary>
		/// Zero is the default and is not sent.
		/// </summary>
		private int _msgId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"msgId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int msgId
		{
			get { return _msgId; }
			set { _msgId = value; }
		}
		/// <summary>
		/// Get-only and created up front, so the list is never null; deserialization appends one
		/// entry for each field 2 occurrence, keeping wire order, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _msgParams = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(2, Name=@"msgParams", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> msgParams
		{
			get { return _msgParams; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
