/*
 * Carries a pirateId, a mailId and a nested PBRewardList. The scalars default to 0, and rewards is
 * null when tag 3 is absent.
 */
using System;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CPirateFirstBloodPop")]
	public class S2CPirateFirstBloodPop : global::ProtoBuf.IExtensible {

		public S2CPirateFirstBloodPop() {}

		#region Fields
		/// <summary>
		/// pirateId is an int under tag 1. A value of 0 is not written.
		/// </summary>
		private int _pirateId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"pirateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int pirateId {
			get { return _pirateId; }
			set { _pirateId = value; }
		}
		/// <summary>
		/// mailId is a long here, while pirateId is an int. Both are varint-encoded.
		/// </summary>
		private long _mailId = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long mailId {
			get { return _mailId; }
			set { _mailId = value; }
		}
		/// <summary>
		/// The rewards arrive as one nested PBRewardList object rather than a repeated field, so
		/// the property is null rather than empty when nothing was sent.
		/// </summary>
		private PBRewardList _rewards = null;
		[ProtoMember(3, IsRequired = false, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public PBRewardList rewards {
			get { return _rewards; }
			set { _rewards = value; }
		}
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
