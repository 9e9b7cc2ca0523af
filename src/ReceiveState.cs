/// <summary>
/// State of a pay-activity reward (PBPromotePayReward.state): not reached, can be taken, taken.
/// </summary>
public enum ReceiveState
{
	RSCannotReveive = 0,
	RSCanReveive,
	RSAlreadyReveive,
}
