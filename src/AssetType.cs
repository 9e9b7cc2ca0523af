/// <summary>
/// Ids of fixed assets that the code loads by name: the missile and energy sounds of the queue list
/// (FunctionSound ids) and the pirate's resource type.
/// </summary>
public enum AssetType
{
	UI_Missile = 1,
	UI_Energy,
	PIRATE,
}
