/*
 * Plain data holders with no behaviour: AnimItemPlane carries a speed and transform values, and
 * AnimPointPlane carries a transform plus plane level, count, resource id and a ResourceMgr
 * reference.
 */
using UnityEngine;

/// <summary>
/// 动画节点
/// </summary>
public class AnimItemPlane
{
    public float Speed;
    public Vector3 Scale;
    public Vector3 Rotation;
    public Vector3 Position;
    public int Type;
}
/// <summary>
/// 机库锚点
/// </summary>
public class AnimPointPlane
{
    public int Type;
    public Vector3 Position;
    public Vector3 Scale;
    public Vector3 Rotation;
    public int PlaneLv;
    public int PlaneNum;
    public int Res;
    public ResourceMgr ResMgr;

}
