/*
 * Hosts the alliance boss info window and switches between the summon node and the normal battle
 * node. Initial resolves the monster, part and boss rows, shows the name, state icon and 3D model,
 * and counts the part's monsters; InitialSummon and InitialNormal call it and then pass the rows
 * to their node. On the battle path, InitialNormalWorld shows the normal node and requests boss
 * info. When Game raises AllianceBossInfo, InitialNormal checks the battle, closing the window if
 * it cannot be shown, refreshes HP, schedules a re-request and the window close, and then the
 * handler asks for the hurt ranking, whose event fills the normal node's list. Loaded models are
 * cached per prefab path.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class AllianceBossInfoUI : ComponentBase
{
    public AllianceBossInfoNodeSummon ObjNodeSummon;

    public AllianceBossInfoNodeNormal ObjNodeNormal;

    public Transform BossParent;

    public UILabel LabBossName;

    public UITexture TexBossState;

    public UILabel LabBloodValue;

    public UILabel LabBloodNumber;

    public UISprite SprSliderBG;
    public UISprite SprSliderFG;
    public UISlider SliderBlood;

    public GameObject SummonPanelBG;
    public GameObject NormalPanelBG;

    /// <summary>
    /// Boss models keyed by prefab path; TempBoss is the one currently active, and the others stay
    /// hidden.
    /// </summary>
    Dictionary<string, GameObject> BossDic = new Dictionary<string, GameObject>();

    RenderQueueModifier _renderModifier;

    public ExlRow RowBossMonster;

    public ExlRow RowBossPart;

    public ExlRow RowBossData;
    /// <summary>
    /// Number of monster rows for the current part, used as the count of stacked HP bars.
    /// </summary>
    int _currentMonsterMaxCount;
    int _bossPartId;
    int _bossMonsterId;
    GameObject TempBoss;

    bool OpenTween;
    void Awake()
    {
        // BossParent may be unassigned; the render-queue modifier is then skipped in SetChild.
        if (BossParent != null)
        {
            _renderModifier = BossParent.GetComponent<RenderQueueModifier>();
        }
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceBossInfo += EventAllianceBossInfo;
        Singleton<Game>.Instance.AllianceBossHurtRank += EventAllianceBossHurtRank;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceBossInfo -= EventAllianceBossInfo;
        Singleton<Game>.Instance.AllianceBossHurtRank -= EventAllianceBossHurtRank;
    }

    void EventAllianceBossInfo()
    {
        InitialNormal();
        // Ranking is requested only after the normal node has been set up, so
        // EventAllianceBossHurtRank fills a prepared node.
        AllianceBossMgr.SendMsgC2SAllianceBossHurtRank(Game.AlliancesBossMgr.BossBattleInfo.battleId);
    }

    void EventAllianceBossHurtRank()
    {
        ObjNodeNormal.InitialRank(Game.AlliancesBossMgr.BossHurtRanks);
    }

    public void InitialSummon(ExlRow bossMonster)
    {
        this.Initial(bossMonster);
        ObjNodeSummon.InitialRow(RowBossData, RowBossPart, RowBossMonster);
        ObjNodeSummon.InitialInfo();

        int iPartHp = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.PartMonsterHP);
        // The summon view shows a full stack and full HP, for example part HP 1,000 with 3
        // monsters gives a full slider and "3000/3000".
        SetHpBarHealthInfo(_currentMonsterMaxCount, _currentMonsterMaxCount);

        int iMaxHp = iPartHp * _currentMonsterMaxCount;
        RefreshHpInfo(iPartHp, iPartHp, iMaxHp, iMaxHp);

        AllianceBossHelper.SetActiveObject(ObjNodeSummon, true);
        AllianceBossHelper.SetActiveObject(ObjNodeNormal, false);
        SummonPanelBG.SetActive(true);
        NormalPanelBG.SetActive(false);

        
    }

    public void InitialNormalWorld(PBRss res)
    {
        AllianceBossHelper.SetActiveObject(ObjNodeSummon, false);
        AllianceBossHelper.SetActiveObject(ObjNodeNormal, true);
        SummonPanelBG.SetActive(false);
        NormalPanelBG.SetActive(true);
        // Only sends the request; the node is filled later, when the AllianceBossInfo event calls
        // InitialNormal.
        AllianceBossMgr.SendMsgBossInfo(res.wonderId);
    }

    public void InitialNormal()
    {
        // The window closes when there is no battle record or no boss, and also when the battle
        // state is not 1 or the monster row is unknown.
        if (Game.AlliancesBossMgr.BossBattleInfo == null ||
            Game.AlliancesBossMgr.BossBattleInfo.bossId == 0)
        {
            OnClickBtnClose();
            return;
        }
        //not fight    
        if (Game.AlliancesBossMgr.BossBattleInfo.state != 1)
        {
            OnClickBtnClose();
            return;
        }

        ExlRow bossMonsterRow = ExlDataMgr.AllianceBossMonster.GetRowById(Game.AlliancesBossMgr.BossBattleInfo.monsterId);
        if (bossMonsterRow == null)
        {
            OnClickBtnClose();
            return;
        }
        this.Initial(bossMonsterRow);
        ObjNodeNormal.InitialRow(RowBossData, RowBossPart, RowBossMonster);
        ObjNodeNormal.InitialInfo(Game.AlliancesBossMgr.BossBattleInfo);

        AllianceBossHelper.SetActiveObject(ObjNodeSummon, false);
        AllianceBossHelper.SetActiveObject(ObjNodeNormal, true);
        SummonPanelBG.SetActive(false);
        NormalPanelBG.SetActive(true);

        RefreshHealthInfo();

        //怪物状态变化时刷新boss信息
        int curSeverTime = (int)(Game.GetServerTimeMilliseconds() / 1000);
        int timeLeft = Game.AlliancesBossMgr.BossBattleInfo.monsterOverTime - curSeverTime;
        // Cancelling first keeps only one pending re-request. The delay is the number of seconds
        // until monsterOverTime, for example 1,300 minus 1,250 gives 50 s.
        CancelInvoke("DelayRequsetMonsterInfo");
        Invoke("DelayRequsetMonsterInfo", timeLeft);

        //关闭界面
        int endtime = Game.AlliancesBossMgr.BossBattleInfo.endTime - curSeverTime;
        // The window closes itself at the battle's end time, using the same cancel-then-schedule
        // pattern.
        CancelInvoke("BossEnd");
        Invoke("BossEnd", endtime);
    }

    void BossEnd()
    {
        OnClickBtnClose();
    }

    void DelayRequsetMonsterInfo()
    {
        // Re-requests info only while a boss is still set, so the AllianceBossInfo event can
        // refresh the window when the monster changes state.
        if (Game.AlliancesBossMgr.BossBattleInfo.bossId != 0)
        {
            AllianceBossMgr.SendMsgBossInfo(Game.AlliancesBossMgr.BossBattleInfo.bossId);
        }
    }

    void Initial(ExlRow bossMonster)
    {
        // Follows the table chain from monster row to part row to boss row; the fields are
        // assigned only at the end, after the display work.
        int bossMonsterId = ExlDataExtension.GetRowFieldInt(bossMonster, ExlField_AllianceBossMonster.BossMonsterID);
        int bossPartId = ExlDataExtension.GetRowFieldInt(bossMonster, ExlField_AllianceBossMonster.BossPartID);
        ExlRow bossPartRow = ExlDataMgr.AllianceBossPart.GetRowById(bossPartId);

        int bossId = ExlDataExtension.GetRowFieldInt(bossPartRow, ExlField_AllianceBossPart.BossID);
        ExlRow bossRow = ExlDataMgr.AllianceBoss.GetRowById(bossId);
        //名字
        string bossName = ExlDataMgr.GetTranslation(bossPartRow.GetRowField(ExlField_AllianceBossPart.PartName).ToString());
        // The name is displayed as "PartName-GradeText", both translated.
        bossName = bossName+"-"+ ExlDataMgr.GetTranslation(bossPartRow.GetRowField(ExlField_AllianceBossPart.GradeText).ToString());
        AllianceBossHelper.SetLableText(LabBossName, bossName);
        //状态
        string stateIcon = bossMonster.GetRowField(ExlField_AllianceBossMonster.State).ToString();
        // An empty state-icon field hides the state texture.
        if (AllianceBossHelper.TextIsNullEmpty(stateIcon))
        {
            AllianceBossHelper.SetActiveObject(TexBossState, false);
        }
        else
        {
            AllianceBossHelper.SetActiveObject(TexBossState, true);
            AllianceBossHelper.SetTextureIcon(TexBossState, stateIcon, 5);
        }

        string prefabPath = bossMonster.GetRowField(ExlField_AllianceBossMonster.BossResources).ToString();
        string materialPath = bossMonster.GetRowField(ExlField_AllianceBossMonster.MeshRendererRes).ToString();
        Vector3 pos = bossMonster.GetRowFieldVector3(ExlField_AllianceBossMonster.XY_2);
        Vector3 rotation = bossMonster.GetRowFieldVector3(ExlField_AllianceBossMonster.Rotation);
        float scale = bossMonster.GetRowFieldFloat(ExlField_AllianceBossMonster.Zoom);
        SetChild(prefabPath, materialPath, pos, rotation, scale);

        List<ExlRow> monsterRows = ExlField_AllianceBossMonster.GetDatasForPartId(bossPartId);
        RowBossData = bossRow;
        RowBossMonster = bossMonster;
        RowBossPart = bossPartRow;
        _bossPartId = bossPartId;
        _bossMonsterId = bossMonsterId;
        // Every monster row sharing this part id counts as one HP bar.
        _currentMonsterMaxCount = monsterRows.Count;
    }

    void RefreshHealthInfo()
    {
        int iPartHp = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.PartMonsterHP);
        // The HP left in the current stage, e.g. 1,000 part HP minus 400
        // lost gives 600.
        int stageHpLeft = iPartHp - Game.AlliancesBossMgr.BossBattleInfo.monsterLostHp;

        // Bars left equal the monster count minus the manager's index for this monster, for
        // example 3 monsters and index 1 give 2, labelled "X2".
        int curIndex = _currentMonsterMaxCount - AllianceBossMgr.GetBossMonsterIdIndex(RowBossMonster);

        // A used-up stage shows an empty bar, and the count label is cleared because curIndex
        // becomes 0.
        if (stageHpLeft <= 0)
        {
            SliderBlood.value = 0f;
            SetHpBarHealthInfo(0, _currentMonsterMaxCount);
        }
        else
        {
            // Float division gives a 0 to 1 fill, for example 600 left of 1,000 gives 0.6.
            SliderBlood.value = stageHpLeft / (iPartHp * 1.0f);
            SetHpBarHealthInfo(curIndex, _currentMonsterMaxCount);
        }
        // The value label shows the whole boss's remaining and total HP, for example totalHp 5,000
        // and lostHp 1,200 give "3800/5000".
        RefreshHpInfo(stageHpLeft, iPartHp,
            Game.AlliancesBossMgr.BossBattleInfo.totalHp - Game.AlliancesBossMgr.BossBattleInfo.lostHp,
            Game.AlliancesBossMgr.BossBattleInfo.totalHp);
        ObjNodeNormal.RefreshHpInfo(stageHpLeft, iPartHp);
    }

    void SetHpBarHealthInfo(int curIndex, int hpNumber)
    {
        // The background takes the colour of the next lower index and the foreground the current
        // one, so the next bar's colour shows as the current one drains.
        SprSliderBG.color = AllianceBossMgr.GetBossHealthColor(curIndex - 1);
        SprSliderFG.color = AllianceBossMgr.GetBossHealthColor(curIndex);

        // "X" plus the count is shown only for positive counts.
        if (curIndex != 0 && curIndex > -1)
        {
            AllianceBossHelper.SetLableText(LabBloodNumber, "X" + curIndex);
        }
        else
        {
            AllianceBossHelper.SetLableText(LabBloodNumber, string.Empty);
        }

    }

    void RefreshHpInfo(int curHp, int maxHp, int lostHp, int maxTotalHp)
    {
        // Multiplying by 1.0f forces float division; plain integer division would give 0 for any
        // partial bar.
        SliderBlood.value = curHp / (maxHp * 1.0f);
        AllianceBossHelper.SetLableText(LabBloodValue, lostHp + "/" + maxTotalHp);
    }

    void SetChild(string path, string materialpath, Vector3 pos, Vector3 rotation, float scale)
    {
        // Hides the previous model so only one boss shows at a time.
        if (TempBoss != null && TempBoss.activeSelf == true)
        {
            TempBoss.SetActive(false);
        }
        // A cached model is simply reactivated; the position, rotation and scale passed in are
        // applied only when the model is first loaded.
        if (BossDic.ContainsKey(path))
        {
            BossDic[path].SetActive(true);
            TempBoss = BossDic[path];
        }
        else
        {
            // On a cache miss, the model is instantiated under BossParent, transformed and cached;
            // if the prefab fails to load, nothing is shown.
            GameObject tempBoss = GameAssetCache.LoadPrefab(path, false, true, true) as GameObject;
            if (tempBoss != null)
            {
                TempBoss = NGUITools.AddChild(this.BossParent.gameObject, tempBoss);
                TempBoss.transform.localScale = new Vector3(scale, scale, scale);
                TempBoss.transform.localPosition = pos;
                TempBoss.transform.localRotation = Quaternion.Euler(rotation);
                BossDic.Add(path, TempBoss);
                // Each non-null material slot is replaced by the material loaded from
                // materialpath; the new array is assigned only if at least one load succeeded.
                SkinnedMeshRenderer sks = GetComponentInChild<SkinnedMeshRenderer>(TempBoss);
                if (sks != null)
                {
                    bool isFind = false;
                    Material[] mats = new Material[sks.materials.Length];
                    for (int i = 0; i < sks.materials.Length; i++)
                    {
                        if (sks.materials[i] != null)
                        {
                            string findName = sks.materials[i].name;
                            string[] names = findName.Split(new char[] { ' ' });
                            if (names.Length > 0)
                            {
                                findName = names[0];
                            }
                            Material matNew = GameAssetCache.LoadMaterial(materialpath);
                            if (matNew != null)
                            {
                                mats[i] = matNew;
                                isFind = true;
                            }
                        }
                    }
                    if (isFind)
                        sks.materials = mats;
                }
            }
        }
        // Re-initialised after every model switch so the render-queue settings cover the model now
        // shown.
        if (_renderModifier != null)
        {
            _renderModifier.Initial();
        }

    }

    public void OnClickLabState()
    {
        if (RowBossMonster != null)
        {
            // An empty state description opens no tip.
            string sText = RowBossMonster.GetRowField(ExlField_AllianceBossMonster.StateDescribe).ToString();
            if (AllianceBossHelper.TextIsNullEmpty(sText))
            {
                return;
            }
            string sSign = ExlDataMgr.GetTranslation(sText);
            DesTipMgr.OnenTip(string.Empty, sSign, gameObject,
                new Vector3(0f, 130f, 0f), true, true);
        }
    }

    public void OnClickBtnClose()
    {
        // Shared exit for the close button, BossEnd and the checks in InitialNormal.
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
