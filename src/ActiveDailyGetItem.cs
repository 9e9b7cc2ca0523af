/*
 * Shows one daily-activity task as a list entry: title, an icon chosen from the row's atlas field,
 * points per completion and a progress bar; a click opens the detail window. InitGetItem looks the
 * row up by the key of the key/value pair. It stores the row, the per-completion points and the
 * target count, which Refresh and OnClick later use.
 */
using UnityEngine;
using System;

public class ActiveDailyGetItem : MonoBehaviour
{

    public UILabel title;
    public UITexture Icon;
    public UISprite IconSpr;
    public UISprite IconSpr2;
    public UILabel AddScore;
    public UISlider Progress;
    public UILabel ProgressLab;
    private GameObject ActiveDailyGetItemDetailPrefab;
    private ExlRow Line;
    private int OneCountScore;
    private int AllCount;
    private int ThisScore;
    private string _CurrAssetName;

    public int id; // for activedaily guide find

    public void InitGetItem(net_pb.PBIntKeyValue info)
    {
        // Set to the row key plus one.
        id = info.key + 1;
        Line = ExlDataMgr.BehaviorAndScore.GetRowById(info.key);
        // An unknown key returns with the earlier labels, icon and score untouched, and OnClick
        // does nothing if no row was ever set.
        if (Line == null)
            return;

        title.text = ExlDataMgr.GetTranslation(Line.GetRowField(ExlField_BehaviorAndScore.ModuleTitle).ToString());

        string curAtlas = Line.GetRowField(ExlField_BehaviorAndScore.atlas).ToString();
        // A sprite found in IconSpr's atlas, or the name "HD-tubiao", uses sprites; for that name
        // IconSpr2 is shown instead of IconSpr. Any other value falls back to loading QuestIcon as
        // a texture, which is skipped when QuestIcon is "0".
        if(IconSpr.atlas.GetSprite(curAtlas)!=null || curAtlas == "HD-tubiao")
        {
            if(curAtlas == "HD-tubiao")
            {
                IconSpr.gameObject.SetActive(false);
                IconSpr2.gameObject.SetActive(true);
                Icon.gameObject.SetActive(false);
            }
            else
            {
                IconSpr.gameObject.SetActive(true);
                IconSpr2.gameObject.SetActive(false);
                Icon.gameObject.SetActive(false);
            }
            
            IconSpr.spriteName = curAtlas;
        }
        else
        {
            IconSpr2.gameObject.SetActive(false);
            Icon.gameObject.SetActive(true);
            IconSpr.spriteName=string.Empty;
            _CurrAssetName = Line.GetRowField(ExlField_BehaviorAndScore.QuestIcon).ToString();
            if (_CurrAssetName != "0")
            {
                Icon.mainTexture = GameAssetCache.LoadTexture(_CurrAssetName, downLoadEndCallback: DownLoadAssetCallback);
            }
        }
        
        OneCountScore = (int)Line.GetRowField(ExlField_BehaviorAndScore.GetPoints);
        AllCount = (int)Line.GetRowField(ExlField_BehaviorAndScore.Arg3);

        AddScore.text = "+" + OneCountScore;
        Refresh(info.value);


    }

    private void DownLoadAssetCallback(string assetName)
    {
        // Reloads the texture once the finished download matches the current icon name, compared
        // without case, provided Icon still exists.
        if (assetName.ToLower() == _CurrAssetName.ToLower()&&Icon!=null)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(_CurrAssetName, downLoadEndCallback: DownLoadAssetCallback);
        }
    }


    public void Refresh(int score)
    {
        // Progress is the fraction of the full target. Score 30 with 10 points per completion and
        // 5 completions gives 0.6, shown as 60%.
        Progress.value = (float)score / (OneCountScore * AllCount);
        ProgressLab.text = Mathf.RoundToInt(Progress.value * 100) + "%";
        // Kept so that a click passes the latest score to the detail window.
        ThisScore = score;
    }

    void OnClick()
    {
        if (Line == null)
            return;
        ComponentBase tmp= WorldUIMain.Instance.OpenWindowsBase("Prefabs/ActiveDaily/ActiveDailyGetDetail", 0);
        ((ActiveDailyGetDetail)tmp).InitActiveDailyGetDetail(Line, ThisScore);
    }


}
