/*
 * Carries one repeated field, a list of PBShipSkin records at number 1, for protobuf-net, with an
 * extension store for unknown fields.
 */
namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CShipSkinInfo")]
	[global::System.Serializable]
	public partial class S2CShipSkinInfo : global::ProtoBuf.IExtensible
	{
		public S2CShipSkinInfo() {}
		/// <summary>
		/// Read-only and never null; decoding appends entries, and an empty list writes no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBShipSkin> _shipSkins = new global::System.Collections.Generic.List<PBShipSkin>();
		[global::ProtoBuf.ProtoMember(1, Name=@"shipSkins", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBShipSkin> shipSkins
		{
			get { return _shipSkins; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
