/*
 * A protobuf-net message with a required can_deliver flag and PBRewardList, plus two optional int
 * fields, lef_time and start_time, that default to 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2COnlineRewardInfo")]
	public class S2COnlineRewardInfo : IExtensible
	{

		private bool _can_deliver;
		private int _lef_time;
		/// <summary>
		/// Required but not initialized, so a new instance has null rewards until assigned.
		/// </summary>
		private PBRewardList _rewards;
		private int _start_time;
		private ProtoBuf.IExtension extensionObject;


		[ProtoMember(1, IsRequired = true, Name = @"can_deliver", DataFormat = DataFormat.Default)]
		public bool can_deliver
		{
			get { return _can_deliver; }
			set { _can_deliver = value; }
		}

		/// <summary>
		/// Optional with default 0: a 0 value is not sent, and a reader without tag 2 keeps 0, so 0
		/// and absent look alike; the same holds for start_time.
		/// </summary>
		[DefaultValue(default(int)), ProtoMember(2, IsRequired = false, Name = @"lef_time", DataFormat = DataFormat.TwosComplement)]
		public int lef_time
		{
			get { return _lef_time; }
			set { _lef_time = value; }
		}

		[ProtoMember(3, IsRequired = true, Name = @"rewards", DataFormat = DataFormat.Default)]
		public PBRewardList rewards
		{
			get { return _rewards; }
			set { _rewards = value; }
		}

		[DefaultValue(default(int)), ProtoMember(4, IsRequired = false, Name = @"start_time", DataFormat = DataFormat.TwosComplement)]
		public int start_time
		{
			get { return _start_time; }
			set { _start_time = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
