/*
 * Serializable pair of a life value and a UIAnimationCtrl reference.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayRoleLifeAnim
{
    public float Life;
    public UIAnimationCtrl AnimationCtrl;
}
