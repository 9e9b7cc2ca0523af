/*
 * Holds a mail id, a mail type and a list of PBReward entries. The declared member order differs
 * from the tag order: mailType is tag 3 and rewards is tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CMailForPopUp")]
	public class S2CMailForPopUp : global::ProtoBuf.IExtensible {

		public S2CMailForPopUp() {}

		#region Fields
		/// <summary>
		/// mailId is a long varint defaulting to 0. A missing tag 1 reads back as 0.
		/// </summary>
		private long _mailId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long mailId {
			get { return _mailId; }
			set { _mailId = value; }
		}
		/// <summary>
		/// Declared before rewards but tagged 3, so it is written after the rewards list, since tag
		/// order decides layout.
		/// </summary>
		private int _mailType = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"mailType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int mailType {
			get { return _mailType; }
			set { _mailType = value; }
		}
		/// <summary>
		/// The list is readonly and never null. Each PBReward becomes its own nested entry under
		/// tag 2, and decoding appends to the existing list.
		/// </summary>
		private readonly List<PBReward> _rewards = new List<PBReward>();
		[ProtoMember(2, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PBReward> rewards {
			get { return _rewards; }
		}
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
