/*
 * Moves one spawned ship copy along a two-point path. Init places the object at the first waypoint
 * and keeps the second as its target. BeginMove, started by WarShipAnim's Update, runs position
 * and scale tweens, and the position tween's finish message destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
public class WarShipAnimControl : MonoBehaviour {
	
	public float Speed;

	public Vector3 Scale;

	public Vector3 Rotation;

	public Vector3 Position;

	public int Type;
	//运动轨迹点
	public Vector3 FromPos = Vector3.zero;

	public Vector3 ToPos = Vector3.zero;
	void Start () {
		
	}

	public void Init(List<AnimItemPlane> animItemList)
	{
		if (animItemList == null || animItemList.Count <= 0) return;
		// A waypoint list of any other length leaves the object and these fields unchanged.
		if (animItemList.Count == 2)
		{	
			this.gameObject.transform.localPosition = animItemList[0].Position;
			this.gameObject.transform.localScale = animItemList[0].Scale;
			this.gameObject.transform.localEulerAngles = animItemList[0].Rotation;

			FromPos = animItemList[0].Position;
			ToPos = animItemList[1].Position;
			Speed = animItemList[0].Speed;
			Scale = animItemList[1].Scale;
		}
	}

	public void BeginMove()
	{
		float duration = 0f;
        if (Speed != 0)
        {
            // Example: a distance of 500 at Speed 100 gives 5 seconds; Speed 0 leaves the duration
            // at 0.
            duration = FMath.GetDis2DXY(FromPos, ToPos) / Speed;
        }
        

        //Move
        TweenPosition tp = UITweener.Begin<TweenPosition>(this.gameObject);
        tp.enabled = true;
        tp.from = FromPos;
        tp.to = ToPos;
        tp.duration = duration;
        tp.eventReceiver = this.gameObject;
        tp.callWhenFinished = "TweenPosCallWhenFinished";
        tp.ResetToBeginning();
        
        TweenScale ts = UITweener.Begin<TweenScale>(this.gameObject);
        ts.enabled = true;
        ts.from = this.gameObject.transform.localScale;
        ts.to = Scale;
        ts.duration = duration;
        ts.callWhenFinished = string.Empty;
        ts.ResetToBeginning();
        ts.eventReceiver = null;
        //角度
		this.gameObject.transform.localEulerAngles = Rotation;
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Receives the position tween's finish message through eventReceiver; destroying the object
	/// ends this copy.
	/// </summary>
	void TweenPosCallWhenFinished()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
}
