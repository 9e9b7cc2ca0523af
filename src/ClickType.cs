/// <summary>
/// Whose alliance AllianceInformation shows (0 is the player's own).
/// </summary>
public static class ClickType
{
	public const int OtherInfo = 1;
}
