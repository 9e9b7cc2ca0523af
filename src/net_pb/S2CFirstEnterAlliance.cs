/*
 * Holds an optional alliance name and tag as strings plus an optional nested PBReward, serialized
 * by protobuf-net under tags 1 to 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CFirstEnterAlliance")]
	public class S2CFirstEnterAlliance : IExtensible
	{

		private string _alliance_name = string.Empty;
		private string _alliance_tag = string.Empty;
		private PBReward _reward;
		private ProtoBuf.IExtension extensionObject;


		public S2CFirstEnterAlliance()

		{
		}

		[DefaultValue(""), ProtoMember(1, IsRequired = false, Name = @"alliance_name", DataFormat = DataFormat.Default)]
		public string alliance_name
		{
			get { return _alliance_name; }
			set { _alliance_name = value; }
		}

		[DefaultValue(""), ProtoMember(2, IsRequired = false, Name = @"alliance_tag", DataFormat = DataFormat.Default)]
		public string alliance_tag
		{
			get { return _alliance_tag; }
			set { _alliance_tag = value; }
		}

		/// <summary>
		/// reward starts null and DefaultValue(null) matches that, so a null reward is not written
		/// and an absent tag 3 reads back as null.
		/// </summary>
		[DefaultValue(null), ProtoMember(3, IsRequired = false, Name = @"reward", DataFormat = DataFormat.Default)]
		public PBReward reward
		{
			get { return _reward; }
			set { _reward = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
