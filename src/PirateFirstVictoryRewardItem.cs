/// <summary>
/// First-victory reward slot of the pirate window: an item icon with its count, shown as TaskGetItem shows it.
/// </summary>
public class PirateFirstVictoryRewardItem : TaskGetItem
{
}
