/*
 * Bundles five repeated lists under tags 1 to 5: S2CFriendInfo entries, two lists of
 * S2CFriendApply, S2CFriendChat entries and S2CFriendBlock entries. Each list is readonly and
 * created with the object, so it is never null. Protobuf-net adds decoded items to the existing
 * list rather than assigning a new one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CFriend")]
	public class S2CFriend : IExtensible
	{
		private ProtoBuf.IExtension extensionObject;


		private readonly List<S2CFriendInfo> _friendInfo = new List<S2CFriendInfo>();
		[ProtoMember(1, Name = @"friendInfo", DataFormat = DataFormat.Default)]
		public List<S2CFriendInfo> friendInfo
		{
			get { return this._friendInfo; }
		}

		/// <summary>
		/// receive and send share the S2CFriendApply type and differ only by tag, 2 versus 3;
		/// swapping the tags would swap the lists on the wire.
		/// </summary>
		private readonly List<S2CFriendApply> _receive = new List<S2CFriendApply>();
		[ProtoMember(2, Name = @"receive", DataFormat = DataFormat.Default)]
		public List<S2CFriendApply> receive
		{
			get { return this._receive; }
		}

		private readonly List<S2CFriendApply> _send = new List<S2CFriendApply>();
		[ProtoMember(3, Name = @"send", DataFormat = DataFormat.Default)]
		public List<S2CFriendApply> send
		{
			get { return this._send; }
		}

		private readonly List<S2CFriendChat> _chat = new List<S2CFriendChat>();
		[ProtoMember(4, Name = @"chat", DataFormat = DataFormat.Default)]
		public List<S2CFriendChat> chat
		{
			get { return this._chat; }
		}

		private readonly List<S2CFriendBlock> _block = new List<S2CFriendBlock>();
		[ProtoMember(5, Name = @"block", DataFormat = DataFormat.Default)]
		public List<S2CFriendBlock> block
		{
			get { return this._block; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
