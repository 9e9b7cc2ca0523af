/// <summary>
/// Operation types of the GiftPush table (OperationType).
/// </summary>
public enum GiftOpertionEnum
{
}
