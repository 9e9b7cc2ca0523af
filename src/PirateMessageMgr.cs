/*
 * Shows first-blood result popups after the matching events. A reward event schedules witeForShow
 * after 0.1 s, or 1 s through ShowBloodUINext. witeForShow opens the reward window for the first
 * pirate in BloodList that has a mail ID in InfoDic, shows its victory dialogue and removes it
 * from the manager. A lose event schedules AttackLoser after 3 s, which shows the defeat dialogue
 * for the first lost pirate. CurrIfShow and CurrIfShowMg are cleared once a popup is shown, so
 * further calls do nothing until they are true again.
 */
using UnityEngine;

public class PirateMessageMgr : MonoBehaviour
{
    private int CurrPirateID = 0;
    private long CurrRewardMialId = 0;
    /// <summary>
    /// Assigned in Awake, so the most recently awoken instance is the one reachable here.
    /// </summary>
    public static PirateMessageMgr Instance;

    public bool CurrIfShow = false;
    public bool CurrIfShowMg = false;
    private string RnageText;

    void Awake()
    {
        Instance = this;
        CurrIfShow = true;
        CurrIfShowMg = true;
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.S2CPirateBloodRewardEvent += ShowBloodUI;
        Singleton<Game>.Instance.C2CPirateBloodLoseEvent += ShowAttackLoseUI;//第一滴血失败 
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CPirateBloodRewardEvent -= ShowBloodUI;
        Singleton<Game>.Instance.C2CPirateBloodLoseEvent -= ShowAttackLoseUI;
    }

    /// <summary>
    /// 显示哪个海盗第一滴血奖励
    /// </summary>
    void ShowBloodUI()
    {
        // Invoke looks the method up by its name string, so renaming witeForShow stops it from
        // being called without any error.
        Invoke("witeForShow", 0.1f);
    }

    public void ShowBloodUINext()
    {
        Invoke("witeForShow", 1f);
    }

    void witeForShow()
    {
        if (CurrIfShow)
        {
            // Pirate IDs with no InfoDic entry are skipped; the loop stops at the first match, so
            // each call shows one reward at most.
            for (int i = 0; i < Game.PirateFirstBloodMgr.BloodList.Count; i++)
            {
                CurrPirateID = Game.PirateFirstBloodMgr.BloodList[i];

                if (Game.PirateFirstBloodMgr.InfoDic.ContainsKey(CurrPirateID))
                {
                    CurrIfShow = false;
                    CurrRewardMialId = Game.PirateFirstBloodMgr.InfoDic[CurrPirateID];
                    ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateFirstVictoryRewardUI");
                    if (obj == null)
                    {
                        return;
                    }
                    PirateFirstVictoryRewardUI rewardUI = (PirateFirstVictoryRewardUI)obj;
                    rewardUI.InitPirate(CurrPirateID, CurrRewardMialId);

                    //弹出直接提示
                    ChallengeWinOrLoseText(CurrPirateID, true);

                    // Removed from the manager's pending list so the same reward is not shown
                    // again.
                    Game.PirateFirstBloodMgr.RemoveShowedId(CurrPirateID);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 第一滴血挑战失败
    /// </summary>
    void ShowAttackLoseUI()
    {
        Invoke("AttackLoser", 3f);
    }

    public void ShowAttackLoseUINext()
    {
        Invoke("AttackLoser", 1f);
    }

    void AttackLoser()
    {
        if (CurrIfShowMg)
        {
            // The loop always breaks after its first pass, so only the first lost pirate is
            // handled; an empty list leaves CurrIfShowMg unchanged.
            for (int i = 0; i < Game.PirateFirstBloodMgr.BloodLoseList.Count; i++)
            {
                CurrPirateID = Game.PirateFirstBloodMgr.BloodLoseList[i];
                CurrIfShowMg = false;
                ChallengeWinOrLoseText(CurrPirateID, false);
                Game.PirateFirstBloodMgr.RemoveShowedMgId(CurrPirateID);
                break;
            }
        }
    }



    /// <summary>
    /// 挑战成功或者失败对话文本
    /// </summary>
    void ChallengeWinOrLoseText(int pirateid, bool win)
    {
        // If the pirate row is missing, no dialogue is shown.
        ExlRow pirateRow = ExlDataMgr.PirateData.GetRowById(pirateid);
        if (pirateRow == null)
        {
            return;
        }
        string textKeys = string.Empty;
        if (win)
        {
            textKeys = pirateRow.GetRowField(ExlField_PirateData.VictoryID).ToString();
        }
        else
        {
            textKeys = pirateRow.GetRowField(ExlField_PirateData.DefeatedID).ToString();
        }
        string name = ExlDataMgr.GetTranslation(pirateRow.GetRowField(ExlField_PirateData.PirateName).ToString());
        string path = pirateRow.GetRowField(ExlField_PirateData.PirateHead).ToString();
        // VictoryID and DefeatedID hold '|'-separated translation keys; one is picked at random,
        // e.g. one of four for a four-key field.
        string[] currby = textKeys.Split(new char[] { '|' });
        RnageText = ExlDataMgr.GetTranslation(currby[Random.Range(0, currby.Length)]);
        OpenPirateDes(name, RnageText, path, win);

    }

    /// <summary>
    /// 打开海盗聊天介绍
    /// </summary>
    void OpenPirateDes(string name, string des, string path, bool win)
    {
        ComponentBase obj = null;
        WinOrLoserTipUI tipUI = null;
        // Win and loss open different prefabs, but both are cast to WinOrLoserTipUI and set up the
        // same way.
        if (win)
        {
            obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/WinTipUI", -1000);
            if (obj == null)
            {
                return;
            }
            tipUI = (WinOrLoserTipUI)obj;
        }
        else
        {
            obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/LoserTipUI", -1000);
            if (obj == null)
            {
                return;
            }
            tipUI = (WinOrLoserTipUI)obj;
        }
        tipUI.InitPirateTip(name, des, path, win);
    }
}
