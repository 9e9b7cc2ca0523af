/*
 * Holds two optional ints, buyState and showEndTime, each defaulting to 0 and omitted from the
 * wire when 0.
 */
using System;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CZeroBuyInfo")]
	public class S2CZeroBuyInfo : global::ProtoBuf.IExtensible {

		public S2CZeroBuyInfo() {}

		#region Fields
		/// <summary>
		/// buyState is an int with no value set enforced here, and an absent tag 1 reads as 0.
		/// </summary>
		private int _buyState = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"buyState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int buyState {
			get { return _buyState; }
			set { _buyState = value; }
		}
		/// <summary>
		/// showEndTime is a separate int with no link to buyState in this class.
		/// </summary>
		private int _showEndTime = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"showEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int showEndTime {
			get { return _showEndTime; }
			set { _showEndTime = value; }
		}
		/// <summary>
		/// Unrecognized fields are kept in the lazily created extensionObject so they round-trip.
		/// </summary>
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
