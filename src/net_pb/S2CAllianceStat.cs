/*
 * Carries two repeated fields for protobuf-net: a list of PBRoleData under tag 1 and a list of
 * PBIntKeyValue under tag 2. Fields with tags it does not know are kept in an extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CAllianceStat")]
	public class S2CAllianceStat : IExtensible
	{
		private ProtoBuf.IExtension extensionObject;


		/// <summary>
		/// Get-only and created up front, so the list is never null and protobuf-net fills it in
		/// place while reading; an empty list writes nothing.
		/// </summary>
		private readonly List<PBRoleData> _stats = new List<PBRoleData>();
		[ProtoMember(1, Name = @"stats", DataFormat = DataFormat.Default)]
		public List<PBRoleData> stats
		{
			get { return this._stats; }
		}


		private readonly List<PBIntKeyValue> _rankings = new List<PBIntKeyValue>();
		[ProtoMember(2, Name = @"rankings", DataFormat = DataFormat.Default)]
		public List<PBIntKeyValue> rankings
		{
			get { return this._rankings; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
