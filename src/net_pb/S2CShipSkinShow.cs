/*
 * Carries a long showRoleId and an int showSkinId as protobuf fields 1 and 2, with an extension
 * store for unrecognised fields.
 */
using System.ComponentModel;

namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CShipSkinShow")]
	[global::System.Serializable]
	public partial class S2CShipSkinShow : global::ProtoBuf.IExtensible
	{
		public S2CShipSkinShow() {}
		
		/// <summary>
		/// A 64-bit field, unlike the 32-bit showSkinId, so ids above int range survive; 0 is the
		/// default and is not written.
		/// </summary>
		private long _showRoleId = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"showRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
		public long showRoleId
		{
			get { return _showRoleId; }
			set { _showRoleId = value; }
		}
		/// <summary>
		/// Zero is omitted on write, so readers see 0 for both unset and absent.
		/// </summary>
		private int _showSkinId = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"showSkinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int showSkinId
		{
			get { return _showSkinId; }
			set { _showSkinId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
