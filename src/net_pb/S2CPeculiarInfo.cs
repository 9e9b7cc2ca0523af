/*
 * Carries a long roleId and a list of PBPeculiarBuildInfo records for protobuf-net, with an
 * extension store for unrecognised fields.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarInfo")]
	[global::System.Serializable]
	public partial class S2CPeculiarInfo : global::ProtoBuf.IExtensible
	{
		public S2CPeculiarInfo() {}
		private long _roleId = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
		public long roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		/// <summary>
		/// Never null because it is created with the object; decoding appends each field 2 element
		/// in wire order, and if the same instance is merged into twice, entries accumulate rather
		/// than replace.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBPeculiarBuildInfo> _buildInfos = new global::System.Collections.Generic.List<PBPeculiarBuildInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"buildInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBPeculiarBuildInfo> buildInfos
		{
			get { return _buildInfos; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
