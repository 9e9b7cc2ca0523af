/*
 * Carries four optional int fields, tags 1 to 4, each defaulting to 0 and skipped on write when 0.
 * It is nested as eventInfo inside S2CCVEvolutionTrigger.
 */
using System;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CEvolutionEvent")]
	public class S2CEvolutionEvent : global::ProtoBuf.IExtensible {

		public S2CEvolutionEvent() {}

		#region Fields
		/// <summary>
		/// payGroup is an int varint. A value of 0 cannot be told apart from a missing tag.
		/// </summary>
		private int _payGroup = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"payGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int payGroup {
			get { return _payGroup; }
			set { _payGroup = value; }
		}
		/// <summary>
		/// endTime and overTime are separate int fields. The class does not compare or derive one
		/// from the other.
		/// </summary>
		private int _endTime = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int endTime {
			get { return _endTime; }
			set { _endTime = value; }
		}
		private int _overTime = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"overTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int overTime {
			get { return _overTime; }
			set { _overTime = value; }
		}
		/// <summary>
		/// state is a raw int with no enumeration attached here, so any value received is stored as
		/// is.
		/// </summary>
		private int _state = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int state {
			get { return _state; }
			set { _state = value; }
		}
		/// <summary>
		/// extensionObject keeps unrecognized tags so a decoded event can be re-encoded without
		/// losing them.
		/// </summary>
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
