/*
 * Carries an int showType and a list of PBRoleAvatar entries for protobuf-net, with an extension
 * store for unrecognised fields.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CRoleAvatars")]
	[global::System.Serializable]
	public partial class S2CRoleAvatars : global::ProtoBuf.IExtensible
	{
		public S2CRoleAvatars() {}
		/// <summary>
		/// Omitted on write when 0, so a reader gets 0 both when the sender set 0 and when it left
		/// the field out.
		/// </summary>
		private int _showType = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"showType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int showType
		{
			get { return _showType; }
			set { _showType = value; }
		}
		/// <summary>
		/// Never null; decoding appends each field 2 entry in order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBRoleAvatar> _showAvatars = new global::System.Collections.Generic.List<PBRoleAvatar>();
		[global::ProtoBuf.ProtoMember(2, Name=@"showAvatars", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBRoleAvatar> showAvatars
		{
			get { return _showAvatars; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
