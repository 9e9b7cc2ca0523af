/*
 * Carries two PBShipSkin records, currSkinInfo and prevSkinInfo, as protobuf fields 1 and 2, with
 * an extension store for unrecognised fields.
 */
using System.ComponentModel;

namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CShipSkinUse")]
	[global::System.Serializable]
	public partial class S2CShipSkinUse : global::ProtoBuf.IExtensible
	{
		public S2CShipSkinUse() {}
		
		/// <summary>
		/// Null unless field 1 was received; a null value is not written, so readers must check it.
		/// </summary>
		private PBShipSkin _currSkinInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"currSkinInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public PBShipSkin currSkinInfo
		{
			get { return _currSkinInfo; }
			set { _currSkinInfo = value; }
		}
		/// <summary>
		/// Independent of currSkinInfo: either can be null while the other is set, so check each
		/// separately.
		/// </summary>
		private PBShipSkin _prevSkinInfo = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"prevSkinInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
		public PBShipSkin prevSkinInfo
		{
			get { return _prevSkinInfo; }
			set { _prevSkinInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}	
}
