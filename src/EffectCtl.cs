/*
 * Plays a short visual effect from the Resources table at a position that follows a target
 * transform, with an optional one-shot sound, and hides itself when its run time ends. PlayeEffect
 * sets the target, offset and run time, positions the object and starts the ResourceMgr. Update
 * then counts the time down at the battle play speed and keeps the object at the target's position
 * plus the offset. The Working property ties its flag to both the ResourceMgr and the GameObject's
 * active state, so ending an effect also stops its Update calls until it is played again.
 */
using UnityEngine;
using UnityEngine.UI;


    /// <summary>
    /// 特效控制
    /// </summary>
    public class EffectCtl : MonoBehaviour
    {
        public ResourceMgr _ResourceMgr;
        private bool _Working = false;//正在播放
        private float _runTime = 0f;//运行时间
        private Transform _Target = null;//跟随目标
        private Transform _Trans = null;
        private Vector3 _CurrPos = Vector3.zero;
        private Vector2 _CurrOffsetVect = Vector2.zero;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (Working == false)
            {
                return;
            }

            // The countdown is scaled by BattleSceneCtl's PlaySpeed, so at speed 2 an effect with
            // runTime 1 ends after half a second.
            _runTime -= Time.deltaTime * BattleSceneCtl.Instance.PlaySpeed;
            if (_runTime < 0)
            {
                Working = false;
            }

            if (_Target == null)
            {
                return;
            }

            // Only x and y take the offset. z is copied from the target unchanged.
            _CurrPos.x = _Target.position.x + _CurrOffsetVect.x;
            _CurrPos.y = _Target.position.y + _CurrOffsetVect.y;
            _CurrPos.z = _Target.position.z;
            Trans.position = _CurrPos;

        }

        #region //外部调用
        public Transform Trans
        {
            get
            {
                if (_Trans == null)
                {
                    _Trans = transform;
                }

                return _Trans;
            }
        }

        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="resId">特效资源</param>
        /// <param name="depth">深度</param>
        /// <param name="runTime">运行时间</param>
        /// <param name="target">跟随目标</param>
        /// <param name="OffsetVect">偏移</param>
        public void PlayeEffect(int resId, int depth, float runTime, Transform target, Vector2 OffsetVect)
        {
            // A non-positive id returns before any state changes, so the target, timer and Working
            // keep their previous values.
            if (resId <= 0)
            {
                return;
            }

            _CurrOffsetVect = OffsetVect;
            _runTime = runTime;
            _Target = target;

            // target is read here without a null check, so callers must pass a valid transform.
            _CurrPos.x = _Target.position.x + _CurrOffsetVect.x;
            _CurrPos.y = _Target.position.y + _CurrOffsetVect.y;
            _CurrPos.z = _Target.position.z;
            Trans.position = _CurrPos;

            ExlRow rowResources = ExlDataMgr.ResourcesData.GetRowById(resId);
            if (rowResources != null)
            {
                // The drawing depth comes from the target's z minus BattleSceneCtl's depth unit.
                // If resId has no row, the object is still moved but Working is not set.
                Resource.SetResAndInit(rowResources, (int)(target.position.z - BattleSceneCtl.Instance._DepthUnit), EResourceState.E_Normal);
                Working = true;

                string sFireSoundRes = rowResources.GetRowField(ExlField_Resources.SoundRes).ToString();
                // Empty, "-1" and "0" all mean the effect has no sound.
                if (string.IsNullOrEmpty(sFireSoundRes) || sFireSoundRes == "-1" || sFireSoundRes == "0")
                {
                    return;
                }

                AudioClip clip = GameAssetCache.LoadAudioClip(sFireSoundRes, ExlField_FunctionSound.GetSoundLanguage(sFireSoundRes), null);
                if(clip != null)
                {
                    BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
                }
                
            }
        }

        /// <summary>
        /// 特效深度
        /// </summary>
        public void SetDepth(int depth)
        {
            if (Resource == null)
            {
                return;
            }
            Resource.SetDepth(depth);
        }

        public void SetRotation(float rotation)
        {
            if (Resource == null)
            {
                return;
            }
            Resource.SetRotation(rotation);
        }
        #endregion

        #region //属性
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

        public bool Working
        {
            get
            {
                return _Working;
            }
            set
            {
                _Working = value;
                Resource.Active = value;
                gameObject.SetActive(value);
            }
        }
        #endregion
    }
