/*
 * A protobuf-net message with three required fields, invite_id, name and avatar, and three
 * optional ones, alliance_Tag, user_id and avatarCustom.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CFriendApply")]
	public class S2CFriendApply : IExtensible
	{

		private long _invite_id;
		private string _name;
		private string _avatar;
		private long _user_id;
		/// <summary>
		/// Initializers of string.Empty match the DefaultValue("") attributes, so these two strings
		/// are empty rather than null when not sent.
		/// </summary>
		private string _alliance_Tag = string.Empty;
		private string _avatarCustom = string.Empty;
		private ProtoBuf.IExtension extensionObject;


		[ProtoMember(1, IsRequired = true, Name = @"invite_id", DataFormat = DataFormat.TwosComplement)]
		public long invite_id
		{
			get { return _invite_id; }
			set { _invite_id = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Properties are declared out of tag order, with avatar at tag 4 after alliance_Tag at tag
		/// 3; only the tag number fixes a field's identity on the wire.
		/// </summary>
		[DefaultValue(""), ProtoMember(3, IsRequired = false, Name = @"alliance_Tag", DataFormat = DataFormat.Default)]
		public string alliance_Tag
		{
			get { return _alliance_Tag; }
			set { _alliance_Tag = value; }
		}

		[ProtoMember(4, IsRequired = true, Name = @"avatar", DataFormat = DataFormat.Default)]
		public string avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}

		/// <summary>
		/// user_id is optional with default 0, so an id of 0 is not sent and a reader cannot tell
		/// it from a missing one.
		/// </summary>
		[DefaultValue(default(long)), ProtoMember(5, IsRequired = false, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
		public long user_id
		{
			get { return _user_id; }
			set { _user_id = value; }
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
