/*
 * Holds the settings and runtime playback flags of one animation resource as public fields, with
 * no behavior; nothing in this class reads or writes them.
 */
using UnityEngine;

public class AnimationResItem {
    public int Id;
    public EAnimTriggerCondition ETriggerCondition;
    public int AnimationType;
    public UIAnimationCtrl AnimCtrl;
    public ParticleSystem ParticleSys;
    public JudgeJfInView JudgeInView;
    public int Depth;

    public string LoacalScale;
    public string LoacalPosition;
    public float PlayMaxCount;
    public float PlayMinCount;
    public float StopMaxTime;
    public float StopMinTime;
    public string Res;

    /// <summary>
    /// Runtime state, kept apart from the configured values above.
    /// </summary>
    public bool Playing;
    public float TotalTime;
    public float CurrTime;

    public bool IsPlay1Frame;
    public bool IsPlay1Frameing;
    public bool StopedActive;
}
