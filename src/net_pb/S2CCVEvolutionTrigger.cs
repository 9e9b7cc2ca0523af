/*
 * Links a nested S2CEvolutionEvent (tag 1) with an int triggerId (tag 2). eventInfo stays null
 * unless tag 1 is present.
 */
using System;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CCVEvolutionTrigger")]
	public class S2CCVEvolutionTrigger : global::ProtoBuf.IExtensible {

		public S2CCVEvolutionTrigger() {}

		#region Fields
		/// <summary>
		/// Null by default and left null when tag 1 is absent, so callers must null-check before
		/// reading the event's fields.
		/// </summary>
		private S2CEvolutionEvent _eventInfo = null;
		[ProtoMember(1, IsRequired = false, Name=@"eventInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public S2CEvolutionEvent eventInfo {
			get { return _eventInfo; }
			set { _eventInfo = value; }
		}
		/// <summary>
		/// A triggerId of 0 is the default and is not sent.
		/// </summary>
		private int _triggerId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"triggerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int triggerId {
			get { return _triggerId; }
			set { _triggerId = value; }
		}
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
