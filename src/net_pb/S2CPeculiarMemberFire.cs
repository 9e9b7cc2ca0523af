/*
 * Carries two ints, buildId and memberId, as protobuf fields 1 and 2, with an extension store for
 * unrecognised fields.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarMemberFire")]
	[global::System.Serializable]
	public partial class S2CPeculiarMemberFire : global::ProtoBuf.IExtensible
	{
		public S2CPeculiarMemberFire() {}
		/// <summary>
		/// Two's-complement varint: small positive ids take one or two bytes, negatives take ten.
		/// </summary>
		private int _buildId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int buildId
		{
			get { return _buildId; }
			set { _buildId = value; }
		}
		/// <summary>
		/// Defaults to 0 and is omitted on write at that value, so a message that sets only buildId
		/// reads back with memberId 0.
		/// </summary>
		private int _memberId = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"memberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int memberId
		{
			get { return _memberId; }
			set { _memberId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
