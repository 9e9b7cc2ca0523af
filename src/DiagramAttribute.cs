/// <summary>
/// Attribute counts of the attribute diagram.
/// </summary>
public enum DiagramAttribute
{
	totalcount = 6,
}
