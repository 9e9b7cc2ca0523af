/*
 * Drives a row of five city queue buttons and their slide-out queue panels. A button click parses
 * its tag, refreshes queue data from `Game.QueTimeMgr` into `cityTimeInfoControl`, and for
 * building or repair queues may send a server speed-up or plane request instead. If such a request
 * set `IsJustFinish`, the click ends there. Otherwise the chosen button is tweened out and its
 * panel slides in, while every other button and panel is reset. Open and closed state is shared
 * through the `isClick1`–`isClick5` flags on `QueueTimeUI.Instance` and through the buttons' x
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class CityTimeBt : MonoBehaviour
{
    public UIScrollView CityScrollView;
    public CityTimeBtn[] cityTimeBtn;
    public CityTimeInfoControl cityTimeInfoControl;
    //排队界面关闭
    public QueuePanelClose[] PanelClose;

    public UISprite _LineSpr;
    public UILabel _Text;
    //当前队列界面按钮下标
    public int NextBtStrct = -1;
    /// <summary>
    /// Static handle to the instance; `Awake` overwrites it, so the most recently awakened instance
    /// wins.
    /// </summary>
    public static CityTimeBt CB = null;
    /// <summary>
    /// Research queue entries handed to `cityTimeInfoControl.ResearchsInfos`. `InitResearchs(true)`
    /// replaces this list and `InitResearchs(false)` empties it.
    /// </summary>
    List<PBQueueTimeInfo> ResearchTemp = new List<PBQueueTimeInfo>();
    /// <summary>
    /// Seconds-remaining threshold for an instant speed-up. It starts at 30 and is replaced by the
    /// VIP `FREE_TIME` limit each time `CheckTypeFinish` sees a non-empty queue list.
    /// </summary>
    int FreeTimess = 30;
    /// <summary>
    /// Resting x of an opened queue panel; panels slide in from x 600 to this value.
    /// </summary>
    float PanelAix = -307f;
    /// <summary>
    /// Registers this instance as `CB` before any `Start` code that might read it.
    /// </summary>
    void Awake()
    {
        CB = this;
    }
    
    /// <summary>
    /// 面板关闭
    /// </summary>
    void OnDisable()
    {
        // Leaving the city view closes every queue popup, provided the queue UI singleton exists.
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.AllClose();
        }
    }
    bool _isOpen = false;

    UnityEngine.GameObject timeMarchPrefab;

    /// <summary>
    /// Resting x of a collapsed button. `ShowSliderPanel` compares a button's x against this exact
    /// value to decide whether it is collapsed.
    /// </summary>
    float AixX = 20f;
    /// <summary>
    /// x of a popped-out button; the pop tween also sets z to 90.
    /// </summary>
    float PopAixX = -39f;

    /// <summary>
    /// 初始化建筑时间
    /// </summary>
    /// <param name="BuildInfo"></param>
    public void InitBuilding(List<PBQueueTimeInfo> BuildInfo)
    {
        this.cityTimeInfoControl.BuildInfos(BuildInfo);
    }

    /// <summary>
    /// 空闲状态
    /// </summary>
    public void FreetTime()
    {
        // Passing null puts the building panel into its idle display.
        this.cityTimeInfoControl.BuildInfos(null);
    }

    List<PBQueueTimeInfo> buildTemp = new List<PBQueueTimeInfo>();

    /// <summary>
    /// 初始时间队列
    /// </summary>
    /// <param name="haveQueueList"></param>
    public void InitResearchs(bool haveQueueList = true)
    {
        // With true, it takes the science queue from the manager. With false, it clears the cached
        // list, so the research panel receives an empty list rather than null.
        if (haveQueueList)
        {
            ResearchTemp = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_SCIENCE);
        }
        else
        {
            if (ResearchTemp.Count != 0) ResearchTemp.Clear();
        }
        this.cityTimeInfoControl.ResearchsInfos(ResearchTemp);
    }

    /// <summary>
    /// 任务空闲状态
    /// </summary>
    public void QueustFreetTime()
    {
        this.cityTimeInfoControl.TaskInfo(null);
    }

    /// <summary>
    /// 初始化任务
    /// </summary>
    /// <param name="Info"></param>
    public void InitQuestion(List<PBQueueTimeInfo> Info)
    {
        this.cityTimeInfoControl.TaskInfo(Info);
    }
    
    /// <summary>
    /// 空闲状态
    /// </summary>
    public void MakingFreetTime()
    {
        // Passing null shows the repair/manufacture panel as idle.
        this.cityTimeInfoControl.RepairOrMakingsInfo(null);
    }
    /// <summary>
    /// 初始化修理厂制造
    /// </summary>
    /// <param name="makingTemp"></param>
    public void InitRepairOrMaking(List<PBQueueTimeInfo> makingTemp)
    {
        this.cityTimeInfoControl.RepairOrMakingsInfo(makingTemp);
    }
  
    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="tag"></param>
    public void ClickBtn(string tag)
    {
        // Hides any tutorial finger before processing the click.
        AjustQuest.Instance.CloseQuestFinger();
        // The tag comes from the UI as a string, "1" to "5"; `int.Parse` throws on text that is
        // not numeric.
        int tagInt = int.Parse(tag);
        // The flag is cleared first so that only a request sent during this click can stop the
        // panel from opening.
        Game.QueTimeMgr.IsJustFinish = false;
        ShowQueueTimeData(tagInt);

        // `CheckTypeFinish` sets the flag when it sent a speed-up or plane request; the slider
        // panel is then skipped for this click.
        if (Game.QueTimeMgr.IsJustFinish)
            return;

        ShowSliderPanel(tagInt);
    }

    /// <summary>
    /// 判断建造队列
    /// </summary>
    /// <param name="_tag"></param>
    void CheckTypeFinish(int _tag)
    {
        // Tag 9 means the repair queue: if the role's plane info has a non-zero `opt`, a plane
        // request is sent instead of any speed-up. Otherwise the loop looks for a type-1 entry
        // matching the tag with no more than `FreeTimess` seconds left, requests an instant
        // speed-up for that first match and stops.
        Game.QueTimeMgr.IsJustFinish = false;

        //检测是否有损坏机甲，可以修复
        if (_tag == 9 && Game.Instance.ClientRoleInfo.planeInfo.opt != 0)
        {
            //测试可以修复
            GameSendMsg.C2SGetPlane();
            Game.QueTimeMgr.IsJustFinish = true;
            return;
        }

        //需要加速
        if (Game.QueTimeMgr.QueueTimeList.Count > 0)
        {
            // Refreshes the threshold from VIP data before any remaining time is compared against
            // it.
            QueueFreeTime();
            for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++)
            {
                // Only type-1 entries are examined. An entry with 200 seconds left and a VIP limit
                // of 300 qualifies, while one with 400 seconds left does not.
                if (Game.QueTimeMgr.QueueTimeList[i].type == 1)
                {
                    // Game.GetServerTimeMilliseconds() is divided by 1000 here, so it is treated as
                    // milliseconds while endTime is in seconds. For example, endTime 1000 against
                    // a server clock of 980000 leaves 20 seconds.
                    float _endTime = (Game.QueTimeMgr.QueueTimeList[i].endTime - Game.GetServerTimeMilliseconds() / 1000);
                    //小于30秒
                    if (Game.QueTimeMgr.QueueTimeList[i].type == _tag && _endTime <= FreeTimess)
                    {
                        //构造加速
                        if (Game.QueTimeMgr.QueueTimeList[i].args != null && Game.QueTimeMgr.QueueTimeList[i].type == 1)
                        {
                            //帝国建造加速

                            GameSendMsg.C2SQueueTimeSpeedUp(2, Game.QueTimeMgr.QueueTimeList[i].type, Game.QueTimeMgr.QueueTimeList[i].index,
                                0, Game.QueTimeMgr.QueueTimeList[i].args.values[0], 1);
                            
                        }
                        else
                        {
                            //通过队列棘突加速
                            GameSendMsg.C2SQueueTimeSpeedUp(2, Game.QueTimeMgr.QueueTimeList[i].type, Game.QueTimeMgr.QueueTimeList[i].index,
                                0, "0", 1);
                           
                        }
                        // Setting this makes `ClickBtn` skip `ShowSliderPanel` after the request
                        // is sent.
                        Game.QueTimeMgr.IsJustFinish = true;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the VIP free-time limit into `FreeTimess`; it is called only when the queue list has
    /// entries.
    /// </summary>
    private void QueueFreeTime()
    {
        //科技升级时间、
        FreeTimess = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }


    /// <summary>
    /// 各个滑动窗
    /// </summary>
    /// <param name="tag"></param>
    void ShowSliderPanel(int tag = 0)
    {
        // `isPopCurTime` marks a button that should pop out or stay out. `isClickCur` mirrors the
        // queue tween's flag being 1 and forces the open path even when the button has already
        // moved.
        bool isPopCurTime = false;
        bool isClickCur = false;
        if (QueueTimeUI.Instance != null)
        {
            isClickCur = QueueTimeUI.Instance.queueTimeTween.flag == 1 ? true : false;
        }

        // All five cases share one pattern. A collapsed button (x == `AixX`) or `isClickCur` leads
        // to the open path. If the panel's `isClickN` flag is not yet set, all panels are reset
        // and this one slides in from x 600 to `PanelAix`; if it was already set, everything is
        // reset, which toggles the panel closed. A popped button clicked again without
        // `isClickCur` resets every panel and button.
        switch (tag)
        {
            //第1个
            case 1:
                // For example, button 1 at x 20 counts as collapsed and pops out; at x -39 it
                // counts as already open.
                if (cityTimeBtn[0].gameObject.transform.localPosition.x == AixX || isClickCur)
                {
                    isPopCurTime = true;
                }

                if (isPopCurTime)
                {
                    if (!isClickCur)
                    {
                        // Collapses every button first, so only the clicked one ends up popped
                        // out.
                        AllResetBtPostion();
                        TweenPosition tween = TweenPosition.Begin(cityTimeBtn[0].gameObject, .1f, Vector3.zero);
                        tween.from = new Vector3(AixX, -35f, 0f);
                        tween.to = new Vector3(PopAixX, -35, 90f);
                        tween.style = UITweener.Style.Once;
                    }

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick1)
                    {
                        // This reset must come before `SetClick(true)` and setting `isClick1`,
                        // because `ResetPosition` clears all highlight and click flags.
                        AllResetPostion();
                        cityTimeBtn[0].SetClick(true);
                        QueueTimeUI.Instance.isClick1 = true;

                        if (!cityTimeInfoControl.cityTimePan[0].gameObject.activeSelf)
                            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(true);

                        TweenPosition _tw = cityTimeInfoControl.cityTimePan[0].GetComponent<TweenPosition>();
                        _tw.from = new Vector3(600f, -281, 0f);
                        _tw.to = new Vector3(PanelAix, -281, 0f);
                        _tw.duration = 0.2f;
                        _tw.style = UITweener.Style.Once;
                    }
                    else
                    {
                        // The panel was already open, so this reset closes it on the second click.
                        AllResetPostion();
                    }
                }
                else
                {
                    AllResetPostion();

                    if (!isClickCur) { AllResetBtPostion(); }
                }

                break;

            //第2个
            case 2:
                if (cityTimeBtn[1].gameObject.transform.localPosition.x == AixX || isClickCur)
                {
                    isPopCurTime = true;
                }

                if (isPopCurTime)
                {
                    if (!isClickCur)
                    {
                        AllResetBtPostion();
                        cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(true);
                        TweenPosition tween = TweenPosition.Begin(cityTimeBtn[1].gameObject, .1f, Vector3.zero);
                        tween.from = new Vector3(-AixX, -115f, 0f);
                        tween.to = new Vector3(PopAixX, -115, 90f);
                        tween.style = UITweener.Style.Once;
                    }

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick2)
                    {
                        AllResetPostion();
                        cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(true);
                        //排队界面设置位置
                        TweenPosition _tw = cityTimeInfoControl.cityTimePan[1].GetComponent<TweenPosition>();
                        _tw.from = new Vector3(600f, -325, 0f);
                        _tw.to = new Vector3(PanelAix, -325, 0f);
                        _tw.duration = 0.2f;
                        _tw.style = UITweener.Style.Once;
                        cityTimeBtn[1].SetClick(true);
                        QueueTimeUI.Instance.isClick2 = true;
                    }
                    else
                    {
                        AllResetPostion();
                    }
                }
                else
                {
                    AllResetPostion();

                    if (!isClickCur) { AllResetBtPostion(); }
                }

                break;

            //第3个
            case 3:
                if (cityTimeBtn[2].gameObject.transform.localPosition.x == AixX || isClickCur)
                {
                    isPopCurTime = true;
                }
                if (isPopCurTime)
                {
                    if (!isClickCur)
                    {
                        AllResetBtPostion();
                        TweenPosition tween = TweenPosition.Begin(cityTimeBtn[2].gameObject, .1f, Vector3.zero);
                        tween.from = new Vector3(AixX, -195f, 0f);
                        tween.to = new Vector3(PopAixX, -195, 90f);
                        tween.style = UITweener.Style.Once;
                    }

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick3)
                    {
                        AllResetPostion();
                        cityTimeBtn[2].SetClick(true);
                        cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(true);
                        //排队界面设置位置
                        TweenPosition _tw = cityTimeInfoControl.cityTimePan[2].GetComponent<TweenPosition>();
                        // Snaps the panel to its off-screen start before the tween, so it always
                        // slides in from x 600.
                        cityTimeInfoControl.cityTimePan[2].gameObject.transform.localPosition = new Vector3(600f, -297, 0f);
                        _tw.from = new Vector3(600f, -297, 0f);
                        _tw.to = new Vector3(PanelAix, -297, 0f);
                        _tw.duration = 0.2f;
                        QueueTimeUI.Instance.isClick3 = true;
                    }
                    else
                    {
                        AllResetPostion();
                    }

                    // Returning here has the same effect as `break`, since nothing follows the
                    // switch.
                    return;
                }
                else
                {
                    if (!isClickCur) { AllResetBtPostion(); }

                    AllResetPostion();
                }

                break;

            //第4个
            case 4:
                if (cityTimeBtn[3].gameObject.transform.localPosition.x == AixX || isClickCur)
                {
                    isPopCurTime = true;
                }

                if (isPopCurTime)
                {
                    if (!isClickCur)
                    {
                        AllResetBtPostion();
                        TweenPosition tween = TweenPosition.Begin(cityTimeBtn[3].gameObject, .1f, Vector3.zero);
                        tween.from = new Vector3(AixX, -275f, 0f);
                        tween.to = new Vector3(PopAixX, -275, 90f);
                        tween.style = UITweener.Style.Once;
                    }

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick4)
                    {
                        AllResetPostion();
                        cityTimeBtn[3].SetClick(true);
                        QueueTimeUI.Instance.isClick4 = true;
                        cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(true);
                        //排队界面设置位置
                        TweenPosition _tw = cityTimeInfoControl.cityTimePan[3].GetComponent<TweenPosition>();
                        // Only the second from/to pair takes effect, so panel 4 slides from x 600
                        // to `PanelAix` at y -311.
                        _tw.from = new Vector3(600f, 0, 0f);
                        _tw.to = new Vector3(0, 0, 0f);
                        _tw.from = new Vector3(600f, -311, 0f);
                        _tw.to = new Vector3(PanelAix, -311, 0f);
                        _tw.duration = 0.2f;
                        _tw.style = UITweener.Style.Once;
                    }
                    else
                    {
                        AllResetPostion();
                    }

                }
                else
                {
                    if (!isClickCur) { AllResetBtPostion(); }

                    AllResetPostion();
                }

                break;

            //第5个
            case 5:
                if (cityTimeBtn[4].gameObject.transform.localPosition.x == AixX || isClickCur)
                {
                    isPopCurTime = true;
                }

                if (isPopCurTime)
                {
                    if (!isClickCur)
                    {
                        AllResetBtPostion();
                        TweenPosition tween = TweenPosition.Begin(cityTimeBtn[4].gameObject, .1f, Vector3.zero);
                        tween.from = new Vector3(AixX, -355, 0f);
                        tween.to = new Vector3(PopAixX, -355, 90f);
                        tween.style = UITweener.Style.Once;
                    }

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick5)
                    {
                        AllResetPostion();
                        cityTimeBtn[4].SetClick(true);
                        QueueTimeUI.Instance.isClick5 = true;
                        // Panel 5 is activated after its click flag is set, and it is tweened like
                        // panels 1–4.
                        cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(true);
                        //排队界面设置位置
                        TweenPosition _tw = cityTimeInfoControl.cityTimePan[4].GetComponent<TweenPosition>();
                        _tw.from = new Vector3(600f, -326, 0f);
                        _tw.to = new Vector3(PanelAix, -326, 0f);
                        _tw.duration = 0.2f;
                        _tw.style = UITweener.Style.Once;
                    }
                    else
                    {
                        AllResetPostion();
                    }
                }
                else
                {
                    if (!isClickCur) { AllResetBtPostion(); }

                    AllResetPostion();
                }


                break;
        }

    }

    /// <summary>
    /// 复位其他按钮
    /// </summary>
    public void AllResetPostion()
    {
        // Tags run from 1 to `Length`, matching the 1-based tags of `ResetPosition`. With five
        // panels, each one is deactivated by the calls for the other tags, so the loop leaves all
        // five inactive at x 600.
        for (int i = 1; i <= cityTimeInfoControl.cityTimePan.Length; i++)
        {
            ResetPosition(i);
        }
    }

    /// <summary>
    /// 复位其他按钮
    /// </summary>
    public void AllResetBtPostion()
    {
        // Collapses every button to `AixX`. Tags above 5 match no branch in `ResetBtPostion` and
        // do nothing.
        for (int i = 1; i <= cityTimeBtn.Length; i++)
        {
            ResetBtPostion(i);
        }
    }

    /// <summary>
    /// 复位
    /// </summary>
    /// <param name="tag"></param>
    public void ResetPosition(int tag = 0)
    {
        // Every call clears all five click flags and highlights, whatever the tag, so a later open
        // must set its own flag afterwards.
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.isClick1 = false;
            QueueTimeUI.Instance.isClick2 = false;
            QueueTimeUI.Instance.isClick3 = false;
            QueueTimeUI.Instance.isClick4 = false;
            QueueTimeUI.Instance.isClick5 = false;
        }



        cityTimeBtn[0].SetClick(false);
        cityTimeBtn[1].SetClick(false);
        cityTimeBtn[2].SetClick(false);
        cityTimeBtn[3].SetClick(false);
        cityTimeBtn[4].SetClick(false);

        // Each tag branch starts a tween toward x 600 and immediately sets the panel's position to
        // the tween's end, so the panel is off screen at once. It then deactivates the other four
        // panels.
        if (tag == 1)
        {
            TweenPosition tween1 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[0].gameObject, .5f, Vector3.zero);
            tween1.to = new Vector3(600f, 32, 0f);
            tween1.from = new Vector3(10f, 32, 0f);
            tween1.duration = 0.2f;
            tween1.style = UITweener.Style.Once;
            // Snapping to the tween's end point means later code sees the panel as closed without
            // waiting for the animation.
            cityTimeInfoControl.cityTimePan[0].gameObject.transform.localPosition = tween1.to;

            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
        }

        if (tag == 2)
        {
            TweenPosition tween2 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[1].gameObject, .5f, Vector3.zero);
            tween2.from = new Vector3(12, -32, 0f);
            tween2.to = new Vector3(600f, -32, 0f);
            tween2.style = UITweener.Style.Once;

            cityTimeInfoControl.cityTimePan[1].gameObject.transform.localPosition = tween2.to;

            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
        }


        if (tag == 3)
        {
            TweenPosition tween3 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[2].gameObject, .5f, Vector3.zero);
            tween3.from = new Vector3(13, -105, 0f);
            tween3.to = new Vector3(600f, -105, 0f);
            tween3.style = UITweener.Style.Once;
            cityTimeInfoControl.cityTimePan[2].gameObject.transform.localPosition = tween3.to;
            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
        }

        //建造科技
        if (tag == 4)
        {
            TweenPosition tween4 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[3].gameObject, .5f,Vector3.zero);
            tween4.from = new Vector3(0, 0, 0f);
            tween4.to = new Vector3(600f, 0, 0f);
            tween4.style = UITweener.Style.Once;
            cityTimeInfoControl.cityTimePan[3].gameObject.transform.localPosition = tween4.to;
            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
        }

        //末日任务
        if (tag == 5)
        {
            TweenPosition tween5 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[4].gameObject, .5f, Vector3.zero);
            tween5.from = new Vector3(0, -318.5f, 0f);
            tween5.to = new Vector3(600f, -318.5f, 0f);
            tween5.style = UITweener.Style.Once;
            cityTimeInfoControl.cityTimePan[4].gameObject.transform.localPosition = tween5.to;
            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Tweens one button from its current position back to `AixX` at its row's y. Assigning
    /// `localPosition` directly afterwards makes the button's x equal `AixX` at once, which the
    /// equality check in `ShowSliderPanel` depends on.
    /// </summary>
    void ResetBtPostion(int tag)
    {
        if (tag == 1)
        {
            TweenPosition tween1 = TweenPosition.Begin(cityTimeBtn[0].gameObject, .1f, Vector3.zero);
            // The tween starts from wherever the button currently sits, so a button caught
            // mid-animation still returns smoothly.
            tween1.from = new Vector3(cityTimeBtn[0].gameObject.transform.localPosition.x,
                cityTimeBtn[0].gameObject.transform.localPosition.y, 90);
            tween1.to = new Vector3(AixX, -35, 0f);
            cityTimeBtn[0].gameObject.transform.localPosition = tween1.to;
        }

        if (tag == 2)
        {
            TweenPosition tween2 = TweenPosition.Begin(cityTimeBtn[1].gameObject, .1f, Vector3.zero);
            tween2.from = new Vector3(cityTimeBtn[1].gameObject.transform.localPosition.x,
                cityTimeBtn[1].gameObject.transform.localPosition.y, 90);
            tween2.to = new Vector3(AixX, -115, 0f);
            tween2.duration = 0.2f;
            tween2.style = UITweener.Style.Once;
            cityTimeBtn[1].gameObject.transform.localPosition = tween2.to;
        }

        if (tag == 3)
        {
            TweenPosition tween3 = TweenPosition.Begin(cityTimeBtn[2].gameObject, .1f, Vector3.zero);
            tween3.from = new Vector3(cityTimeBtn[2].gameObject.transform.localPosition.x,
                cityTimeBtn[2].gameObject.transform.localPosition.y, 90);
            tween3.to = new Vector3(AixX, -195, 0f);
            tween3.duration = 0.2f;
            tween3.style = UITweener.Style.Once;
            cityTimeBtn[2].gameObject.transform.localPosition = tween3.to;
        }

        if (tag == 4)
        {
            TweenPosition tween4 = TweenPosition.Begin(cityTimeBtn[3].gameObject, .1f, Vector3.zero);
            tween4.from = new Vector3(cityTimeBtn[3].gameObject.transform.localPosition.x,
                cityTimeBtn[3].gameObject.transform.localPosition.y, 0);
            tween4.to = new Vector3(AixX, -275, 0f);
            tween4.style = UITweener.Style.Once;
            cityTimeBtn[3].gameObject.transform.localPosition = tween4.to;
        }

        if (tag == 5)
        {
            TweenPosition tween5 = TweenPosition.Begin(cityTimeBtn[4].gameObject, .1f, Vector3.zero);
            tween5.from = new Vector3(cityTimeBtn[4].gameObject.transform.localPosition.x,
                cityTimeBtn[4].gameObject.transform.localPosition.y, 0);
            tween5.to = new Vector3(AixX, -355, 0f);
            tween5.style = UITweener.Style.Once;
            cityTimeBtn[4].gameObject.transform.localPosition = tween5.to;
        }
    }

    /// <summary>
    /// Loads the data behind a clicked tag. Tag 5 shows march times and returns early. Tags 1 and 2
    /// first try an instant finish via `CheckTypeFinish`, and tags 1–4 show their idle state when
    /// the queue list is empty. With a non-empty list, the building and research panels are
    /// refreshed for every tag except 5.
    /// </summary>
    void ShowQueueTimeData(int tagIndex)
    {
        if (GameFps.GetInstance() != null)
        {
            // Logs the role id, the clicked tag and the server time through `GameFps` whenever
            // that instance exists.
            GameFps.GetInstance().logPost(Game.Instance.ClientRoleInfo.role_id.ToString(),
                tagIndex.ToString(), Game.GetServerTimeMilliseconds().ToString());
        }

        if (tagIndex == 5)
        {
            // March data lives elsewhere, so queue checks and speed-ups are skipped for this tag.
            QueueTimeUI.Instance.InitMarchInfoTime();
            return;
        }

        if (tagIndex == 1)
        {
            CheckTypeFinish(1);
            if (Game.QueTimeMgr.QueueTimeList.Count == 0)
                FreetTime();
        }

        if (tagIndex == 2)
        {
            // The repair/manufacture button passes 9, the tag that enables the plane-repair check
            // in `CheckTypeFinish`.
            CheckTypeFinish(9);
            if (Game.QueTimeMgr.QueueTimeList.Count == 0)
                MakingFreetTime();
        }                                 

        if (tagIndex == 3)
        {
            // Research and task panels have no instant-finish check; they only fall back to idle
            // when no queue entries exist.
            if (Game.QueTimeMgr.QueueTimeList.Count == 0)
                InitResearchs(false);
        }

        if (tagIndex == 4)
        {
            if (Game.QueTimeMgr.QueueTimeList.Count == 0)
                QueustFreetTime();
        }


        // With no queue entries, the idle states set above are final and the shared refresh below
        // is skipped.
        if (Game.QueTimeMgr.QueueTimeList.Count == 0)
            return;

        QueueTimeType type = QueueTimeType.QUEUE_NULL;

        //建筑队列排队
        buildTemp = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        // An empty building list switches the building panel to its idle state.
        if (buildTemp.Count != 0)
        {
            InitBuilding(buildTemp);
        }
        else
        {
            FreetTime();
        }

        //科技队列排队
        InitResearchs(true);
    }    
}
