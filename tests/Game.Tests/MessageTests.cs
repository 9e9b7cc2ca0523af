/*
 * Round-trips an avatar message through a memory stream, checking that set fields survive and an
 * unset string reads back empty.
 */
using System.IO;
using Xunit;

public class MessageTests
{
	[Fact]
	public void AvatarRoundTripsAndMissingStringsReadBackEmpty()
	{
		net_pb.PBRoleAvatar sent = new net_pb.PBRoleAvatar { roleId = 42, avatar = "head_3" };
		MemoryStream stream = new MemoryStream();
		ProtoBuf.Serializer.Serialize(stream, sent);
		stream.Position = 0;
		net_pb.PBRoleAvatar read = ProtoBuf.Serializer.Deserialize<net_pb.PBRoleAvatar>(stream);
		Assert.Equal(42L, read.roleId);
		Assert.Equal("head_3", read.avatar);
		Assert.Equal("", read.avatarCustom);
	}
}
