/*
 * A flat protobuf-net message of four optional integer fields, three 64-bit and one 32-bit, each
 * read and written through a plain property over its backing field.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CAllianceStatistics")]
	public class S2CAllianceStatistics : IExtensible
	{

		private long _alliance_id;
		private long _role_id;
		private long _power;
		private int _kills;
		private ProtoBuf.IExtension extensionObject;


		public S2CAllianceStatistics()

		{
		}

		/// <summary>
		/// Optional with DefaultValue 0, so a value of 0 is left off the wire, and a reader that
		/// gets no tag 1 keeps 0; a sent 0 and an absent field look the same.
		/// </summary>
		[DefaultValue(0L), ProtoMember(1, IsRequired = false, Name = @"alliance_id", DataFormat = DataFormat.TwosComplement)]
		public long alliance_id
		{
			get { return _alliance_id; }
			set { _alliance_id = value; }
		}

		[DefaultValue(0L), ProtoMember(2, IsRequired = false, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
		public long role_id
		{
			get { return _role_id; }
			set { _role_id = value; }
		}
		[DefaultValue(0L), ProtoMember(3, IsRequired = false, Name = @"power", DataFormat = DataFormat.TwosComplement)]
		public long power
		{
			get { return _power; }
			set { _power = value; }
		}

		/// <summary>
		/// TwosComplement writes plain varints, so a negative kills value costs ten bytes on the
		/// wire.
		/// </summary>
		[DefaultValue(0), ProtoMember(4, IsRequired = false, Name = @"kills", DataFormat = DataFormat.TwosComplement)]
		public int kills
		{
			get { return _kills; }
			set { _kills = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
