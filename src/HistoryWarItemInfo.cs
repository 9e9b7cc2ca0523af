/*
 * Shows one alliance's side of a past duel: its name with server id, camp color, total score, a
 * result label and a flag icon. Init must run first, since SetWinOrLose reads the stored score,
 * and SetIcon and its download callback use the stored icon path.
 */
using UnityEngine;

public class HistoryWarItemInfo : MonoBehaviour {
    public UILabel AllianceName;
    public UILabel ScoreLabel;
    public UILabel BattleResult;
    public UITexture Icon;
    public GameObject VictoryEffect;

    static Color redColor = new Color(248f / 255, 67f / 255, 67f / 255);
    static Color blueColor = new Color(183f / 255, 177f / 255, 251f / 255);
    /// <summary>
    /// 积分
    /// </summary>
    double Score;
    //准备下载的图片路径
    private string _CurrSpecialShowcv;

    /// <summary>
    /// Awake 被调用时对象必须激活
    /// </summary>
    void Awake()
    {

    }

    public void Init(BattleAllianceBean bean)
    {
        AllianceName.text = string.Format("{0}(#{1})", bean.GetName(), IdTools.GetAllServerId(bean.GetAllianceId()));//重服联盟ID显示 不显示8121服
        AllianceName.color = GetColorByType(bean.GetColorType());  
        Score = bean.GetAllIntergal();
        ScoreLabel.text = Score.ToString();
        _CurrSpecialShowcv = bean.GetIconStr();
        
    }

    /// <summary>
    /// 显示输赢
    /// </summary>
    public void SetWinOrLose(bool IsWin)
    {
      
        // A zero score always shows the loss text, whatever IsWin says; the victory effect is
        // hidden in every branch.
        if (Score == 0)//只负
        {
            if (VictoryEffect.activeSelf)
            {
                VictoryEffect.SetActive(false);
            }
            BattleResult.text = ExlDataMgr.GetText(2000988);//败
            BattleResult.color = new Color(0f, 189f / 255, 160f / 255);
            if (!BattleResult.gameObject.activeSelf)
            {
                BattleResult.gameObject.SetActive(true);
            }
        }
        else
        {
            if (IsWin)
            {

                if (VictoryEffect.activeSelf)
                {
                    VictoryEffect.SetActive(false);
                }
                BattleResult.text = ExlDataMgr.GetText(2000931);//胜
                BattleResult.color = new Color(240f / 255, 60f / 255, 60f / 255);
                // On a win the name is recolored gold, replacing the camp color that Init set.
                AllianceName.color = new Color(254 / 255f, 193 / 255f, 8 / 255f);
                if (!BattleResult.gameObject.activeSelf)
                {
                    BattleResult.gameObject.SetActive(true);
                }
            }
            else
            {
                if (VictoryEffect.activeSelf)
                {
                    VictoryEffect.SetActive(false);
                }
                // A loss with a nonzero score shows no result text at all.
                BattleResult.gameObject.SetActive(false);
            }
        }
    }


    public void SetIcon()
    {
        // The texture may not be local yet; DownLoadAssetCallback loads it again once the download
        // finishes.
        Icon.mainTexture = GameAssetCache.LoadTexture(_CurrSpecialShowcv, true, true, true, true, true, null, DownLoadAssetCallback);
    }
    /// <summary>
    /// 加载联盟旗帜的回调
    /// </summary>
    /// <param name="assetName"></param>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        // Names are compared case-insensitively, and callbacks for any other asset are ignored.
        assetName = assetName.ToLower();

        if (_CurrSpecialShowcv.ToLower() == assetName)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(_CurrSpecialShowcv, true, true,true, true, true, null, DownLoadAssetCallback);
            return;
        }

    }
    /// <summary>
    /// 联盟阵营类型文本颜色，蓝色盟2，红色盟3，其余为红色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private Color GetColorByType(int type)
    {
        // Any type other than 2 or 3 falls back to pure red, not the softer red used for type 3.
        Color color = Color.red;
        switch (type)
        {
            case 2:
                color = blueColor;
                break;
            case 3:
                color = redColor;
                break;
        }

        return color;
    }


}
