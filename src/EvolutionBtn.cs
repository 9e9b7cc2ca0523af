/*
 * Shows or hides a trial button and its red dot from the evolution manager's info list. Awake
 * stores the instance, sets the red dot, initialises the manager and then refreshes on each
 * S2CEvolutionEve event until the object is destroyed. After any change in visibility the parent
 * UIGrid, if there is one, is repositioned.
 */
using UnityEngine;

/// <summary>
/// 试练按钮
/// </summary>
public class EvolutionBtn : MonoBehaviour
{
    public GameObject m_RedPoint;//创建红点

    /// <summary>
    /// Holds whichever instance awoke last.
    /// </summary>
    private static EvolutionBtn _Instance;
    public static EvolutionBtn Instance
    {
        get { return _Instance; }
    }

    /// <summary>
    /// Cached by refresh: true when any entry has FrisInitClass above 0.
    /// </summary>
    bool Visable;
    void Awake()
    {
        _Instance = this;
        SetRePointActivy();
        Game.EvolutionMgr.InitEvolutionMgr();
        Singleton<Game>.Instance.S2CEvolutionEve += this.refresh;
        refresh();
    }
    /// <summary>
    /// Shows the button only when both the caller and the cached list allow it. When activeSelf
    /// already equals visable nothing changes, so a show request while the list forbids it leaves
    /// the object hidden.
    /// </summary>
    public void SetEvolutionBtn(bool visable)
    {
        if (gameObject.activeSelf != visable)
        {
            gameObject.SetActive(visable && Visable);
        }
        if (transform.parent.GetComponent<UIGrid>() != null)
        {
            transform.parent.GetComponent<UIGrid>().Reposition();
        }
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CEvolutionEve -= this.refresh;
    }
    void refresh()
    {
        Visable = false;
        for (int i = 0; i < Game.EvolutionMgr.EvolutionInfoList.Count; i++)
        {
            var info = Game.EvolutionMgr.EvolutionInfoList[i];
            if (info.FrisInitClass > 0)
            {
                Visable = true;
                break;
            }
        }
        // Outside the world view the button follows the list directly; inside it, only
        // SetEvolutionBtn changes it.
        if (!WorldUIMain.Instance.isInWorld)
        {
            gameObject.SetActive(Visable);
        }
        if (transform.parent.GetComponent<UIGrid>() != null)
        {
            transform.parent.GetComponent<UIGrid>().Reposition();
        }
    }
    void OnClick()
    {
        Game.EvolutionMgr.OpenEvolution();
    }

    /// <summary>
    /// 获取最后打开UI前的关闭关卡状态
    /// </summary>
    private bool GetPlayerPrefs()
    {
        //产出类型的关卡了数据
        bool result = false;

        // Returns true at the first open entry whose flag is stored as 1 under "workcontent" +
        // ContentId (for id 12, key "workcontent12"). An entry with no stored flag but a non-zero
        // IfPush gets 1 written and also returns true, so it stays marked on later checks.
        for (int i = 0; i < Game.EvolutionMgr.EvolutionInfoList.Count; i++)
        {
            var info = Game.EvolutionMgr.EvolutionInfoList[i];

            if (info.FrisInitClass > 0 && ExlField_WorkContent.GetServerISOpen(info.ContentId))
            {
                if (PlayerPrefs.HasKey("workcontent" + info.ContentId))//有数据
                {
                    result = PlayerPrefs.GetInt("workcontent" + info.ContentId) == 1;
                    if (result)
                    {
                        return result;
                    }
                }
                else
                {
                    //如果开启了 则且表配置的IFpush为1的话 直接写入闯关的prefab
                    var row = ExlDataMgr.WorkContent.GetRowById(info.ContentId);
                    if (row != null && (int)row.GetRowField(ExlField_WorkContent.IfPush) != 0)
                    {
                        PlayerPrefs.SetInt("workcontent" + info.ContentId, 1);
                        return true;
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 设置红点的激活和非激活
    /// </summary>
    public void SetRePointActivy()
    {
        if (null != m_RedPoint)
        {
            m_RedPoint.SetActive(GetPlayerPrefs());
        }
    }
}
