/*
 * Adds up frame time and, once more than refreshTime has passed, hands the whole accumulated
 * interval to AddDeltaTime on each listed MatControl, then resets the total.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MatCtlManager : MonoBehaviour
{
    private float currentTime;
    public List<MatControl> matCtlList = new List<MatControl>();
    public float refreshTime = 0.1f;
    void Update()
    {
        currentTime += Time.deltaTime;
        if (currentTime > refreshTime)
        {
            if (matCtlList == null || matCtlList.Count < 1)
                return;
            for (int i = 0; i < matCtlList.Count; i++)
            {
                matCtlList[i].AddDeltaTime(currentTime);
            }
            currentTime = 0;
        }
    }
}
