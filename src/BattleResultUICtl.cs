/*
 * Shows the end-of-battle result panel for the local player's side, using the fight result held in
 * Game.S2CFightResult. The parameterless FightResult picks the attacker or defender data, works
 * out honor and ship losses, and passes everything to the detailed FightResult overload. That
 * overload fills the win/fail state, portrait, quality, level, experience, loss, power, honor and
 * reward items, then shows the panel. Tweens then play, and Update counts the gained experience up
 * from zero once StartAddExp is set by PlayTweenScale or PlayAnimation. The return and replay
 * buttons load the "Loading" scene with the next scene name set in LoadingMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
/// <summary>
/// Serializable pair that maps a quality string to a sprite name; GetSpriteNameByQuality returns
/// the first entry whose SQuality matches.
/// </summary>
[System.Serializable]
public class LevelSprite{
	public string SQuality;
	public string SpriteName;
}

public class BattleResultUICtl : ComponentBase
{
#region UI组件
	//战斗的UI
    public GameObject GOWin;
    public GameObject GOFail;
    public UIButton UpButton;
	public UIWidget FailWidget;
    public Color FailColor;
	public UITexture	TextureShipIcon; 
	public UILabel	LabelShipLevel;
	public UISprite	SpriteShipQuality;
	public LevelSprite[] LevelSpritesName;
	public UILabel	LabelShipAddExp; 
	public UILabel	LabelExpDetail; 
	public UIProgressBar	ProgressBarLife; 
	public UILabel	LabelShipLoss; 	
	public UILabel	LabelShipPower;
	public UILabel LabelShipHonor;
	public GameObject HonorValueObj;
	
    public GameObject GetItemParent;
    public TweenPosition TP1;
    public TweenPosition TP2;
    public TweenScale TS1;
    public TweenScale TS2;
    /// <summary>
    /// Fraction from 0 to 1 of the experience count-up shown so far; Update multiplies AddExpNum by
    /// it.
    /// </summary>
    private float CurrentTime;
    private bool StartAddExp;
    private long AddExpNum;
    /// <summary>
    /// Seconds the experience count-up takes; zero makes Update jump straight to the full value.
    /// </summary>
    public float CountDown;
    private GameObject _ItemPrefab;
    /// <summary>
    /// Reward items made by SetItem; they are kept so SetItemListActive can hide them before the
    /// next result is filled in.
    /// </summary>
    private List<ItemChestList> _ItemList;
    #endregion UI组件
    void Awake()
    {
        // Each Awake overwrites the static instance, so Instance returns the most recently
        // awakened panel.
        _intance = this;

        StartAddExp = false;
        CurrentTime = 0;

        // The panel starts hidden; the detailed FightResult activates it once its data is filled
        // in.
        gameObject.SetActive(false);  
    }
    private static BattleResultUICtl _intance;
    public static BattleResultUICtl Instance
    {
        get { return _intance; }
    }
    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
        if(StartAddExp)
        {
            // Advances by real frame time divided by CountDown, so the count finishes in CountDown
            // seconds; e.g. CountDown 2 and AddExpNum 1000 show about 500 after one second.
            if(CurrentTime < 1 && CountDown != 0)
                CurrentTime += RealTime.deltaTime / CountDown;
            else
            {
                // Clamps to the full value and stops counting, so the last frame shows exactly
                // AddExpNum.
                CurrentTime = 1;
                StartAddExp = false;
            }
            
            LabelShipAddExp.text =((long)(AddExpNum * CurrentTime)).ToString();
        }
    }

	/// <summary>
	/// Swaps the win and fail roots; only a loss shows the upgrade button and tints FailWidget with
	/// FailColor.
	/// </summary>
	public void SetResult(bool win)
	{
		if (win) {
			GOWin.SetActive(true);
			GOFail.SetActive(false);
			UpButton.gameObject.SetActive(false);
			FailWidget.color = Color.white;
		} else {
			GOWin.SetActive(false);
			GOFail.SetActive(true);
			FailWidget.color = FailColor;
			UpButton.gameObject.SetActive(true);
		}
	}
	public void SetShipLoss(int loss)
	{
		if (LabelShipLoss != null) {
			LabelShipLoss.gameObject.SetActive (true);
			LabelShipLoss.text = loss.ToString();
            // Zero and positive counts show green, negative counts red; GetShipMissing returns
            // zero or a negative number when ships were lost.
            if (loss >= 0)
            {
                LabelShipLoss.color = GreenColor;
            }
            else 
            {
                LabelShipLoss.color = Color.red;
            }
		}
	}
	public void SetShipPower(int val)
	{

        // A zero value hides both the label and its parent object, so the whole power row
        // disappears.
        if (val == 0)
        {
            if (LabelShipPower != null)
            {
                LabelShipPower.gameObject.SetActive(false);
                LabelShipPower.gameObject.transform.parent.gameObject.SetActive(false);
            }
            return;
        }
		if (LabelShipPower != null) {
			LabelShipPower.gameObject.SetActive (true);
			LabelShipPower.text = val.ToString();
			if( val > 0 )
				LabelShipPower.color = GreenColor;
			else
				LabelShipPower.color = Color.red;
		}
	}
	public void SetShipHonor(int honor)
	{
	
        // Zero honor hides the honor row; SetReward checks whether this object is active to decide
        // where to place it.
        if(honor == 0)
        {
            if (HonorValueObj != null)
            {
                HonorValueObj.SetActive(false);
            }
            return;
        }
		if (HonorValueObj != null) 
		{
			HonorValueObj.gameObject.SetActive(true);
			if (LabelShipHonor != null) {
				LabelShipHonor.text = honor.ToString ();
				if (honor > 0)
					LabelShipHonor.color = GreenColor;
				else
					LabelShipHonor.color = Color.red;
			}
		}
	}
	readonly Color GreenColor = new Color(155f/255f, 1f, 124f/255f);//Show green
	public void SetShipLevel(int level)
	{
		if (LabelShipLevel != null) 
		{
			// Prefixes the level with localized text 159 from ExlDataMgr.
			LabelShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
		}
	}
	/// <summary>
	/// Linear search over the inspector table; returns null when the table is missing or no quality
	/// matches.
	/// </summary>
	string GetSpriteNameByQuality(string quality)
	{
		if (LevelSpritesName == null)
			return null;
			 
		foreach (LevelSprite level in LevelSpritesName) {
			if (level.SQuality == quality) {
				return level.SpriteName;
			}
		}
		return null;
	}

	void SetShipExp(string totalExp,string currExp,string addExp)
	{
		if (LabelExpDetail != null) {
			// Shows current over total experience and resets the gained-experience label to "0" so
			// Update can count up from zero.
			LabelExpDetail.text = currExp+"/"+totalExp;
		}
		if (LabelShipAddExp != null) {
			LabelShipAddExp.text = "0";
		}
	}
	public void SetShipQuality(string quality)
	{
		if (SpriteShipQuality != null) 
		{
			SpriteShipQuality.spriteName = GetSpriteNameByQuality(quality);
		}
	}
	public void SetShipIcon(string uploadPhoto, string iconPath)
	{
		if (TextureShipIcon != null) 
		{
			// Assigns a cached texture for iconPath first, then hands the widget, the path and
			// uploadPhoto to HeadImageDownAndLoadMgr.
			TextureShipIcon.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true);
            Game.HeadImageDownAndLoadMgr.SetImage(TextureShipIcon, iconPath, uploadPhoto);
		}
	}
	public void SetShipLife(float totalLife, float life)
	{
        // A zero total would divide by zero, so the bar is left unchanged; e.g. 300 of 1200 gives
        // 0.25.
        if (ProgressBarLife == null || totalLife == 0) 
        {
            return;
        }

        ProgressBarLife.value = life / totalLife;
	}

    public void SetShipLifeOverLoad(float HpSilderValue)
    {
        ProgressBarLife.value = HpSilderValue;
    }

	public void FightResult(string uploadPhoto="" )
	{
        // Does nothing until the server's fight result has arrived.
        if (Game.S2CFightResult == null) 
        {
            return;
        }
		int JudgeCode = BattleSceneCtl.Instance.JudgeMyselfIsType();
		bool winCode = Game.S2CFightResult.result.result;
		PBRewardList rewardList=null;
		// Only the DiscoverPVE group type counts as a rally.
		bool isRally = (JudgeCode == (int)DisGroupCtype.DiscoverPVE) ? true : false;
		long cvid=0;
		int cvlevel=0;
		float totalLife=0;
		float Life=0;
		string totalExp=string.Empty;
		string Exp=string.Empty;
		string addExp=string.Empty;
		int shipMissing=0;
		// power stays 0 here, so SetShipPower hides the power row.
		int power = 0;
		
		int honor = GetHonor(Singleton<Game>.Instance.ClientRoleInfo.role_id);
        // In FriendPVP the local player is the defender, so the server's result flag is inverted
        // and the defender's fields are read instead of the attacker's.
        if (JudgeCode == (int)DisGroupCtype.FriendPVP) 
		{
            winCode = !winCode;
			rewardList=Game.S2CFightResult.result.defender.rewards;
			// The first member's troopId is used as the commander id for the portrait, quality and
			// level data.
			cvid=Game.S2CFightResult.defender.member[0].troopId;
			cvlevel=Game.S2CFightResult.defender.level;
			totalLife=Game.S2CFightResult.defender.hp;
			Life=Game.S2CFightResult.defender.currentHp;
            AddExpNum = Game.S2CFightResult.defender.addExp;
			Exp = GameCoinUtil.ToQianFenHaoString(Game.S2CFightResult.defender.exp);
			addExp = GameCoinUtil.ToQianFenHaoString(Game.S2CFightResult.result.defender.exp);
            shipMissing = GetShipMissing(JudgeCode != (int)DisGroupCtype.FriendPVP, Game.S2CFightResult.defender.member);
		}
        else
        {
			rewardList=Game.S2CFightResult.result.attacker.rewards;
			cvid=Game.S2CFightResult.attaker.member[0].troopId;
			cvlevel=Game.S2CFightResult.attaker.level;
			totalLife=Game.S2CFightResult.attaker.hp;
			Life=Game.S2CFightResult.attaker.currentHp;
            AddExpNum = Game.S2CFightResult.attaker.addExp;
			Exp = GameCoinUtil.ToQianFenHaoString(Game.S2CFightResult.attaker.exp);
			addExp = GameCoinUtil.ToQianFenHaoString(Game.S2CFightResult.result.attacker.exp);
            shipMissing = GetShipMissing(JudgeCode != (int)DisGroupCtype.FriendPVP, Game.S2CFightResult.attaker.member);
        }
        // The life bar takes its value from BattleUICtl.AttackSilder.
        SetShipLifeOverLoad(BattleUICtl.AttackSilder);

		// Total experience is the maximum experience for the commander's quality at its current
		// level.
		totalExp = GameCoinUtil.ToQianFenHaoString(ExlField_CVLevel.GetMaxExpByLv(ExlField_CVData.GetQuality((int)cvid), cvlevel));

		FightResult(winCode,isRally,cvid,cvlevel,totalExp,Exp,addExp,totalLife,Life,shipMissing,power,honor,rewardList,uploadPhoto);

        PlayTweenPosition();

        if (Game.AndroidBackBtnMgr != null)
        {
            // Registers the panel with the Android back-button manager so pressing back acts like
            // the return button.
            Game.AndroidBackBtnMgr.PushUI(this, OnClickButtonReturn);
        }
	}

    private void PlayTweenPosition()
    {
        // Hides the scale-tween object before the position tweens run; PlayTweenScale shows it
        // again only on a win.
        TS1.gameObject.SetActive(false);
        TP1.PlayForward();
        TP2.PlayForward();
    }

    public void PlayTweenScale()
    {
        // On a win the scale tween plays; on a loss the experience count-up starts at once.
        if (GOWin.activeSelf)
        {
            TS1.gameObject.SetActive(true);
            TS1.PlayForward();
        }
        else
        {
            StartAddExp = true;
        }
    }

	public void PlayAnimation()
	{
        StartAddExp = true;
	}

	int GetHonor(long roleId)
	{
		// Returns 0 for a missing role id or missing honor table; otherwise returns the value of
		// the first entry whose key matches.
		if (roleId <= 0 || Game.S2CFightResult.roleLoy == null) 
        {
			return 0;
		}
		for (int i = 0; i < Game.S2CFightResult.roleLoy.Count; ++i) 
        {
			if(  Game.S2CFightResult.roleLoy[i].key == roleId)
			{
				return Game.S2CFightResult.roleLoy[i].value;
			}
		}
		return 0;
	}

    /// <summary>
    /// Sums, for each member with a nonzero position, the drop from its starting num to the current
    /// CurrNum of the player at that index in _LeftBottomPlayer.
    /// </summary>
    public int GetShipMissing(bool isAttack, List<S2CFightMember> list)
	{
        if (list == null)
        {
            return 0;
        }


		int result = 0;

        
        PlayerCtl[] tempArr = BattleSceneCtl.Instance._LeftBottomPlayer;

		for (int  i = 0; i < list.Count; ++i) 
		{
            if (list[i].pos == 0)
            {
                continue;
            }
            // Subtracts the loss, so the result is zero or negative; e.g. num 10 and CurrNum 7 add
            // -3, which SetShipLoss shows in red.
            result -= list[i].num - tempArr[list[i].pos].CurrNum;
		}

        return result;
	}
	
	public void FightResult(bool win, bool isRally, long cvId, int cvLevel,string totalExp,string exp, string addExp,float totalLife,float life, int shipMissing, int  power, int honor, PBRewardList rewardList, string uploadPhoto="")
	{
		SetResult (win);
		ExlRow data = ExlDataMgr.CVData.GetRowById((int)cvId);
        if (data != null)
        {
            SetShipIcon(uploadPhoto, data.GetRowField(ExlField_CVData.HeadRes).ToString());
            SetShipQuality(data.GetRowField(ExlField_CVData.CVQuality_New).ToString());
        }
        SetShipLevel(cvLevel);
		SetShipExp (totalExp, exp, addExp);
        SetShipLoss(shipMissing);

		SetShipPower (power);
        SetShipHonor(honor);
		if (rewardList != null) {
			// Sorts rewards by type ascending, so experience (2), power (3) and honor (4) are
			// placed before items (7); this changes the server's list in place.
			rewardList.reward.Sort((item1,item2)=>{
				return item1.type-item2.type;
			});
			SetReward(rewardList.reward);
		}
		else{
			SetReward(null);
		}
        gameObject.SetActive(true);
	}

    public void SetReward(List<PBReward> rewardList)
    {
        int _addexp = 0;
        int _addpower = 0;
        int _addhonor = 0;

        SetItemListActive(false);

        for (int i = 0; rewardList != null && i < rewardList.Count;i++ )
        {
            // Merges type 7 entries that share arg1 by adding their arg2 into the first one and
            // removing the later ones; e.g. [7/a/2, 3, 7/a/5] becomes [7/a/7, 3].
            if (rewardList[i].type == 7)
            {
                for (int j = i + 1; j < rewardList.Count; )
                {
                    if (rewardList[j].type != 7)
                    {
                        j++;
                        continue;
                    }
                    if (rewardList[i].arg1 == rewardList[j].arg1)
                    {
                        rewardList[i].arg2 += rewardList[j].arg2;
                        // RemoveAt shifts the next entry into index j, so j is advanced only when
                        // nothing was removed.
                        rewardList.RemoveAt(j);
                    }
                    else
                        j++;

                }
            }
        }

        if (rewardList != null)
        {
            int index = 0;
            for (int i = 0; i < rewardList.Count; ++i)
            {
                if (rewardList[i] == null)
                {
                    continue;
                }
                // Types 2, 3 and 4 are shown with fixed item ids 10002, 10003 and 10004 and their
                // arg1 amount, and are skipped when that amount is zero.
                if (rewardList[i].type == 2)
                {
                    _addexp = (int)rewardList[i].arg1;
                    if (rewardList[i].arg1 != 0)
                    {
                        SetItem(10002, (int)rewardList[i].arg1, index);
                        index++;
                    }
                }
                else if (rewardList[i].type == 3)
                {
                    _addpower = (int)rewardList[i].arg1;
                    if (rewardList[i].arg1 != 0)
                    {
                        SetItem(10003, (int)rewardList[i].arg1, index);
                        index++;
                    }
                }
                else if (rewardList[i].type == 4)
                {
                    _addhonor = (int)rewardList[i].arg1;
                    if (rewardList[i].arg1 != 0)
                    {
                        SetItem(10004, (int)rewardList[i].arg1, index);
                        index++;
                    }
                }
                else if (rewardList[i].type == 7)
                {

                    // Type 7 entries use arg1 as the item id and arg2 as the count.
                    SetItem((int)rewardList[i].arg1, rewardList[i].arg2, index);
                    index++;
                }
            }

            // With no reward items shown, or the honor row hidden, the honor object is moved to y
            // = -146.
            if (index <= 0 || !HonorValueObj.activeSelf)
            {
                if (HonorValueObj != null)
                {
                    HonorValueObj.transform.localPosition = new Vector3(HonorValueObj.transform.localPosition.x, -146, HonorValueObj.transform.localPosition.z);
                }
            }
        }
    }
    public void SetItem(int itemId, int num, int count)
    {
        // Item ids of zero or less are ignored.
        if (itemId <= 0)
            return;
        // The item prefab is loaded once and cached for later calls.
        if(_ItemPrefab == null)
        {
            _ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Battle/ItemPrefab") as GameObject;
        }

        if (_ItemPrefab == null)
        {
            return;
        }
        GameObject tempObj = NGUITools.AddChild(GetItemParent, _ItemPrefab);
        ItemChestList tempList = tempObj.GetComponent<ItemChestList>();
        tempList.InitLevelUpRewardUIListForBattle(itemId, num, ItemCountArg(itemId, num));
        // count is the item's position in the reward list and is passed to the item's PlayTween.
        tempList.PlayTween(count);
        if (_ItemList == null)
        {
            _ItemList = new List<ItemChestList>();
        }
        _ItemList.Add(tempList);
    }

    /// <summary>
    /// 显示数量
    /// </summary>
    private string ItemCountArg(int itemID,int num)
    {
        switch (itemID)
        {
            case 10002:
            case 10003:
            case 10004:
                // Experience, power and honor amounts get a sign prefix ("-" for zero or less);
                // other items get "x".
                return num > 0 ? "+" : "-";
            default:
                return "x";
        }
    }

    private void SetItemListActive(bool active)
    {
        if (_ItemList == null)
            return;
        for (int i = 0; i < _ItemList.Count;i++ )
        {
            if (_ItemList[i].gameObject.activeSelf == active)
                continue;
            _ItemList[i].gameObject.SetActive(active);
        }
    }
    void OnClickButtonReturn()
    {
        // Ignored while the socket is closing.
        if (Singleton<Game>.Instance.SocketState == (int)(ESocketState.ESOCKET_CLOSING))
            return;

        // Sets the city as the scene to load after the "Loading" scene, then marks the game as
        // being in the city.
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
        Application.LoadLevel("Loading");
        Singleton<Game>.Instance.IsCityScene = true;

        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

    public void OnclickUpButton()
    {
        // Adds the power-up panel as a child of this result panel.
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpUI") as GameObject;
        GameObject tempObj = NGUITools.AddChild(gameObject, prefab);
    }

    public void OnclickRePlay()
    {

        if (Singleton<Game>.Instance.SocketState == (int)(ESocketState.ESOCKET_CLOSING))
            return;

        // Replays by loading "BattleScene" through the "Loading" scene.
        Singleton<LoadingMgr>.Instance.NextScene = "BattleScene";
        Application.LoadLevel("Loading");
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }
}
