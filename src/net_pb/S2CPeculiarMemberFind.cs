/*
 * Carries a protobuf-net message of nine int fields and one PBPeculiarMemberInfo member, numbered
 * 1 to 10 in declaration order, with an extension store that holds any field numbers not listed
 * here. Each int is a two's-complement varint that is skipped on write when 0, so zero and absent
 * read back the same. The member object is the only reference field and stays null unless field 7
 * is present.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarMemberFind")]
	[global::System.Serializable]
	public partial class S2CPeculiarMemberFind : global::ProtoBuf.IExtensible
	{
		public S2CPeculiarMemberFind() {}
		private int _buildId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int buildId
		{
			get { return _buildId; }
			set { _buildId = value; }
		}
		/// <summary>
		/// findDayFree, findMustCount, findDayTotal and findDayCost are independent fields; nothing
		/// in this type relates or bounds them against each other.
		/// </summary>
		private int _findDayFree = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"findDayFree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int findDayFree
		{
			get { return _findDayFree; }
			set { _findDayFree = value; }
		}
		private int _findMustCount = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"findMustCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int findMustCount
		{
			get { return _findMustCount; }
			set { _findMustCount = value; }
		}
		private int _findDayTotal = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"findDayTotal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int findDayTotal
		{
			get { return _findDayTotal; }
			set { _findDayTotal = value; }
		}
		private int _findGeniusId = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"findGeniusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int findGeniusId
		{
			get { return _findGeniusId; }
			set { _findGeniusId = value; }
		}
		private int _findGeniusLine = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"findGeniusLine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int findGeniusLine
		{
			get { return _findGeniusLine; }
			set { _findGeniusLine = value; }
		}
		/// <summary>
		/// Null when field 7 is missing from the message; a null value is also left out when
		/// writing, so null-check before reading member data.
		/// </summary>
		private PBPeculiarMemberInfo _member = null;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"member", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public PBPeculiarMemberInfo member
		{
			get { return _member; }
			set { _member = value; }
		}
		/// <summary>
		/// Field 8 follows member on the wire; findFree is separate from findDayFree at field 2,
		/// and the two are set and read independently.
		/// </summary>
		private int _findFree = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"findFree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int findFree
		{
			get { return _findFree; }
			set { _findFree = value; }
		}
		private int _findSrc = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"findSrc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int findSrc
		{
			get { return _findSrc; }
			set { _findSrc = value; }
		}
		/// <summary>
		/// Numbered 10, the highest field here; its key still fits in one byte, since field numbers
		/// up to 15 share a single-byte key with the wire type.
		/// </summary>
		private int _findDayCost = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"findDayCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int findDayCost
		{
			get { return _findDayCost; }
			set { _findDayCost = value; }
		}
		/// <summary>
		/// Created lazily by Extensible.GetExtensionObject when createIfMissing is true; it keeps
		/// fields with numbers not declared in this class so they can be written back out.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
