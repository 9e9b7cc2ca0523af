/*
 * Shows one weapon slot of a warship: a quality background, an icon and a have/need counter of
 * weapon patches, drawn black until the weapon is unlocked and white afterwards. InitWeapon reads
 * the unlock row that guards the weapon and must run first, since Referch, CheckIsOk and the event
 * handlers read the requirement fields it fills. While enabled, the slot listens to Game events.
 * An unlock of its own id turns it white and plays a short flame effect, and a debris update
 * reruns Referch. Window or effect signals start a looping glow when enough patches are held but
 * the weapon is still locked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WarshipWeapon : ComponentBase
{
    public UITexture WeaponPinzhiBg;
    public UISprite WeaponPinzhiFg;
    public UITexture WeaponIcon;

    private string WeaponIconStr;

    public UILabel WeaponPatchNumLab;

    public GameObject WeaponParticleParent;
    /// <summary>
    /// Passed to the ParticleScaler that is added to the flame effect when it is created.
    /// </summary>
    public float WeaponParticleScale;
    private ParticleSystem _ParticleSys;

    //一直执行的特效
    public UISortBehavior WeaponParticleParentAlways;
    public float WeaponParticleScaleAlways;
    private ParticleSystem _ParticleSysAlways;

    private ExlRow _weaponline;
    private ExlRow _shipline;

    private ExlRow unlockLine;
    private int unlockId;
    private int needId;
    /// <summary>
    /// needId and needNum come from the same Necessary3 columns as needPatchId and needPatchNum,
    /// but they are compared against BarrackMgr's patch list rather than ItemOwnCount.
    /// </summary>
    private int needNum;
    /// <summary>
    /// Last patch count found in ShipWeaponPatchList; it keeps its previous value when no entry
    /// matches needId.
    /// </summary>
    private int curPaperNum;

    private bool isActiviteFlag = false;

    private int needBuildID_1;
    private int needBuildinglv_1;

    private int needUnlockId_2;
    private int needUnlockLv_2;

    private int needPatchId;
    private int needPatchNum;

    /// <summary>
    /// Set once the looping glow has been started, so that later Referch calls may replay it.
    /// </summary>
    private bool isEffectInit;

    void OnEnable()
    {
        // Each subscription made here is removed in OnDisable, so a disabled slot receives none of
        // these events.
        Singleton<Game>.Instance.UnlockOK += UnlockOK;
        Singleton<Game>.Instance.OnS2CWeaponDebrisEvent += Referch;
        Singleton<Game>.Instance.ShowWindowEffect += PlayParticleSysAlways;
        Singleton<Game>.Instance.ShowEffect += PlayParticleSysAlways;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.UnlockOK -= UnlockOK;
        Singleton<Game>.Instance.OnS2CWeaponDebrisEvent -= Referch;
        Singleton<Game>.Instance.ShowWindowEffect -= PlayParticleSysAlways;
        Singleton<Game>.Instance.ShowEffect -= PlayParticleSysAlways;
    }

    void UnlockOK(int id)
    {
        // Only the unlock that matches this weapon's unlock row reacts.
        if (id == unlockId)
        {
            SetIconActivite(true);
            // 火焰特效
            if (ParticleSys != null)
            {
                // Clear and Stop before Play restart the flame from the beginning, even if it was
                // still running; DestoryParticle removes it five seconds later.
                ParticleSys.Clear();
                ParticleSys.Stop();
                ParticleSys.Play();
                ParticleSys.gameObject.SetActive(true);
                Invoke("DestoryParticle", 5.0f);
            }
            // After the slot turns white, the shared ShipFactoryWarShipUnLock view recomputes its
            // weapon values for its current ship row.
            ShipFactoryWarShipUnLock.Intance.SetWeaponValue(ShipFactoryWarShipUnLock.Intance.CurrShipLine);
        }

    }

    /// <summary>
    /// On first access, creates the flame effect under WeaponParticleParent, moves all of its
    /// children onto that parent's layer, scales it and sorts it on the screen-effect layer; a
    /// failed prefab load returns null.
    /// </summary>
    private ParticleSystem ParticleSys
    {
        get
        {
            if (_ParticleSys == null)
            {
                GameObject tmpEffect = GameAssetCache.LoadPrefab("WSParticleEffect/t_jiemian_02", false) as GameObject;
                if (tmpEffect != null)
                {
                    GameObject tmpTxCtrl = NGUITools.AddChild(WeaponParticleParent, tmpEffect);
                    SetGameObjectLayerInChild(tmpTxCtrl.transform, WeaponParticleParent.layer);
                    _ParticleSys = GetComponentInChild<ParticleSystem>(tmpTxCtrl);
                    ParticleScaler tmpScaler = tmpTxCtrl.AddComponent<ParticleScaler>();
                    tmpScaler.ParticleScale = WeaponParticleScale;
                    ResourceSortLayer rs = tmpTxCtrl.AddComponent<ResourceSortLayer>();
                    rs.InitLayer(LayerTarget.ScreenEffect);
                }
            }

            return _ParticleSys;
        }

        set
        {
            _ParticleSys = value;
        }
    }

    //一直执行的特效
    private ParticleSystem ParticleSysAlways
    {
        get
        {
            if (_ParticleSysAlways == null)
            {
                GameObject tmpEffect = GameAssetCache.LoadPrefab("WSParticleEffect/t_huangseguangyun", false) as GameObject;

                GameObject tmpTxCtrl = NGUITools.AddChild(WeaponParticleParentAlways.gameObject, tmpEffect);

                SetGameObjectLayerInChild(tmpTxCtrl.transform, WeaponParticleParentAlways.gameObject.layer);
                _ParticleSysAlways = GetComponentInChild<ParticleSystem>(tmpTxCtrl);
                ParticleScaler tmpScaler = tmpTxCtrl.AddComponent<ParticleScaler>();
                tmpScaler.ParticleScale = WeaponParticleScaleAlways;

            }

            return _ParticleSysAlways;
        }

        set
        {
            _ParticleSysAlways = value;
        }
    }

    void DestoryParticle()
    {
        if (ParticleSys != null)
        {
            ParticleSys.gameObject.SetActive(false);
            // Destroys the flame object and clears the cached reference, so the next access builds
            // a new one.
            GameObject.DestroyImmediate(ParticleSys.gameObject);
            ParticleSys = null;
        }
    }
    public int getNeedID()
    {
        return needId;
    }
    public void InitWeapon(ExlRow line, ExlRow shipline)
    {

        _weaponline = line;
        _shipline = shipline;

        int weaqua = int.Parse(line.GetRowField(ExlField_ShipWeapon.WeaponQua).ToString());
        // The quality number selects a background texture through AirPlaneMgr; the texture may
        // arrive later through DownLoadAssetCallback.
        WeaponPinzhiBg.mainTexture = GameAssetCache.LoadTexture(Game.AirPlaneMgr.ShowQualBackgroundSpr(weaqua), true, true, true, true, true, null, DownLoadAssetCallback);

        // The slot starts dimmed; Referch turns it white if the unlock id is already in
        // UnlockShipWeaponList.
        SetIconActivite(false);
        unlockId = (int)line.GetRowField(ExlField_ShipWeapon.WeaponUnlockId);
        unlockLine = ExlDataMgr.Unlock.GetRowById(unlockId);
        WeaponIconStr = unlockLine.GetRowField(ExlField_Unlock.Res).ToString();
        WeaponIcon.mainTexture = GameAssetCache.LoadTexture(WeaponIconStr, true, true, true, true, true, null, DownLoadAssetCallback);

        if (unlockLine != null)
        {
            needId = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
            needNum = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());

            needBuildID_1 = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary1ID).ToString());
            // -1 marks a requirement as absent, and its level field is then left unread.
            if (needBuildID_1 != -1)
            {
                needBuildinglv_1 = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary1_Lv).ToString());
            }

            needUnlockId_2 = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary2ID).ToString());
            if (needUnlockId_2 != -1)
            {
                needUnlockLv_2 = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary2_Lv).ToString());
            }

            needPatchId = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
            if (needPatchId != -1)
            {
                needPatchNum = int.Parse(unlockLine.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
            }

        }
        Referch();
    }

    public void Referch()
    {
        //激活状态
        foreach (int key in Game.WarshipAcademyMgr.UnlockShipWeaponList)
        {
            if (key == unlockId)
            {
                SetIconActivite(true);
            }
        }

        //当前拥有的材料数量
        foreach (KeyValuePair<int, int> item in Game.BarrackMgr.ShipWeaponPatchList)
        {
            if (item.Key == needId)
            {
                curPaperNum = item.Value;
            }
        }

        // The counter is capped at the need: holding 7 patches of 5 shows 5/5.
        if (curPaperNum >= needNum)
        {
            WeaponPatchNumLab.text = needNum + "/" + needNum;
            // The glow is replayed here only after an event has first started it.
            if (isEffectInit)
            {
                PlayParticleSysAlways(true);
            }
        }
        else
        {
            WeaponPatchNumLab.text = curPaperNum + "/" + needNum;
        }


        //激活条件已达成，需要可激活显示方式
        if (CheckIsOk())
        {
            WeaponPatchNumLab.color = Color.green;
       
        }
        else
        {
            WeaponPatchNumLab.color = Color.white;
         }


    }
    void PlayParticleSysAlways(bool isCan)
    {
        // No glow unless enough patches are held, the caller allows it, and the weapon is not yet
        // unlocked.
        if (curPaperNum < needNum || !isCan)
        {
            return;
        }
        foreach (int key in Game.WarshipAcademyMgr.UnlockShipWeaponList)
        {
            if (key == unlockId)
            {
                return;
            }
        }
        if (ParticleSysAlways != null && isCan)
        {
            ParticleSysAlways.Clear();
            ParticleSysAlways.Stop();
            ParticleSysAlways.Play();
            ParticleSysAlways.gameObject.SetActive(true);
            // The sort behaviour is refreshed after the glow object is activated.
            WeaponParticleParentAlways.ReUpdate();
            isEffectInit = true;
        }
    }
    //激活条件是否达成
    bool CheckIsOk()
    {
        // The building, unlock and item requirements each count as met when their id is -1, but
        // the patch count from ShipWeaponPatchList is always required. For example, no building
        // need, a met unlock, 3 of 3 owned items and curPaperNum 2 of needNum 3 still return
        // false.
        bool isbd_1 = true;
        bool isbd_2 = true;
        bool isBd_3 = true;
        bool isPapaer = false;
        if (needBuildID_1 != -1)
        {
            isbd_1 = CityBuildNeedChecker.CheckNeedBuilding(needBuildID_1, needBuildinglv_1);
        }
        if (needUnlockId_2 != -1)
        {
            isbd_2 = CityBuildNeedChecker.CheckNeedUnlock(needUnlockId_2);
        }
        if (needPatchId != -1)
        {
            isBd_3 = CheckWeaponPath(needPatchId, needPatchNum);
        }

        if (curPaperNum >= needNum)
        {
            isPapaer = true;
        }

        if (isbd_1 && isbd_2 && isBd_3 && isPapaer)
        {
            return true;
        }
        return false;
    }
    private bool CheckWeaponPath(int id, int num)
    {
        bool hasEnough = false;
        // Compares the count from BarrackMgr.ItemOwnCount with the required number; an equal count
        // is enough.
        int weaponCount = Game.BarrackMgr.ItemOwnCount(id);
        if (weaponCount >= num)
        {
            hasEnough = true;
        }
        return hasEnough;
    }
    void DownLoadAssetCallback(string assetName)
    {

        if (string.IsNullOrEmpty(assetName))
            return;

        // Lower-casing both sides makes the comparison with WeaponIconStr case-insensitive.
        assetName = assetName.ToLower();

        // Only the weapon icon is reloaded, and only when the downloaded name matches its path;
        // any other name is ignored.
        if (WeaponIconStr.ToLower() == assetName)
        {
            WeaponIcon.mainTexture = GameAssetCache.LoadTexture(WeaponIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }

    }
    public void SetIconActivite(bool isActivite)
    {
        // Locked tints the icon, background and quality frame black and shows the patch counter;
        // unlocked turns them white and hides the counter.
        if (!isActivite)
        {
            isActiviteFlag = false;
            WeaponIcon.color = Color.black;
            WeaponPinzhiBg.color = Color.black;
            WeaponPinzhiFg.color = Color.black;
            WeaponPatchNumLab.gameObject.SetActive(true);
        }
        else
        {
            isActiviteFlag = true;
            WeaponIcon.color = Color.white;
            WeaponPinzhiBg.color = Color.white;
            WeaponPinzhiFg.color = Color.white;
            WeaponPatchNumLab.gameObject.SetActive(false);
        }

    }

    public void OnClick()
    {
        ComponentBase detailWindow = null;
        // Active and inactive slots open different prefabs but pass the same rows and the current
        // patch count.
        if (isActiviteFlag)
        {
            detailWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/WarShipWeaponDetailActive");
            detailWindow.GetComponent<WarShipWeaponDetail>().InitOneSkill(isActiviteFlag, unlockLine, _weaponline, _shipline, curPaperNum);
        }
        else
        {
            detailWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/WarShipWeaponDetail");
            detailWindow.GetComponent<WarShipWeaponDetail>().InitOneSkill(isActiviteFlag, unlockLine, _weaponline, _shipline, curPaperNum);
        }
    }
}
