using UnityEngine;

/// <summary>
/// Shakes the object it sits on: Shake_bw loads a shake curve (an AnimationCurveAsset under ShakeAsset/...)
/// and offsets the local position by the curve's value over its keys' time; IsShake stops it, SetInitData puts
/// the object back where it stood.
/// </summary>
public class GameObjectShake : MonoBehaviour
{
    public bool IsShake;

    private AnimationCurve curve;
    private float startTime;
    private float length;
    private bool hasInit;
    private Vector3 initPosition;

    public void SetInitData()
    {
        if (hasInit)
        {
            transform.localPosition = initPosition;
        }
    }

    public void Shake_bw(string shakeAsset)
    {
        AnimationCurveAsset asset = Resources.Load(shakeAsset, typeof(AnimationCurveAsset)) as AnimationCurveAsset;
        if (asset == null || asset.Curve == null)
        {
            GameDebug.Log("shake asset not found: " + shakeAsset);
            return;
        }
        if (!hasInit)
        {
            initPosition = transform.localPosition;
            hasInit = true;
        }
        curve = asset.Curve;
        Keyframe[] keys = curve.keys;
        length = keys.Length > 0 ? keys[keys.Length - 1].time : 0f;
        startTime = Time.time;
        IsShake = true;
    }

    void Update()
    {
        if (!IsShake || curve == null)
        {
            return;
        }
        float t = Time.time - startTime;
        if (t > length)
        {
            IsShake = false;
            SetInitData();
            return;
        }
        float offset = curve.Evaluate(t);
        transform.localPosition = new Vector3(initPosition.x + offset, initPosition.y + offset, initPosition.z);
    }
}
