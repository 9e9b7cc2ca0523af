/*
 * Drives the city's online reward gift. It shows GiftObject once the shared reward countdown
 * reaches zero, hides it after the server delivers the reward, and asks the server for the reward
 * on tap. Server events and the city drop event are subscribed in OnEnable and removed in
 * OnDisable. isCanInit lets the first zero-countdown frame play the drop once, and only a delivery
 * response sets it again. _Isreward marks the gift as claimable for GetReward.
 */
using UnityEngine;

public class RewardUI : MonoBehaviour {
    public GameObject GiftObject;

    CityBuildingText CountDownLabel;
    float CountDown;
    bool IsCanGetRew = false;
    bool otherTimeGet = false;
    public bool isCanInit = true;
    bool _Isreward = false;
    
    void Awake() {
    }
    void Start() {
        CountDownLabel = transform.parent.GetComponentInChildren<CityBuildingText>();
    }
    void OnEnable() {
        Singleton<Game>.Instance.OnlineRewardInfo += OnlineReward;
        Singleton<Game>.Instance.OnlineRewardDeliverResp += OnlineRewardResp;
        CityMainManager.Instance.OnCanGetGiftEvent += PlayAnimation;//进城宝箱掉落回调事件
        CountDown = Game.RewardMgr.CountDown;
        // OnEnable runs before Start, so Init here relies only on RewardMgr and not on
        // CountDownLabel.
        Init();
    }
    void OnDisable() {
        Singleton<Game>.Instance.OnlineRewardInfo -= OnlineReward;
        Singleton<Game>.Instance.OnlineRewardDeliverResp -= OnlineRewardResp;
        CityMainManager.Instance.OnCanGetGiftEvent -= PlayAnimation;
    }

    void Update() {
        if (Game.RewardMgr == null)
            return;

        if (CountDownLabel != null) {
            CountDownLabel.InitGiftTime(15, Game.RewardMgr.CountDown);
        }

        if (Game.RewardMgr.CountDown <= 0) {
            // Only the first frame at zero with the gift hidden resets the helicopter and plays
            // the drop; isCanInit then stays false until OnlineRewardResp.
            if (!GiftObject.activeSelf && isCanInit) {
                if(CityMainManager.Instance.rewardHelicopter != null)
                {
                    CityMainManager.Instance.rewardHelicopter.Init();

                    CityMainManager.Instance.rewardHelicopter.setToStandPos();
                }
                
                PlayAnimation();
                isCanInit = false;
            }

                
            if(!GiftObject.activeSelf )
                GiftObject.SetActive(true);
        }
    }

    void OnEnRest() {
        // Sets otherTimeGet when the reward is not yet claimable and under 8 remain; for example,
        // CountDown 5 with CanGetReward false sets it, while CountDown 8 clears it. A later
        // deliverable notice in OnlineReward then plays the gift at once.
        if (!Game.RewardMgr.CanGetReward && Game.RewardMgr.CountDown < 8) {
            otherTimeGet = true;
        }
        else {
            otherTimeGet = false;
        }
    }

    void Init()
    {
        if (Game.RewardMgr.CountDown <= 0)
        {
            if (isCanInit)
            {
                PlayAnimation();
                isCanInit = false;
            }
            
        }
        else
        {
            StopPlayAnimation();
        }
    }

	void OnlineReward( net_pb.S2COnlineRewardInfo info){
        if (info.can_deliver) {
            IsCanGetRew = true;
            if (otherTimeGet) {
                PlayAnimation();
                otherTimeGet = false;
            }
        }
        else
        {
            IsCanGetRew = false;
            CountDown = info.lef_time;
        }
	}

    void OnlineRewardResp(net_pb.PBRewardList info) {
        isCanInit = true;
        // GetReward sets IsMoreGet to 1 before sending, so only a claim made there shows the
        // reward popup. Resetting it to 0 keeps a later response from showing the popup again.
        if (Game.RewardMgr.IsMoreGet == 1) {
            GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, GameAssetCache.LoadPrefab("Prefabs/OnlineReward/OnlineRewardGet", false, true, true) as GameObject);

            RewardGet getReward = go.GetComponent<RewardGet>();
            getReward.ShowReward(info);
            Game.RewardMgr.IsMoreGet = 0;
        }
        StopPlayAnimation();
        IsCanGetRew = false;
        _Isreward = false;
    }
    public void PlayAnimation() {
        _Isreward = true;

        if (GiftObject != null)
        {
            if (!GiftObject.gameObject.activeSelf)
                GiftObject.gameObject.SetActive(true);
        }
    }
    private void StopPlayAnimation() {
        _Isreward = false;
        
        if (GiftObject != null) {
            if (GiftObject.gameObject.activeSelf)
                GiftObject.gameObject.SetActive(false);
        }
    }
    public void GetReward() {
        if (Game.RewardMgr.CountDown <= 0 && _Isreward)
        {
            Game.RewardMgr.IsMoreGet = 1;
            LittleLoading.Open(10);
            GameSendMsg.C2SOnlineRewardDeliver();
        }
        else if(Game.RewardMgr.CountDown<=0 && !_Isreward)
        {
            // Marks the gift claimable and recurses; with the countdown still at zero, the second
            // call takes the first branch and sends the request.
            PlayAnimation();
            GetReward();
        }
        else {
            // While the countdown is still running, the reward popup opens through Init instead of
            // ShowReward.
            GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, GameAssetCache.LoadPrefab("Prefabs/OnlineReward/OnlineRewardGet", false, true, true) as GameObject);
            RewardGet getReward = go.GetComponent<RewardGet>();
            getReward.Init();
        }
    }
}
