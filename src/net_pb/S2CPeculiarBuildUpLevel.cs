/*
 * Carries a protobuf-net message with int fields for a build (buildId, buildLevel), a single
 * geniusId plus a geniusIds list, upgrade values (upgradeId, upgradeTime, surplusTime,
 * upgSpeedUpTime), and a PBPeculiarMemberInfo upgMember. Field numbers, not the order of
 * declaration, fix each member's place on the wire: geniusIds is declared third but uses number 9,
 * after upgMember's 8. Every scalar left at 0 and a null upgMember are omitted on write, so a
 * reader sees the same values for absent and zero.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarBuildUpLevel")]
	[global::System.Serializable]
	public partial class S2CPeculiarBuildUpLevel : global::ProtoBuf.IExtensible
	{
		public S2CPeculiarBuildUpLevel() {}
		private int _buildId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int buildId
		{
			get { return _buildId; }
			set { _buildId = value; }
		}
		private int _buildLevel = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buildLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int buildLevel
		{
			get { return _buildLevel; }
			set { _buildLevel = value; }
		}
		/// <summary>
		/// Sent as field 3 alongside the geniusIds list; the two are independent members, and
		/// nothing in this type keeps them consistent.
		/// </summary>
		private int _geniusId = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"geniusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int geniusId
		{
			get { return _geniusId; }
			set { _geniusId = value; }
		}
		/// <summary>
		/// Field 9 has no IsPacked setting, so each int is written with its own tag; the list is
		/// pre-created and never null, and decoding appends elements in the order received.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _geniusIds = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(9, Name=@"geniusIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> geniusIds
		{
			get { return _geniusIds; }
		}
  
		private int _upgradeId = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"upgradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int upgradeId
		{
			get { return _upgradeId; }
			set { _upgradeId = value; }
		}
		/// <summary>
		/// Like surplusTime and upgSpeedUpTime, a plain int varint; a negative value would cost ten
		/// bytes on the wire, and 0 is not sent.
		/// </summary>
		private int _upgradeTime = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"upgradeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int upgradeTime
		{
			get { return _upgradeTime; }
			set { _upgradeTime = value; }
		}
		private int _surplusTime = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int surplusTime
		{
			get { return _surplusTime; }
			set { _surplusTime = value; }
		}
		private int _upgSpeedUpTime = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"upgSpeedUpTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int upgSpeedUpTime
		{
			get { return _upgSpeedUpTime; }
			set { _upgSpeedUpTime = value; }
		}
		/// <summary>
		/// Null when field 8 is absent, so callers must null-check before reading member details.
		/// </summary>
		private PBPeculiarMemberInfo _upgMember = null;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"upgMember", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public PBPeculiarMemberInfo upgMember
		{
			get { return _upgMember; }
			set { _upgMember = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
