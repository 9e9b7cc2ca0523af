/// <summary>
/// Styles of the attribute diagram.
/// </summary>
public enum UpCvViewType
{
	FirstViewStyle = 0,
}
