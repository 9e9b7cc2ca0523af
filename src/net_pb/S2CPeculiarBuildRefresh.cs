/*
 * Carries a long roleId and a repeated list of PBPeculiarBuildRefresh entries for protobuf-net,
 * with an extension store for unknown fields.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarBuildRefresh")]
	[global::System.Serializable]
	public partial class S2CPeculiarBuildRefresh : global::ProtoBuf.IExtensible
	{
		public S2CPeculiarBuildRefresh() {}
		/// <summary>
		/// Encoded as a two's-complement varint, so a negative id takes ten bytes, and 0 is omitted
		/// as the default.
		/// </summary>
		private long _roleId = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
		public long roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		/// <summary>
		/// Read-only and pre-created, so it is never null; each decoded field 2 element is appended
		/// in order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBPeculiarBuildRefresh> _refreshInfos = new global::System.Collections.Generic.List<PBPeculiarBuildRefresh>();
		[global::ProtoBuf.ProtoMember(2, Name=@"refreshInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBPeculiarBuildRefresh> refreshInfos
		{
			get { return _refreshInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
