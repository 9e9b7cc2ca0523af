/*
 * Reports the result of a fuse step as five optional fields. They are a bool result, a buildId,
 * two member ids and a nested PBPeculiarMemberInfo. Scalars are omitted when equal to their
 * defaults, and upMemberInfo stays null unless tag 5 arrives.
 */
using System;
using System.ComponentModel;
using global::ProtoBuf;

namespace net_pb {
	[Serializable, ProtoContract(Name=@"S2CPeculiarMemberFuse")]
	public class S2CPeculiarMemberFuse : global::ProtoBuf.IExtensible {

		public S2CPeculiarMemberFuse() {}

		#region Fields
		/// <summary>
		/// The bool is encoded as a varint of 0 or 1. false is the default and is not written, so a
		/// missing tag 1 reads as false.
		/// </summary>
		private bool _integResult = default(bool);
		[ProtoMember(1, IsRequired = false, Name=@"integResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool integResult {
			get { return _integResult; }
			set { _integResult = value; }
		}
		/// <summary>
		/// buildId is an int defaulting to 0.
		/// </summary>
		private int _buildId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int buildId {
			get { return _buildId; }
			set { _buildId = value; }
		}
		/// <summary>
		/// upMemberId and downMemberId are separate ints, tags 3 and 4. Only the up side has a
		/// matching nested info object.
		/// </summary>
		private int _upMemberId = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"upMemberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int upMemberId {
			get { return _upMemberId; }
			set { _upMemberId = value; }
		}
		private int _downMemberId = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"downMemberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int downMemberId {
			get { return _downMemberId; }
			set { _downMemberId = value; }
		}
		/// <summary>
		/// This field is null by default. Callers should check it even when integResult is true,
		/// because this class does not tie the two together.
		/// </summary>
		private PBPeculiarMemberInfo _upMemberInfo = null;
		[ProtoMember(5, IsRequired = false, Name=@"upMemberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public PBPeculiarMemberInfo upMemberInfo {
			get { return _upMemberInfo; }
			set { _upMemberInfo = value; }
		}
		private IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion

	}
}
