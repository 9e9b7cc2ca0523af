/*
 * Carries a long roleId and a list of PBPeculiarBuildShow entries for protobuf-net, with an
 * extension store for unrecognised fields.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarShowInfo")]
	[global::System.Serializable]
	public partial class S2CPeculiarShowInfo : global::ProtoBuf.IExtensible
	{
		public S2CPeculiarShowInfo() {}
		/// <summary>
		/// A long varint: roleId 0 is the default and is not written, and negative values would
		/// take ten bytes.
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
		/// Created with the instance so it is never null; an empty list sends no field 2 at all,
		/// and decoding appends entries in wire order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBPeculiarBuildShow> _showInfos = new global::System.Collections.Generic.List<PBPeculiarBuildShow>();
		[global::ProtoBuf.ProtoMember(2, Name=@"showInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBPeculiarBuildShow> showInfos
		{
			get { return _showInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
