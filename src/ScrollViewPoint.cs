/*
 * Plain data record with two int links that default to -1, their angles, a position, a scale and a
 * depth.
 */
using UnityEngine;

public class ScrollViewPoint {
    public int next = -1;
    public int top = -1;
    public float nextAngle = 0;
    public float topAngle = 0;
    public Vector3 point = Vector3.zero;
    public Vector3 Scale = new Vector3(1, 1, 1);
    public int depth = 0;
}
