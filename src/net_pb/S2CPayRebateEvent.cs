/*
 * Pairs an eventId with a repeated list of S2CPayRebateInfo entries. The same entry type also
 * appears singly as goodsInfo in S2CPayRebateGoods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CPayRebateEvent")]
	public class S2CPayRebateEvent : global::ProtoBuf.IExtensible {

		public S2CPayRebateEvent() {}

		#region Fields
		/// <summary>
		/// eventId defaults to 0 and is not written when 0.
		/// </summary>
		private int _eventId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int eventId {
			get { return _eventId; }
			set { _eventId = value; }
		}
		/// <summary>
		/// The list is never null. With no tag 2 entries on the wire it stays empty, and entries
		/// keep their received order.
		/// </summary>
		private readonly List<S2CPayRebateInfo> _payRebates = new List<S2CPayRebateInfo>();
		[ProtoMember(2, Name=@"payRebates", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CPayRebateInfo> payRebates {
			get { return _payRebates; }
		}
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
