/*
 * Asset that stores one animation curve, editable and shareable between objects.
 */
using UnityEngine;

public class AnimationCurveAsset: ScriptableObject {
    public AnimationCurve Curve;
}
