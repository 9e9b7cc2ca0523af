/*
 * Controls one unit on the battle field. It loads the unit's look and combat settings from the
 * Players table, fires bullets through BulletCreateCtl, shows a hit flash and periodic self buffs,
 * and tracks either a unit count or, for a role, its life. InitPlayer must run first, since it
 * sets PlayerId, the resource, bullet settings, count and self buffs, and loads the shared
 * bullet-count tables. Pos should be set after PlayerId, because its setter looks up name and
 * icons by that id. Update drives two timers scaled by BattleSceneCtl's PlaySpeed: the hit flash
 * and the self-buff schedule.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    /// <summary>
    /// 玩家控制
    /// </summary>
    public class PlayerCtl : MonoBehaviour
    {
        /// <summary>
        /// _Shake, _BufferCtl and _BulletCreateCtl may be left unassigned; Shake and the accessors
        /// fetch the component from this GameObject on first use.
        /// </summary>
        public GameObjectShake _Shake;
        public BufferCtl _BufferCtl;
        public BulletCreateCtl _BulletCreateCtl;
        /// <summary>
        /// Optional: when it is null, number display, placement and scaling are skipped.
        /// </summary>
        public PlayerNumCtl _PlayerNumUICtl;

        /// <summary>
        /// 碰撞区域宽度
        /// </summary>
        public int _ColliderWidth;

        /// <summary>
        /// 碰撞区域高度
        /// </summary>
        public int _ColliderHeight;

        public int PlayerId;
        private ResourceMgr _ResourceMgr;
        private string _SBulletIds;
        private int _PlayerState = 0; //战机状态:站立，攻击,隐藏,(EPlayerState->0, 1, 2)
        private int _AttackMode;//攻击模式:1连击，2随机选择，3同时攻击，4随机目标重复攻击，5单个
        private EPlayerPosDir _PosDir;//1是右上，与2是左下
        public string Name;//战机名称
        public string Icon;//战机头像
        public string QualityIcon;//战机品质图标
        
        public BufferEffectUI BuffEffectUI;

        public string SoundRes;//攻击声音

        public int Level;
        private net_pb.S2CFightMemberChange _CurrFightChange;
        private bool _IsRole = false; //是否是角色
        private const float _WaitingClearTime = 0.8f; //等待清理时间
        private float _RoleTotalLife = -1; //角色生命总数
        private float _RoleCurrLife = -1; //角色当前生命数
        /// <summary>
        /// Starts at -1 so that the first CurrNum assignment also fixes _TotalNum; see the CurrNum
        /// setter.
        /// </summary>
        private int _CurrNum = -1; //当前的数量

        /// <summary>
        /// -1 until set through Pos. Slots 0 and 10 are treated as roles by GetResourceState, and
        /// slots 1–3 and 11–13 get fixed bullet counts and plane names.
        /// </summary>
        private int _Pos = -1;
        /// <summary>
        /// 士兵总数量
        /// </summary>
        private int _TotalNum = 0;
        /// <summary>
        /// 受击闪烁时间
        /// </summary>
        private float _HitColorTime = 0f;
        /// <summary>
        /// 正在被击中 闪烁中
        /// </summary>
        private bool _HitColoring = false;
        
        /// <summary>
        /// 子弹创建的最少数目
        /// </summary>
        private int _BulletMinCount = 1;
        /// <summary>
        /// 子弹间隔
        /// </summary>
        private float _BulletInterval = 0.03f;

        /// <summary>
        /// 子弹携带的buffer列表
        /// </summary>
        private List<BufferParams> _BufferList = new List<BufferParams>();
        /// <summary>
        /// Elapsed self-buff time scaled by play speed. InitOnselfBuff resets it to 0, and each
        /// slot's BeginTime is measured against it.
        /// </summary>
        private float _CurrTime=0f;
        private BufferParams _OnselfBufferParams1;
        private BufferParams _OnselfBufferParams2;
        /// <summary>
        /// Set only when at least one self-buff slot has a positive id; while it is set, Update
        /// keeps advancing _CurrTime.
        /// </summary>
        private bool _ProcessOneselfBuff = false;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // The flash lasts the duration HitColor copied from BattleSceneCtl, counted at play
            // speed, and then the colour returns to white.
            if (_HitColoring)
            {
                _HitColorTime -= Time.deltaTime * BattleSceneCtl.Instance.PlaySpeed;
                if (_HitColorTime <= 0)
                {
                    _HitColoring = false;
                    SetColor(Color.white);
                }
            }
            if (_ProcessOneselfBuff)
            {
                _CurrTime += Time.deltaTime * BattleSceneCtl.Instance.PlaySpeed;
                ProcessOnselfBuffer(_CurrTime);
            }
        }

        #region //攻击buff
        private void ProcessOnselfBuffer(float time)
        {
            // Each slot fires when more than its RunTime has passed since its BeginTime, then
            // restarts from now with a new random delay. Example: MinTime 2 and MaxTime 4 drawing
            // 3 adds the buff once _CurrTime passes 3, and again after 3 plus a fresh draw.
            if (_OnselfBufferParams1.BufferId > 0 && time - _OnselfBufferParams1.BeginTime > _OnselfBufferParams1.RunTime)
            {
                BufferCtrl.AddBuffer(_OnselfBufferParams1.BufferId, _OnselfBufferParams1.BufferParams1, _OnselfBufferParams1.BufferParams2, _OnselfBufferParams1.BufferParams3);
                _OnselfBufferParams1.BeginTime = time;
                _OnselfBufferParams1.RunTime = GetRandomFloat(_OnselfBufferParams1.MinTime,_OnselfBufferParams1.MaxTime);
            }
            if (_OnselfBufferParams2.BufferId > 0 && time - _OnselfBufferParams2.BeginTime > _OnselfBufferParams2.RunTime)
            {
                BufferCtrl.AddBuffer(_OnselfBufferParams2.BufferId, _OnselfBufferParams2.BufferParams1, _OnselfBufferParams2.BufferParams2, _OnselfBufferParams2.BufferParams3);
                _OnselfBufferParams2.BeginTime = time;
                _OnselfBufferParams2.RunTime = GetRandomFloat(_OnselfBufferParams2.MinTime, _OnselfBufferParams2.MaxTime);
            }

        }
        #endregion

        #region //外部调用

        /// <summary>
        /// 子弹制造器
        /// </summary>
        private BulletCreateCtl BulletCreateCtrl
        {
            get
            {
                if (_BulletCreateCtl == null)
                {
                    _BulletCreateCtl = GetComponent<BulletCreateCtl>();
                }

                return _BulletCreateCtl;
            }
        }

        /// <summary>
        /// 被击中抖动效果
        /// </summary>
        public void Shake(string res)
        {
            if (_Shake == null)
            {
                _Shake = GetComponent<GameObjectShake>();
            }
            _Shake.Shake_bw(res);
        }

        /// <summary>
        /// 被击中效果
        /// </summary>
        public void Hit(int resId, float time, float x, float y)
        {
            Vector2 v2Vect = Vector2.zero;
            v2Vect.x = x;
            v2Vect.y = y;
            // Takes a free effect from BattleSceneCtl and plays it following this unit, offset by
            // (x, y), for the given time.
            BattleSceneCtl.Instance.GetFreeEffect().PlayeEffect(resId, 23, time, transform, v2Vect);
        }

        /// <summary>
        /// 冰冻
        /// </summary>
        public void FrozenProcess(int resId, float time, float x, float y)
        {

        }

        /// <summary>
        /// 冰冻
        /// </summary>
        public void FrozenCancel()
        {

        }

        /// <summary>
        /// BUFFER
        /// </summary>
        public BufferCtl BufferCtrl
        {
            get
            {
                if (_BufferCtl == null)
                {
                    _BufferCtl = GetComponent<BufferCtl>();
                }
                return _BufferCtl;
            }
        }

        /// <summary>
        /// 资源
        /// </summary>
        public ResourceMgr Resource
        {
            get
            {
                if (_ResourceMgr == null)
                {
                    _ResourceMgr = GetComponent<ResourceMgr>();
                }

                return _ResourceMgr;
            }
        }

        /// <summary>
        /// 添加子弹的buff
        /// </summary>
        public void AddBulletBuffer(List<BufferParams> buffers)
        {
            foreach (var buffer in buffers)
            {
                AddBulletBuffer(buffer);
            }
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        /// <param name="color"></param>
        public void SetColor(Color color)
        {
            Resource.SetColor(color);
        }

        /// <summary>
        /// 被击中 闪烁
        /// </summary>
        public void HitColor()
        {
            // Calling this again while a flash is running restarts the timer from the full
            // duration.
            SetColor(BattleSceneCtl.Instance._HitColor);
            _HitColorTime = BattleSceneCtl.Instance._HitColorTime;
            _HitColoring = true;
        }

        /// <summary>
        /// 添加子弹的buff
        /// </summary>
        public void AddBulletBuffer(BufferParams buffer)
        {
            if (buffer == null)
            {
                return;
            }

            // Null is ignored, and a buffer whose BufferId is already listed is dropped, so the
            // first entry for each id is the one kept.
            foreach (var item in _BufferList)
            {
                if (item.BufferId == buffer.BufferId )
                {
                    return;
                }
            }
            _BufferList.Add(buffer);
        }
        
        /// <summary>
        /// 攻击目标
        /// </summary>
        /// <param name="targetPlayers"></param>
        public void Attack(PlayerCtl[] targetPlayers)
        {
            if (targetPlayers == null || targetPlayers.Length == 0)
            {
                return;
            }
            #region //------------------------
            // Only unit slots 1–3 and 11–13 get a fixed bullet count, and only after both config
            // tables were parsed; every other case passes 0.
            if (( (this.Pos > 0 && this.Pos < 4) ||( this.Pos > 10 && this.Pos < 14)) && _FixedNumList != null && _MaxNumList != null)
            {
                int fixedCount = 1;
                // The loop runs from the last threshold down to the first and stops at the first
                // one at or below CurrNum. Example: thresholds {10,20} with fixed {2,3} and CurrNum
                // 25 give 3. If CurrNum is below every threshold, fixedCount stays 1.
                for(int i = _MaxNumList.Length; i > 0; i--)
                {
                    if (CurrNum < _MaxNumList[i - 1])
                    {
                        continue;
                    }
                    fixedCount = _FixedNumList[i - 1];
                    break;
                }
                BulletCreateCtrl.CreateBullet(_PosDir, _BulletMinCount, _BulletInterval, _SBulletIds, targetPlayers, _AttackMode, true,fixedCount);
            }
            else
            {
                BulletCreateCtrl.CreateBullet(_PosDir, _BulletMinCount, _BulletInterval, _SBulletIds, targetPlayers, _AttackMode, true, 0);
            }
            #endregion
            
            _PlayerState = 1;
        }

        /// <summary>
        /// Static, so all units share one copy, loaded by the first InitPlayer that finds config
        /// row 88. Attack takes the highest index whose threshold is at or below CurrNum.
        /// </summary>
        public static int[] _MaxNumList;//玩家战机上限数据 

        /// <summary>
        /// Attack reads this at the same index as _MaxNumList, so it needs at least as many entries
        /// as _MaxNumList.
        /// </summary>
        public static int[] _FixedNumList;//玩家战机固定数量

        private const int _GameConfigId = 88;

        private void InitGameConfig()
        {
            // Returns once both tables are loaded. If either table parsed to null, each later
            // InitPlayer reads the row again and fills only the missing one.
            if (_MaxNumList != null && _FixedNumList != null)
            {
                return;
            }

            ExlRow line = ExlDataMgr.GameConfig.GetRowById(_GameConfigId);

            if(line == null)
            {
                return;
            }

            if (_MaxNumList == null)
            {
                string maxNumText = line.GetRowField(ExlField_GameConfig.Arg1).ToString();
                _MaxNumList = ParseString(maxNumText);
            }

            if (_FixedNumList == null)
            {
                string fixedNumText = line.GetRowField(ExlField_GameConfig.Arg2).ToString();
                _FixedNumList = ParseString(fixedNumText);
            }
            
        }

        private int[] ParseString(string ss)
        {
            // Empty, "0" and "-1" mean no table and give null. Otherwise the values are
            // '|'-separated integers, so "10|20" gives {10, 20}, and a non-number makes int.Parse
            // throw.
            if (string.IsNullOrEmpty(ss) || ss == "0" || ss == "-1")
            {
                return null;
            }

            string[] ss1 = ss.Split('|');
            if (ss1 == null)
            {
                return null;
            }

            int[] vv = new int[ss1.Length];
            for (int i = 0; i < ss1.Length; i++)
            {
                vv[i] = int.Parse(ss1[i]);
            }
            return vv;
        }



        /// <summary>
        /// 初始化战机外观
        /// </summary>
        /// <param name="depth">深度</param>
        public void InitPlayer(int playerId, EPlayerPosDir posDir, int depth, int num=1)
        {
            // A negative id changes nothing. An id with no Players row still updates PlayerId but
            // leaves everything else as it was.
            if (playerId < 0)
            {
                return;
            }

            this.PlayerId = playerId;
            ExlRow rowPlayer = ExlDataMgr.Players.GetRowById(playerId);
			if(rowPlayer == null)
			{
				return;
			}
            int resId = 0;
            _PosDir = posDir;

            // The right-top direction uses its own resource, and every other direction uses the
            // left-bottom one.
            if (posDir == EPlayerPosDir.RightTop)
            {
                resId = int.Parse(rowPlayer.GetRowField(ExlField_Players.ResourceRightTop).ToString());
            }
            else
            {
                resId = int.Parse(rowPlayer.GetRowField(ExlField_Players.ResourceLeftBottom).ToString());
            }
            
            Resource.SetResAndInit(resId, depth, EResourceState.E_Normal);

            _AttackMode = int.Parse(rowPlayer.GetRowField(ExlField_Players.AttackMode).ToString());
            _ColliderWidth = int.Parse(rowPlayer.GetRowField(ExlField_Players.ColliderWidth).ToString());
            _ColliderHeight = int.Parse(rowPlayer.GetRowField(ExlField_Players.ColliderHeight).ToString());
            _BulletMinCount = int.Parse(rowPlayer.GetRowField(ExlField_Players.BulletMinCount).ToString());
            _BulletInterval = float.Parse(rowPlayer.GetRowField(ExlField_Players.BulletInterval).ToString());

            SoundRes = rowPlayer.GetRowField(ExlField_Players.SoundRes).ToString();
            
            _SBulletIds = rowPlayer.GetRowField(ExlField_Players.Bullets).ToString();

            // The first assignment after creation also fixes _TotalNum to num. SetNum then clamps
            // the count to at least 0, so later inits keep the first total.
            CurrNum = num;
            SetNum(num);
            // The number label is placed at this unit's position plus the row's offsets, with the
            // row's scale, and is shown only when num is positive.
            if (num > 0 && _PlayerNumUICtl != null)
            {
                Vector3 v3Pos = transform.position;
                v3Pos.x += float.Parse(rowPlayer.GetRowField(ExlField_Players.NumOffsetX).ToString());
                v3Pos.y += float.Parse(rowPlayer.GetRowField(ExlField_Players.NumOffsetY).ToString());
                SetNumWorldPos(v3Pos);
                SetNumScale(float.Parse(rowPlayer.GetRowField(ExlField_Players.NumScale).ToString()));
                _PlayerNumUICtl.gameObject.SetActive(true);
            }
            // Bullet buffers from an earlier setup are cleared before the self buffs and the
            // shared config are loaded.
            _BufferList.Clear();
            InitOnselfBuff(rowPlayer);
            InitGameConfig();
        }

        public void InitAttackNumPos()
        {
            if (BuffEffectUI != null)
            {
                // Moves the buff effect UI to this unit's current position, and does nothing when
                // no UI is assigned.
                BuffEffectUI.InitPos(transform.position);
            }
        }
        #region //创建buff
        private void InitOnselfBuff(ExlRow line)
        {
            if(line == null)
            {
                return;
            }
            _OnselfBufferParams1 = new BufferParams();
            _OnselfBufferParams1.BufferId = int.Parse(line.GetRowField(ExlField_Players.OneselfBufferId1).ToString());
            _OnselfBufferParams1.BufferParams1 = line.GetRowField(ExlField_Players.OneselfBufferPamar1_1).ToString();
            _OnselfBufferParams1.BufferParams2 = line.GetRowField(ExlField_Players.OneselfBufferPamar1_2).ToString();
            _OnselfBufferParams1.BufferParams3 = line.GetRowField(ExlField_Players.OneselfBufferPamar1_3).ToString();
            _OnselfBufferParams1.BeginTime = 0f;
            _OnselfBufferParams1.MinTime = float.Parse(line.GetRowField(ExlField_Players.OneselfBuffer1MinTime).ToString());
            _OnselfBufferParams1.MaxTime = float.Parse(line.GetRowField(ExlField_Players.OneselfBuffer1MaxTime).ToString());
            _OnselfBufferParams1.RunTime =GetRandomFloat(_OnselfBufferParams1.MinTime, _OnselfBufferParams1.MaxTime);
            
            _OnselfBufferParams2 = new BufferParams();
            _OnselfBufferParams2.BufferId = int.Parse(line.GetRowField(ExlField_Players.OneselfBufferId2).ToString());
            _OnselfBufferParams2.BufferParams1 = line.GetRowField(ExlField_Players.OneselfBufferPamar2_1).ToString();
            _OnselfBufferParams2.BufferParams2 = line.GetRowField(ExlField_Players.OneselfBufferPamar2_2).ToString();
            _OnselfBufferParams2.BufferParams3= line.GetRowField(ExlField_Players.OneselfBufferPamar2_3).ToString();
            _OnselfBufferParams2.BeginTime = 0f;
            _OnselfBufferParams2.MinTime = float.Parse(line.GetRowField(ExlField_Players.OneselfBuffer2MinTime).ToString());
            _OnselfBufferParams2.MaxTime = float.Parse(line.GetRowField(ExlField_Players.OneselfBuffer2MaxTime).ToString());
            _OnselfBufferParams2.RunTime = GetRandomFloat(_OnselfBufferParams2.MinTime, _OnselfBufferParams2.MaxTime);
            // Both slots start timing from 0. The schedule is turned on only if at least one id is
            // positive, and a slot whose id is 0 or less never fires.
            if (_OnselfBufferParams1.BufferId > 0 || _OnselfBufferParams2.BufferId>0)
            {
                _ProcessOneselfBuff = true;
            }
            _CurrTime = 0;
        }
        private float GetRandomFloat(float min, float max)
        {
            // Unity's float Range includes both ends, so a min equal to max gives a fixed delay.
            return UnityEngine.Random.Range(min, max);
        }
        #endregion

        /// <summary>
        /// 设置状态
        /// </summary>
        public void SetPlayerState(EResourceState state)
        {
            // Normal, Hit and NoLife2 only switch the Hit and NoLife2 overlay layers and leave the
            // base alone. NoLife hides the base and both overlays, shows the destroyed layer, and
            // hides the whole unit after _WaitingClearTime. Other states do nothing.
            if (state == EResourceState.E_Normal)
            {
                Resource.SetActive(EResourceState.E_Hit, false);
                Resource.SetActive(EResourceState.E_NoLife2, false);
            }
            else if (state == EResourceState.E_Hit)
            {
                Resource.SetActive(EResourceState.E_Hit, true);
                Resource.SetActive(EResourceState.E_NoLife2, false);
            }
            else if (state == EResourceState.E_NoLife2)
            {
                Resource.SetActive(EResourceState.E_Hit, false);
                Resource.SetActive(EResourceState.E_NoLife2, true);
            }
            else if (state == EResourceState.E_NoLife)
            {
                Resource.SetActive(EResourceState.E_Normal, false);
                Resource.SetActive(EResourceState.E_Hit, false);
                Resource.SetActive(EResourceState.E_NoLife2, false);
                Resource.SetActive(EResourceState.E_NoLife, true);
                // Invoke finds SetUnActive by its name, so renaming that method breaks the delayed
                // hide.
                this.Invoke("SetUnActive", _WaitingClearTime);
            }
        }

        /// <summary>
        /// 不激活
        /// </summary>
        private void SetUnActive()
        {
            ActiveAll = false;
        }

        /// <summary>
        /// 是否激活
        /// </summary>
        public bool ActiveAll
        {
            get
            {
                return this.gameObject.activeSelf;
            }
            set
            {
                this.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// 玩家数量
        /// </summary>
        /// <param name="num"></param>
        public void SetNum(int num)
        {
            CurrNum = num;
            // Negative counts are clamped to 0 before the label is updated. At 0 or below, all
            // buff icons are also removed.
            if (CurrNum < 0)
            {
                CurrNum = 0;
            }
            if (_PlayerNumUICtl != null)
            {
                _PlayerNumUICtl.SetNum(CurrNum);
            }
            if (num <= 0)
            {
                BuffEffectUI.RemoveAllIcon();
            }
        }

        /// <summary>
        /// 设置角色生命值
        /// </summary>
        /// <param name="life"></param>
        public void SetRoleUILife(float life)
        {
            RoleCurrLife = life;
            // Slots 0–3 report to the attack-side life bar and all other slots to the defense
            // side, as current divided by total, so 30 of 120 gives 0.25.
            if(Pos>=0 && Pos < 4)
            {
               BattleUICtl.Instance.SetAttackShipLife(RoleCurrLife / RoleTotalLife);
            }
            else
            {
               BattleUICtl.Instance.SetDefenseShipLife(RoleCurrLife / RoleTotalLife);
            }
            
        }

        /// <summary>
        /// 获取士兵资源状态
        /// </summary>
        /// <returns></returns>
        public EResourceState GetResourceState()
        {
            // Roles in slots 0 and 10 are judged by life and other units by count, using the same
            // scale: nothing left gives NoLife, under half gives NoLife2, any loss gives Hit, and
            // full gives None. Example: a total of 10 with 4 left gives NoLife2, and with 6 left
            // gives Hit.
            if (this.Pos == 0 || this.Pos == 10)
            {
                if (RoleCurrLife <= 0)
                {
                    return EResourceState.E_NoLife;
                }
                else if (RoleCurrLife < RoleTotalLife / 2)
                {
                    return EResourceState.E_NoLife2;
                }
                else if (RoleCurrLife != RoleTotalLife)
                {
                    return EResourceState.E_Hit;
                }
            }
            else if (CurrNum <= 0)
            {
                return EResourceState.E_NoLife;
            }
            else if (CurrNum < _TotalNum / 2f)
            {
                return EResourceState.E_NoLife2;
            }
            else if (CurrNum != _TotalNum)
            {
                return EResourceState.E_Hit;
            }


            return EResourceState.E_None;
        }

        public void SetNumWorldPos(Vector3 pos)
        {
            if (_PlayerNumUICtl == null)
            {
                return;
            }
            _PlayerNumUICtl.SetWorldPos(pos);
        }
        public void SetNumScale(float scale)
        {
            if (_PlayerNumUICtl == null)
            {
                return;
            }
            _PlayerNumUICtl.SetScale(scale);
        }
        #endregion

        public bool CreatingBullet
        {
            get
            {
                return BulletCreateCtrl.CreatingBullet; 
            }
        }

        public net_pb.S2CFightMemberChange CurrFightChange
        {
            get
            {
                return _CurrFightChange;
            }
            set
            {
                _CurrFightChange = value;
            }
        }

        public bool JudgeAttackEndByTargetPlayer(PlayerCtl targetPlayer)
        {
            return BulletCreateCtrl.JudgeAttackEndByTargetPlayer(targetPlayer);
        }

        public float RoleTotalLife
        {
            get
            {
                return _RoleTotalLife;
            }
            set
            {
                _RoleTotalLife = value;
            }
        }

        public float RoleCurrLife
        {
            get
            {
                return _RoleCurrLife;
            }
            set
            {
                _RoleCurrLife = value;
            }
        }

        public int CurrNum
        {
            get
            {
                return _CurrNum;
            }
            set
            {
                // _TotalNum is set only while _CurrNum is still negative, which holds from the -1
                // start until the first assignment. Setting 10 first gives a total of 10, and
                // setting 4 later leaves the total at 10.
                if (_CurrNum < 0)
                {
                    _TotalNum = value;
                }
                _CurrNum = value;
            }
        }

        public int Pos
        {
            get
            {
                return _Pos;
            }
            set
            {
                _Pos = value;
                // Unit slots 1–3 and 11–13 load their name, icon and quality icon from the
                // AirPlane table by PlayerId, so PlayerId must already be set. Other slots keep
                // their earlier values.
                if (_Pos >= 1 && _Pos <= 3 || _Pos>=11 &&_Pos <=13)
                {
                    ExlRow row = ExlDataMgr.AirPlane.GetRowById(PlayerId);
                    if(row != null)
                    {
                        Name = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                        Icon = row.GetRowField(ExlField_AirPlane.Res).ToString();
                        QualityIcon = Game.DockMgr.GetqualityIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
                    }
                    
                }
            }
        }

    }
