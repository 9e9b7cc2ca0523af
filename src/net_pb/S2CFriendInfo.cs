/*
 * A protobuf-net message for one friend entry, listed in S2CFriend under tag 1. Six fields are
 * required and written on every serialize. alliance_Tag and avatarCustom are optional strings that
 * start empty to match their DefaultValue attributes, so empty values are not sent.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CFriendInfo")]
	public class S2CFriendInfo : IExtensible
	{
		private long _role_id;
		/// <summary>
		/// name and avatar have no initializer and stay null on a new instance until set.
		/// </summary>
		private string _name;
		private string _alliance_Tag = string.Empty;
		private int _vip_level;
		private int _power;
		private string _avatar;
		private bool _online;
		private string _avatarCustom = string.Empty;
		private ProtoBuf.IExtension extensionObject;


		/// <summary>
		/// Tags 1 to 8 follow declaration order here; a new field needs a tag not already used in
		/// this message.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
		public long role_id
		{
			get { return _role_id; }
			set { _role_id = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		[DefaultValue(""), ProtoMember(3, IsRequired = false, Name = @"alliance_Tag", DataFormat = DataFormat.Default)]
		public string alliance_Tag
		{
			get { return _alliance_Tag; }
			set { _alliance_Tag = value; }
		}

		[ProtoMember(4, IsRequired = true, Name = @"vip_level", DataFormat = DataFormat.TwosComplement)]
		public int vip_level
		{
			get { return _vip_level; }
			set { _vip_level = value; }
		}

		[ProtoMember(5, IsRequired = true, Name = @"power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return _power; }
			set { _power = value; }
		}

		[ProtoMember(6, IsRequired = true, Name = @"avatar", DataFormat = DataFormat.Default)]
		public string avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}

		/// <summary>
		/// The bool is sent as a varint of 0 or 1; because it is required, false is still written.
		/// </summary>
		[ProtoMember(7, IsRequired = true, Name = @"online", DataFormat = DataFormat.Default)]
		public bool online
		{
			get { return _online; }
			set { _online = value; }
		}

		[DefaultValue(""), ProtoMember(8, IsRequired = false, Name = @"avatarCustom", DataFormat = DataFormat.Default)]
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
