/*
 * Plays a short battle effect and then destroys its own object. One of three initializers chooses
 * which plane slots, bullet and guide effects are visible, and Update then counts down from three
 * seconds. Each initializer resets CountDown and the visibility of Air, AirAttack, Bullet and
 * GuideObj, so it belongs right after the effect is spawned. IfShowAirAttack, set by the
 * initializers, decides whether Update also reveals Air and AirAttack on its own timetable. The
 * object is destroyed when the countdown passes zero, whatever the flag says.
 */
using UnityEngine;

public class BattleAnimation : MonoBehaviour {
    public GameObject Air;
    public GameObject AirAttack;
    public GameObject Bullet;
    public GameObject AirAndBullets;
    public UITexture Air1; //飞机1
    public UITexture Air2; //飞机2
    public UITexture Air3; //飞机3    
    /// <summary>
    /// Thresholds are in seconds left on CountDown. With CountDown starting at 3, Air appears once
    /// 1 second has passed (below 2) and AirAttack once 2 seconds have passed (below 1).
    /// </summary>
    private float ShowAir = 2.0f;
    private float ShowAirAttack = 1.0f;
    private float CountDown = 3.0f;
    /// <summary>
    /// Set true only when an initializer found a plane to show. Without it Update just counts down
    /// and destroys the object.
    /// </summary>
    private bool IfShowAirAttack;
    public GameObject GuideObj; //攻城特效替换的
    /// <summary>
    /// Decides whether the PlayMusicParticle components under Bullet stay enabled. It is true when
    /// the local role is the sender or the target of the march, and always true in PVE.
    /// </summary>
    private bool PlaySound;

    void Awake()
    {
        // The guide effect stays hidden until InitForGuide turns it on.
        if(GuideObj != null)
            GuideObj.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
        // Each frame subtracts the elapsed time. The activeSelf checks make each reveal happen
        // once, even though the time condition stays true on later frames.
        CountDown -= RealTime.deltaTime;        
        if (CountDown < ShowAir && Air.activeSelf == false && IfShowAirAttack) {
            Air.SetActive(true);
            PlayAirSound();
        }
        if (CountDown < ShowAirAttack && AirAttack.activeSelf == false && IfShowAirAttack) {
            AirAttack.SetActive(true);
        }
        // Once the countdown passes 0 the whole effect object is destroyed. Callers should not
        // keep using it after three seconds from the last Init.
        if (CountDown < 0.0f)
        {
            if (gameObject != null)
                Destroy(gameObject);
        }
	}

    void PlayAirSound()
    {
    }

    /// <summary>
    /// 新手指引中战斗是格子中间放特效
    /// </summary>
    public void InitForGuide()
    {
        if (GuideObj != null)
        {
            GuideObj.SetActive(true);
            // GuideObj must carry a TweenPosition. Rewinding before PlayForward restarts the move
            // from its start on every call.
            TweenPosition Tp = GuideObj.GetComponent<TweenPosition>();
            Tp.ResetToBeginning();
            Tp.PlayForward();
            ParticleSystem Effect = GuideObj.GetComponentInChildren<ParticleSystem>();
            if (Effect != null)
            {
                Effect.Play();
            }
        }
        // Guide battles get no timed plane reveal. Update still destroys the object when the
        // countdown runs out.
        IfShowAirAttack = false;
    }

