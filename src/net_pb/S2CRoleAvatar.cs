/*
 * Carries a long roleId with two strings, avatar and avatarCustom, as protobuf fields 1 to 3, plus
 * an extension store for unknown fields.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CRoleAvatar")]
	[global::System.Serializable]
	public partial class S2CRoleAvatar : global::ProtoBuf.IExtensible
	{
		public S2CRoleAvatar() {}
		private long _roleId = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
		public long roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		/// <summary>
		/// Initialised to an empty string that also matches DefaultValue, so an empty avatar is not
		/// sent and a missing field leaves it empty rather than null.
		/// </summary>
		private string _avatar = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
		public string avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}
		/// <summary>
		/// Same default handling as avatar under field 3; the two strings are set and sent
		/// independently.
		/// </summary>
		private string _avatarCustom = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
		public string avatarCustom
		{
			get { return _avatarCustom; }
			set { _avatarCustom = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
