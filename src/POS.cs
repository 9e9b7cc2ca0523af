/// <summary>
/// A fighter's place in a battle (PlayerCtrl.Pos): three places and the escort (JY) on the left
/// top side and on the right bottom side.
/// </summary>
public enum POS
{
	LEFT_TOP_1,
	LEFT_TOP_2,
	LEFT_TOP_3,
	LEFT_TOP_JY,
	RIGHT_BOTTOM_1,
	RIGHT_BOTTOM_2,
	RIGHT_BOTTOM_3,
	RIGHT_BOTTOM_JY,
}
