/*
 * Samples this object's local position every frame and switches the world UI view through
 * WorldUIMain. Any movement while pressed leaves the world UI view. Once one second of real time
 * has passed since a release, the world UI view returns in two cases: when the object stops, or
 * when it moves slower than ShowViewSpeed units per second. The static ShowView flag records which
 * state is current, so other classes can call WorldHideView too. Neither switch acts while
 * ShowMoreworldLand is set.
 */
using UnityEngine;

public class WorldViewChange : MonoBehaviour {

    private bool Down = false;
    private bool JudgeSpeed = false;
    private float OldPositionX; 
    private float OldPositionY;
    private float PositionX;
    private float PositionY;
    private float CountDown;
    /// <summary>
    /// Pixels per second; slower frames after the release delay count as stopped.
    /// </summary>
    private int ShowViewSpeed = 100;
    public static bool ShowView = false;
    void Start () 
    {
        ShowView = false;
        Down = false;
        JudgeSpeed = false;  //是否判断松开的瞬间是否速度大于规定值
	}

    void OnPress(bool down)
    {
        Down = down;
        JudgeSpeed = false;
        // Sampling here makes the next Update's JudgeChangeView compare against the position at
        // the moment of the press.
        OldPositionX = PositionX;
        OldPositionY = PositionY;
        PositionX = gameObject.transform.localPosition.x;
        PositionY = gameObject.transform.localPosition.y;
       
        if (!down)
        {
            CountDown = 1;       // 松开1秒内判断速度大小
        }
        
    }

	void Update () {
        JudgeChangeView();

        if (!Down && CountDown > 0)
        {
            // The delay counts down on RealTime.deltaTime. JudgeSpeed turns on when it reaches
            // zero and stays on until the next press clears it.
            CountDown -= RealTime.deltaTime;
            if (CountDown <= 0)
            {
                JudgeSpeed = true;
            }
        }
	}

    private void JudgeChangeView()
    {
        OldPositionX = PositionX;
        OldPositionY = PositionY;
        PositionX = gameObject.transform.localPosition.x;
        PositionY = gameObject.transform.localPosition.y;
        
        if (OldPositionX != PositionX || PositionY != OldPositionY)  // 发生了移动
        {
            if (Down)
            {
                WorldShowView();
            }
            if (JudgeSpeed)
            {
                JudgeViewBySpeed();
            }
        }
        else if (!Down && JudgeSpeed)
        {
            WorldHideView();
        }
        
    }

    private void JudgeViewBySpeed()
    {
        // The speed is one frame's displacement over Time.deltaTime. For example, 1 unit in a 0.02
        // s frame gives 50, which is below 100, so the view is hidden. A zero deltaTime skips the
        // test.
        float _dis = Mathf.Sqrt((OldPositionX - PositionX) * (OldPositionX - PositionX) + (OldPositionY - PositionY) * (OldPositionY - PositionY));
        if (Time.deltaTime != 0)
        {
            float _speed = _dis / Time.deltaTime;
            if (_speed < ShowViewSpeed)
            {
                WorldHideView();
            }
        }
    }

    private void WorldShowView()
    {
        if (WorldUIMain.Instance.ShowMoreworldLand)
        {
            return;
        }

        // ShowView makes this run only once per drag even though it is reached on every moving
        // frame. ChangeView is called only when isWorldUIView is still in the state being left.
        if (ShowView)
        {
            return;
        }
        ShowView = true;
        if (WorldUIMain.Instance.isWorldUIView)
        {
            WorldUIMain.Instance.ChangeView();
        }
    }

    public static void WorldHideView()
    {
        if (WorldUIMain.Instance.ShowMoreworldLand)
        {
            return;
        }

        if (!ShowView)
        {
            return;
        }
        ShowView = false;
        if (!WorldUIMain.Instance.isWorldUIView)
        {
            WorldUIMain.Instance.ChangeView();
        }
        
    }


}
