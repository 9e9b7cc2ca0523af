/*
 * Holds one repeated field, a list of S2CFriendChat under tag 1, which protobuf-net fills in
 * place; with no entries the list is empty, never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CFriendChatLogin")]
	public class S2CFriendChatLogin : IExtensible
	{
		private ProtoBuf.IExtension extensionObject;


		private readonly List<S2CFriendChat> _record = new List<S2CFriendChat>();
		[ProtoMember(1, Name = @"record", DataFormat = DataFormat.Default)]
		public List<S2CFriendChat> record
		{
			get { return this._record; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
