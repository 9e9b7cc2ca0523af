/// <summary>
/// Ids of fixed assets that the code loads by name: the missile and energy sounds of the queue list
/// (FunctionSound ids) and the pirate's resource type, 11 (RssType.Pirate), the PBRss.type that
/// WorldArmSendFormationUI sends a pirate attack to.
/// </summary>
public enum AssetType
{
	UI_Missile = 1,
	UI_Energy,
	PIRATE = 11,
}
