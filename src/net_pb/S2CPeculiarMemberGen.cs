/*
 * Carries int build fields (buildId, buildLevel), a geniusId and a geniusIds list, and upgrade
 * timing ints for protobuf-net. It mirrors S2CPeculiarBuildUpLevel without upgMember, but
 * geniusIds is field 8 here instead of 9, so the same list travels under different numbers in the
 * two types. Every int member is skipped on write when 0, which makes a zero indistinguishable
 * from an absent field.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarMemberGen")]
	[global::System.Serializable]
	public partial class S2CPeculiarMemberGen : global::ProtoBuf.IExtensible
	{
		public S2CPeculiarMemberGen() {}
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
		/// The single geniusId (field 3) and the geniusIds list (field 8) are separate members that
		/// can carry different values.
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
		/// Declared between fields 3 and 4 but numbered 8; the number alone sets its wire identity,
		/// so moving this declaration changes nothing on the wire while renumbering would. Not
		/// packed, so each int carries its own tag.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _geniusIds = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(8, Name=@"geniusIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
		private int _upgradeTime = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"upgradeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int upgradeTime
		{
			get { return _upgradeTime; }
			set { _upgradeTime = value; }
		}
		/// <summary>
		/// surplusTime sits between upgradeTime and upgSpeedUpTime as field 6; all three are plain
		/// ints, so a negative value would be encoded in ten bytes.
		/// </summary>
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
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
