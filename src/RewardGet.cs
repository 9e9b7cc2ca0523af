/*
 * Shows a countdown and then a single reward popup, and destroys itself on a timer. Init starts
 * the countdown text and schedules GetReward after 1.6 s. ShowReward stores the reward list and
 * builds an item effect for its first entry, pushing the self-destruct back to 2 s from then. The
 * countdown starts from RewardMgr.CountDown each time the object is enabled.
 */
using UnityEngine;

public class RewardGet : MonoBehaviour
{
    public UILabel des = null;
    public UITexture icon = null;
    public UITexture RewardBox = null;
    public UILabel Num = null;
    public UILabel CollextLable = null;
    public GameObject Effect = null;
    public GameObject Box = null;
    private float CountDown = 0;
    private bool StartCountDown = false;

    private GameObject prefab = null;
    public GameObject Prents = null;
    public UILabel ItemName = null;
    private net_pb.PBRewardList _RewardInfo = null;

    private bool IsShowNum = false;
    private int Speed = 150;
    
    void Update()
    {
        if (IsShowNum)
        {
            if (CountDown <= 0)
            {
                CountDown = 0;
            }
            else
            {
                // Counts down with NGUI's RealTime delta and stops at zero; the label truncates to
                // whole seconds, so 12.7 shows as 12.
                CountDown -= RealTime.deltaTime;
            }
            Num.text = string.Format(ExlDataMgr.GetText(2249), DateTimeExtend.ToSmartTimeFormatString((int)CountDown));
        }
    }

    void OnEnable()
    {
        if (Game.RewardMgr != null)
        {
            CountDown = Game.RewardMgr.CountDown;
        }
    }

    void OnDisable()
    {
    }

    public void Init()
    {
        _RewardInfo = null;
        IsShowNum = true;
        Effect.SetActive(false);
        Box.SetActive(true);  
        this.Invoke("GetReward", 1.6f);
    }

    public void TweenPositionOver()
    {
        // Without a stored reward list nothing is built, so this only acts after ShowReward has
        // set one.
        if (_RewardInfo == null)
        {
            return;
        }

         prefab =GameAssetCache.LoadPrefab( "Prefabs/Items/ItemEffects") as GameObject;
         Effect.SetActive(true);
         Box.SetActive(false);
         // Replaces the 1.6 s timer from Init, so the popup stays for 2 s after the reward
         // appears.
         this.CancelInvoke("GetReward");
         this.Invoke("GetReward", 2.0f);

         // Only the first reward is shown; arg1 is the item id, and arg2 fills the {0} in the
         // translated item name.
         var tReward = _RewardInfo.reward[0];
         var effect = NGUITools.AddChild(Prents, prefab).GetComponent<ItemEffects>();
         var row    = ExlDataMgr.Item.GetRowById((int)tReward.arg1);
         effect.EffectsItemId = (int)tReward.arg1;
         effect.SinlgeInit(2);
         if (row != null)
         {
             effect.BgSpName = GameAssetCache.GetQualityFrameTexture((int)row.GetRowField(ExlField_Item.ItemQuality));
             effect.IconTxName = row.GetRowField(ExlField_Item.Res).ToString();
             ItemName.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), tReward.arg2);
         }

         // Deactivating then reactivating runs the effect's OnDisable and OnEnable again.
         effect.gameObject.SetActive(false);
         effect.gameObject.SetActive(true);
    }

    public void ShowReward(net_pb.PBRewardList RewardInfo)
    {
        _RewardInfo = RewardInfo;
        TweenPositionOver();
    }

    public void GetReward()
    {
         if (_RewardInfo != null)
         {
             _RewardInfo = null;
         }

        IsShowNum = false;
        // Stops the countdown display and destroys the whole popup object.
        Destroy(this.gameObject);
    }
}
