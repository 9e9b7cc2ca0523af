/*
 * Carries two ints, skinId and skinIdx, as protobuf fields 1 and 2, with an extension store for
 * unrecognised fields.
 */
using System.ComponentModel;

namespace net_pb
{
	[global::ProtoBuf.ProtoContract(Name = @"S2CShipSkinReddot")]
	[global::System.Serializable]
	public partial class S2CShipSkinReddot : global::ProtoBuf.IExtensible
	{
		public S2CShipSkinReddot() {}
		/// <summary>
		/// Defaults to 0 and is not written at that value.
		/// </summary>
		private int _skinId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int skinId
		{
			get { return _skinId; }
			set { _skinId = value; }
		}
		/// <summary>
		/// Like skinId, a two's-complement varint omitted when 0, so a skinIdx of 0 is
		/// indistinguishable from a missing one.
		/// </summary>
		private int _skinIdx = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skinIdx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int skinIdx
		{
			get { return _skinIdx; }
			set { _skinIdx = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
