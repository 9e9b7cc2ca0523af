/*
 * Wraps a repeated list of S2CBookMarkInfo under tag 1. The list is created with the object and
 * filled in place by protobuf-net, never replaced.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CBookmark")]
	public class S2CBookmark : IExtensible
	{
		private ProtoBuf.IExtension extensionObject;


		private readonly List<S2CBookMarkInfo> _info = new List<S2CBookMarkInfo>();
		[ProtoMember(1, Name = @"info", DataFormat = DataFormat.Default)]
		public List<S2CBookMarkInfo> info
		{
			get { return this._info; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
