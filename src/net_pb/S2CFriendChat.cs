/*
 * Pairs a required friend_id with an optional nested PBChatRecord; S2CFriend and
 * S2CFriendChatLogin both carry lists of it.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CFriendChat")]
	public class S2CFriendChat : IExtensible
	{

		private long _friend_id;
		private PBChatRecord _record;
		private ProtoBuf.IExtension extensionObject;


		[ProtoMember(1, IsRequired = true, Name = @"friend_id", DataFormat = DataFormat.TwosComplement)]
		public long friend_id
		{
			get { return _friend_id; }
			set { _friend_id = value; }
		}

		/// <summary>
		/// record may be null after reading, since DefaultValue(null) lets the sender omit it.
		/// </summary>
		[DefaultValue(null), ProtoMember(2, IsRequired = false, Name = @"record", DataFormat = DataFormat.Default)]
		public PBChatRecord record
		{
			get { return _record; }
			set { _record = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
