/*
 * Pairs a required integer msg_id under tag 1 with a repeated list of string parameters under tag
 * 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CMessage")]
	public class S2CMessage : IExtensible
	{

		private int _msg_id;
		private ProtoBuf.IExtension extensionObject;


		/// <summary>
		/// Repeated strings keep their order through serialization, so the item sent at index 0 is
		/// the item received at index 0.
		/// </summary>
		private readonly List<string> _msg_params = new List<string>();
		[ProtoMember(2, Name = @"msg_params", DataFormat = DataFormat.Default)]
		public List<string> msg_params
		{
			get { return this._msg_params; }
		}

		[ProtoMember(1, IsRequired = true, Name = @"msg_id", DataFormat = DataFormat.TwosComplement)]
		public int msg_id
		{
			get { return _msg_id; }
			set { _msg_id = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
