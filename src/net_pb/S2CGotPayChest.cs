/*
 * One chest result, with an optional level under tag 1 and a repeated list of PBItem under tag 2;
 * lists of it make up S2CGotPayChestList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CGotPayChest")]
	public class S2CGotPayChest : IExtensible
	{

		private int _level = default(int);
		private ProtoBuf.IExtension extensionObject;


		/// <summary>
		/// Declared before level but tagged 2; protobuf-net matches fields by tag, so reordering
		/// declarations does not change the wire format.
		/// </summary>
		private readonly List<PBItem> _items = new List<PBItem>();
		[ProtoMember(2, Name = @"items", DataFormat = DataFormat.Default)]
		public List<PBItem> items
		{
			get { return this._items; }
		}

		[DefaultValue(default(int)), ProtoMember(1, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
