/*
 * Carries a PBShipSkin shipSkin and an int function as protobuf fields 1 and 2, with an extension
 * store for unrecognised fields.
 */
using System.ComponentModel;

namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CShipSkinBuy")]
	[global::System.Serializable]
	public partial class S2CShipSkinBuy : global::ProtoBuf.IExtensible
	{
		public S2CShipSkinBuy() {}
		
		/// <summary>
		/// Null by default and left out on write when null, so a reply without field 1 leaves
		/// shipSkin null; check before use.
		/// </summary>
		private PBShipSkin _shipSkin = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shipSkin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public PBShipSkin shipSkin
		{
			get { return _shipSkin; }
			set { _shipSkin = value; }
		}
		/// <summary>
		/// A plain int varint that is skipped at 0.
		/// </summary>
		private int _function = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int function
		{
			get { return _function; }
			set { _function = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
