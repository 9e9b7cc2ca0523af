/*
 * A flat protobuf-net message of five required 32-bit integers, vip_level, vip_point, state,
 * left_time and activate_time, under tags 1 to 5.
 */
using System;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CVipInfo")]
	public class S2CVipInfo : IExtensible
	{

		private int _vip_level;
		private int _vip_point;
		private int _state;
		private int _left_time;
		private int _activate_time;
		/// <summary>
		/// Holds fields with tags this class does not know, so they survive a read and a re-write.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;


		/// <summary>
		/// All five fields are required, so each is written even when 0, and the class uses no
		/// DefaultValue attributes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"vip_level", DataFormat = DataFormat.TwosComplement)]
		public int vip_level
		{
			get { return _vip_level; }
			set { _vip_level = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"vip_point", DataFormat = DataFormat.TwosComplement)]
		public int vip_point
		{
			get { return _vip_point; }
			set { _vip_point = value; }
		}

		[ProtoMember(3, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}

		[ProtoMember(4, IsRequired = true, Name = @"left_time", DataFormat = DataFormat.TwosComplement)]
		public int left_time
		{
			get { return _left_time; }
			set { _left_time = value; }
		}

		[ProtoMember(5, IsRequired = true, Name = @"activate_time", DataFormat = DataFormat.TwosComplement)]
		public int activate_time
		{
			get { return _activate_time; }
			set { _activate_time = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
