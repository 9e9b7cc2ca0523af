/*
 * Replays a server-computed battle result as a timed scene of units, bullets, effects and numeric
 * popups. Start sets up the units and, after a short delay, the intro animation, whose callbacks
 * tween both sides into place. Attack then walks the fight script one exchange at a time. It
 * starts each round by applying that round's buffer summary and ends it by removing that round's
 * end buffers. Between exchanges, BeginAttack arms a timer in Update that calls Attack again.
 * Units are tracked by Pos: 0–9 for the left-bottom side and 10–19 for the right-top side. Slots
 * 0–3 of a side share the life total held by slot 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class BattleSceneCtl : MonoBehaviour
{
    /// <summary>
    /// Indexed directly by the server slot pos. Slot 0 is set up with the team's hp and role info,
    /// and slots 0–3 share its life total. Positions here are stored as 10 + slot.
    /// </summary>
    public PlayerCtl[] _RightTopPlayer = null;
    /// <summary>
    /// Indexed by the server slot pos, with Pos equal to the slot. The local player's team is
    /// placed here unless JudgeMyselfIsType returns 2.
    /// </summary>
    public PlayerCtl[] _LeftBottomPlayer = null;
    public float _PlayerDepth = 20;
    public Vector3 MinScale = new Vector3(1, 1, 1);
    public Vector3 MaxScale = new Vector3(0.5f, 0.5f, 1);
    public float _DepthUnit = 2;

    public ScreenShake[] _ScreenShakes = null;
    public Transform _BulletParent = null;
    private int _CellWidth = 3;
    private int _CellHeight = 3;
    public Camera _Camera3D = null;
    public Camera _CameraUi = null;
    public CamerFieldOfViewScale[] _CamerFieldOfViewScale = null;
    public TweenPosition _TweenPosition1 = null;
    public TweenPosition _TweenPosition2 = null;

    /// <summary>
    /// Accumulates scaled time in Update while _Attacking is set. BeginAttack resets it to zero.
    /// </summary>
    private float _CurrAttackTime = 0.0f;
    public float _AttackWaitingTime = 2.0f;
    public float _AttackRoundWaitingTime = 2.0f;
    public ResourceMgr _AttackingResMgr = null;
    public GameObject _FightUIParent = null;
    private bool _Attacking = false;
    public float _HitColorTime = 0.2f;
    public Color _HitColor = Color.red;
    private static BattleSceneCtl _Instance = null;

    public float _FightNumHight = 12;

    private GameObject _EffectPrefab = null;

    private GameObject _BulletPrefab = null;
    public UIAnimationCtrl _UIAnimationCtrl = null;

    /// <summary>
    /// Pooled effects that are reused once their Working flag is false. The list grows only in
    /// GetFreeEffect.
    /// </summary>
    private List<EffectCtl> _EffectCtlList = new List<EffectCtl>();
    /// <summary>
    /// Pooled bullets. CheckAttackEnd and CheckTargetAttackEnd also scan this list to decide
    /// whether an exchange has finished.
    /// </summary>
    private List<BulletCtl> _BulletCtlList = new List<BulletCtl>();
    private S2CFightScript _CurrFightRoundScript = null;
    private S2COneFightScript _CurrS2COneFightScript = null;
    private S2CFightMemberChange _CurrAttackFight = null;
    private List<S2CFightMemberChange> _CurrDefenseFightList = null;
    /// <summary>
    /// Both indices start at -1 and are pre-incremented, so the first fetch reads element 0.
    /// _FightIndex is reset to -1 each time a new round is fetched.
    /// </summary>
    private int _FightRoundIndex = -1;
    private int _FightIndex = -1;
    private PlayerCtl _CurrPlayer = null;
    private PlayerCtl _TargetPlayer = null;
    /// <summary>
    /// Targets of the current exchange. It is rebuilt in ProcessFightBegin after the previous
    /// targets' highlight is switched off.
    /// </summary>
    private List<PlayerCtl> _CurrTargetPlayerList = new List<PlayerCtl>();
    /// <summary>
    /// True when the local player's team is shown at left-bottom as the server's attacker team.
    /// Side lookups send a change record to left-bottom exactly when its isAttacker equals this
    /// flag.
    /// </summary>
    private bool _IsAttack = false;
    public bool _Testing = false;
    public string BgMusic = "Musics/backmusic/worldbackmusic";

    /// <summary>
    /// Registers the singleton used by static helpers such as Pos3DToUIPos. Outside test mode, it
    /// also makes the play-speed cache key specific to the logged-in role, so each role keeps its
    /// own speed.
    /// </summary>
    void Awake()
    {
        Game.Instance.IsCityScene = false;
        _Instance = this;
        if (!_Testing)
        {
            PlaySpeedName = Game.Instance.ClientRoleInfo.role_id + "CurrPlaySpeed";
        }

        

    }

    public static BattleSceneCtl Instance
    {
        get
        { return _Instance;}
    }

    private float _PlaySpeed = 0.2f;
    public static string PlaySpeedName = "CurrPlaySpeed";
    /// <summary>
    /// Scales every battle wait. A larger value shortens the timer in Update and the Invoke delay
    /// between rounds. Setting it writes the value to both the cache manager and PlayerPrefs under
    /// PlaySpeedName.
    /// </summary>
    public float PlaySpeed
    {
        get
        {
            return _PlaySpeed;
        }
        set
        {
            _PlaySpeed = value;
            CacheDataManager.Instance.SaveCacheDoubleData(PlaySpeedName, _PlaySpeed);
            PlayerPrefs.SetFloat(PlaySpeedName, _PlaySpeed);

        }
    }

    /// <summary>
    /// Starts the background music only when a BackSoundMgr exists, then builds the units and loads
    /// the mountain textures.
    /// </summary>
    void Start()
    {
        AudioClip audio = Resources.Load(BgMusic) as AudioClip;
        if (BackSoundMgr.Instance != null)
        {
            BackSoundMgr.Instance.PlaySound_bw(audio, true);
        }
        InitTotalGame();
        InitMountains();
    }

    public UnityEngine.Transform[] LeftBottomAirPos;
    public UnityEngine.Transform[] RightTopAirPos;

    public MeshRenderer Mountain1;
    public MeshRenderer Mountain2;
    public MeshRenderer Mountain3;
    /// <summary>
    /// Each mountain renderer is optional. Only the ones that are assigned get a texture.
    /// </summary>
    private void InitMountains()
    {
        if (Mountain1 != null)
        {
            Mountain1.material.mainTexture = GameAssetCache.LoadTexture("Textures/WroldLand/BaseLand/dashan/word_shan05");
        }

        if (Mountain2 != null)
        {
            Mountain2.material.mainTexture = GameAssetCache.LoadTexture("Textures/WroldLand/BaseLand/dashan/word_shan06");
        }


        if (Mountain3 != null)
        {
            Mountain3.material.mainTexture = GameAssetCache.LoadTexture("Textures/WroldLand/BaseLand/daoyu/world_dikuai04");
        }
    }



    /// <summary>
    /// Waits in scaled time before the next exchange. For example, with PlaySpeed 0.2 and
    /// _AttackWaitingTime 2, it accumulates 0.2 per real second, so Attack fires after just over 10
    /// seconds. The flag is then cleared, so each BeginAttack yields one Attack.
    /// </summary>
    void Update()
    {
        if (!_Attacking)
        {
            return;
        }
        _CurrAttackTime += Time.deltaTime * PlaySpeed;
        if (_CurrAttackTime > _AttackWaitingTime)
        {
            Attack();
            _Attacking = false;
        }
    }

    /// <summary>
    /// Units must be set up before BeginBattle runs 0.4 seconds later, because the intro tweens
    /// switch the resource states of these units.
    /// </summary>
    public void InitTotalGame() 
    {
        if (_Testing)
        {
            InitPlayerTest();
        }
        else
        {
            InitGame();
        }
        Invoke("BeginBattle", 0.4f);
    }

    public void InitGame()
    {

        InitPlayer();
        SetFightRound(1);
    }

    /// <summary>
    /// Only starts the UI animation. The camera and tween work happens in BeginBattleCallBack.
    /// </summary>
    void BeginBattle()
    {
        if (_UIAnimationCtrl != null)
        {
            UIAnimationCallback[] callbackList = new UIAnimationCallback[2];

            _UIAnimationCtrl.Play();
        }
    }

    /// <summary>
    /// Moves each non-null camera scaler from its configured start view to the view from
    /// AutoCameraView. Each side's tween is then started from its beginning, with that side's units
    /// in the moving state until its finish callback fires.
    /// </summary>
    void BeginBattleCallBack()
    {
        // camera
        CamerFieldOfViewScale camera = null;
        float view = AutoCameraView.Intance.GetAutoView();
        for (int i = 0; i < _CamerFieldOfViewScale.Length; i++)
        {
            camera = _CamerFieldOfViewScale[i];
            if (camera == null)
            {
                continue;
            }
            if (camera != null)
            {
                camera.Begin(camera._From, view);
            }
        }

        if (_TweenPosition1 != null)
        {
            _TweenPosition1.ResetToBeginning();
            _TweenPosition1.PlayForward();
            // The tween calls the named method on this object when it finishes. The method names
            // must match OnTweenPositionLeftBottomCall and OnTweenPositionRightTopCall exactly.
            _TweenPosition1.eventReceiver = gameObject;
            _TweenPosition1.callWhenFinished = "OnTweenPositionLeftBottomCall";
            SetPlayerListResState(_LeftBottomPlayer, EResourceState.E_Moving, true);
        }

        if (_TweenPosition2 != null)
        {
            _TweenPosition2.ResetToBeginning();
            _TweenPosition2.PlayForward();
            _TweenPosition2.eventReceiver = gameObject;
            _TweenPosition2.callWhenFinished = "OnTweenPositionRightTopCall";
            SetPlayerListResState(_RightTopPlayer, EResourceState.E_Moving, true);
        }
    }

    /// <summary>
    /// Hides the intro animation and runs the first exchange directly, without the Update delay.
    /// </summary>
    void BeginBattleCallBackEnd()
    {
        if (_UIAnimationCtrl != null)
        {
            _UIAnimationCtrl.gameObject.SetActive(false);
        }
        Attack();
    }

    // call
    void OnTweenPositionLeftBottomCall() 
    {
        // Switches the left-bottom units from moving to standing once they have arrived, then
        // positions their attack numbers for the final layout.
        SetPlayerListResState(_LeftBottomPlayer, EResourceState.E_Moving, false);
        SetPlayerListResState(_LeftBottomPlayer, EResourceState.E_Stand, true);
        InitPlayerAttNumPos(_LeftBottomPlayer);
    }

    // call
    void OnTweenPositionRightTopCall()
    {
        // Mirrors the left-bottom callback for the right-top side.
        SetPlayerListResState(_RightTopPlayer, EResourceState.E_Moving, false);
        SetPlayerListResState(_RightTopPlayer, EResourceState.E_Stand, true);
        InitPlayerAttNumPos(_RightTopPlayer);
    }

    void InitPlayerAttNumPos(PlayerCtl[] players)
    {
        if (players == null)
        {
            return;
        }
        for (int i = 0; i < players.Length; i++)
        {
            players[i].InitAttackNumPos();
        }
    }

    /// <summary>
    /// A null array is ignored. Every element must be non-null, because each one's Resource is used
    /// directly.
    /// </summary>
    void SetPlayerListResState(PlayerCtl[] players, EResourceState state, bool active)
    {
        if (players == null)
        {
            return;
        }
        PlayerCtl player = null;
        for (int i = 0; i < players.Length; i++)
        {
            player = players[i];
            player.Resource.SetActive(state, active);
        }
    }

    /// <summary>
    /// Returns early when there is no fight result, which leaves _IsAttack false. The local team
    /// goes to the left-bottom side unless the local role is only in the defender team (type 2).
    /// That means a spectator (type 3) sees the server attacker on the left.
    /// </summary>
    void InitPlayer()
    {
        if (Game.S2CFightResult == null)
        {
            return;
        }
        int currFightType = JudgeMyselfIsType();
        _IsAttack = true;
        if (currFightType == 2)
        {
            _IsAttack = false;
        }
        if (_IsAttack)
        {
            InitPlayerList(Game.S2CFightResult.attaker, Game.S2CFightResult.defender);
        }
        else
        {
            InitPlayerList(Game.S2CFightResult.defender, Game.S2CFightResult.attaker);
        }
       
        // Resets both indices so the first GetNextFightRound and GetNextFight both land on index
        // 0.
        _FightIndex = -1;
        _FightRoundIndex = -1;
    }

    /// <summary>
    /// Returns 0 with no result, 1 if the local role id is in the attacker team, 2 if it is only in
    /// the defender team, and 3 if it is in neither.
    /// </summary>
    public int JudgeMyselfIsType() 
    {
        if (Game.S2CFightResult == null)
        {
            return 0;
        }
        bool isAttacker = JudgeIsAttack(Game.S2CFightResult.attaker);
        if (!isAttacker)
        {
            isAttacker = JudgeIsAttack(Game.S2CFightResult.defender);
            if (isAttacker)
            {
                return 2;
            }
            return 3;
        }
        return 1;
    }

    /// <summary>
    /// Both teams must be present, or nothing is set up. Members that are null or have a negative
    /// pos are skipped. Any other pos indexes the side's array directly, so it must be below that
    /// array's length.
    /// </summary>
    void InitPlayerList(S2CFightTeam leftBottomList, S2CFightTeam rightTopList)
    {
        if (leftBottomList == null)
        {
            return;
        }
        if (rightTopList == null)
        {
            return;
        }

        Vector3 pos = Vector3.zero;
        PlayerCtl player = null;
        foreach (S2CFightMember fightMember in leftBottomList.member)
        {
            if (fightMember == null)
            {
                continue;
            }
            if (fightMember.pos < 0)
            {
                continue;
            }

            player = _LeftBottomPlayer[fightMember.pos];
            player.Pos = fightMember.pos;
            // Slot 0 is created with num + 1. It also receives the team's total and current hp,
            // and fills the team info panel as either pirate info (prieId > 0) or base info. When
            // roleId is empty, the panel gets role id 0.
            if (fightMember.pos == 0)
            {
                player.InitPlayer(fightMember.troopId, EPlayerPosDir.LeftBottom, (int)_LeftBottomPlayer[fightMember.pos].transform.localPosition.z, fightMember.num+1);
                player.RoleTotalLife = leftBottomList.hp;
                player.SetRoleUILife(leftBottomList.currentHp);
                if (leftBottomList.prieId > 0)
                {
                    BattleUICtl.Instance.SetAttackPirateInfo((leftBottomList.roleId.Count>0)?(leftBottomList.roleId[0]):(0),leftBottomList.prieId);
                }
                else
                {
                    BattleUICtl.Instance.SetAttackCVBaseInfo((leftBottomList.roleId.Count > 0) ? (leftBottomList.roleId[0]) : (0), fightMember.troopId, leftBottomList.level, leftBottomList.avatarCustom);
                }
                
            }
            else if (fightMember.pos == 1 || fightMember.pos == 2 || fightMember.pos == 3)
            {
                // Slots 1–3 additionally register with the battle UI under their Pos. Any higher
                // slot is only initialised.
                player.InitPlayer(fightMember.troopId, EPlayerPosDir.LeftBottom, (int)_LeftBottomPlayer[fightMember.pos].transform.localPosition.z, fightMember.num);
                player.Pos = fightMember.pos;

                if (BattleUICtl.Instance != null)
                {
                    BattleUICtl.Instance.InitLeftBottomPerson(player.Pos, fightMember.troopId, fightMember.level);
                }
            }
            else
            {
                player.InitPlayer(fightMember.troopId, EPlayerPosDir.LeftBottom, (int)_LeftBottomPlayer[fightMember.pos].transform.localPosition.z, fightMember.num);
            }

            player.Level = fightMember.level;
        }

        foreach (S2CFightMember fightMember in rightTopList.member)
        {
            if (fightMember == null)
            {
                continue;
            }
            if (fightMember.pos < 0)
            {
                continue;
            }

            player = _RightTopPlayer[fightMember.pos];
            // The right-top side offsets Pos by 10. For example, server slot 2 becomes Pos 12, and
            // the range checks elsewhere depend on this offset.
            player.Pos = 10 + fightMember.pos;
            if (fightMember.pos == 0)
            {
                player.InitPlayer(fightMember.troopId, EPlayerPosDir.RightTop, (int)_RightTopPlayer[fightMember.pos].transform.localPosition.z, fightMember.num+1);
                player.RoleTotalLife = rightTopList.hp;
                player.SetRoleUILife(rightTopList.currentHp);
                if (rightTopList.prieId > 0)
                {
                    BattleUICtl.Instance.SetDefensePirateInfo((rightTopList.roleId.Count > 0) ? (rightTopList.roleId[0]) : (0), rightTopList.prieId);
                }
                else
                {
                    BattleUICtl.Instance.SetDefenseCVBaseInfo((rightTopList.roleId.Count > 0) ? (rightTopList.roleId[0]) : (0), fightMember.troopId, rightTopList.level, rightTopList.avatarCustom);
                }
                
            }
            else if (fightMember.pos == 1 || fightMember.pos == 2 || fightMember.pos == 3)
            {
                player.InitPlayer(fightMember.troopId, EPlayerPosDir.RightTop, (int)_RightTopPlayer[fightMember.pos].transform.localPosition.z, fightMember.num);
                player.Pos = 10 + fightMember.pos;

                if (BattleUICtl.Instance != null)
                {
                    BattleUICtl.Instance.InitRightTopPerson(player.Pos, fightMember.troopId, fightMember.level);
                }
            }
            else
            {
                player.InitPlayer(fightMember.troopId, EPlayerPosDir.RightTop, (int)_RightTopPlayer[fightMember.pos].transform.localPosition.z, fightMember.num);
            }
            player.Level = fightMember.level;
        }
    }

    /// <summary>
    /// A team counts as the local player's when its roleId list contains the logged-in role id. A
    /// null team, or a team with a null member list, is never the local player's.
    /// </summary>
    public bool JudgeIsAttack(S2CFightTeam attacker)
    {
        if (attacker == null)
        {
            return false;
        }
        if (attacker.member == null)
        {
            return false;
        }

        return attacker.roleId.Contains(Game.Instance.ClientRoleInfo.role_id);
    }

  
    /// <summary>
    /// Test setup that needs no server data. Slot 0 on each side gets troop 1. The other left slots
    /// get troop 2, and the other right slots get a random troop from 2 to 4, because the int upper
    /// bound of Random.Range is exclusive. Every unit gets count 1.
    /// </summary>
    void InitPlayerTest()
    {
        int pos = -1;
        foreach (PlayerCtl player in _LeftBottomPlayer)
        {
            pos++;
            if (pos == 0)
            {
                player.InitPlayer(1, EPlayerPosDir.LeftBottom, (int)player.transform.localPosition.z, 1);
            }
            else
            {
                player.InitPlayer(2, EPlayerPosDir.LeftBottom, (int)player.transform.localPosition.z, 1);
            }
        }

        pos = -1;
        foreach (PlayerCtl player in _RightTopPlayer)
        {
            pos++;
            if (pos == 0)
            {
                player.InitPlayer(1, EPlayerPosDir.RightTop, (int)player.transform.localPosition.z, 1);
            }
            else
            {
                player.InitPlayer(UnityEngine.Random.Range(2,5), EPlayerPosDir.RightTop, (int)player.transform.localPosition.z, 1);
            }
        }
    }

    /// <summary>
    /// Advances to the next round of the result script and returns null once all rounds are used.
    /// </summary>
    S2CFightScript GetNextFightRound() 
    {
        _FightRoundIndex++;
        if (_FightRoundIndex >= Game.S2CFightResult.script.Count)
        {
            GUIDebugger.AddDebugString("所有回合结束:是否胜利=" + Game.S2CFightResult.result);
            return null;
        }
        // The UI shows a 1-based round number. For example, index 0 displays round 1.
        SetFightRound(_FightRoundIndex + 1);
        return Game.S2CFightResult.script[_FightRoundIndex];
    }

    /// <summary>
    /// When addBuffer is true, applies each member's new buffers with its attribute changes. When
    /// it is false, removes each member's old buffers. Null entries are skipped.
    /// </summary>
    private void ProcessBuffer(List<S2CFightMemberChange> bufferList, bool addBuffer) 
    {
        if (bufferList == null)
        {
            return;
        }
        S2CFightMemberChange fightMember = null;
        PlayerCtl player = null;
        for (int i = 0; i < bufferList.Count; i++)
        {
            fightMember = bufferList[i];
            if (fightMember == null)
            {
                continue;
            }

            // The member is placed on left-bottom when its isAttacker matches _IsAttack and on
            // right-top otherwise. The same mapping is used in ProcessFightBegin.
            if (fightMember.isAttacker)
            {
                if (_IsAttack)
                {
                    player = _LeftBottomPlayer[fightMember.pos];
                }
                else
                {
                    player = _RightTopPlayer[fightMember.pos];
                }
            }
            else
            {
                if (!_IsAttack)
                {
                    player = _LeftBottomPlayer[fightMember.pos];
                }
                else
                {
                    player = _RightTopPlayer[fightMember.pos];
                }
            }
            if (addBuffer)
            {
                ProcessAddBufferByPos(player, fightMember.newBuffer, fightMember.attChange);
            }
            else
            {
                ProcessRemoveBufferByPos(player, fightMember.oldBuffer);
            }
        }
    }

   /// <summary>
   /// Turns each attribute change on a player into a popup and, for attribute 10, into a life or
   /// count update. A miss or a camouflage entry shows only its popup and skips the life update.
   /// The camouflage check sits in the else-chain, so it is reached only when no earlier type
   /// matched.
   /// </summary>
   public void SetAttributeValueChange(List<S2CFightMemberAttribChange> attbuiteList, PlayerCtl player)
    {
       if (attbuiteList == null)
       {
           return;
       }

       S2CFightMemberAttribChange attChange = null;
       for (int j = 0; j < attbuiteList.Count; j++)
       {
           attChange = attbuiteList[j];
           GUIDebugger.AddDebugString("player.pos = " + player.Pos + "   attChange.type = " + attChange.type + "   value = " + attChange.attribValue);

           // 闪避
           if (attChange.miss)
           {
               // A miss shows its popup and skips both the value popups and the life update for
               // this entry.
               BattleSceneCtl.Instance.DisplayFightShanBi(player);
               continue;
           }

           // 暴击
           if (attChange.type == 3 && attChange.attribId == 10)
           {
               // Types 3, 4, 5 and 1 each show their own popup only when paired with attribute 10.
               // A type-2 buff entry with attribute 10 shows its buff number and still reaches the
               // life update below.
               BattleSceneCtl.Instance.DisplayFightBaoJi(attChange.attribValue,player);
           }
           // 克制
           else if (attChange.type == 4 && attChange.attribId == 10)
           {
               BattleSceneCtl.Instance.DisplayFightKeZhi(attChange.attribValue, player);

           }
           // 被克制
           else if (attChange.type == 5 && attChange.attribId == 10)
           {
               BattleSceneCtl.Instance.DisplayFightBeiKeZhi(attChange.attribValue, player);
           }
           // 战斗
           else if (attChange.type == 1 && attChange.attribId == 10)
           {
               BattleSceneCtl.Instance.DisplayFightValue(attChange.attribValue,player);
           }
           // buff
           else if (attChange.type == 2)
           {
               BattleSceneCtl.Instance.SetBuffEffectNumById(attChange.buffDataId, player, attChange.attribValue);
           }
           else if (attChange.camouflage)
           {
               BattleSceneCtl.Instance.DisplayFightPingZhang(player);
               continue;
           }

           // Any entry whose attribute is not 10 skips only the health update for that entry;
           // entries after it are still processed.
           if (attChange.attribId != 10)
           {
               continue;
           }

           // Hits on slots 0–3 of a side all change the shared life of slot 0, and the hit unit
           // copies slot 0's resource state. For example, slot 0 at 500 with attribValue -120
           // drops to 380. Other slots change their own count by numChange instead.
           if (player.Pos >= 0 &&
               player.Pos < 4)
           {
               _LeftBottomPlayer[0].SetRoleUILife(_LeftBottomPlayer[0].RoleCurrLife + attChange.attribValue);
               player.SetPlayerState(_LeftBottomPlayer[0].GetResourceState());
           }
           else if (player.Pos >= 10 &&
               player.Pos < 14)
           {
               _RightTopPlayer[0].SetRoleUILife(_RightTopPlayer[0].RoleCurrLife + attChange.attribValue);
               player.SetPlayerState(_RightTopPlayer[0].GetResourceState());
           }
           else
           {
               player.SetNum(player.CurrNum + attChange.numChange);
               player.SetPlayerState(player.GetResourceState());
           }
       }
    }

    /// <summary>
    /// Adds each buffer id in turn. A null list or a null player does nothing.
    /// </summary>
    public void ProcessAddBufferByPos(PlayerCtl player, List<int> bufferIdList, List<S2CFightMemberAttribChange> attList) 
    {
        if (bufferIdList == null)
        {
            return;
        }
        if (player == null)
        {
            return;
        }
        for (int i = 0; i < bufferIdList.Count; i++)
        {
            ProcessAddBufferByPos(player, bufferIdList[i], attList);
        }
    }

    /// <summary>
    /// Resolves a BuffData row to its BuffID, adds that buffer to the player, and shows its popup.
    /// The popup value comes from the first attribute change whose buffDataId matches, or 0 if none
    /// matches. Ids of zero or below, missing rows and a BuffID of zero or below are ignored.
    /// </summary>
    public void ProcessAddBufferByPos(PlayerCtl player, int bufferDataId, List<S2CFightMemberAttribChange> attList)
    {
        if (bufferDataId <= 0)
        {
            return;
        }
        if (player == null)
        {
            return;
        }
        ExlRow exlRow = ExlDataMgr.BuffData.GetRowById(bufferDataId);
        if (exlRow == null)
        {
            return;
        }
        long value = 0;
        if (attList != null)
        {
            for (int j = 0; j < attList.Count; j++)
            {
                if (attList[j].buffDataId != bufferDataId)
                {
                    continue;
                }
                value = attList[j].attribValue;
                break;
            }
        }
        int BuffId = int.Parse(exlRow.GetRowField(ExlField_BuffData.BuffID).ToString());
        if (BuffId <= 0)
        {
            return;
        }

        player.BufferCtrl.AddBuffer(BuffId, "-1", "-1", "-1" );
        // The value is kept as long while searching and narrowed to int for the popup.
        SetBuffEffectUIById(BuffId, player, (int)value);
    }

    /// <summary>
    /// Removes each buffer id from the player and drops its icon. RemoveBuffEffectNumById resolves
    /// the id through BuffData to find the icon.
    /// </summary>
    public void ProcessRemoveBufferByPos(PlayerCtl player, List<int> bufferIdList)
    {
        if (bufferIdList == null)
        {
            return;
        }
        if (player == null)
        {
            return;
        }
        for (int i = 0; i < bufferIdList.Count; i++)
        {
            player.BufferCtrl.RemoveBuffer(bufferIdList[i]);
            RemoveBuffEffectNumById(bufferIdList[i], player);
        }
    }

    /// <summary>
    /// Pre-increments _FightIndex within the given round and returns null once every exchange in
    /// that round is used.
    /// </summary>
    S2COneFightScript GetNextFight(S2CFightScript currFightScript)
    {
        if (currFightScript == null)
        {
            return null;
        }
        _FightIndex++;
        if (_FightIndex >= currFightScript.oneScript.Count)
        {
            GUIDebugger.AddDebugString(currFightScript.round + "回合结束...");
            return null;
        }

        return currFightScript.oneScript[_FightIndex];
    }

    /// <summary>
    /// Sets up one exchange. It first clears the previous attacker's attacking state and its
    /// targets' highlight. It then rebuilds the target list, records each target's change, and
    /// starts the new attacker's attack. Finally, it sets the new attacker's attacking state, name
    /// panel, sound and highlight. With a null attacker record, it stores the records and returns
    /// before touching any unit.
    /// </summary>
    void ProcessFightBegin(S2COneFightScript fightScript)
    {
        if (fightScript == null)
        {
            return;
        }
        _CurrAttackFight = fightScript.attaker;
        _CurrDefenseFightList = fightScript.defender;

        if (_CurrAttackFight == null)
        {
            return;
        }

        // For slots 0–3 of a side, the attacking state is shown on that side's slot 0 rather than
        // on the acting unit. The same rule is used when the state is switched back on below.
        if (CurrPlayer != null)
        {
            if (CurrPlayer.Pos >= 0 && CurrPlayer.Pos <= 3)
            {
                _LeftBottomPlayer[0].Resource.SetActive(EResourceState.E_Attacking, false);
            }
            else if (CurrPlayer.Pos >= 10 && CurrPlayer.Pos <= 13)
            {
                _RightTopPlayer[0].Resource.SetActive(EResourceState.E_Attacking, false);
            }
            else
            {
                CurrPlayer.Resource.SetActive(EResourceState.E_Attacking, false);
            }
        }

        // This must run before the list is cleared, because it walks the previous targets. On the
        // first exchange the list is empty, so the still-null CurrPlayer is never read.
        PlayTargetPlayerState(CurrPlayer, false);
        _CurrTargetPlayerList.Clear();
        GUIDebugger.AddDebugString("*********************************************");
        foreach (S2CFightMemberChange fightMember in _CurrDefenseFightList)
        {
            if (fightMember.isAttacker)
            {
                if (_IsAttack)
                {
                    _TargetPlayer = _LeftBottomPlayer[fightMember.pos];
                }
                else
                {
                    _TargetPlayer = _RightTopPlayer[fightMember.pos];
                }
            }
            else
            {
                if (!_IsAttack)
                {
                    _TargetPlayer = _LeftBottomPlayer[fightMember.pos];
                }
                else
                {
                    _TargetPlayer = _RightTopPlayer[fightMember.pos];
                }
            }

            GUIDebugger.AddDebugString("fight = " + fightMember.attChange.Count);
            // Each target keeps its own change record, so the player side can apply it when the
            // hit lands.
            _TargetPlayer.CurrFightChange = fightMember;
            if (_TargetPlayer.Pos < 0)
            {
                GUIDebugger.AddDebugString("target.Pos = " + fightMember.pos);
                GUIDebugger.AddDebugString("Attack pos = " + _TargetPlayer.Pos);
            }
            _CurrTargetPlayerList.Add(_TargetPlayer);
            GUIDebugger.AddDebugString("target------player.pos = " + _TargetPlayer.Pos);
           

            
            GUIDebugger.AddDebugString("new buff = " + fightMember.newBuffer.Count + "  oldbuf = " + fightMember.oldBuffer.Count);
            
        }

        // The attacker is picked by the same isAttacker/_IsAttack side mapping, and its Attack
        // receives a snapshot array of the current targets.
        if (_CurrAttackFight.isAttacker)
        {
            if (_IsAttack)
            {
                CurrPlayer = _LeftBottomPlayer[_CurrAttackFight.pos];
                CurrPlayer.Attack(_CurrTargetPlayerList.ToArray());
            }
            else
            {
                CurrPlayer = _RightTopPlayer[_CurrAttackFight.pos];
                CurrPlayer.Attack(_CurrTargetPlayerList.ToArray());
            }
        }
        else
        {
            if (!_IsAttack)
            {
                CurrPlayer = _LeftBottomPlayer[_CurrAttackFight.pos];
                CurrPlayer.Attack(_CurrTargetPlayerList.ToArray());
            }
            else
            {
                CurrPlayer = _RightTopPlayer[_CurrAttackFight.pos];
                CurrPlayer.Attack(_CurrTargetPlayerList.ToArray());
            }
        }

        Vector3 pos = CurrPlayer.transform.position;
        pos.z += _DepthUnit;

        if (CurrPlayer != null)
        {
            if (CurrPlayer.Pos >= 0 && CurrPlayer.Pos <= 3)
            {
                _LeftBottomPlayer[0].Resource.SetActive(EResourceState.E_Attacking, true);
            }
            else if (CurrPlayer.Pos >= 10 && CurrPlayer.Pos <= 13)
            {
                _RightTopPlayer[0].Resource.SetActive(EResourceState.E_Attacking, true);
            }
            else
            {
                CurrPlayer.Resource.SetActive(EResourceState.E_Attacking, true);
            }



            // Name panels exist only for slots 1–3 of each side (Pos 1–3 and 11–13). Slot 0 and
            // higher slots are not shown there.
            if (CurrPlayer.Pos >= 1 && CurrPlayer.Pos <= 3)
            {
                BattleUICtl.Instance.SetBottomPlaneName(CurrPlayer.Pos, CurrPlayer.PlayerId, CurrPlayer.Name, CurrPlayer.Icon);
            }
            else if (CurrPlayer.Pos >= 11 && CurrPlayer.Pos <= 13)
            {
                BattleUICtl.Instance.SetTopPlaneName(CurrPlayer.Pos, CurrPlayer.PlayerId, CurrPlayer.Name, CurrPlayer.Icon);
            }

            // When the attacker has no usable sound id, no sound is played. The assignment of
            // the attacker's own change record and the target highlight below still happen.
            if (!(string.IsNullOrEmpty(CurrPlayer.SoundRes) || CurrPlayer.SoundRes == "-1" || CurrPlayer.SoundRes == "0"))
            {
                AudioClip clip = GameAssetCache.LoadAudioClip(CurrPlayer.SoundRes, ExlField_FunctionSound.GetSoundLanguage(CurrPlayer.SoundRes));
                if (clip != null)
                {
                    BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
                }
            }

            // The attacker gets its own change record before the highlight is switched on for the
            // new targets.
            CurrPlayer.CurrFightChange = _CurrAttackFight;
            PlayTargetPlayerState(CurrPlayer, true);
        }

        GUIDebugger.AddDebugString("===========isAttack = " + _CurrAttackFight.isAttacker + "   pos = " + _CurrAttackFight.pos);

    }

    public S2CFightMemberChange CurrAttackFight
    {
        get
        {
            return _CurrAttackFight;
        }
    }


    /// <summary>
    /// Highlights each current target. A target on the same side as currPlayer (both Pos 0–9 or
    /// both 10–19) gets the friendly-buff state. A target on the other side gets the hit state.
    /// </summary>
    public void PlayTargetPlayerState(PlayerCtl currPlayer, bool  active)
    {
        if(_CurrTargetPlayerList==null)
        {
            return;
        }
        for (int i = 0; i < _CurrTargetPlayerList.Count; i++)
        {
            if ((currPlayer.Pos >= 0 && currPlayer.Pos <= 9 && _CurrTargetPlayerList[i].Pos >= 0 && _CurrTargetPlayerList[i].Pos <= 9)
                || (currPlayer.Pos >= 10 && currPlayer.Pos <= 19 && _CurrTargetPlayerList[i].Pos >= 10 && _CurrTargetPlayerList[i].Pos <= 19))
            {
                _CurrTargetPlayerList[i].Resource.SetActive(EResourceState.E_AddFriendBuff, active);
            }
            else
            {
                _CurrTargetPlayerList[i].Resource.SetActive(EResourceState.E_Hiting, active);
            }
        }
    }

    public void ProcessFightEnd(S2COneFightScript fightScript)
    {
        if (fightScript == null)
        {
            return;
        }
    }

    /// <summary>
    /// Arms the Update timer so the next Attack runs after _AttackWaitingTime of scaled time.
    /// </summary>
    public void BeginAttack() 
    {
        _CurrAttackTime = 0.0f;
        _Attacking = true;
    }

    /// <summary>
    /// Advances the battle by one step. A new round is fetched whenever none is active, with its
    /// buffer summary applied first. Past the last round, the result screen is shown. When a round
    /// has no exchanges left, its end buffers are removed and the next round is scheduled.
    /// Otherwise one exchange begins.
    /// </summary>
    public void Attack()
    {
        if (_CurrFightRoundScript == null)
        {
            _CurrFightRoundScript = GetNextFightRound();
            // Resetting here makes GetNextFight start the new round at exchange 0.
            _FightIndex = -1;
            if (_CurrFightRoundScript != null)
            {
                ProcessBuffer(_CurrFightRoundScript.bufferSummary, true);
            }
        }


        if (_CurrFightRoundScript == null)
        {
            GUIDebugger.AddDebugString("所有回合结束:是否胜利=" + Game.S2CFightResult.result);

            // Runs only after the script is exhausted, and hands the result screen the battle UI's
            // uploaded photo.
            BattleResultUICtl.Instance.FightResult(BattleUICtl.Instance.UploadPhoto);
            return;
        }

  
        _CurrS2COneFightScript = GetNextFight(_CurrFightRoundScript);
        if (_CurrS2COneFightScript == null)
        {
            if (_CurrFightRoundScript != null)
            {
                ProcessBuffer(_CurrFightRoundScript.bufferEnd, false);
            }
            _CurrFightRoundScript = null;
            // The round gap is scaled by PlaySpeed. For example, 2 / 0.2 schedules the next Attack
            // 10 seconds later, and that call fetches the next round.
            Invoke("Attack", _AttackRoundWaitingTime / PlaySpeed);
            return;
        }

        ProcessFightBegin(_CurrS2COneFightScript);
    }

    /// <summary>
    /// Reports whether the current exchange's projectiles are done. CurrPlayer must be set. The
    /// check returns false while the attacker is still creating bullets and true when the pool is
    /// empty. Idle bullets are ignored.
    /// </summary>
    public bool CheckAttackEnd() 
    {
        if (CurrPlayer.CreatingBullet)
        {
            return false;
        }

        if (_BulletCtlList.Count == 0)
        {
            return true;
        }
        foreach (BulletCtl bullletCtl in _BulletCtlList)
        {
            if (!bullletCtl.Working)
            {
                continue;
            }
            // Non-plane bullets block while their speed is 6 or more.
            if ((bullletCtl.BulletRunType != EBulletRunType.PlaneLineMotion && bullletCtl.BulletRunType != EBulletRunType.LinearPlaneLineMotion))
            {
                if (bullletCtl._BulletSpeed >= 6.0f)
                {
                    return false;
                }
                
            }
            else if(bullletCtl.BulletRunType == EBulletRunType.LinearPlaneLineMotion)
            {
                // Linear plane-line bullets block while some target has not yet been hit.
                if (bullletCtl.JudgeHaveTagetNoAttack())
                {
                    return false;
                }
            }
            else
            {
                // Plane-line bullets block until they are waiting at the end, landing, or flying
                // back.
                if (bullletCtl.BulletRunState != EBulletRunState.EndWaiting && 
                    bullletCtl.BulletRunState != EBulletRunState.FlyLanding && 
                    bullletCtl.BulletRunState != EBulletRunState.FlyBack)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// A null target counts as finished. The attacker's own per-target check must pass first. After
    /// that, only working bullets that contain this target are considered.
    /// </summary>
    public bool CheckTargetAttackEnd(PlayerCtl targetPlayer)
    {
        if (targetPlayer == null)
        {
            return true;
        }

        if (CurrPlayer != null)
        {
            if (!CurrPlayer.JudgeAttackEndByTargetPlayer(targetPlayer))
            {
                return false; 
            }
        }

        if (_BulletCtlList.Count == 0)
        {
            return true;
        }
        foreach (BulletCtl bulletCtl in _BulletCtlList)
        {
            if (!bulletCtl.ContainTargetPlayer(targetPlayer))
            {
                continue;
            }
            if (!bulletCtl.Working)
            {
                continue;
            }
            // Speed blocks here only above 6, unlike the 6-or-more test in CheckAttackEnd, so a
            // bullet at exactly 6.0 blocks that check but not this one. Plane-type bullets that
            // are flying back or landing never block.
            if ((bulletCtl.BulletRunType != EBulletRunType.PlaneLineMotion && bulletCtl.BulletRunType != EBulletRunType.LinearPlaneLineMotion))
            {
                if (bulletCtl._BulletSpeed > 6.0f)
                {
                    return false;
                }
            }
            else
            {
                if (bulletCtl.BulletRunState != EBulletRunState.FlyBack && bulletCtl.BulletRunState != EBulletRunState.FlyLanding)
                {
                    if (bulletCtl._BulletSpeed > 6.0f)
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Reuses the first pooled effect that is not working. Otherwise it loads the prefab once and
    /// instantiates a new effect, which is added to the pool but not parented.
    /// </summary>
    public EffectCtl GetFreeEffect()
    {
        foreach (EffectCtl effectCtl in _EffectCtlList)
        {
            if (!effectCtl.Working)
            {
                return effectCtl;
            }
        }
        if (_EffectPrefab == null)
        {
            _EffectPrefab = GameAssetCache.LoadPrefab("Prefabs/Battle/EffectPrefab") as GameObject;
        }

        Transform prefabTranform = _EffectPrefab.transform;
        GameObject prefabInstance = GameObject.Instantiate(_EffectPrefab);
        // The instance takes the prefab root's local position, rotation and scale.
        prefabInstance.transform.localPosition = prefabTranform.localPosition;
        prefabInstance.transform.localRotation = prefabTranform.localRotation;
        prefabInstance.transform.localScale = prefabTranform.localScale;
        EffectCtl newEffect = prefabInstance.GetComponent<EffectCtl>();
        _EffectCtlList.Add(newEffect);
        return newEffect;
    }

    /// <summary>
    /// Returns the first working effect with this resource id to the pool by clearing its Working
    /// flag. Ids of zero or below are ignored, and effects that are not working are skipped.
    /// </summary>
    public void RemoveEffect(int resId)
    {
        if (resId <= 0)
        {
            return;
        }

        foreach (EffectCtl effectCtl in _EffectCtlList)
        {
            if (effectCtl != null)
            {
                if (!effectCtl.Working)
                {
                    continue;
                }
            }
            if (effectCtl.Resource.ResId == resId)
            {
                effectCtl.Working = false;
                return;
            }
        }
    }

    /// <summary>
    /// Reuses the first idle bullet. Otherwise it creates one under _BulletParent and adds it to
    /// the pool.
    /// </summary>
    public BulletCtl GetFreeBulletCtl()
    {
        foreach (BulletCtl bulletCtl in _BulletCtlList)
        {
            if (!bulletCtl.Working)
            {
                return bulletCtl;
            }
        }

        if (_BulletPrefab == null)
        {
            _BulletPrefab = GameAssetCache.LoadPrefab("Prefabs/Battle/BulletPrefab") as GameObject;
            // The layer is set on the loaded prefab, so every later instance starts on the "Scene"
            // layer.
            _BulletPrefab.layer = LayerMask.NameToLayer("Scene");
        }
        Transform prefabTranform = _BulletPrefab.transform;
        GameObject prefabInstance = GameObject.Instantiate(_BulletPrefab);
        // Parenting happens before the local transform is copied, so those values are relative to
        // _BulletParent.
        prefabInstance.transform.parent = _BulletParent;
        prefabInstance.transform.localPosition = prefabTranform.localPosition;
        prefabInstance.transform.localRotation = prefabTranform.localRotation;
        prefabInstance.transform.localScale = prefabTranform.localScale;
        BulletCtl newEffect = prefabInstance.GetComponent<BulletCtl>();
        _BulletCtlList.Add(newEffect);
        return newEffect;
    }

    /// <summary>
    /// Forwards the shake name to every non-null shaker. A null array does nothing.
    /// </summary>
    public void ScreenShake(string name)
    {
        if (_ScreenShakes == null)
        {
            return;
        }
        foreach (ScreenShake screenShake in _ScreenShakes)
        {
            if (screenShake == null)
            {
                continue;
            }
            screenShake.Shake_bw(name);
        }
    }

    /// <summary>
    /// Looks up and caches the camera on the object named "BattleMainCamera" when none is assigned,
    /// and returns null if that object is missing.
    /// </summary>
    public Camera Camera3D
    {
        get
        {
            if (_Camera3D == null)
            {
                GameObject cameraObject = GameObject.Find("BattleMainCamera");
                if (cameraObject != null)
                {
                    _Camera3D = cameraObject.GetComponent<Camera>();
                }
            }
            return _Camera3D;
        }
    }

    /// <summary>
    /// Looks up and caches the UI camera for the "MyUI" layer when none is assigned.
    /// </summary>
    public Camera CameraUI
    {
        get
        {
            if (_CameraUi == null)
            {
                UICamera cameraUi = UICamera.FindCameraForLayer(LayerMask.NameToLayer("MyUI"));
                if (cameraUi != null)
                {
                    _CameraUi = cameraUi.GetComponent<Camera>();
                }
            }
            return _CameraUi;
        }
    }

    /// <summary>
    /// This and the three methods below show fixed Buffers rows (ids 1, 2, 20 and 19) with the
    /// given value as the number.
    /// </summary>
    public void DisplayFightValue(int fightValue, PlayerCtl player)
    {
        SetBuffEffectUIById(1, player, fightValue);
    }

    public void DisplayFightBaoJi(int fightValue, PlayerCtl player)
    {
        SetBuffEffectUIById(2, player, fightValue);
    }

    public void DisplayFightKeZhi(int fightValue, PlayerCtl player)
    {
        SetBuffEffectUIById(20, player, fightValue);
    }

    public void DisplayFightBeiKeZhi(int fightValue, PlayerCtl player)
    {
        SetBuffEffectUIById(19, player, fightValue);
    }

    /// <summary>
    /// Shows a popup for Buffers row id on the player. Color, animation, depth and size come from
    /// the row, and the depth and size fields must parse as ints. A missing player or row does
    /// nothing.
    /// </summary>
    public void SetBuffEffectUIById(int id, PlayerCtl player, int fightValue)
    {
        if (player == null)
        {
            return;
        }

        ExlRow exlRow = ExlDataMgr.Buffers.GetRowById(id);
        // context
        if (exlRow == null)
        {
            return;
        }
        Color color = FString.GetColor(exlRow.GetRowField(ExlField_Buffers.ShowColor).ToString());
        string anim = exlRow.GetRowField(ExlField_Buffers.ShowAnim).ToString();
        int depth = int.Parse(exlRow.GetRowField(ExlField_Buffers.ShowContextDepth).ToString());
        string size = exlRow.GetRowField(ExlField_Buffers.ShowContextSize).ToString();
        // A zero value shows no number. The row's translated text is shown in both cases.
        if (fightValue != 0)
        {
            player.BuffEffectUI.SetContext(fightValue.ToString(), color, anim, int.Parse(size), depth);
        }
        player.BuffEffectUI.SetContext(ExlDataMgr.GetTranslation(exlRow.GetRowField(ExlField_Buffers.ShowContext).ToString()), color, anim, int.Parse(size), depth);

        // icon
        string atlasName = exlRow.GetRowField(ExlField_Buffers.ShowIconAtlas).ToString();
        string iconName = exlRow.GetRowField(ExlField_Buffers.ShowIcon).ToString();
        string prefabName = exlRow.GetRowField(ExlField_Buffers.ShowIconPrefab).ToString();
        // An icon is added only when both the atlas and the prefab name are set, meaning not
        // empty, "-1" or "0". It is also skipped when the player's count is 0 or below.
        if (string.IsNullOrEmpty(atlasName) || atlasName == "-1" 
            || atlasName == "0" || string.IsNullOrEmpty(prefabName) 
            || prefabName == "-1" || prefabName == "0")
        {
            return;
        }
        size = exlRow.GetRowField(ExlField_Buffers.ShowIconSize).ToString();
        depth = int.Parse(exlRow.GetRowField(ExlField_Buffers.ShowIconDepth).ToString());
        if (player.CurrNum > 0)
        {
            player.BuffEffectUI.SetIcon(prefabName,atlasName, iconName, size, depth);
        }

    }

    /// <summary>
    /// Shows only the numeric popup for the row, with no text or icon. A zero value or a null
    /// player does nothing.
    /// </summary>
    public void SetBuffEffectNumById(int id, PlayerCtl player, int fightValue)
    {
        if (fightValue == 0)
        {
            return;
        }

        if (player == null)
        {
            return;
        }

        ExlRow exlRow = ExlDataMgr.Buffers.GetRowById(id);
        // context
        if (exlRow == null)
        {
            return;
        }
        Color color = FString.GetColor(exlRow.GetRowField(ExlField_Buffers.ShowColor).ToString());
        string anim = exlRow.GetRowField(ExlField_Buffers.ShowAnim).ToString();
        int depth = int.Parse(exlRow.GetRowField(ExlField_Buffers.ShowContextDepth).ToString());
        string size = exlRow.GetRowField(ExlField_Buffers.ShowContextSize).ToString();
        player.BuffEffectUI.SetContext(fightValue.ToString(), color, anim, int.Parse(size), depth);
    }

    /// <summary>
    /// Looks up a BuffData id's BuffID and then the matching Buffers row, and removes the icon
    /// named there. Any missing row stops the lookup.
    /// </summary>
    public void RemoveBuffEffectNumById(int id, PlayerCtl player)
    {
        if (player == null)
        {
            return;
        }
        if (id <= 0)
        {
            return;
        }

        ExlRow exlRowTemp = ExlDataMgr.BuffData.GetRowById(id);
        if (exlRowTemp == null)
        {
            return;
        }
        ExlRow exlRow = ExlDataMgr.Buffers.GetRowById(int.Parse(exlRowTemp.GetRowField(ExlField_BuffData.BuffID).ToString()));
        if (exlRow == null)
        {
            return;
        }

        string iconName = exlRow.GetRowField(ExlField_Buffers.ShowIcon).ToString();
        player.BuffEffectUI.RemoveIcon(iconName);
    }

    /// <summary>
    /// Pushes the round number to the battle UI. InitGame and GetNextFightRound call it with
    /// 1-based numbers.
    /// </summary>
    public void SetFightRound(int fight)
    {
        BattleUICtl.Instance.SetFightAttackNum(fight);
    }

    /// <summary>
    /// Shows Buffers row 3 with no number.
    /// </summary>
    public void DisplayFightShanBi(PlayerCtl player)
    {
        SetBuffEffectUIById(3, player, 0);
    }

    /// <summary>
    /// Shows Buffers row 404 with no number.
    /// </summary>
    public void DisplayFightPingZhang(PlayerCtl player)
    {
        SetBuffEffectUIById(404, player, 0);
    }

    /// <summary>
    /// Maps a world point seen by the 3D camera to the UI camera's world space through screen
    /// coordinates. Both cameras must be found, and the singleton must exist.
    /// </summary>
    public static Vector3 Pos3DToUIPos(Vector3 pos)
    {
        Vector3 screenPos = Instance.Camera3D.WorldToScreenPoint(pos);
        // The depth is set to the negated z of the UI camera. For example, a camera at z -10 uses
        // depth 10, which puts the result on the z = 0 plane when that camera looks along +z.
        screenPos.z = 0 - Instance.CameraUI.transform.position.z;
        Vector3 posUi = Instance.CameraUI.ScreenToWorldPoint(screenPos);
        return posUi;
    }

    /// <summary>
    /// The unit acting in the current exchange. It is set by ProcessFightBegin and is null until
    /// the first exchange.
    /// </summary>
    public PlayerCtl  CurrPlayer 
    {
        get
        {
            return _CurrPlayer;
        }
        set
        {
            _CurrPlayer = value;
        }
    }
}
