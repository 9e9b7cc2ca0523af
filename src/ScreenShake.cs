/// <summary>
/// Shakes the camera object it sits on (battle scene, OpenShake) with a shake curve, as GameObjectShake does.
/// </summary>
public class ScreenShake : GameObjectShake
{
}
