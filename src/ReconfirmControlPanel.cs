/*
 * Shows and toggles a two-state switch stored in role data entry 209. OnEnable subscribes Init to
 * RoleDataUpdateTo and runs it. curPushState remembers the last value shown, so a repeated Init
 * with an unchanged value snaps the knob instead of replaying the slide. OnClickChange opens a
 * loading overlay, which Init closes, and sends the opposite of curPushState.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 战斗音乐的提示
/// </summary>
public class ReconfirmControlPanel : ComponentBase
{
    public UILabel StateLabal;//状态的文字描述
    public GameObject StateFlag;//状态的标明物体
    public UISprite StateBgSpr;//背景状态
    /// <summary>
    /// Starts at 0, so a first Init that reads 0 takes the unchanged branch and leaves isFirst
    /// true. A first read of 2 takes the isFirst branch instead.
    /// </summary>
    private int curPushState;//解决第一次朝向问题
    private int pushTypeId = 209;//ConstPushType.Activity音效
    private bool isFirst = true;


    void Start()
    {
    }

    void OnEnable()
    {
        Game.Instance.RoleDataUpdateTo +=Init ;
        Init();
    }

    void OnDisable()
    {
        Game.Instance.RoleDataUpdateTo -=Init;
    }


    private void Init()
    {
        LittleLoading.Close();
        pushTypeId = 209;
        // Only 0 and 2 are handled; any other value leaves curPushState, the flag and the UI as
        // they were.
        var _pushState = (int)Game.Instance.RoleData[pushTypeId];
        if (_pushState == 0)
        {

            StateLabal.text = ExlDataMgr.GetText(2000117);
            if (_pushState == curPushState)
            {
                StateFlag.transform.localPosition = new Vector3(-60, 0, 0);
            }
            else
            {
                if (isFirst)
                {
                    StateFlag.transform.localPosition = new Vector3(-60, 0, 0);
                    isFirst = false;
                }
                else
                {
                    // Snapping to the start point before the tween makes the slide begin at x 0
                    // wherever the knob was.
                    StateFlag.transform.localPosition = new Vector3(0, 0, 0);
                    TweenPosition titleBt1ove = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                    titleBt1ove.from = new Vector3(0, 0, 0);
                    titleBt1ove.to = new Vector3(-60, 0, 0);
                    titleBt1ove.style = UITweener.Style.Once;
                }
                curPushState = _pushState;

            }

            StateBgSpr.spriteName = "TY_shurukuang2";
            Game.Instance.IsShowBattaleTip = false;
        }
        else if (_pushState == 2)
        {
            StateLabal.text = ExlDataMgr.GetText(2000118);
            if (_pushState == curPushState)
            {
                StateFlag.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                if (isFirst)
                {
                    StateFlag.transform.localPosition = new Vector3(0, 0, 0);
                    isFirst = false;
                }
                else
                {
                    StateFlag.transform.localPosition = new Vector3(-60, 0, 0);
                    TweenPosition titleBt1ove = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                    titleBt1ove.from = new Vector3(-60, 0, 0);
                    titleBt1ove.to = new Vector3(0, 0, 0);
                    titleBt1ove.style = UITweener.Style.Once;
                }
                curPushState = _pushState;
            }
            StateBgSpr.spriteName = "TY_kaiguan";
            Game.Instance.IsShowBattaleTip = true;
        }
    }

    /// <summary>
    /// 状态切换的点击
    /// </summary>
    public void OnClickChange()
    {
        
        LittleLoading.Open(10);
        // The sent value is based on curPushState, the value last displayed, not on a fresh
        // role-data read.
        if (curPushState == 0)
        {
            GameSendMsg.C2SPushNotification(pushTypeId,2,false);
        }
        else if (curPushState == 2)
        {
            GameSendMsg.C2SPushNotification(pushTypeId,0,false);
        }
    }
}
