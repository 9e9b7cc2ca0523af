/*
 * Runs a 16-cell lottery wheel. Opening the panel subscribes to game events and waits until both
 * the lottery list and the box info are available (cached or from replies) before AddChild builds
 * the cells and the buttons are enabled. Holding a draw button sweeps a power slider back and
 * forth in Update. Releasing it sends a wish request with the folded slider value and starts the
 * highlight running, and the server reply sets RewardIndex. Update steps the highlight, switches
 * to a slowing phase six cells before the target and on arrival calls GetAReward, which opens the
 * box panel or spawns a LotteryReward pop-up.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class LotteryUI : ComponentBase
{
	/// <summary>
	/// Set to true by the ten-draw handler and false by the single draw; static, so one value is
	/// shared by all instances.
	/// </summary>
	public static bool TenTimes=false;

	public UILabel Title;
	public GameObject ItemParent;
	public GameObject ThumbEffect;

	public UITexture CurrectIcon;
	public UITexture CurrectBox;
	public UITexture CurrectIconBg;

	public UILabel MyLotteryCoins;
	public UIButton DrawBtn;
	public UIButton Draw10Btn;
	public UIButton FreeBtn;

	public UILabel DrawBtnLabel;
	public UILabel Draw10BtnLabel;

	public UISlider RewardSlider;

	public GameObject ArrowsEffect;
	public GameObject NoArrowsEffect;
	
	GameObject ItemPrefab;
	GameObject LotteryRewardObj;


	/// <summary>
	/// Spacing unit for GetPositionForIndex; InitLottery resets it to 120.
	/// </summary>
	int Distance=120;
	float SliderSpeed=3.0f;
	bool AddSliderValue=true;
	/// <summary>
	/// Frames counts frames since the last step and CountFrames is the frames per step. In the Stop
	/// phase CountFrames grows by AddCountFrames after every step, so steps take 1, 2, 3… frames
	/// and the wheel slows down.
	/// </summary>
	int Frames=0;
	int CountFrames=0;
	int StartCountFrames=1;
	int AddCountFrames=1;
	
	bool Move=false;
	bool Stop=false;

	/// <summary>
	/// Highlighted cell, 0 to 15; it wraps from 16 back to 0.
	/// </summary>
	int CurrentReward=2;
	/// <summary>
	/// Target cell from the server reply. Init sets it to -1, which keeps JudgeIfStartSop from
	/// firing until a reply arrives.
	/// </summary>
	int RewardIndex=0;
	
	int FreeCount=0;
	int OneRewardCost=0;
	int TenRewardsCost=0;
	
	long MyCoins=0;

	
	List<LotteryItem> Items=new List<LotteryItem>();
	
	/// <summary>
	/// Cell index to item; keys are 0 to count-1 in list order.
	/// </summary>
	Dictionary<int,LotteryItem> ItemDic=new Dictionary<int, LotteryItem>();

	bool PressDown=false;
	
	Color RedColor=new Color(255/255.0f, 83/255.0f, 83/255.0f, 1.0f);

	
	PBReward Reward=new PBReward();

	GameObject ItemReward;

	bool GetLottery=false;
	bool GetLotteryBox=false;

	/// <summary>
	/// Thumb scales picked by GetScale, stepping from 1.0 to 2.7.
	/// </summary>
	Vector3 pro1=Vector3.one;
	Vector3 pro2=new Vector3(1.1f, 1.1f, 1.1f);
	Vector3 pro3=new Vector3(1.3f, 1.3f, 1.3f);
	Vector3 pro4=new Vector3(1.5f, 1.5f, 1.5f);
	Vector3 pro5=new Vector3(1.7f, 1.7f, 1.7f);
	Vector3 pro6=new Vector3(1.9f, 1.9f, 1.9f);
	Vector3 pro7=new Vector3(2.1f, 2.1f, 2.1f);
	Vector3 pro8=new Vector3(2.3f, 2.3f, 2.3f);
	Vector3 pro9=new Vector3(2.5f, 2.5f, 2.5f);
	Vector3 pro10=new Vector3(2.7f, 2.7f, 2.7f);

	/// <summary>
	/// The four cells behind the highlight, used to draw the fading trail.
	/// </summary>
	int Last=0;
	int Last2=0;
	int Last3=0;
	int Last4=0;

	int audioId=37;
	AudioClip audio;

	AudioClip PoweraudioPress;
	bool IfPlayPowerSound=false;
	void Awake()
	{
		CurrentReward=2;
	}

	/// <summary>
	/// Removes a reward pop-up left from a previous draw and restores the wheel and slider tuning
	/// to defaults.
	/// </summary>
	public void InitLottery()
	{
		if(ItemReward!=null)
		{
			GameObject.Destroy(ItemReward);
		}

		CurrentReward=2;
		Distance=120;
		SliderSpeed=3.0f;
		AddSliderValue=true;
		StartCountFrames=1;
		AddCountFrames=1;
	}


	void InitAwake()
	{
		if(ItemPrefab==null)
		{
			ItemPrefab=(GameObject)GameAssetCache.LoadPrefab("Prefabs/Lottery/LotteryItem");
		}
		
		if(LotteryRewardObj==null)
		{
			LotteryRewardObj=(GameObject)GameAssetCache.LoadPrefab("Prefabs/Lottery/LotteryReward");
		}

		InitCost();
		UpdateCoins();
		UpdateFreeCount();
	}

	void OnEnable()
	{
		InitAwake();
		// Handlers added here are removed in OnDisable, so the panel only reacts to these events
		// while enabled.
		Game.Instance.WishingResp+=GetReward;
		Game.Instance.WishingRespNew+=GetRewardNew;
		Game.Instance.VIPTime+=InitCost;
		Game.Instance.ChipUpdate+=UpdateCoins;
		Game.Instance.RoleDataUpdateTo+=UpdateFreeCount;
		Game.Instance.LotteryInfoResp+=LotteryInfo;
		Game.Instance.LotteryBoxInfoResp+=LotteryBoxInfo;	
		
		RewardSlider.value=0.0f;
		ThumbEffect.transform.localScale=Vector3.one;
		ShowArrowsEffect(false);

		InitStart();

	}
	
	void OnDisable()
	{
		Game.Instance.WishingResp-=GetReward;
		Game.Instance.WishingRespNew-=GetRewardNew;
		Game.Instance.VIPTime-=InitCost;
		Game.Instance.ChipUpdate-=UpdateCoins;
		Game.Instance.RoleDataUpdateTo-=UpdateFreeCount;
		Game.Instance.LotteryInfoResp-=LotteryInfo;
		Game.Instance.LotteryBoxInfoResp-=LotteryBoxInfo;
	}

	void UpdateFreeCount()
	{
		FreeCount=(int)Game.Instance.RoleData[110];

		// Any positive value shows the free button in place of the paid single-draw button.
		if(FreeCount>0)
		{
			ShowFreeBtn(true);
		}
		else
		{
			ShowFreeBtn(false);
		}
	}

	void UpdateCoins()
	{
		MyCoins=Game.Instance.ClientRoleInfo.chip;
		MyLotteryCoins.text=GameCoinUtil.ToQianFenHaoString(MyCoins);

		
		// A cost label turns red when the balance cannot cover that draw.
		if(MyCoins<OneRewardCost)
		{
			DrawBtnLabel.color=RedColor;
		}
		else
		{
			DrawBtnLabel.color=Color.white;
		}
		
		if(MyCoins<TenRewardsCost)
		{
			Draw10BtnLabel.color=RedColor;
		}
		else
		{
			Draw10BtnLabel.color=Color.white;
		}
	}
	void GetReward(S2CNewWishInfo  info)
	{
		LittleLoading.Close();
		BackPanel.Open();
		// Server locations count from 1 and cells from 0.
		RewardIndex=info.location-1;
		PBReward Reward=new PBReward();
		this.Reward=info.reward;
		GameDebug.Log("抽到的奖品是："+(RewardIndex));
		
	}

	void GetRewardNew(S2CNewWishInfoNew info)
	{
		LittleLoading.Close();
		BackPanel.Open();
		RewardIndex=info.location-1;
		PBReward Reward=new PBReward();
		Reward.arg1=info.itemId;
		Reward.arg2=info.itemNum;
		// This reply carries only item id and amount, so a type 7 reward is built from them for
		// the pop-up.
		Reward.type = 7;
		this.Reward=Reward;
		GameDebug.Log("抽到的奖品是："+(RewardIndex));
		
	}

	void InitCost()
	{
		OneRewardCost = int.Parse(ExlField_GameConfig.GetArg1(64).ToString());
		DrawBtnLabel.text = GameCoinUtil.ToQianFenHaoString(OneRewardCost);

		if(Game.VIPMgr.GetifActive()==true)
		{
			// With VIP active the ten-draw price is scaled by the VIP limit in parts per ten
			// thousand. For example, base 1000 and limit 8000 give 1000 × 0.8 = 800; the cast
			// truncates any fraction.
			TenRewardsCost = (int)(int.Parse(ExlField_GameConfig.GetArg1(65).ToString())*(Game.VIPMgr.GetVIPLimit(VIPEnum.DrawLotteryCost)/10000.0f));
		}
		else
		{
			TenRewardsCost =  int.Parse(ExlField_GameConfig.GetArg1(65).ToString());
		}
		Draw10BtnLabel.text = GameCoinUtil.ToQianFenHaoString(TenRewardsCost);
	}

	void JudgeIfStartSop()
	{
		if(CurrentReward>=0&&RewardIndex>=0)
		{
			// Slowing starts when the target lies six cells ahead. The +16 form covers
			// wrap-around: for CurrentReward 12 and RewardIndex 2, 2 + 16 = 18 = 12 + 6.
			if(RewardIndex==(CurrentReward+6)||((RewardIndex+16)==(CurrentReward+6)))
			{
				Move=false;
				Stop=true;
				GameDebug.Log("减速：");
			}
		}
		
	}

	void InitStart()
	{
		Title.text=ExlField_Building.GetBuildingName(34);

		SetBtns(false);

		Init();


		// With the list already cached both flags are set at once. Otherwise a request is sent and
		// LotteryInfo and LotteryBoxInfo each set their flag as replies come in.
		if(Game.LotteryMgr.LotteryList!=null&&Game.LotteryMgr.LotteryList.Count>0)
		{
			GetLottery=true;
			GetLotteryBox=true;
			GetList();
		}
		else
		{
			LittleLoading.Open();
			GameSendMsg.C2SGetLotteryInfo();

		}
	}

	void LotteryInfo()
	{		
		GetLottery=true;
		GetList();
	}

	void LotteryBoxInfo()
	{

		GetLotteryBox=true;
		GetList();

	}

	void GetList()
	{
		// Cells are built only after both flags are set, whichever reply comes last.
		if(GetLottery&&GetLotteryBox)
		{
			AddChild();


			SetBtns(true);
			LittleLoading.Close();
		}

	}
	void AddChild()
	{
		// Clears existing cells, Items and ItemDic together so reopening does not build a second
		// ring.
		if(ItemParent.transform.childCount!=0)
		{
			NGUITools.ClearChildren(ItemParent.transform);
			Items.Clear();
			ItemDic.Clear();
		}
		GameObject ReWardItem=null;
		LotteryItem item=null;

		int index=0;
		int LineNum=0;

		for(int i=0;i<Game.LotteryMgr.LotteryList.Count;i++)
		{
			ReWardItem=NGUITools.AddChild(ItemParent,ItemPrefab);
			ReWardItem.name="Reward"+i;
			
			item=ReWardItem.GetComponent<LotteryItem>();
			
			// Passes i/4, so cells 0–3 get 0, 4–7 get 1, and so on.
			item.Init(LineNum/4,Game.LotteryMgr.LotteryList[i]);
			Items.Add(item);
			ItemDic.Add(LineNum,item);
			
			ReWardItem.transform.localPosition=GetPositionForIndex(i);
			
			LineNum++;
		}
		
		// Marks the starting cell silently.
		InitRewardByIndex(true,false);
	}

    void SetAndroidBackBtnEnabled(bool ifOpen)
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.ifOpen = ifOpen;
        }
    }

	void Update()
	{
		// Fast phase: one step every CountFrames frames with CountFrames unchanged; the back
		// button is blocked until GetAReward re-enables it.
		if(Move)
		{
            SetAndroidBackBtnEnabled(false);
			Frames++;

			if(Frames==CountFrames)
			{
				Frames=0;
				CurrentReward++;
				
				if(CurrentReward==16)
				{
					CurrentReward=0;
				}
				
				InitRewardByIndex(false);
				JudgeIfStartSop();
			}

		}
		
		// Slowing phase. It can begin in the same frame that JudgeIfStartSop ends the fast phase.
		if(Stop)
		{
			Frames++;
			if(Frames==CountFrames)
			{
				CountFrames+=AddCountFrames;
				Frames=0;
				
				CurrentReward++;
				
				if(CurrentReward==16)
				{
					CurrentReward=0;
				}
				
				// Reaching the target stops the wheel, draws the cell without a trail and shows
				// the result 0.6 s later.
				if(RewardIndex==CurrentReward)
				{
					Stop=false;


					InitRewardByIndex(true);
					Invoke("GetAReward",0.6f);

				}
				else
				{
					InitRewardByIndex(false);
				}
			}
		}

		if(Move==false&&Stop==false)
		{

			// Direction flips at the ends. While the button is held the slider sweeps 0→1→0 at
			// SliderSpeed per second, a full pass taking 1/3 s with the default 3.
			if(RewardSlider.value<=0.0f)
			{
				AddSliderValue=true;
			}

			if(RewardSlider.value>=1.0f)
			{
				AddSliderValue=false;
			}

			if(PressDown==true)
			{
				if(AddSliderValue)
				{
					RewardSlider.value+=SliderSpeed*Time.deltaTime;
					
				}
				else
				{
					RewardSlider.value-=SliderSpeed*Time.deltaTime;
					
				}
			}
			
			ThumbEffect.transform.localScale=GetScale(GetTransformSliderValue());
		}
	}

	/// <summary>
	/// Buckets the folded value by tenths: 0.45 gives pro5 (1.7), and 0.9 or more gives pro10
	/// (2.7).
	/// </summary>
	Vector3 GetScale(float scale)
	{
		if(scale<0.1)
		{
			return pro1;
		}
		else if(scale>=0.1&&scale<0.2)
		{
			return pro2;
		}
		else if(scale>=0.2&&scale<0.3)
		{
			return pro3;
		}
		else if(scale>=0.3&&scale<0.4)
		{
			return pro4;
		}
		else if(scale>=0.4&&scale<0.5)
		{
			return pro5;
		}
		else if(scale>=0.5&&scale<0.6)
		{
			return pro6;
		}
		else if(scale>=0.6&&scale<0.7)
		{
			return pro7;
		}
		else if(scale>=0.7&&scale<0.8)
		{
			return pro8;
		}
		else if(scale>=0.8&&scale<0.9)
		{
			return pro9;
		}
		else
		{
			return pro10;
		}
	}

	/// <summary>
	/// Folds the slider to peak in the middle: 0.25 and 0.75 both give 0.5, 0.5 gives 1 and the
	/// ends give 0. This is also the value sent with the wish.
	/// </summary>
	float GetTransformSliderValue()
	{
		if(RewardSlider.value<=0.5)
		{
			return 2*RewardSlider.value;
		}
		else
		{
			return 2*(1-RewardSlider.value);
		}
	}
	void Init()
	{
		RewardIndex=-1;
		CountFrames=StartCountFrames;
		
		Move=false;
		Stop=false;
		
		ShowArrowsEffect(false);
	}


	void DownLoadAssetCallback(string assetName)
    {
        // Reloads the tick sound once its download finishes, only while the game is playing.
        if (!string.IsNullOrEmpty(assetName) && ExlField_FunctionSound.GetSoundRes(audioId).ToLower() == assetName.ToLower()&&Application.isPlaying)
        {
            audio = GameAssetCache.LoadAudioClip(audioId,DownLoadAssetCallback);
        }
    }

	void InitRewardByIndex(bool over=false,bool PlaySound=true)
	{

		// Tries the tick sound first, registering a reload callback in case it is still
		// downloading, and uses clip 1 until then.
		if(audio==null)
		{
			audio = GameAssetCache.LoadAudioClip(audioId,DownLoadAssetCallback);
		}
		
		if(audio==null)
		{
			audio = GameAssetCache.LoadAudioClip(1);
		}

		if(audio!=null&&PlaySound)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
		}

		// Walks back from the highlight with wrap-around: CurrentReward 1 gives Last 0, Last2 15,
		// Last3 14, Last4 13.
		Last=CurrentReward-1;
		
		if(Last<0)
		{
			Last=15;
		}
		
		Last2=Last-1;
		
		if(Last2<0)
		{
			Last2=15;
		}

		Last3=Last2-1;
		if(Last3<0)
		{
			Last3=15;
		}

		Last4=Last3-1;
		
		if(Last4<0)
		{
			Last4=15;
		}

		// Clears the previous trail and the previous highlight, then lights the three cells behind
		// at fading levels unless over is set.
		if(ItemDic.ContainsKey(CurrentReward)&&ItemDic.ContainsKey(Last))
		{
			ItemDic[Last4].SetLight3(false);
			ItemDic[Last3].SetLight2(false);
			ItemDic[Last2].SetLight(false);
			ItemDic[Last].SetCheck(false);
						
			ItemDic[CurrentReward].SetCheck(true);

			if(over==false)
			{
				ItemDic[Last].SetLight(true);
				ItemDic[Last2].SetLight2(true);
				ItemDic[Last3].SetLight3(true);
			}
		}
		
		// Box cells show the box image in the centre instead of the cell's icon.
		if(ItemDic[CurrentReward].IsBox)
		{
			CurrectBox.gameObject.SetActive(true);
			CurrectIcon.enabled=false;
		}
		else
		{
			CurrectBox.gameObject.SetActive(false);
			CurrectIcon.enabled=true;
			CurrectIcon.mainTexture=ItemDic[CurrentReward].Icon.mainTexture;
		}
		
		CurrectIconBg.mainTexture=ItemDic[CurrentReward].IconBg.mainTexture;
	}
	
	void GetAReward()
	{
		bool ifOpen=true;

        SetAndroidBackBtnEnabled(true);

		// A box prize opens the box panel in place of the pop-up.
		if(ItemDic.ContainsKey(RewardIndex))
		{
			if(ItemDic[RewardIndex].IsBox)
			{
				OpenRewardBox();
				ifOpen=false;
			}
		}


		Init();
		SetBtns(true);
		BackPanel.Close();

		if(ifOpen)
		{
			// The pop-up is parented to the centre icon and destroyed on the next press or
			// InitLottery.
			ItemReward=NGUITools.AddChild(CurrectIcon.gameObject,LotteryRewardObj);

			LotteryReward ThisItem=ItemReward.GetComponent<LotteryReward>();
			ThisItem.InitEffect(Reward,CurrectIconBg.mainTexture,this);
		}
	}


	void OpenRewardBox()
	{
		ComponentBase ui=WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Lottery/LotteryBoxUI");
		if(ui==null)
		{
			return;
		}

		LotteryBoxUI boxui=(LotteryBoxUI)ui;
		
		boxui.InitLotteryBoxUI();
		boxui.DoReset();

        SetAndroidBackBtnEnabled(false);
	}
	
	public void ClickDrawLotteryBtn()
	{
		// When short of funds the item panel opens instead; otherwise the same release path as the
		// free draw runs.
		if(MyCoins<OneRewardCost)
		{
			GetLotteryCoins();
			return;
		}
		ClickFreeDrawLotteryBtn();
	}

	public void PressBtn10Down()
	{
		PressFreeBtnDown2();

		// A shortfall clears PressDown so the following release sends nothing.
		if(MyCoins<TenRewardsCost)
		{
			GetLotteryCoins();
			PressDown=false;
			return;
		}

		PlaySound();

	}

	public void PressBtnDown()
	{
		PressFreeBtnDown2();
		if(MyCoins<OneRewardCost)
		{
			GetLotteryCoins();
			PressDown=false;
			return;
		}

		PlaySound();
	}

	public void PressFreeBtnDown()
	{
		PressFreeBtnDown2();

		PlaySound();
	}

	void PressFreeBtnDown2()
	{
		PressDown=true;

		RewardSlider.value=0;
		ThumbEffect.transform.localScale=Vector3.one;

		if(ItemReward!=null)
		{
			GameObject.Destroy(ItemReward);
			ItemReward=null;
		}

		

	}



	void PlaySound()
	{
	}


	void PlayPowerSound()
	{
	}

	
	public void ClickFreeDrawLotteryBtn()
	{
		// Only a release that follows an armed press sends a request; PressDown is cleared either
		// way. These handlers pass 1 for the single draw and 2 for the ten-draw.
		if(PressDown)
		{
			Move=true;
			
			ShowArrowsEffect(true);
			SetBtns(false);

			LittleLoading.Open();
			TenTimes=false;

			GameSendMsg.C2SWish(1,GetTransformSliderValue());
		}

		PressDown=false;

		PlaySendSound();

	}


	
	public void ClickDrawLottery10Btn()
	{
		
		if(PressDown)
		{
			if(MyCoins<TenRewardsCost)
			{
				GetLotteryCoins();
				PressDown=false;
				return;
			}
			
			Move=true;
			
			ShowArrowsEffect(true);
			SetBtns(false);

			LittleLoading.Open();

			TenTimes=true;
			
			GameSendMsg.C2SWish(2,GetTransformSliderValue());
		}
		PressDown=false;

		PlaySendSound();
	}


	public void PlaySendSound()
	{
		IfPlayPowerSound=false;

		// Stops and empties the shared sound source.
		BackSoundMgr.Instance.SoundRes.loop=false;
		BackSoundMgr.Instance.SoundRes.Stop();
		BackSoundMgr.Instance.SoundRes.clip=null;

		

	}

	void ShowFreeBtn(bool ShowFree)
	{
		// The free and paid single-draw buttons take each other's place.
		DrawBtn.gameObject.SetActive(!ShowFree);
		FreeBtn.gameObject.SetActive(ShowFree);
	}

	void SetBtns(bool useful)
	{
		DrawBtn.isEnabled=useful;
		Draw10Btn.isEnabled=useful;
		FreeBtn.isEnabled=useful;
	}

	void ShowArrowsEffect(bool Visabel)
	{
		ArrowsEffect.SetActive(true);
		NoArrowsEffect.SetActive(false);

	}
	


	void GetLotteryCoins()
	{
		ComponentBase ui=WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
		
		if(ui==null)
		{
			return;
		}

		ItemCommon item=(ItemCommon)ui;
		
		item.InitItemCommon(35);
	}


	/// <summary>
	/// Places the 16 cells clockwise from the top-left corner of a square whose half-side is 2 ×
	/// Distance (240 by default), with small per-cell offsets. Any other index goes to the centre.
	/// </summary>
	Vector3 GetPositionForIndex(int index)
	{
		switch(index)
		{
			
		case 0:
			return new Vector3(-Distance*2,Distance*2,0);
			
		case 1:
			return new Vector3(-Distance-1,Distance*2+32,0);
			
		case 2:
			return new Vector3(1,Distance*2+47,0);
			
		case 3:
			return new Vector3(Distance+3,Distance*2+32,0);
			
		case 4:
			return new Vector3(Distance*2+3,Distance*2,0);
			
		case 5:
			return new Vector3(Distance*2+2,Distance+3,0);
			
		case 6:
			return new Vector3(Distance*2+2,10,0);
			
		case 7:
			return new Vector3(Distance*2+2,-Distance+17,0);
			
		case 8:
			return new Vector3(Distance*2+3.5f,-Distance*2+16.5f,0);
			
		case 9:
			return new Vector3(Distance+3,-Distance*2-15,0);
			
		case 10:
			return new Vector3(1,-Distance*2-28,0);
			
		case 11:
			return new Vector3(-Distance-1,-Distance*2-15,0);
			
		case 12:
			return new Vector3(-Distance*2,-222.3f,0);
			
		case 13:
			return new Vector3(-Distance*2,-Distance+16,0);
			
		case 14:
			return new Vector3(-Distance*2,10,0);
			
		case 15:
			return new Vector3(-Distance*2,Distance+2,0);
			
		default:
			return Vector3.zero;
		}
	}
}
