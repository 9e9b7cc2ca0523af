/*
 * Shows one march entry as a title row: its label text and color, a click that opens a popup, and
 * position tweens that slide the row in or out. SetTitleInfo must run after miracleData is set; it
 * picks the label color from the march's Fight side, alliance and owner, and turns it gray when
 * the march matches the losing player. The Add tweens slide the row from an x offset to x = 0,
 * then checkData snaps y to the row's slot. The Del tweens slide it back out, then DleALoserInfo
 * tells MiracleActioningUI which side it belongs to and deactivates the object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MiracleActionTitleInfo : MonoBehaviour
{
    public UILabel ActionLable;
    public UISprite SelectBg;
    public UISprite SelectTou;
    public UITexture SelectTex;
    public GameObject SelectObj;

    /// <summary>
    /// Duration of every slide tween below, shared by all six tween methods.
    /// </summary>
    public float upTime = 0.3f;

    /// <summary>
    /// Set by SetLoseColor and cleared by ResetState; read by SetSelectColorRed and
    /// SetSelectColorBule.
    /// </summary>
    private bool IsLoser = false;
    private int _thisIndex;
    private float _thisObjPosY, _thisObjPosX;
    /// <summary>
    /// Target y for every tween; for the Add tweens checkData later replaces it with the slot y
    /// derived from TitleIndex.
    /// </summary>
    public float TweenPosY
    {
        get {
            return _thisObjPosY;
        }
        set {
            _thisObjPosY = value;
        }
    }
    public float TweenPosX
    {
        get
        {
            return _thisObjPosX;
        }
        set
        {
            _thisObjPosX = value;
        }
    }

    public int TweenIndex
    {
        get {
            return _thisIndex;
        }
        set {
            _thisIndex = value;
        }
    }

    /// <summary>
    /// Off-screen x used by AddGBoundTween, DelGBoundTween and DelGLoserTween; the default of -311
    /// is the mirror of _action's 311, so the two families slide on opposite sides of x = 0.
    /// </summary>
    private float _ground = -311;
    public float groundPosx
    {
        get
        {
            return _ground;
        }
        set
        {
            _ground = value;
        }
    }
    /// <summary>
    /// Off-screen x used by AddABoundTween, DelABoundTween and DelALoserTween.
    /// </summary>
    private float _action = 311;
    public float actionPosx
    {
        get {
            return _action;
        }
        set {
            _action = value;
        }
    }
    /// <summary>
    /// Supplies Fight, Index and the march record; SetTitleInfo and DleALoserInfo read it, and
    /// DelALoserTween dereferences it unconditionally.
    /// </summary>
    private IMiracle _mriacleData;
    public IMiracle miracleData
    {
        get {
            return _mriacleData;
        }
        set {
            _mriacleData = value;
        }
    }

    /// <summary>
    /// Chosen by SetTitleInfo and applied to the label only at its end; if no branch sets it, the
    /// value from an earlier call (default Color on the first call) is used.
    /// </summary>
    private Color _thisColor;

    private int _titleIndex;
    /// <summary>
    /// Row slot number; checkData turns it into the final y position.
    /// </summary>
    public int TitleIndex
    {
        get {
            return _titleIndex;
        }
        set {
            _titleIndex = value;
        }
    }

    private net_pb.PBRss _pbRss = null;
    /// <summary>
    /// A null pbRss returns at once and leaves the label unchanged. Otherwise miracleData must be
    /// non-null, since the win check and label text dereference it. With Fight 1, a world alliance
    /// equal to the player's alliance gives red; otherwise the color depends on whether the march
    /// comes from the player's alliance and belongs to the client role (blue if it does, qingse if
    /// only the alliance matches, white otherwise). Fight 2 flips this: the player's own alliance
    /// gives blue or qingse, others red.
    /// </summary>
    public void SetTitleInfo(net_pb.PBRss pbRss = null)
    {
        _pbRss = pbRss;
        if (_pbRss == null){
            return;
        }
        if (Game.MiracleMgr.MriacleWorld != null)
        {
            if (miracleData.Fight == 1)
            {
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    _thisColor = MiracleMgr.redColor;
                    SetSelectColorRed();
                }
                else
                {
                    SetSelectColorBule();
                    if (miracleData.MriacleMarch.originAllianceId == Game.AlliancesMgr.AllianceInfo.id)
                    {
                        if (miracleData.MriacleMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                        {
                            _thisColor = MiracleMgr.blueColor;
                        }
                        else
                        {
                            _thisColor = MiracleMgr.qingseColor;
                        }
                    }
                    else
                    {
                        _thisColor = MiracleMgr.whiteColor;
                    }
                }
            }
            else if (miracleData.Fight == 2)
            {
                SetSelectColorBule();
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    if (miracleData.MriacleMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        _thisColor = MiracleMgr.blueColor;
                    }
                    else
                    {
                        _thisColor = MiracleMgr.qingseColor;
                    }
                }
                else
                {
                    SetSelectColorRed();
                    _thisColor = MiracleMgr.redColor;
                }
            }
        }

        // The gray override runs after the side colors, so a matching losing march is gray
        // whatever its side.
        if (Game.MiracleMgr.LosepPlayer != null && Game.MiracleMgr.MiracleTitle != null &&
            Game.MiracleMgr.MiracleTitle.waring_state == 3 &&
            Game.MiracleMgr.LosepPlayer.MriacleMarch.marchId == miracleData.MriacleMarch.marchId)//判断胜利
        {
            _thisColor = MiracleMgr.grayColor;
        }
        // Label reads as the origin alliance tag in parentheses followed by the hero name.
        ActionLable.text = "(" + _mriacleData.MriacleMarch.originAllianceTag + ")" + _mriacleData.MriacleMarch.heroName;
        ActionLable.color = _thisColor;
    }

    /// <summary>
    /// Only the label color is reset; SelectBg and SelectTou keep the colors SetLoseColor gave
    /// them.
    /// </summary>
    public void ResetState()
    {
        IsLoser = false;
        ActionLable.color = UnityEngine.Color.white;
    }
    public void SetSelectColorRed()
    {
        if (!IsLoser)
        {
        }
    }

    public void SetSelectColorBule()
    {
        if (!IsLoser)
        {
        }
    }

    /// <summary>
    /// Marks the row lost and colors the label gray and both select sprites with BlackPColor.
    /// </summary>
    public void SetLoseColor()
    {
        IsLoser = true;

        ActionLable.color = MiracleMgr.grayColor;

        SelectBg.color = MiracleMgr.BlackPColor;
        SelectTou.color = MiracleMgr.BlackPColor;
    }

    /// <summary>
    /// Passes the pbRss stored by the last SetTitleInfo call, which is null if none was given.
    /// </summary>
    public void OnClicks()
    {
        MiracleActioningUI.Single.ShowPopInfo(_mriacleData, _pbRss);
    }

    /// <summary>
    /// Replaced by each tween method; the finish callbacks read tc and tweenEvtList[0] when they
    /// fire, so they act on the most recently started tween.
    /// </summary>
    private List<EventDelegate> tweenEvtList;
    private  TweenPosition tc;
    /// <summary>
    /// Starts at _ground and the current y, ends at x = 0 and TweenPosY; ResetToBeginning before
    /// PlayForward makes a repeated call restart from the start point.
    /// </summary>
    public void AddGBoundTween()
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(checkData)));
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(_ground, gameObject.transform.localPosition.y, 0);
        tc.to = new Vector3(0, _thisObjPosY, 0);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    /// <summary>
    /// Same as AddGBoundTween but enters from _action.
    /// </summary>
    public void AddABoundTween()
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(checkData)));
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(_action, gameObject.transform.localPosition.y, 0);
        tc.to = new Vector3(0, _thisObjPosY, 0);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    /// <summary>
    /// Starts at x = 0, where the Add tweens end, not at the current x, and slides out to _ground;
    /// on finish DleALoserInfo hides the row.
    /// </summary>
    public void DelGBoundTween()
    {
        GUIDebugger.AddDebugString("teween dddd");
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(DleALoserInfo)));
        this.ShowSelectObj(false);
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(0, gameObject.transform.localPosition.y, 0);
        tc.to = new Vector3(_ground, _thisObjPosY, 0);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }
    /// <summary>
    /// Same path and finish handler as DelGBoundTween; only the debug text differs.
    /// </summary>
    public void DelGLoserTween()
    {
        GUIDebugger.AddDebugString("teween dddd  loser");
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(DleALoserInfo)));
        this.ShowSelectObj(false);
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(0, gameObject.transform.localPosition.y, 0);
        tc.to = new Vector3(_ground, _thisObjPosY, 0);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    /// <summary>
    /// Slides out to _action instead of _ground, with DleALoserInfo on finish.
    /// </summary>
    public void DelABoundTween()
    {
        GUIDebugger.AddDebugString("teween aaaaaaaaaa");
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(DleALoserInfo)));
        this.ShowSelectObj(false);
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(0, gameObject.transform.localPosition.y, 0);
        tc.to = new Vector3(_action, _thisObjPosY, 0);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }
    /// <summary>
    /// Same path as DelABoundTween; its debug line reads miracleData before any tween starts.
    /// </summary>
    public void DelALoserTween()
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(new EventDelegate.Callback(DleALoserInfo)));
        GUIDebugger.AddDebugString("name = "+miracleData.MriacleMarch.heroName+ "teween aaaaaaaaaa  loser");
        this.ShowSelectObj(false);
        tc = TweenPosition.Begin<TweenPosition>(gameObject);
        tc.from = new Vector3(0, gameObject.transform.localPosition.y, 0);
        tc.to = new Vector3(_action, _thisObjPosY, 0);
        tc.duration = upTime;
        tc.SetOnFinished(tweenEvtList[0]);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    /// <summary>
    /// Fight 1 calls ActionSingleTween, Fight 2 calls GuardSingleTween, and any other value or null
    /// data calls neither; the object is deactivated in every case.
    /// </summary>
    private void DleALoserInfo()
    {
        tc.RemoveOnFinished(tweenEvtList[0]);
        GUIDebugger.AddDebugString("name = "+ (miracleData != null ? miracleData.MriacleMarch.heroName : "") +" 回调。。。。。。。回调。。。。。。回调");
        if (miracleData != null)
        {
            GUIDebugger.AddDebugString("DleALoserInfo............miracleData     Fight   :" + miracleData.Fight + "    miracleData.Index = " + miracleData.Index+ "   TitleIndex = "+TitleIndex);
            if (miracleData.Fight == 1)
            {
                GUIDebugger.AddDebugString("调用攻击删除");
                MiracleActioningUI.Single.ActionSingleTween(miracleData);
            }
            else if (miracleData.Fight == 2)
            {
                GUIDebugger.AddDebugString("调用防守删除");
                MiracleActioningUI.Single.GuardSingleTween(miracleData);
            }
        }
        else
        {
            GUIDebugger.AddDebugString("数据为空");
        }
        gameObject.SetActive(false);
    }

    public void ShowSelectObj(bool IsShow = false)
    {
    }

    /// <summary>
    /// Keeps the tween's final x and replaces y with the slot position: with byy at 40 and
    /// TitleIndex 3, y becomes -120.
    /// </summary>
    private void checkData()
    {
        tc.RemoveOnFinished(tweenEvtList[0]);
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -(MiracleActioningUI.byy * TitleIndex), gameObject.transform.localPosition.z);
    }
}
