/// <summary>
/// Plain data holder: integer x, y and ro, and a res string.
/// </summary>
public class WorldLandObjStruct
{
	public int x;

	public int y;

	public int ro;

	public string res;
}