    public void InitBattleAnimation(net_pb.PBMarchInfo march, bool haveBullet)
    {
        // Sound plays only for marches in which the local role is the sender or the target.
        if (march.targetRoleId == Singleton<Game>.Instance._RoleID || march.roleId == Singleton<Game>.Instance._RoleID)
        {
            PlaySound = true;
        }
        else
        {
            PlaySound = false;
        }
        PlayMusicParticle[] PlayMusic = Bullet.GetComponentsInChildren<PlayMusicParticle>();
        for (int i = 0; i < PlayMusic.Length; i++)
        {
            PlayMusic[i].enabled = PlaySound;
        }
        IfShowAirAttack = false;
        Air.SetActive(false);
        AirAttack.SetActive(false);
        if (GuideObj != null)
        {
            GuideObj.SetActive(false);
        }
        if (Bullet != null)
        {
            Bullet.SetActive(haveBullet);
        }
        // AirAttack shows when the march carries planes or a bullet. The three slots are then
        // hidden and re-enabled below, one per plane.
        AirAttack.SetActive(march.plane.Count > 0 || haveBullet);
        CountDown = 3.0f;
        Air1.gameObject.SetActive(false);
        Air2.gameObject.SetActive(false);
        Air3.gameObject.SetActive(false);
        if (march == null)
            return;
        if (UIGuideMgr.Instance != null)
        {
            // In guide steps 11 and 12, a march with no planes still shows three planes. Their ids
            // come from config entry 122 as '|'-separated integers. With fewer than three parts
            // nothing is shown. The method returns either way, so the normal slot loop is skipped.
            if (UIGuideMgr.Instance.GuideId == 11 || UIGuideMgr.Instance.GuideId == 12)
            {
                if (march.plane.Count == 0)
                {
                    string arg1 = ExlField_GameConfig.GetArg1(122);
                    string[] ArArray = arg1.Split('|');
                    if (ArArray.Length >= 3)
                    {
                        Air1.gameObject.SetActive(true);
                        Air2.gameObject.SetActive(true);
                        Air3.gameObject.SetActive(true);
                        Air1.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(int.Parse(ArArray[0])));
                        Air2.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(int.Parse(ArArray[1])));
                        Air3.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(int.Parse(ArArray[2])));
                        IfShowAirAttack = true;
                        Air.SetActive(true);
                        AirAttack.SetActive(true);
                    }
                    return;
                }
            }
        }
        for (int i = 0; i < march.plane.Count; i++)
        {
            if (march.plane[i].info != null)
            {
                IfShowAirAttack = true;
                // gridId 1 to 3 picks the slot. Other ids set IfShowAirAttack without showing any
                // slot, and entries whose info is null are skipped entirely.
                switch (march.plane[i].gridId)
                {
                    case 1:
                        Air1.gameObject.SetActive(true);
                        Air1.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(march.plane[i].info.plane_id));
                        break;
                    case 2:
                        Air2.gameObject.SetActive(true);
                        Air2.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(march.plane[i].info.plane_id));
                        break;
                    case 3:
                        Air3.gameObject.SetActive(true);
                        Air3.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(march.plane[i].info.plane_id));
                        break;
                }
            }
        }
        if (march.plane.Count > 0)
            Air.SetActive(true);
    }
    /// <summary>
    /// PVE战斗初始化
    /// </summary>
    public void InitBattleAnimationForPVE(int PirateID, bool haveBullet = true)
    {
        PlaySound = true;
        PlayMusicParticle[] PlayMusic = Bullet.GetComponentsInChildren<PlayMusicParticle>();
        for (int i = 0; i < PlayMusic.Length; i++)
        {
            PlayMusic[i].enabled = PlaySound;
        }
        IfShowAirAttack = false;
        Air.SetActive(false);
        AirAttack.SetActive(false);
        if (GuideObj != null)
        {
            GuideObj.SetActive(false);
        }
        if (Bullet != null)
        {
            Bullet.SetActive(haveBullet);
        }
        CountDown = 3.0f;
        Air1.gameObject.SetActive(false);
        Air2.gameObject.SetActive(false);
        Air3.gameObject.SetActive(false);
        ExlRow Pirate = ExlDataMgr.PirateData.GetRowById(PirateID);
        if (Pirate != null)
        {
            // The pirate row gives one plane id per slot through Cell[0] to Cell[2]. A negative id
            // leaves that slot hidden, and any slot that is shown also turns on Air.
            for (int i = 0; i < 3; i++)
            {
                int PlaneID = (int)Pirate.GetRowField(ExlField_PirateData.Cell[i]);
                if (PlaneID >= 0)
                {
                    if (i == 0)
                    {
                        Air1.gameObject.SetActive(true);
                        Air1.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(PlaneID));
                    }
                    if (i == 1)
                    {
                        Air2.gameObject.SetActive(true);
                        Air2.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(PlaneID));
                    }
                    if (i == 2)
                    {
                        Air3.gameObject.SetActive(true);
                        Air3.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetBattleRes(PlaneID));
                    }
                    Air.SetActive(true);
                }
            }
        }
        // activeInHierarchy is used here, so Air counts only if its parents are active as well.
        AirAttack.SetActive(Air.activeInHierarchy || haveBullet);
    }
}
