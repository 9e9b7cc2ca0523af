/// <summary>
/// Resource target types of the GiftPush table (TargetType; 0 planes, 1 carriers and 5 equipment
/// are used by number).
/// </summary>
public enum GiftPushEnum
{
	Silver = 2,
	Wood = 3,
	Oil = 4,
	Air = 6,
}
