/*
 * Shows one reward box on the daily-activity score bar. InitScoreItem reads the box's target score
 * from the points-reward table and picks the opened or closed texture from the key/value pair.
 * RefreshBox then sets State and the highlight from the player's progress and from the manager's
 * BoxList, and OnClick opens the reward window in the mode that State selects. InitEmptyBox
 * instead shows a plain "0" marker with no box; IsBox stays false there, so clicks on it do
 * nothing.
 */
using System;
using net_pb;
using UnityEngine;

/// <summary>
/// 活动积分的物体
/// </summary>
public class ActiveDailyScoreItem : MonoBehaviour
{
    /// <summary>
    /// 积分数字
    /// </summary>
    public UILabel ScoreLab;

    /// <summary>
    /// 宝箱贴图
    /// </summary>
    public UITexture Box;

    /// <summary>
    /// 下一个目标
    /// </summary>
    public GameObject Effect;

    /// <summary>
    /// 具体积分
    /// </summary>
    [HideInInspector]
    public int TargetScore;

    /// <summary>
    /// 是箱子
    /// </summary>
    bool IsBox;

    /// <summary>
    /// Key of the box entry, used both as the table row id and to find this box again in
    /// Game.ActiveDailyMgr.BoxList.
    /// </summary>
    int BoxID;

    /// <summary>
    /// 数据对应积分表
    /// </summary>
    ExlRow ScroeLine;

    /// <summary>
    /// 此箱子的状态,无法领取，可开启，还未开启
    /// </summary>
    [HideInInspector]
    public int State;


    /// <summary>
    /// Texture path currently wanted; the download callback compares finished assets against it.
    /// </summary>
    string _CurrBox;

    string OpendBox = "Textures/NewCommonIcons/TY-dakaibaoxiang";
    string ClosedBox = "Textures/NewCommonIcons/DB-baoxiang-gold";
    public void InitEmptyBox()
    {
        Box.gameObject.SetActive(false);
        ScoreLab.text = "0";
    }
    /// <summary>
    /// 初始化箱子
    /// </summary>
    /// <param name="kv"></param>
    public void InitScoreItem(PBIntKeyValue kv)
    {
        BoxID = kv.key;
        ScroeLine = ExlDataMgr.PointsCorrespondingReward.GetRowById(BoxID);
        // An unknown id leaves IsBox false, so the item keeps its prefab look and ignores clicks.
        if(ScroeLine == null)
        {
            return;
        }

        IsBox = true;
        TargetScore = int.Parse(ScroeLine.GetRowField(ExlField_PointsCorrespondingReward.Target_1).ToString());
        ScoreLab.text = GameCoinUtil.ToQianFenHaoString(TargetScore);
        Effect.SetActive(false);

        // A value of 1 marks the box as already opened; otherwise State is left for RefreshBox to
        // set.
        if(kv.value == 1)
        {
            State = 1;
            _CurrBox = OpendBox;
        }
        else
        {
            _CurrBox = ClosedBox;
        }

        Box.mainTexture = GameAssetCache.LoadTexture(_CurrBox,
                            true, true, true, true, true, null, DownLoadBoxCallback);

        Box.color = Color.black;

    }

    /// <summary>
    /// Runs when an asset download finishes and reloads the texture only if that asset matches the
    /// wanted path, ignoring case, so a late download of the other texture is dropped.
    /// </summary>
    void DownLoadBoxCallback(string assetName)
    {
        if (_CurrBox.ToLower() == assetName.ToLower())
        {
            Box.mainTexture = GameAssetCache.LoadTexture(_CurrBox,
                                true, true, true, true, true, null, DownLoadBoxCallback);
        }
    }

    /// <summary>
    /// 刷新箱子状态，已开启 可领取 不可领取
    /// </summary>
    /// <param name="state"></param>
    public void RefreshBox(int state)
    {
        GameDebug.Log("初始化进度: " + state);
        // Opened boxes keep their look; neither BoxList nor the argument can change them back.
        if (State == 1)
            return;

        // BoxList is checked first so a box opened since initialisation switches to the opened
        // texture even when the caller passed 2.
        for (int i = 0; i < Game.ActiveDailyMgr.BoxList.Count; i++)
        {
            if(Game.ActiveDailyMgr.BoxList[i].key == BoxID)
            {
                if(Game.ActiveDailyMgr.BoxList[i].value == 1)
                {
                    State = 1;
                    _CurrBox = OpendBox;
                    Box.mainTexture = GameAssetCache.LoadTexture(_CurrBox,
                            true, true, true, true, true, null, DownLoadBoxCallback);
                    Box.color = Color.black;
                    Effect.SetActive(false);
                    return;
                }

                break;
            }
        }

        // 2 means the score reached this box: full color plus effect. Any other value gives State
        // 3, dark and without effect.
        if (state == 2)
        {
            State = 2;
            Box.color = Color.white;
            Effect.SetActive(true);
        }
        else
        {
            State = 3;
            Box.color = Color.black;
            Effect.SetActive(false);
        }
    }
    /// <summary>
    /// 点击箱子打开面板
    /// </summary>
    void OnClick() 
    {
        if (!IsBox) return;

        var win = WorldUIMain.Instance.OpenWindowsBase(
            "Prefabs/ActiveDaily/ActiveDailyReward", 0);

        var res = (ActiveDailyReward)win;

        // Opened boxes open the reward window in opened mode, plus the boost marker when the
        // manager reports a boost for this box.
        if (State == 1)
        {
            bool isboost = Game.ActiveDailyMgr.IfBoostActive(BoxID);
            
            res.InitActiveDailyReward(false, ScroeLine, true, isboost);

            res.ActiveBoost.SetActive(isboost);
        }
        else if (State == 2)
            res.InitActiveDailyReward(true, ScroeLine, false, false);
        else
            res.InitActiveDailyReward(false, ScroeLine, false, false);

    }
    


}
