/// <summary>
/// Attribute value bounds of the attribute diagram.
/// </summary>
public enum AttributeValue
{
	AttributeMaxTotal = 100,
}
