/*
 * Holds a float time and an int index, set together by Init after the empty constructor.
 */
using UnityEngine;

public class AllBuffTimes
{
    //出现全局BUFF时间
    public float distanceTime;
    //第几间全局BUFF
    public int allBuffIndex;

    public AllBuffTimes()
    {
    }

    public void Init(float DistanceStarTime, int AllBuffIndex)
    {
        distanceTime = DistanceStarTime;
        allBuffIndex = AllBuffIndex;
    }
}
