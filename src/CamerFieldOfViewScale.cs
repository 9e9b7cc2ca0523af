using UnityEngine;

/// <summary>
/// Moves the field of view of the camera it sits on from one angle to another over _Duration seconds
/// (the battle camera's opening zoom, BattleSceneCtl.BeginBattleCallBack).
/// </summary>
public class CamerFieldOfViewScale : MonoBehaviour
{
    public float _From = 60f;
    public float _Duration = 1f;

    private Camera cam;
    private float from;
    private float to;
    private float startTime;
    private bool playing;

    public void Begin(float fromView, float toView)
    {
        cam = GetComponent<Camera>();
        from = fromView;
        to = toView;
        startTime = Time.time;
        playing = cam != null;
        if (playing)
        {
            cam.fieldOfView = from;
        }
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        float t = _Duration > 0f ? Mathf.Clamp01((Time.time - startTime) / _Duration) : 1f;
        cam.fieldOfView = Mathf.Lerp(from, to, t);
        playing = t < 1f;
    }
}
