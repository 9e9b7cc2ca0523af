/*
 * Pairs an int eventId with a single nested S2CPayRebateInfo. goodsInfo remains null unless tag 2
 * is received.
 */
using System;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CPayRebateGoods")]
	public class S2CPayRebateGoods : global::ProtoBuf.IExtensible {

		public S2CPayRebateGoods() {}

		#region Fields
		private int _eventId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int eventId {
			get { return _eventId; }
			set { _eventId = value; }
		}
		/// <summary>
		/// This field is null by default and omitted when null, so callers must check it before
		/// reading any of its fields.
		/// </summary>
		private S2CPayRebateInfo _goodsInfo = null;
		[ProtoMember(2, IsRequired = false, Name=@"goodsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public S2CPayRebateInfo goodsInfo {
			get { return _goodsInfo; }
			set { _goodsInfo = value; }
		}
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
