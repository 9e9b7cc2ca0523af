/*
 * Plain data holder for one march leg: a 2D start point, an end point and a time value.
 */
using UnityEngine;

public class WorldMarchItemNode  {
    public Vector2 from;
    public Vector2 to;
    public float time;

    public WorldMarchItemNode(Vector2 from, Vector2 to, float t)
    {
        this.from = from;
        this.to = to;
        this.time = t;
    }
    public WorldMarchItemNode()
    {
    }
}
