/*
 * Battle version of the reward icon popup, with the same order of calls: SinlgeInit sets the
 * duration and labels, OnEnable loads the textures and schedules FinEndtTS after endTime, and loop
 * mode scales IconMain with a tween. It has no download callbacks and no sound. It chooses the "+"
 * format by ItemReward.type rather than arg1, and it notifies any non-null parent before
 * deactivating itself.
 */
using System;
using System.Linq;

using UnityEngine;
public class ItemEffectsForBattle : MonoBehaviour
{

    public net_pb.PBReward ItemReward;//资源
    public int EffectsItemId;//物品ID
    public UILabel numLabel;//数字显示
    public UILabel MoreItemsNum;
    public UITexture BgSp;//背景
    public UITexture IconTx;//物品
    public GameObject IconMain;//手动播放放大缩小动画的中间零时物体
    public string BgSpName;
    public string IconTxName;
    public GameObject EffectObj;//进入后的特殊动画效果类似光之类的
    public GameObject _prentObj = null;
    TweenScale tc;

    //资源物品从弹出到结束的默认持续时间（可在编辑器中设置）
    [SerializeField]
    public float BtendTime;
    //资源物品从弹出到结束的持续时间
    float endTime;
    //是否使用传入的持续时间
    public bool IsType;

    bool _isShowLoop = false;

    void OnEnable()
    {
        BgSp.mainTexture = GameAssetCache.LoadTexture(BgSpName, true, true, true, true, true, null, null);
        IconTx.mainTexture = GameAssetCache.LoadTexture(IconTxName, true, true, true, true, true, null, null);
        ItemInt();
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
            // Types 1 to 4 show arg1 with "+" and all others show arg2 with "x". Example: type 2
            // with arg1 1500 gives "+" and the formatted 1500; type 6 with arg2 3 gives "x3".
            if (ItemReward.type >= 1 && ItemReward.type <= 4)
            {
                MoreItemsNum.text = "+" + GameCoinUtil.ToQianFenHaoString(ItemReward.arg1);
            }
            else
            {
                MoreItemsNum.text = "x" + ItemReward.arg2.ToString();
            }
        }
    }


    //times 持续时间 type 展示类型   isShowLoop 是否循环反复播放
    public void SinlgeInit(float times = 0, bool type = false, bool isShowLoop = false, GameObject prentObj = null)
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
    }

    void ItemInt()
    {
        // A zero endTime schedules FinEndtTS with no delay. The value is whatever SinlgeInit last
        // set before activation.
        Invoke("FinEndtTS", endTime);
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
        CancelInvoke();
        // The parent is notified even when it is inactive. Without DontRequireReceiver, Unity logs
        // an error if nothing on the parent handles UpdateItemList.
        if (_prentObj != null)
        {
            _prentObj.SendMessage("UpdateItemList");
        }
        this.gameObject.SetActive(false);
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }
}
