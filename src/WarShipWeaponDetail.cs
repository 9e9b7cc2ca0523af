/*
 * Fills the detail panel of one ship weapon unlock from its unlock, weapon and ship table rows:
 * name, icon, patch count, quality background, source and description text, requirement rows and
 * attribute rows. InitOneSkill must run first, because it stores the unlock row that the debris
 * and main-city events later pass back to SetUnlockItem while the weapon is still locked.
 * SetUnlockItem rebuilds the requirement rows and, through CheckIsOk, toggles the activate button,
 * icon tint and particle effect. ClickActive sends the unlock request, and UnlockOk closes the
 * window when the matching unlock arrives. Holding the icon briefly shows the description.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarShipWeaponDetail : ComponentBase
{
    public UILabel NameTitleLabel;
    public UITexture WeaponIconTex;
    public UnityEngine.MeshRenderer WeaponIcon;
    public GameObject WeaponParticleParent;
    public float WeaponParticleScale;
    /// <summary>
    /// Backing field for ParticleSys, created on first access.
    /// </summary>
    private ParticleSystem _ParticleSys = null;
    public UILabel WeaponPatchNumLab;
    public UILabel ProduceDetailLab;
    public UILabel WeaponDesLabel;
    public UITexture WeaponPinzhiBg;
    public UISprite WeaponPinzhiFg;
    public GameObject NeedItemParent;
    public GameObject NeedTitle;
    public GameObject GetTitle;
    public GameObject NeedFlag;
    /// <summary>
    /// Requirement row prefab loaded in Awake and instantiated by GetFreeItem.
    /// </summary>
    private GameObject needItem;
    /// <summary>
    /// Requirement rows are pooled: every refresh hides all requirement rows under NeedItemParent, and
    /// GetFreeItem reactivates hidden ones before creating new ones.
    /// </summary>
    private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();

    public GameObject ActivitePanel;
    public GameObject UnActivitePanel;

    public UIButton ActiveBtn;
    public UILabel ActiveBtnLabel;

    /// <summary>
    /// Requirement ids use -1 for "no requirement"; SetUnlockItem fills these fields and CheckIsOk
    /// reads them.
    /// </summary>
    private int needBuildID_1;
    private int needBuildinglv_1;

    private int needUnlockId_2;
    private int needUnlockLv_2;

    private int needPatchId;
    private int needPatchNum;

    private int curWeaponId;

    /// <summary>
    /// Naming counters: index names rows through SetName, and productIndex renames attribute rows.
    /// </summary>
    private int index = 101;
    private int productIndex = 200;

    private int curWeaponPathNum = 0;

    private string _IconName;

    /// <summary>
    /// Remaining hold time before the description shows; Update counts it down.
    /// </summary>
    private float CountDown;
    private bool StartCountDown = false;
    /// <summary>
    /// True from InitOneSkill until TweenPositionOver; while true, a met requirement set restarts
    /// the particles but keeps them hidden.
    /// </summary>
    private bool _Initing = false;
    /// <summary>
    /// Whether all requirements were met at the last SetUnlockItem; gates playPar and
    /// TweenPositionOver.
    /// </summary>
    private bool _IsCanActive = false;
    private bool _IsActivite = false;
    void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so a hidden panel ignores these
        // events.
        Singleton<Game>.Instance.MainCityDataEvt += DeribsUpdate;
        Singleton<Game>.Instance.OnS2CWeaponDebrisEvent += DeribsUpdate;
        Singleton<Game>.Instance.UnlockOK += UnlockOk;
        Singleton<Game>.Instance.Guide += playPar;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= DeribsUpdate;
        Singleton<Game>.Instance.OnS2CWeaponDebrisEvent -= DeribsUpdate;
        Singleton<Game>.Instance.UnlockOK -= UnlockOk;
        Singleton<Game>.Instance.Guide -= playPar;
    }

    void Awake()
    {
        needItem = GameAssetCache.LoadPrefab("Prefabs/Shipyard/ShipWeaponReqItem") as GameObject;
        
    }

    void Update()
    {
        // A hold of 0.5 s shows the description; releasing earlier calls HideDes, which cancels
        // the timer.
        if (StartCountDown)
        {
            if (CountDown > 0)
            {
                // Uses real-time delta, so the hold timer does not depend on game time scale.
                CountDown -= RealTime.deltaTime;
            }
            else
            {
                ShowDes();
                CountDown = 0.5f;
                StartCountDown = false;
            }
        }
    }

    ParticleSystem ParticleSys
    {
        get
        {
            // Loads the particle prefab under WeaponParticleParent on first use and sets it to the
            // parent's layer, WeaponParticleScale and the screen-effect sort layer.
            if (_ParticleSys == null)
            {
                GameObject par = GameAssetCache.LoadPrefab("WSParticleEffect/t_huangseguangyun") as GameObject;
                GameObject go = NGUITools.AddChild(WeaponParticleParent, par);
                SetGameObjectLayerInChild(go.transform, WeaponParticleParent.layer);
                _ParticleSys = GetComponentInChild<ParticleSystem>(go);
                ParticleScaler ps = go.AddComponent<ParticleScaler>();
                ps.ParticleScale = WeaponParticleScale;

                ResourceSortLayer layers = go.AddComponent<ResourceSortLayer>();
                layers.InitLayer(LayerTarget.ScreenEffect);
            }
            return _ParticleSys;
        }
    }
    void UnlockOk(int unlockId)
    {
        // Unlocking the shown weapon closes the window; any other unlock may satisfy a
        // requirement, so a locked weapon re-checks and stays on the locked panel.
        if (unlockId == curWeaponId)
        {
            WorldUIMain.Instance.CloseWindowsBase();
        }
        else if (!_IsActivite)
        {
            DeribsUpdate();
            SetUnlock(false);
        }
    }
    void DeribsUpdate()
    {
        // Activated weapons show no requirements, so only a locked one refreshes its rows.
        if (!_IsActivite)
        {
            SetUnlockItem(_unlockLine);
        }
    }
    #region public
    public void InitOneSkill(bool isactivite, 
        ExlRow unlockline, 
        ExlRow weaponline,
        ExlRow shipline,
        int curNum)
    {
        _unlockLine = unlockline;
        _IsActivite = isactivite;
        _Initing = true;
        // Compared in UnlockOk and sent by ClickActive.
        curWeaponId = int.Parse(unlockline.GetRowField(ExlField_Unlock.UnlockID).ToString());
        NameTitleLabel.text = ExlDataMgr.GetTranslation(unlockline.GetRowField(ExlField_Unlock.UnlockName).ToString());

        _IconName = unlockline.GetRowField(ExlField_Unlock.Res).ToString();
        if (isactivite)
        {
            // A locked weapon gets its icon in SetUnlockItem instead.
            WeaponIconTex.mainTexture = GameAssetCache.LoadTexture(_IconName);
        }
       

        needPatchId = int.Parse(unlockline.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
        // When the patch id is -1, needPatchNum is not read and keeps its earlier value.
        if (needPatchId != -1)
        {
            needPatchNum = int.Parse(unlockline.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
        }

        curWeaponPathNum = Game.BarrackMgr.ItemOwnCount(needPatchId);

        if (WeaponPatchNumLab != null)
        {
            // Example: owning 7 of 5 shows "5/5" in green; owning 3 of 5 shows "3/5" in white.
            if (curWeaponPathNum >= needPatchNum)
            {
                WeaponPatchNumLab.text = needPatchNum + "/" + needPatchNum;
                WeaponPatchNumLab.color = Color.green;
            }
            else
            {
                WeaponPatchNumLab.text = curWeaponPathNum + "/" + needPatchNum;
                WeaponPatchNumLab.color = new Color(255f/255f, 255f/255f, 255f/255f);
            }
        }

        int weaponPinzhiQua = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.WeaponQua).ToString());

        WeaponPinzhiBg.mainTexture = GameAssetCache.LoadTexture(Game.AirPlaneMgr.ShowQualBackgroundSpr(weaponPinzhiQua));

        ProduceDetailLab.text = ExlDataMgr.GetTranslation(weaponline.GetRowField(ExlField_ShipWeapon.WayToGet).ToString());
        WeaponDesLabel.text = ExlDataMgr.GetTranslation(unlockline.GetRowField(ExlField_Unlock.UnlockTip).ToString());

        if (!isactivite)
        {
            SetUnlockItem(unlockline);
        }
        
        // Attribute rows are filled for both locked and activated weapons.
        SetGetAttribute(weaponline, shipline);

        // For an activated weapon the panels are left as they are.
        if (!isactivite)
        {
            SetUnlock(isactivite);
        }

        // Runs after every row is named, so the table lays out the rows in name order.
        NeedItemParent.GetComponent<UITable>().Reposition();



    }


    /// <summary>
    /// Rebuilds the requirement rows for an unlock row and sets the activation state from
    /// CheckIsOk; with a null row only the titles are shown.
    /// </summary>
    public void SetUnlockItem(ExlRow line)
    {
        // All rows are hidden first, so only requirements present in this row reappear.
        foreach (CityBUildingRequireItemMgr req in totalItem)
        {
            if (req != null) req.gameObject.SetActive(false);
        }
        NeedTitle.SetActive(true);
        GetTitle.SetActive(true);
        NeedFlag.SetActive(true);
        if (line != null)
        {
            needBuildID_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1ID).ToString());
            if (needBuildID_1 != -1)
            {
                needBuildinglv_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1_Lv).ToString());
                CityBUildingRequireItemMgr item = GetFreeItem();
                item.InitBuildingRequire(needBuildID_1, needBuildinglv_1);
                SetName(item.gameObject);
            }

            needUnlockId_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2ID).ToString());
            if (needUnlockId_2 != -1)
            {
                needUnlockLv_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2_Lv).ToString());
                CityBUildingRequireItemMgr item = GetFreeItem();
                item.InitNeedSkill(needUnlockId_2, needUnlockLv_2, 1);
                SetName(item.gameObject);
            }

            needPatchId = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
			ResourceType type = ResourceType.RallyBook;
            if (needPatchId != -1)
            {
                needPatchNum = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
                CityBUildingRequireItemMgr item = GetFreeItem();
				item.InitItemRequire(needPatchId, needPatchNum, type, 8,false);
                SetName(item.gameObject);
            }

            // CheckIsOk reads the ids and levels parsed just above, so this must come after them.
            if (CheckIsOk())
            {
                ActiveBtn.isEnabled = true;
                ActiveBtnLabel.color = new Color(255f / 255f, 255f / 255f, 255f / 255f);
                WeaponPinzhiBg.color = Color.white;
                WeaponIcon.material.color = Color.white;

                WeaponIconTex.color = Color.black;
                WeaponIconTex.mainTexture = GameAssetCache.LoadTexture(_IconName);
                WeaponIconTex.gameObject.SetActive(true);
                _IsCanActive = true;
                // During initialisation the effect is reset and played but kept hidden until
                // playPar or TweenPositionOver shows it.
                if (_Initing && ParticleSys != null)
                {
                    ParticleSys.Clear();
                    ParticleSys.Stop();
                    ParticleSys.Play();
                    ParticleSys.gameObject.SetActive(false);
                }
            }
            else
            {
                _IsCanActive = false;
                ActiveBtn.isEnabled = false;
                // Grey of about 0.7 per channel marks the disabled button.
                ActiveBtnLabel.color = new Color(178f / 255f, 178f / 255f, 178f / 255f);
                WeaponPinzhiBg.color = Color.black;

                WeaponIconTex.color = Color.black;
                WeaponIconTex.mainTexture = GameAssetCache.LoadTexture(_IconName);
                WeaponIconTex.gameObject.SetActive(true);
                WeaponIcon.gameObject.SetActive(false);

                if (ParticleSys != null)
                {
                    ParticleSys.Clear();
                    ParticleSys.Stop();
                    ParticleSys.gameObject.SetActive(false);
                }
            }


        }
    }

    /// <summary>
    /// Guide event handler that reveals the particle effect only when the weapon can be activated.
    /// </summary>
    public void playPar()
    {
        if (_IsCanActive)
        {
            ParticleSys.gameObject.SetActive(true);
        }
    }
    
    void TweenPositionOver()
    {
        // Ends the initialisation phase, so later refreshes no longer restart the particles in
        // SetUnlockItem.
        _Initing = false;
        if (!_IsCanActive) return;
        // Swaps the mesh icon to a material from MaterialMgr, shows it, replays the particles
        // visibly and notifies WorldUIMain.
        WeaponIcon.material = Singleton<MaterialMgr>.Instance.ObtainTextureMaterial_bw(_IconName, true, "Unlit/Transparent Colored Hui");
        WeaponIcon.gameObject.SetActive(true);
        if (ParticleSys != null)
        {
            ParticleSys.Clear();
            ParticleSys.Stop();
            ParticleSys.Play();
            ParticleSys.gameObject.SetActive(true);
        }
        WorldUIMain.Instance.TweenPositionOver();
    }
    #endregion

    private CityBUildingRequireItemMgr GetFreeItem()
    {
        // Reuses the first hidden row and reactivates it; a new row is created only when none is
        // hidden.
        foreach (CityBUildingRequireItemMgr item in totalItem)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        GameObject needprefab = (NGUITools.AddChild(NeedItemParent, needItem));
        if (needprefab == null)
        {
            Debug.LogError("Load itemList is null...");
        }

        CityBUildingRequireItemMgr ctl = needprefab.GetComponent<CityBUildingRequireItemMgr>();
        // New rows join the list, so later refreshes can reuse them.
        totalItem.Add(ctl);

        return ctl;
        
    }

    //命名，防止排序错乱
    private void SetName(GameObject go)
    {
        // Example: the first call names the row "Item101", the next "Item102".
        go.name = "Item" + index;
        index++;
    }

    private void SetGetAttribute(ExlRow weaponline, ExlRow shipline)
    {
        if (SliderAndValueList != null)
        {
            // Hides every attribute row so only the slots filled below stay visible.
            foreach (SliderAndValue sv in SliderAndValueList)
            {
                if (sv.gameObject.activeSelf)
                {
                    sv.gameObject.SetActive(false);
                }
            }
        }
        if (weaponline != null && shipline != null)
        {
            SliderAndValue item = null;
            int needId1 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_1).ToString());
            // Values go through int.Parse before becoming float, so the table text must be a whole
            // number.
            float needVal1 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_1).ToString());

            int needId2 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_2).ToString());
            float needVal2 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_2).ToString());

            int needId3 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_3).ToString());
            float needVal3 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_3).ToString());

            int needId4 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_4).ToString());
            float needVal4 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_4).ToString());

            int needId5 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_5).ToString());
            float needVal5 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_5).ToString());

            item = SetProductItem(needId1, needVal1, shipline);
            if (item != null)
            {
                // Appends the slot number, e.g. "Item200" becomes "Item2001" for slot 1.
                item.gameObject.name = item.gameObject.name + "1";
            }

            item = SetProductItem(needId2, needVal2, shipline);
            if (item != null)
            {
                item.gameObject.name = item.gameObject.name + "2";
            }

            item = SetProductItem(needId3, needVal3, shipline);
            if (item != null)
            {
                item.gameObject.name = item.gameObject.name + "3";
            }

            item = SetProductItem(needId4, needVal4, shipline);
            if (item != null)
            {
                item.gameObject.name = item.gameObject.name + "4";
            }

            item = SetProductItem(needId5, needVal5, shipline);
            if (item != null)
            {
                item.gameObject.name = item.gameObject.name + "5";
            }
        }
    }
   
    private SliderAndValue SetProductItem(int id, float addValue, ExlRow shipline)
    {
        // A slot with id below 1 or a non-positive value produces no row.
        if (id < 1 || addValue <= 0)
        {
            return null;
        }
        float totalAdd = 0;
        // Ids 1 to 5 pick the ship's maximum attack, defense, health, speed or load; any other id
        // keeps totalAdd at 0.
        if (id == 1)
        {
            totalAdd = float.Parse(shipline.GetRowField(ExlField_Ship.Attack_Max).ToString());
        }
        else if (id == 2)
        {
            totalAdd = float.Parse(shipline.GetRowField(ExlField_Ship.Defense_Max).ToString());
        }
        else if (id == 3)
        {
            totalAdd = float.Parse(shipline.GetRowField(ExlField_Ship.Health_Max).ToString());
        }
        else if (id == 4)
        {
            totalAdd = float.Parse(shipline.GetRowField(ExlField_Ship.Speed_Max).ToString());
        }
        else if (id == 5)
        {
            totalAdd = float.Parse(shipline.GetRowField(ExlField_Ship.Load_Max).ToString());
        }

        SliderAndValue item = GetFreeSliderVal();

        // Overwrites any name given by SetName inside GetFreeSliderVal.
        item.gameObject.name = "Item" + productIndex;
        productIndex++;

        if (item == null)
        {
            return null;
        }
        // Example: id 3 with value 50 passes 50 and the ship's Health_Max to the row.
        item.SetValue(id, shipline, addValue, totalAdd, true);
        return item;
    }
    #region slider

    private List<SliderAndValue> SliderAndValueList;
    private GameObject SliderValuePrefab = null;

    private SliderAndValue GetFreeSliderVal()
    {

        // Reuses the first hidden attribute row; otherwise the prefab is loaded once and a new row
        // is added to the list.
        if (SliderAndValueList != null)
        {
            foreach (SliderAndValue s in SliderAndValueList)
            {
                if (!s.gameObject.activeSelf)
                {
                    s.gameObject.SetActive(true);
                    return s;
                }
            }
        }
        if (SliderValuePrefab == null)
        {
            SliderValuePrefab = GameAssetCache.LoadPrefab("Prefabs/Shipyard/WarShipWeaponDetailItemNew") as GameObject;
        }
        if (SliderValuePrefab == null)
        {
            return null;
        }
        GameObject go = NGUITools.AddChild(NeedItemParent.gameObject, SliderValuePrefab);

        SetName(go);

        SliderAndValue ctl = go.GetComponent<SliderAndValue>();
        if (ctl == null)
        {
            return null;
        }

        if (SliderAndValueList == null)
        {
            SliderAndValueList = new List<SliderAndValue>();
        }
        SliderAndValueList.Add(ctl);
        return ctl;
    }
    #endregion
    #region 

    private void SetUnlock(bool isActivite)
    {
        // Switches between the activated panel and the locked panel with its patch count.
        if (isActivite)
        {
            WeaponPatchNumLab.gameObject.SetActive(false);
            if (ActivitePanel != null)
            {
                ActivitePanel.SetActive(true);
            }
            
            UnActivitePanel.SetActive(false);
        }
        else
        {
            WeaponPatchNumLab.gameObject.SetActive(true);
            if (ActivitePanel != null)
            {
                ActivitePanel.SetActive(false);
            }
            
            UnActivitePanel.SetActive(true);

        }
    }


    private bool CheckIsOk()
    {
        // A requirement whose id is -1 counts as met; all three must pass.
        bool needBuildOk = true;
        bool needSkillOk = true;
        bool needItemOK = true;
        if (needBuildID_1 != -1)
        {
            needBuildOk = CityBuildNeedChecker.CheckNeedBuilding(needBuildID_1, needBuildinglv_1);
        }

        if (needUnlockId_2 != -1)
        {
            // Only the unlock id is checked; needUnlockLv_2 is not passed.
            needSkillOk = CityBuildNeedChecker.CheckNeedUnlock(needUnlockId_2);
        }

        if (needPatchId != -1)
        {
            needItemOK = CheckWeaponPath(needPatchId, needPatchNum);
        }
        
        if (needBuildOk && needSkillOk && needItemOK)
        {
            return true;
        }
        return false;
        
    }

    /// <summary>
    /// 检测当前道具是否足够
    /// </summary>
    /// <param name="id">道具id</param>
    /// <param name="num">道具所需数目</param>
    /// <returns></returns>
    private bool CheckWeaponPath(int id, int num)
    {
        bool isOk = false;
        int curWeaponPathNum = Game.BarrackMgr.ItemOwnCount(id);

        // Met when the owned count reaches the needed count, e.g. 5 owned of 5 needed passes.
        if (curWeaponPathNum >= num)
        {
            isOk = true;
        }
        return isOk;
    }
    
    #endregion

    public void ClickActive()
    {
        // The panel closes in UnlockOk when the server reports this weapon's unlock.
        GameSendMsg.C2SUnlockSkill(1, curWeaponId);
    }

    public void OnClickIconDown()
    {
        // Starts the hold timer; the description appears only after the full 0.5 s.
        ShowDes(string.Empty, string.Empty);
    }

    public void OnClickIconUp()
    {
        HideDes();
    }

    private void ShowDes()
    {
        WeaponDesLabel.gameObject.SetActive(true);
    }
    #region labelDes
    private void ShowDes(string des, string cvname)
    {
        // Arms the 0.5 s timer that Update counts down.
        CountDown = 0.5f;
        StartCountDown = true;
    }

    private void HideDes()
    {
        CountDown = 0.5f;
        StartCountDown = false;
        // Cancels a pending show and hides the description at once.
        WeaponDesLabel.gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Set by InitOneSkill and reused by DeribsUpdate to rebuild the requirement rows.
    /// </summary>
    private ExlRow _unlockLine = null;
}
