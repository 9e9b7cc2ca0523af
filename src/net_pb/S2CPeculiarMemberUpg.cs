/*
 * Carries a protobuf-net message with buildId, upgrade fields (upgradeId, upgradeTime,
 * surplusTime, upgSpeedUpTime), a PBPeculiarMemberInfo member, and geniusId with a geniusIds list.
 * Here the field numbers follow declaration order 1 to 8, unlike the build-level messages where
 * geniusIds is numbered out of order. Ints equal to 0 and a null member are not written, and the
 * extension store keeps any other field numbers it reads.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarMemberUpg")]
	[global::System.Serializable]
	public partial class S2CPeculiarMemberUpg : global::ProtoBuf.IExtensible
	{
		public S2CPeculiarMemberUpg() {}
		private int _buildId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int buildId
		{
			get { return _buildId; }
			set { _buildId = value; }
		}
		private int _upgradeId = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"upgradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int upgradeId
		{
			get { return _upgradeId; }
			set { _upgradeId = value; }
		}
		private int _upgradeTime = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"upgradeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int upgradeTime
		{
			get { return _upgradeTime; }
			set { _upgradeTime = value; }
		}
		private int _surplusTime = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int surplusTime
		{
			get { return _surplusTime; }
			set { _surplusTime = value; }
		}
		private int _upgSpeedUpTime = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"upgSpeedUpTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int upgSpeedUpTime
		{
			get { return _upgSpeedUpTime; }
			set { _upgSpeedUpTime = value; }
		}
		/// <summary>
		/// Field 6 is a nested message and is null unless the sender included it, so readers must
		/// null-check.
		/// </summary>
		private PBPeculiarMemberInfo _member = null;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"member", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public PBPeculiarMemberInfo member
		{
			get { return _member; }
			set { _member = value; }
		}
		/// <summary>
		/// Field 7 here, while geniusId in the build messages is field 3, so field numbers are not
		/// shared across these types.
		/// </summary>
		private int _geniusId = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"geniusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int geniusId
		{
			get { return _geniusId; }
			set { _geniusId = value; }
		}
  
		/// <summary>
		/// Pre-created and read-only, so never null; no IsPacked is set, so each element is written
		/// with its own field 8 tag, and decoding appends in the order received.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _geniusIds = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(8, Name=@"geniusIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> geniusIds
		{
			get { return _geniusIds; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
