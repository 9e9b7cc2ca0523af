/*
 * Fills a detail window from one BehaviorAndScore table row and the score already earned for it,
 * then sends the player toward where that task is done. InitActiveDailyGetDetail sets the title,
 * picture and progress labels, then calls Setsubhead. Setsubhead picks the argument set for the
 * description from the row's task type and records whether that type is 1016. Goto reads that flag
 * and the jump target saved during init, so it only works as intended after
 * InitActiveDailyGetDetail has run on the same instance.
 */
using UnityEngine;

public class ActiveDailyGetDetail : ComponentBase
{

    public UITexture Icon;
    public UILabel Title;
    public UILabel subhead;
    public UILabel Dec;
    public UILabel GotCounts;
    public UILabel GotScore;
    /// <summary>
    /// Set to true only by Setsubhead, for task type 1016; when it is set, Goto also requires an
    /// ArtiDock building level check.
    /// </summary>
    private bool IsResHelp=false;
    /// <summary>
    /// Referralguide value kept from init for Goto. A non-zero integer selects a building; anything
    /// else is passed on as a guide key.
    /// </summary>
    private string Targetstr;


    public void InitActiveDailyGetDetail(ExlRow line, int gotScore)
    {
        // Reset first because Setsubhead only ever sets the flag to true, so a reused window would
        // otherwise keep the previous row's state.
        IsResHelp = false;

        Title.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BehaviorAndScore.ModuleTitle).ToString());
        Icon.mainTexture =  GameAssetCache.LoadTexture("Textures/MailInfoImage/" + line.GetRowField(ExlField_BehaviorAndScore.BigPicture).ToString());
        subhead.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BehaviorAndScore.SpecificDescription).ToString());
        // A translation of "0" is treated as no subhead text.
        if (subhead.text == "0")
            subhead.text = string.Empty;
        int points = (int)line.GetRowField(ExlField_BehaviorAndScore.GetPoints);
        int allCount = (int)line.GetRowField(ExlField_BehaviorAndScore.Arg3);//要完成多少

        Targetstr = line.GetRowField(ExlField_BehaviorAndScore.Referralguide).ToString();//对应的跳转点

        // The completed count is integer division of score by points per completion. With gotScore
        // 25, points 10 and allCount 5 this label shows 2/5, and the score label below shows
        // 25/50.
        GotCounts.text = string.Format(ExlDataMgr.GetText(2000241), gotScore / points + "/" + allCount);
        GotScore.text = string.Format(ExlDataMgr.GetText(2000242), gotScore + "/" + allCount * points);

        Setsubhead(line);
    }

    private void Setsubhead(ExlRow line)
    {
        

        int first = (int)line.GetRowField(ExlField_BehaviorAndScore.TaskType);//第一个数
        if (first == 1016)
        {
            IsResHelp = true;
        }
        string arg1 = line.GetRowField(ExlField_BehaviorAndScore.Arg1).ToString();
        int arg2 = (int)line.GetRowField(ExlField_BehaviorAndScore.Arg2);//每完成需要的值

        int arg3 = (int)line.GetRowField(ExlField_BehaviorAndScore.Arg3);//要完成多少
        int points = (int)line.GetRowField(ExlField_BehaviorAndScore.GetPoints);//积分

        string curStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BehaviorAndScore.ProbablyDescribe).ToString());
        GameDebug.Log("ProbablyDescribe:"+curStr);


        Dec.text = string.Empty;
        // Each group gives curStr the total needed (arg2 * arg3) as {0}, plus, for some types, the
        // ship name from arg1, the per-completion value and the points; types not listed leave Dec
        // empty. Example: arg2 3 and arg3 4 give 12 as {0}.
        switch (first)
        {
            case 1001:
            case 1002:
            case 1006:
            case 1007:
            case 1008:
            case 1009:
            case 1010:
            case 1011:
            case 1012:
            case 1017:
            case 1018:
            case 1019:
            case 1020:
            case 1022:
            case 1029:
            case 1030:
            case 1031:
            case 1032:
                Dec.text = string.Format(curStr, arg2 * arg3);
                break;
            case 1003:
            case 1004:
            case 1005:
                // For these types arg1 holds a ship id, parsed as an int before the name lookup.
                Dec.text = string.Format(curStr, arg2*arg3, ExlField_Ship.GetShipName(int.Parse(arg1)), arg2, points);
                break;
            case 1021:
                Dec.text = string.Format(curStr, arg2 * arg3, arg2, points);
                break;
            case 1013:
            case 1014:
            case 1015:
            case 1016:
            case 1023:
            case 1024:
            case 1025:
            case 1026:
            case 1027:
            case 1028:
                Dec.text = string.Format(curStr, arg2 * arg3, arg2, points);
                break;
            default:
                break;
        }
    }

    public void Close()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public void Goto()
    {
        // Goto stops with a message while on a cross-server or while joined to a league match,
        // before any panel is closed.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1, null);
            return;
        }
        if (IsResHelp)
        {
            // For type 1016 the ArtiDock level must reach the config value for 118. Otherwise a
            // message carrying the required level is pushed and nothing else happens.
            int TargetCount = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
            int NeedCount = int.Parse(ExlField_GameConfig.GetArg1(118));
            if (TargetCount < NeedCount)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, NeedCount);
                return;
            }
        }

        // Panels are closed before navigation, and only after all the checks above pass.
        WorldUIMain.Instance.CloseAllUIPanel();
       
        int index = 0;
        try
        {
            // A Targetstr that fails to parse leaves index at 0, so it falls through to the guide
            // branch.
            index = int.Parse(Targetstr);
        }
        catch
        {
        }

        if (index != 0)
        {
            if (AjustQuest.Instance != null)
            {
                AjustQuest.Instance.GotoBuilding(index);
            }
        }
        else
        {
            if (AjustQuest.Instance != null)
            {
                AjustQuest.Instance.GotoGuideForActiveDaily(Targetstr);
            }
        }
    }
}
