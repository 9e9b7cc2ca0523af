/*
 * Carries a single repeated list of PBChargeActivity under tag 1. The list is created with the
 * object, so callers can iterate it without a null check even when nothing was received.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[Serializable, ProtoContract(Name = @"S2CGetChargeActivities")]
	public class S2CGetChargeActivities : IExtensible
	{
		private ProtoBuf.IExtension extensionObject;


		private readonly List<PBChargeActivity> _charge_activities = new List<PBChargeActivity>();
		[ProtoMember(1, Name = @"charge_activities", DataFormat = DataFormat.Default)]
		public List<PBChargeActivity> charge_activities
		{
			get { return this._charge_activities; }
		}


		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
