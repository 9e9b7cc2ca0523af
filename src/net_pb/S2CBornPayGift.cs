/*
 * Holds a list of PBReward entries together with two ints in one protobuf-net message. Tags decide
 * wire layout, so the list declared first is still field 3, and the ints are fields 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CBornPayGift")]
	public class S2CBornPayGift : global::ProtoBuf.IExtensible {

		public S2CBornPayGift() {}

		#region Fields
		/// <summary>
		/// Declared first but tagged 3, so on the wire this list follows isCurrentShow and time.
		/// protobuf-net writes members in tag order, not in declaration order. The list is
		/// readonly, never null, and appended to on read.
		/// </summary>
		private readonly List<PBReward> _reward = new List<PBReward>();
		[ProtoMember(3, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PBReward> reward {
			get { return _reward; }
		}
		/// <summary>
		/// isCurrentShow is an int flag defaulting to 0, which is omitted when written.
		/// </summary>
		private int _isCurrentShow = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"isCurrentShow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int isCurrentShow {
			get { return _isCurrentShow; }
			set { _isCurrentShow = value; }
		}
		/// <summary>
		/// time is an int value with default 0. An absent tag 2 reads as 0.
		/// </summary>
		private int _time = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int time {
			get { return _time; }
			set { _time = value; }
		}
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
