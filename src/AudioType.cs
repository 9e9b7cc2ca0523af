/// <summary>
/// What a sound belongs to (AutoAudioClip.audioType): Effect and Plane sounds get their clip loaded
/// up front, UI sounds play on click.
/// </summary>
public enum AudioType
{
	UIControll,
	Effect,
	Plane,
}
