/*
 * Shows one reward icon in a resource popup and hides it after a timed delay. A caller sets
 * ItemReward, EffectsItemId and the texture names, then calls SinlgeInit to fix the duration, loop
 * mode and count labels and to toggle the sound. Enabling the object loads both textures and
 * starts the timer in ItemInt; in loop mode it also starts a scale tween on IconMain. When the
 * timer fires, FinEndtTS cancels pending invokes, tells an active parent to run UpdateItemList and
 * deactivates the object, so reactivating it restarts the cycle.
 */
using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// 资源袋子里面显示的资源物品UI上绑定的脚本,只进行表现UI绑定的物体展示及相应的动画弹出处理
/// </summary>
public class ItemEffects : MonoBehaviour {

    public net_pb.PBReward ItemReward;//资源
    public int EffectsItemId;//物品ID
    public UILabel numLabel;//数字显示
    public UILabel MoreItemsNum;
    public UITexture BgSp;//背景
    public UITexture IconTx;//物品
    public GameObject IconMain;//手动播放放大缩小动画的中间零时物体
    public string BgSpName;
    public string IconTxName;
    public UISprite Kuang;//类似装备道具品红边框 水晶白 青 蓝色
    public UISprite BgSp_1;//背景
    public UISprite Kuang_1;//类似装备道具品红边框 水晶白 青 蓝色
    public GameObject EffectObj;//进入后的特殊动画效果类似光之类的
    AudioSource effectAudio;
    public GameObject _prentObj = null;
    TweenScale tc;
    //资源物品从弹出到结束的默认持续时间（可在编辑器中设置）
    [SerializeField]
    public float BtendTime;
    //资源物品从弹出到结束的持续时间
    float endTime;
    //是否使用传入的持续时间
    public bool IsType;
    /// <summary>
    /// When true, InitItemInfo hides MoreItemsNum and ItemInt starts the scale tween on IconMain.
    /// </summary>
    bool _isShowLoop = false;

    /// <summary>
    /// Resource ids compared as text with ItemReward.arg1; a match shows arg2 with a "+" prefix
    /// instead of "x".
    /// </summary>
    const string GoldStr = "10001";
    const string EnergyStr = "10003";
    const string OilStr = "10004";
    const string UraniumStr = "10002";

    /// <summary>
    /// ItemInt reads endTime and _isShowLoop as they stand at activation, so values SinlgeInit sets
    /// while the object is already active only take effect on the next enable.
    /// </summary>
    void OnEnable()
    {
        BgSp.mainTexture = GameAssetCache.LoadTexture(BgSpName, true, true, true, true, true, null, DownLoadIconBGTxCallback);
        IconTx.mainTexture = GameAssetCache.LoadTexture(IconTxName, true, true, true, true, true, null, DownLoadIconTxCallback);
        ItemInt();
    }

    /// <summary>
    /// Runs when an asset download finishes. If its name equals BgSpName ignoring case, the
    /// background is requested again and reassigned; any other name is ignored.
    /// </summary>
    private void DownLoadIconBGTxCallback(string assetName)
    {
        if (!String.IsNullOrEmpty(BgSpName) && BgSpName.ToLower() == assetName.ToLower())
        {
            BgSp.mainTexture = GameAssetCache.LoadTexture(BgSpName, true, true, true, true, true, null, DownLoadIconBGTxCallback);
        }
    }

    private void DownLoadIconTxCallback(string assetName)
    {
        if (!String.IsNullOrEmpty(IconTxName) && IconTxName.ToLower() == assetName.ToLower())
        {
            IconTx.mainTexture = GameAssetCache.LoadTexture(IconTxName, true, true, true, true, true, null, DownLoadIconTxCallback);
        }
    }

    //初始化ICON属性
    void InitItemInfo()
    {
        if (numLabel.gameObject.activeSelf)
            numLabel.gameObject.SetActive(false);
        if (EffectsItemId > 0)
        {
            ExlRow itemRow = ExlDataMgr.Item.GetRowById(EffectsItemId);
            if (itemRow != null)
            {
                //ICON上面显示的数字
                string numText = itemRow.GetRowField(ExlField_Item.ShowNum).ToString();
                if (numText != "-1")
                {
                    if (!numText.Contains("%"))
                    {
                        numText = ExlDataMgr.GetTranslation(numText);
                    }
                    if (!numLabel.gameObject.activeSelf)
                        numLabel.gameObject.SetActive(true);
                    numLabel.text = numText;
                }
            }
        }
        //如果是从BOSS战中出来的则显示和带放大缩小动画的ICON

        if (_isShowLoop)
        {
            //出场ICON反复播放时用于放大缩小他信息Label为不显示
            if (MoreItemsNum.gameObject.activeSelf)
                MoreItemsNum.gameObject.SetActive(false);
        }
        else
        {
            //出场后静止时显示Label和ICON
            if (!MoreItemsNum.gameObject.activeSelf)
                MoreItemsNum.gameObject.SetActive(true);
            // Example: arg1 10001 with arg2 5000 gives "+" plus the ToQianFenHaoString form of
            // 5000, while arg1 20 with arg2 3 gives "x3".
            if (ItemReward.arg1.ToString() == GoldStr || ItemReward.arg1.ToString() == UraniumStr || ItemReward.arg1.ToString() == EnergyStr || ItemReward.arg1.ToString() == OilStr)
            {
                MoreItemsNum.text = "+" + GameCoinUtil.ToQianFenHaoString(ItemReward.arg2);
            }
            else
            {
                MoreItemsNum.text = "x" + ItemReward.arg2.ToString();
            }
        }
    }


    //times 持续时间 type 展示类型   isShowLoop 是否循环反复播放
    public void SinlgeInit(float times = 0, bool type = false, bool isShowLoop = false, GameObject prentObj = null, bool isPlay = true)
    {
        IsType = type;
        _prentObj = prentObj;
        _isShowLoop = isShowLoop;
        if (IsType)
        {
            endTime = times;
        }
        else
        {
            endTime = BtendTime;
        }
        InitItemInfo();
        //播放音效
        if (effectAudio==null)
            effectAudio = EffectObj.GetComponent<AudioSource>();
        // Each call toggles the clip, starting it when idle and stopping it when it is already
        // playing; isPlay only sets the component's enabled flag.
        if (effectAudio != null)
        {
            effectAudio.enabled = isPlay;
            if(!effectAudio.isPlaying)
            {
                effectAudio.Play();
            }
            else if (effectAudio.isPlaying)
            {
                effectAudio.Stop();
            }
        }
    }

    void ItemInt()
    {
        // Zero hides the icon as soon as enabling has finished.
        if (endTime == 0)
        {
            Invoke("FinEndtTS", 0f);
        }
        else
        {
            Invoke("FinEndtTS", endTime);
        }
        if (_isShowLoop)
        {
            tc = UITweener.Begin<TweenScale>(IconMain);
            LoopInit();
        }
    }

    void LoopInit()
    {
        tc.ResetToBeginning();
        tc.Play();
        tc.duration = endTime;
    }

    void FinEndtTS()
    {
        // Clears every pending Invoke on this component before the object goes inactive.
        CancelInvoke();
        if (_prentObj != null && _prentObj.activeSelf)
        {
            _prentObj.SendMessage("UpdateItemList", SendMessageOptions.DontRequireReceiver);
        }
        this.gameObject.SetActive(false);
    }

    void Disable()
    {
    }
    void OnDestroy()
    {
        // Nulls the manager's shared reference unconditionally, even when it points at another
        // instance.
        Singleton<GetResAndGoosMgr>.Instance.SingObject = null;
    }
}
