/*
 * Shows a pooled column of march queue entries that slides in from the right each time it is
 * filled. Each InitBattlePanelUI overload first hides every pooled entry, restarts the slide at
 * the caller's y (the list overload only when tween is true), then claims one entry per march and
 * hands it the march data. Entries are claimed by reusing an inactive one before instantiating the
 * cached prefab. Disabling the panel runs ClickBack, which asks QueueTimeBattleUI to reset its
 * march button position.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 战斗界面左侧创建队列列表
/// </summary>
public class BattlePanelUI : MonoBehaviour
{

    public GameObject TableParent;

    GameObject Child;

    TweenPosition TP;

    /// <summary>
    /// Pool of every entry created so far; this class hides and reuses entries and never destroys
    /// them.
    /// </summary>
    List<MarchQueueTimeList> MarchList = new List<MarchQueueTimeList>();

    /// <summary>
    /// Start and end x of the slide tween, in TableParent's local space.
    /// </summary>
    float From = 320;

    float To = -312;

    /// <summary>
    /// Vertical spacing in pixels between stacked entries.
    /// </summary>
    int OneQueueeight = 65;

    //最下面黑条
    public UIPanel Back;

    public static BattlePanelUI Instance;

    UIPanel panel;

    void Awake()
    {
        Instance = this;
        panel = GetComponent<UIPanel>();
    }

    /// <summary>
    /// Keeps the panel one depth above its Back strip: 301 over 300 when GetJoinState is true and
    /// the world view is active, otherwise 30 over 29.
    /// </summary>
    void OnEnable()
    {
        if (panel != null)
        {
            if (Game.LeagueMatchMgr.GetJoinState() && WorldUIMain.Instance.isInWorld)
            {
                panel.depth = 301;
            }
            else
            {
                panel.depth = 30;
            }
        }

        if (Back != null)
        {
            if (Game.LeagueMatchMgr.GetJoinState() && WorldUIMain.Instance.isInWorld)
            {
                Back.depth = 300;
            }
            else
            {
                Back.depth = 29;
            }
        }
    }



    /// <summary>
    /// 初始化数据多条数据
    /// </summary>
    /// <param name="infoList"></param>
    public void InitBattlePanelUI(List<PBMarchInfo> infoList, QueueTimeBattleButtonUI.QueueType queuetype, float y, bool tween = true)
    {
        if (!this.gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        ResetMarchList();

        if (tween)
        {
            SetTween(y);
        }

        int Count = infoList.Count;

        for (int i = 0; i < Count; i++)
        {
            // Passing the index and total lets Getheight stack the first march at the top.
            MarchQueueTimeList temp = GetOneMarchItem(i, Count);

            temp.InitQueueTimeMarchInfo(infoList[i], queuetype);
        }
    }

    /// <summary>
    /// Any disable, not only the back button, makes QueueTimeBattleUI reset its march button
    /// position.
    /// </summary>
    void OnDisable()
    {
        ClickBack(); 
    }

    /// <summary>
    /// 初始化数据单条数据
    /// </summary>
    /// <param name="info"></param>
    public void InitBattlePanelUI(PBMarchInfo info, QueueTimeBattleButtonUI.QueueType queuetype, float y, S2CWarShipFormation formationinfo = null)
    {
        if (!this.gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        ResetMarchList();

        SetTween(y);

        MarchQueueTimeList temp = GetOneMarchItem();

        temp.InitQueueTimeMarchInfo(info, queuetype, formationinfo);
    }

    void SetTween(float y)
    {
        // The tween component is added once and reused on later calls.
        if (TP == null)
        {
            TP = TableParent.AddComponent<TweenPosition>();
        }

        TableParent.transform.localPosition = new Vector3(From, y, 0);

        TP.from = TableParent.transform.localPosition;
        TP.to = new Vector3(To, y, 0);
        TP.duration = 0.2f;

        // Rewinding before PlayForward restarts the 0.2 s slide from x=320, even if the previous
        // slide had not finished.
        TP.ResetToBeginning();
        TP.PlayForward();
    }


    public void ClickBack()
    {
        this.gameObject.SetActive(false);

        QueueTimeBattleUI.Instance.ResetMarchBtnPosition();
    }

    /// <summary>
    /// 清空Table中的所有列表
    /// </summary>
    public void ResetMarchList()
    {
        for (int i = 0; i < MarchList.Count; i++)
        {
            if (MarchList[i].gameObject.activeSelf)
            {
                MarchList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns an active entry placed for slot index out of count; the defaults place a lone entry
    /// at y=0.
    /// </summary>
    MarchQueueTimeList GetOneMarchItem(int index = 0,int count = 1)
    {
        for (int i = 0; i < MarchList.Count; i++)
        {
            if(!MarchList[i].gameObject.activeSelf)
            {
                MarchList[i].gameObject.SetActive(true);
                MarchList[i].gameObject.transform.localPosition = Getheight(index, count);
                return MarchList[i];
            }
        }

        if (Child == null)
        {
            Child = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchQueueTimeList", false, true, true) as GameObject;
        }

        GameObject go = NGUITools.AddChild(this.TableParent, this.Child);

        go.transform.localPosition = Getheight(index, count);

        MarchQueueTimeList temp = go.GetComponent<MarchQueueTimeList>();

        MarchList.Add(temp);

        return temp;
    }

    /// <summary>
    /// y = (count - index - 1) * 65, so with 3 marches index 0 sits at 130, index 1 at 65 and index
    /// 2 at 0.
    /// </summary>
    Vector3 Getheight(int index = 0, int count = 1)
    {
        return new Vector3(0, (count - index - 1) * OneQueueeight, 0);
    }
}
