/*
 * Describes one rebate entry as six optional fields: five ints and one string. Ints default to 0
 * and the string defaults to empty, and any field equal to its default is omitted when written.
 * Entries are carried in S2CPayRebateEvent.payRebates or singly in S2CPayRebateGoods.goodsInfo.
 */
using System;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CPayRebateInfo")]
	public class S2CPayRebateInfo : global::ProtoBuf.IExtensible {

		public S2CPayRebateInfo() {}

		#region Fields
		/// <summary>
		/// payGroup is the int under tag 1. A value of 0 is the same as absent.
		/// </summary>
		private int _payGroup = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"payGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int payGroup {
			get { return _payGroup; }
			set { _payGroup = value; }
		}
		/// <summary>
		/// bouns and bounsLimit are independent ints under tags 2 and 3. Nothing here caps bouns at
		/// bounsLimit.
		/// </summary>
		private int _bouns = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"bouns", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int bouns {
			get { return _bouns; }
			set { _bouns = value; }
		}
		private int _bounsLimit = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"bounsLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int bounsLimit {
			get { return _bounsLimit; }
			set { _bounsLimit = value; }
		}
		/// <summary>
		/// hot is an int, not a bool, and its default of 0 is not written.
		/// </summary>
		private int _hot = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"hot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int hot {
			get { return _hot; }
			set { _hot = value; }
		}
		/// <summary>
		/// res starts as string.Empty to match DefaultValue(""), so a missing tag 5 reads back as
		/// "" rather than null.
		/// </summary>
		private string _res = string.Empty;
		[ProtoMember(5, IsRequired = false, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string res {
			get { return _res; }
			set { _res = value; }
		}
		/// <summary>
		/// payNum uses TwosComplement like the other ints here, so negative values cost ten bytes
		/// and 0 is not sent.
		/// </summary>
		private int _payNum = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"payNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int payNum {
			get { return _payNum; }
			set { _payNum = value; }
		}
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
