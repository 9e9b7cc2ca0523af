/*
 * A protobuf-net message for one blocked entry: required roleId, name, avatar and power, plus
 * optional allianceTag and avatarCustom that default to empty strings. Names here are camelCase,
 * where S2CFriendApply uses alliance_Tag, so code that copies between the two must use each type's
 * own property names.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CFriendBlock")]
	public class S2CFriendBlock : IExtensible
	{

		private long _roleId;
		private string _name;
		/// <summary>
		/// Starts empty to agree with its DefaultValue(""), so an empty tag is omitted on write and
		/// an absent one reads back empty.
		/// </summary>
		private string _allianceTag = string.Empty;
		private string _avatar;
		private int _power;
		private string _avatarCustom = string.Empty;
		private ProtoBuf.IExtension extensionObject;


		[ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
		public long roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		[DefaultValue(""), ProtoMember(3, IsRequired = false, Name = @"allianceTag", DataFormat = DataFormat.Default)]
		public string allianceTag
		{
			get { return _allianceTag; }
			set { _allianceTag = value; }
		}

		[ProtoMember(4, IsRequired = true, Name = @"avatar", DataFormat = DataFormat.Default)]
		public string avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}

		/// <summary>
		/// power is an int here while S2CAllianceStatistics carries power as a long, so a long
		/// above int.MaxValue cannot be stored here without overflow.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return _power; }
			set { _power = value; }
		}

		[DefaultValue(""), ProtoMember(6, IsRequired = false, Name = @"avatarCustom", DataFormat = DataFormat.Default)]
		public string avatarCustom
		{
			get { return _avatarCustom; }
			set { _avatarCustom = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
