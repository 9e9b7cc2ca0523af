/*
 * Wraps a repeated list of S2CGotPayChest under tag 1. Each element is written as its own
 * length-prefixed nested message, and the readonly list is filled in place while reading.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CGotPayChestList")]
	public class S2CGotPayChestList : IExtensible
	{
		private ProtoBuf.IExtension extensionObject;


		private readonly List<S2CGotPayChest> _chests = new List<S2CGotPayChest>();
		[ProtoMember(1, Name = @"chests", DataFormat = DataFormat.Default)]
		public List<S2CGotPayChest> chests
		{
			get { return this._chests; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
