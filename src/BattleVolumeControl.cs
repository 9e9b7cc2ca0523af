/*
 * Shows and toggles a two-state switch stored in role data entry 208. On enable it subscribes Init
 * to RoleDataUpdateTo and runs it once. Init reads the stored value (0 or 2) and sets the label,
 * the knob position, the background sprite and the global IsShowBattaleTip flag from it.
 * OnClickChange opens a loading overlay and sends the opposite value; Init closes that overlay, so
 * it stays up until the next role-data update runs Init.
 */
using net_pb;
using UnityEngine;

/// <summary>
/// 战斗音乐的提示
/// </summary>
public class BattleVolumeControl : ComponentBase
{
    public UILabel StateLabal;//状态的文字描述
    public GameObject StateFlag;//状态的标明物体
    public UISprite StateBgSpr;//背景状态
    private int pushTypeId = 208;//音效
    private int pushState = -1;
    /// <summary>
    /// The first Init places the knob directly, and later calls animate it, so opening the panel
    /// does not play a slide.
    /// </summary>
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
        // The id is reset before each read, so the field always holds 208 when OnClickChange sends
        // it.
        pushTypeId = 208;
        pushState = (int)Game.Instance.RoleData[pushTypeId];
        if (pushState == 0)
        {
            StateLabal.text = ExlDataMgr.GetText(2000117);
            if (isFirst)
            {
                StateFlag.transform.localPosition = new Vector3(-60, 0, 0);
                isFirst = false;
            }
            else
            {
                // Begin targets zero, but from and to are overwritten right after, so the knob
                // slides from x 0 to -60 over 0.1 s, the position used for state 0.
                TweenPosition titleBt1ove = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                titleBt1ove.from = new Vector3(0, 0, 0);
                titleBt1ove.to = new Vector3(-60, 0, 0);
                titleBt1ove.style = UITweener.Style.Once;
            }

            StateBgSpr.spriteName = "TY_shurukuang2";
            Game.Instance.IsShowBattaleTip = false;
        }
        else if (pushState == 2)
        {
            StateLabal.text = ExlDataMgr.GetText(2000118);
            if (isFirst)
            {
                StateFlag.transform.localPosition = new Vector3(0, 0, 0);
                isFirst = false;
            }
            else
            {
                // Mirror of the state-0 tween: the knob slides from x -60 to 0.
                TweenPosition titleBt1ove = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                titleBt1ove.from = new Vector3(-60, 0, 0);
                titleBt1ove.to = new Vector3(0, 0, 0);
                titleBt1ove.style = UITweener.Style.Once;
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
        // A state other than 0 or 2 sends nothing, but the overlay has already been opened.
        if (pushState == 0)
        {
            GameSendMsg.C2SPushNotification(pushTypeId,2,false);
        }
        else if (pushState == 2)
        {
            GameSendMsg.C2SPushNotification(pushTypeId,0,false);
           
        }
    }
}
