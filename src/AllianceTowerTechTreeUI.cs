/*
 * Window that lists the alliance tower tech tree. Init shows the current research as a tip. It
 * then hides every existing node and, for each non-null TechTreeList entry with a table row, takes
 * a node from a reuse pool and initialises it with that entry's key as the id and its value as the
 * level. While the window is enabled, it listens for S2CAllianceTechUpdateEvent and closes itself
 * when an update arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using net_pb;

public class AllianceTowerTechTreeUI : ComponentBase {

    public GameObject TechParent;
    public UILabel TipLabel;
    private GameObject techListPrefab;

    private void Awake()
    {
        techListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerTechTreeList") as GameObject;
    }

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps the handler attached only
        // while the window is shown.
        Singleton<Game>.Instance.S2CAllianceTechUpdateEvent += s2cAllianceTechUpdate;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.S2CAllianceTechUpdateEvent -= s2cAllianceTechUpdate;
    }

    private void s2cAllianceTechUpdate(PBAllianceScienceInfo info)
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public void Init()
    {
        TipLabel.text = string.Empty;

        ExlRow SkillListItem = ExlDataMgr.SkillTypeCVP.GetRowById(Game.AlliancesMgr.TechInfo.scienceInfo.scienceId);

        if (SkillListItem != null)
        {
            string name = (string)SkillListItem.GetRowField(ExlField_SkillTypeCVP.SkillCVPName);

            // Fills text 2000272 with the selecting player's name and the translated tech name.
            String ShowContent = String.Format(ExlDataMgr.GetText(2000272), Game.AlliancesMgr.TechInfo.scienceInfo.selectName, ExlDataMgr.GetTranslation(name));
            TipLabel.text = ShowContent;
        }

        // Hiding every child first marks all pooled nodes as free, so GetFreeSkill reuses them
        // before it creates new ones.
        index=0;
        if (TechParent.transform.childCount > 0)
        {
            for(int i=0;i<TechParent.transform.childCount;i++)
            {
                TechParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < Game.AlliancesMgr.TechTreeList.Count; i++)
        {
            if (Game.AlliancesMgr.TechTreeList[i] == null)
            {
                continue;
            }
            ExlRow TreeItem = ExlDataMgr.SkillTypeCVP.GetRowById(Game.AlliancesMgr.TechTreeList[i].key);

            if (TreeItem != null)
            {
                index++;
                int Id = (int)TreeItem.GetRowField(ExlField_SkillTypeCVP.SkillCVPID);
                
                GetFreeSkill().InitTechList(Id, Game.AlliancesMgr.TechTreeList[i].value);
            }
        }
    }

    /// <summary>
    /// index counts the nodes initialised in this Init pass and is used only to name newly created
    /// nodes.
    /// </summary>
    private int index=0;
    List<AllianceTowerTechTreeList> totalList = new List<AllianceTowerTechTreeList>();
    /// <summary>
    /// Returns the first inactive pooled node and reactivates it. If none is free, it instantiates
    /// the prefab under TechParent, names it "item"+index and adds it to the pool.
    /// </summary>
    private AllianceTowerTechTreeList GetFreeSkill()
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null)
            {
                if (!totalList[i].gameObject.activeSelf)
                {
                    totalList[i].gameObject.SetActive(true);
                    return totalList[i];
                }
            }
        }

        GameObject go = NGUITools.AddChild(this.TechParent, techListPrefab);
        AllianceTowerTechTreeList techList = go.GetComponent<AllianceTowerTechTreeList>();
        techList.gameObject.name= "item" + index;
        totalList.Add(techList);

        return techList;
    }


    public void OnClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

}
