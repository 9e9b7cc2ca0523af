/// <summary>
/// Row ids of config tables that the code names.
/// </summary>
public static class Constants
{
	// EggConfig rows
	public enum GaChaEggConfig
	{
		_boxLimieLevel = 3,
	}
}
