/*
 * One bookmark entry as a protobuf-net message: four required fields, including a nested PBPoint,
 * and an optional time that defaults to 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CBookMarkInfo")]
	public class S2CBookMarkInfo : IExtensible
	{

		private int _id;
		/// <summary>
		/// name and point have no initializer, so they stay null on a new instance until assigned.
		/// </summary>
		private string _name;
		private int _type;
		private PBPoint _point;
		private int _time;
		private ProtoBuf.IExtension extensionObject;


		public S2CBookMarkInfo()

		{
		}
		/// <summary>
		/// IsRequired makes the serializer write id, name, type and point every time, even when
		/// they hold default values.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		[ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// DataFormat.Default on a message type writes point as a length-prefixed nested PBPoint.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"point", DataFormat = DataFormat.Default)]
		public PBPoint point
		{
			get { return _point; }
			set { _point = value; }
		}

		[DefaultValue(default(int)), ProtoMember(5, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
