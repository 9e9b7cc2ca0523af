/*
 * Shows one plane's portrait slot in the battle screen's plane row. Init loads the portrait, level
 * and quality background for a grid and plane, and SetShow briefly toggles the highlight object
 * that BattleUICtl uses to mark the acting plane.
 */
using UnityEngine;

/// <summary>
/// 战斗界面对方，我方的飞机半头像UI样式
/// </summary>
public class BattleUIPersonItem : MonoBehaviour
{

    public UITexture PersonIcon;//人物头像
    public UITexture PersonBg;//背景框
    public UILabel PersonLv;//飞机等级
    public UISprite Lvbg;
    public GameObject CurrentShow;//当前展示
    /// <summary>
    /// Read back by BattleUICtl through CurPlaneId and CurGridId to find the slot that matches an
    /// acting plane.
    /// </summary>
    private int _curPlandId;// 当前飞机的Id
    private int _curGridId;// 当前格子的Id

    private string personPath = string.Empty;

    public int CurPlaneId
    {
        get { return _curPlandId; }
    }

    public int CurGridId
    {
        get { return _curGridId; }
    }

    /// <summary>
    /// 初始化飞机头像信息
    /// </summary>
    /// <param name="gridId"></param>
    /// <param name="planeId"></param>
    /// <param name="level"></param>
    public void Init(int gridId, int planeId, int level)
    {
        _curGridId = gridId;
        _curPlandId = planeId;


        int Quaity = ExlField_AirPlane.GetPlaneQuality(planeId);

        personPath = ExlField_AirPlane.GetChipRes(planeId);
        // A chip path that is empty or "0" means no portrait, so the icon and level label are
        // hidden. A later Init that has a portrait shows them again.
        if (!string.IsNullOrEmpty(personPath) && personPath != "0" && PersonIcon != null)
        {
            PersonIcon.gameObject.SetActive(true);
            PersonLv.gameObject.SetActive(true);
            PersonIcon.mainTexture = GameAssetCache.LoadTexture(personPath, true, true, true, true, true, null, DownLoadAssetCallback);
            PersonLv.text = "Lv." + level;
            Lvbg.color = GameAssetCache.GetQualityPlaneBgColor(Quaity);
        }
        else
        {
            PersonLv.gameObject.SetActive(false);
            PersonIcon.gameObject.SetActive(false);
        }

        if (PersonBg != null)
        {
            // The background depends only on quality, so it is set whether or not a portrait
            // exists.
            PersonBg.mainTexture = GameAssetCache.LoadTexture(Game.AirPlaneMgr.ShowQualBackgroundSpr(Quaity));
        }

        // Every Init ends with the highlight off.
        SetShow(false);
    }

    public void SetShow(bool isActive)
    {
        if (CurrentShow != null && CurrentShow.activeSelf != isActive)
        {
            CurrentShow.SetActive(isActive);
        }
        // An Over call is scheduled on every call, so a highlight that was turned on is turned off
        // again 0.8 seconds later.
        Invoke("Over", 0.8f);
    }
    void Over()
    {
        if (CurrentShow != null && CurrentShow.activeSelf)
        {
            CurrentShow.SetActive(false);
        }
    }
    void DownLoadAssetCallback(string assetName)
    {
        // Reloads the portrait only when the finished download matches the current path, compared
        // without regard to case, and the game is running.
        if (!string.IsNullOrEmpty(assetName) && personPath.ToLower() == assetName.ToLower() && Application.isPlaying)
        {
            PersonIcon.mainTexture = GameAssetCache.LoadTexture(personPath, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
}
