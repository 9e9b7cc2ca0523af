/*
 * Pairs a required int type under tag 1 with a repeated list of PBBoostsLimitCount under tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CTypeBoostsLimitCount")]
	public class S2CTypeBoostsLimitCount : IExtensible
	{

		private int _type;
		private ProtoBuf.IExtension extensionObject;


		/// <summary>
		/// A get-only list created at construction. Protobuf-net appends decoded items, so merging
		/// into a reused instance adds to any items already there.
		/// </summary>
		private readonly List<PBBoostsLimitCount> _boosts = new List<PBBoostsLimitCount>();
		[ProtoMember(2, Name = @"boosts", DataFormat = DataFormat.Default)]
		public List<PBBoostsLimitCount> boosts
		{
			get { return this._boosts; }
		}

		[ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
