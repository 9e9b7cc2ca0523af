/*
 * One row in a list of alliance war marches, either a rally attack (HallType 0) or the defence of
 * a player's warship (HallType 1). InitHallOfWarList fills the labels from a PBMarchInfo, sums
 * troop counts, starts a countdown and sets up the action button through SetBtn. Update then ticks
 * the countdown, and at zero it shows a loading overlay and requests the alliance marches again.
 * While enabled, the row listens for march-change and warship-defence events; relevant changes
 * trigger the same request, and defence data rewrites the troop label. A click opens a detail
 * window, and ClickCancle branches into cancel, send-home, recall-item or march-home flows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_pb;

 public class ArmTowerItemList : MonoBehaviour
	{

		public int MarchId;//act_id
		public UILabel RallyOwnerLab;
		public UILabel TargetLab;
		public UILabel RallyCountLab;
		public UISlider TimeSlider;
		public UILabel TimeUntilLab;
		public UILabel TimeLab;
		public GameObject Effect;
		public UITexture Icon;
		public UIButton CancleBtn;
		public UILabel CancleBtnLabel;

		/// <summary>
		/// True while Update should tick the countdown. InitHallOfWarList sets it and Update clears
		/// it when time runs out, so only one refresh request goes out per initialisation.
		/// </summary>
		private bool bol;
		/// <summary>
		/// Remaining seconds. AllTimeSecond is the divisor for the progress slider.
		/// </summary>
		private float TimeSecond;
		private float AllTimeSecond;
		private PBMarchInfo MarchInfos=new PBMarchInfo();
		private List<PBIntKeyValue> mCount=new List<PBIntKeyValue>();
		private S2CDefendWarshipFormation Defencer;
		/// <summary>
		/// These are NGUI colour tags embedded in label text: Blue marks joined troops and their
		/// capacity, Green marks prepared troops and their capacity, and "[FFFFFF]" switches back
		/// to white.
		/// </summary>
		private string Blue="[0F87DA]";
		private string Green="[45F72E]";
		/// <summary>
		/// RallyCount holds troops already present, PrepareCount holds prepared troops, JoinRally
		/// holds troops from marchCount entries keyed to this march, AllLimit is the main capacity
		/// and RallyTotal is the extra capacity.
		/// </summary>
		private int RallyCount=0;
		private int PrepareCount=0;
		private int JoinRally=0;
		private int AllLimit=0;
		private int RallyTotal=0;
		private int HallType=0;  //0  盟战联合攻击    1  集结防御
		private S2CAllianceMarches marches = new S2CAllianceMarches();
		private List<PBIntKeyValue> warcount=new List<PBIntKeyValue>();
	
		void Awake()
		{
			JoinRally=0;
			RallyCount=0;
			AllLimit=0;
			RallyTotal=0;
			PrepareCount=0;
			Effect.SetActive(false);
		}


		void OnEnable()
		{
			// Recomputed on every enable: remaining = targetTime − curTime −
			// QueTimeMgr.returnCountDowm(). Example: 1000 − 400 − 50 gives 550 seconds.
			TimeSecond=(float)MarchInfos.targetTime-(float)MarchInfos.curTime-Game.QueTimeMgr.returnCountDowm();	
			Singleton<Game>.Instance.DefendWarshipFormation+=AddDefenceForces;
			Singleton<Game>.Instance.S2CPlayerMarchChangeEvt+=Instance_S2CPlayerMarchChangeEvt;
		
		}
		void OnDisable()
		{
			Singleton<Game>.Instance.DefendWarshipFormation-=AddDefenceForces;
			Singleton<Game>.Instance.S2CPlayerMarchChangeEvt-=Instance_S2CPlayerMarchChangeEvt;
		}


		/// <summary>
		/// For rally rows, a march with the same rallyId in state 7 or 1 triggers a refresh. For
		/// defence rows, a defend_warship march at the same target that enters or leaves state 8
		/// does. SetBtn re-evaluates the button after any event.
		/// </summary>
		void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
		{
			if(info.rallyId.Equals(MarchInfos.rallyId)&&HallType==0)
			{
				if(info.state==7||info.state==1)
				{
					LittleLoading.Open(10);
					GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
				}
			}
			else if(HallType==1&&info.target.x==MarchInfos.target.x&&info.target.y==MarchInfos.target.y&&info.marchType==(int)MarchType.defend_warship)
			{
				if(info.state==8||info.oldState==8)
				{
					LittleLoading.Open(10);
					GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
				}
			}
			SetBtn();
		}

		/// <summary>
		/// Acts only for the row whose target player matches the event. It recounts ship numbers
		/// and prepared values from zero and keeps the event for OnClick.
		/// </summary>
		void AddDefenceForces(S2CDefendWarshipFormation Defencer)
		{
			if(Defencer.roleId==MarchInfos.targetRoleId)
			{
				RallyCount=0;
				PrepareCount=0;
				this.Defencer=Defencer;
				if(Defencer.defendWarShipFormation.ship!=null)
				{
					foreach(S2CGridWarShip gwarship in Defencer.defendWarShipFormation.ship)
					{
						RallyCount=RallyCount+gwarship.num;
					}
				}
				foreach(PBIntKeyValue prepares in Defencer.prepare)
				{
					PrepareCount=PrepareCount+prepares.value;
				}
				// Capacity = (command value + commanderLimit buff) × (10000 + troopCapacityScale
				// buff) / 10000 × 6. Example: (100 + 20) × 10500 / 10000 = 126, and 126 × 6 gives
				// 756.
				AllLimit=(ExlField_CVData.GetCommandRealValue(Defencer.aircraftCarrier.infoId,
				                                              Defencer.aircraftCarrier.level)+ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId,(int)ArmbBuffType.commanderLimit))
								*(10000+ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId,(int)ArmbBuffType.troopCapacityScale))
								/10000*6;
				
				if(JoinRally==0)
				{
					// Example: 300 ships, 50 prepared, 756 capacity and prepareCapacity 20 give
					// "300[45F72E]+50[FFFFFF]/756[45F72E]+120". The blue joined and RallyTotal
					// parts are added only when JoinRally is non-zero.
					RallyCountLab.text=RallyCount.ToString()+Green+"+"+PrepareCount+"[FFFFFF]/"+AllLimit.ToString()+Green+"+"+Defencer.prepareCapacity*6;
				}
				else
				{
					RallyCountLab.text=RallyCount.ToString()+Green+"+"+PrepareCount+Blue+"+"+JoinRally.ToString()+"[FFFFFF]/"+AllLimit.ToString()+Green+"+"+Defencer.prepareCapacity*6+Blue+"+"+RallyTotal.ToString();
				}
				
			}
		}
		
		void Update()
		{
			if(bol)
			{
				if(TimeSecond<=0f)
				{
					bol=false;
					GameDebug.Log("时间到了网服务器同步消息");
					LittleLoading.Open(10);
					GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
				}
				else
				{ 
					TimeLab.text=DateTimeExtend.ToSmartTimeFormatString((int)TimeSecond);
					// The effect switches on once under 900 seconds remain; nothing here switches
					// it off.
					if(TimeSecond<900&&!Effect.activeSelf)
					{
						Effect.SetActive(true);
					}
					TimeSecond=TimeSecond-RealTime.deltaTime;
					// Slider = 1 − remaining/AllTimeSecond. Example: 550 left of 1000 gives 0.45.
					TimeSlider.value=1f-TimeSecond/AllTimeSecond;
					
					
				}
			}		
		}

		/// <summary>
		/// Sets up the row and must run before the countdown or button mean anything. For Type 1
		/// the troop label is left empty and AllLimit is not set here; AddDefenceForces fills both
		/// later.
		/// </summary>
		public void InitHallOfWarList(PBMarchInfo Info,int Type,List<PBIntKeyValue> marchCount,S2CAllianceMarches marches)
		{
			this.marches=marches;
			HallType=Type;
			MarchInfos=Info;
			// State 7 gets one caption with white time text. Every other state gets another
			// caption with red time text.
			if(MarchInfos.state==7)
			{
				TimeUntilLab.text=ExlDataMgr.GetText(2837);
				TimeLab.color=Color.white;
			}
			else
			{
				TimeUntilLab.text=ExlDataMgr.GetText(2838);
				TimeLab.color=new Color(194f/255f,14f/255f,16f/255f);
			}
			MarchId=Info.marchId;
			if(Type==0)
			{
				Icon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-lianmenggongji",true,true,true,true,true);
			}
			else
			{
				Icon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-zhanzhengfangyu",true,true,true,true,true);
			}
			this.warcount=marchCount;
			mCount=Info.troop;
			RallyCount=0;
			JoinRally=0;
			foreach(PBIntKeyValue mKeyValues in Info.troop)
			{
				RallyCount=RallyCount+mKeyValues.value;
			}
			if(Type==0)
			{
				AllLimit=Info.command*6;//总容量
			}
			// Scaled by 6 like the other capacities. For Type 1 it is overwritten below with the
			// target's reinforcement capacity.
			RallyTotal=Info.rallyTroopCapacity*6;
			//聚集出征
			JoinRally=0;
			// Sums every entry keyed to this march, so repeated keys add up. Example: entries
			// (12,100), (12,50) and (7,30) with marchId 12 give 150.
			foreach(PBIntKeyValue counts in marchCount)
			{
				if (counts.key == Info.marchId)
				{
					JoinRally = JoinRally + counts.value;
					
				}
			}
			if(Type==1)
			{
				RallyTotal=Info.targetReinforceTroopCapacity*6;
				RallyCountLab.text=string.Empty;
			}
			else 
			{
				if(JoinRally!=0)
				{
					// Example: 300 present, 150 joined, limit 600 and total 900 give
					// "300[0F87DA]+150[FFFFFF]/600[0F87DA]+900".
					RallyCountLab.text=RallyCount.ToString()+Blue+"+"+JoinRally.ToString()+"[FFFFFF]/"+AllLimit.ToString()+Blue+"+"+RallyTotal.ToString();
				}
				else
				{
					RallyCountLab.text=RallyCount.ToString()+"[FFFFFF]/"+AllLimit.ToString();
				}
			}

			RallyOwnerLab.text="("+Info.originAllianceTag+")"+Info.heroName;
			
			// Monster rallies show the pirate faction. Other targets show the player name,
			// prefixed with the alliance tag when targetAllianceId is non-zero.
			if(Info.marchType==(int)MarchType.pve_rally_monster)
			{
				TargetLab.text=ExlField_PirateData.GetPirateFactionByID(Info.pirateId);
			}
			else
			{
				if(Info.targetAllianceId==0)
				{
					TargetLab.text=Info.targetRoleName;
				}
				else
				{
					TargetLab.text="("+Info.targetAllianceTag+")"+Info.targetRoleName;
				}
			}
			
							
			AllTimeSecond=Info.targetTime;
			TimeSecond=(float)MarchInfos.targetTime-(float)MarchInfos.curTime-Game.QueTimeMgr.returnCountDowm();
			// Set only after TimeSecond is computed, so Update starts from the fresh value.
			bol=true;
			
			SetBtn();
		}

		void SetBtn()
		{
			// Rally rows show the button only to the rally owner, with a different caption in
			// state 7. Defence rows show it to the target player when troops have joined;
			// otherwise they show it only when the player has a defend_warship march at that
			// target whose state is not 6.
			if(HallType==0)
			{
				if(MarchInfos.roleId==Singleton<Game>.Instance.ClientRoleInfo.role_id)
				{
					if(MarchInfos.state==7)
					{
						CancleBtn.gameObject.SetActive(true);
						CancleBtn.normalSprite="TY-ANhong-xiao";
						CancleBtn.hoverSprite="TY-ANhong-xiao-01";
						CancleBtn.pressedSprite="TY-ANhong-xiao-01";
						CancleBtn.disabledSprite="TY-ANhong-xiao-01";
						CancleBtnLabel.text=ExlDataMgr.GetText(1571);
					}
					else
					{
						CancleBtn.gameObject.SetActive(true);
						CancleBtn.normalSprite="TY-ANhong-xiao";
						CancleBtn.hoverSprite="TY-ANhong-xiao-01";
						CancleBtn.pressedSprite="TY-ANhong-xiao-01";
						CancleBtn.disabledSprite="TY-ANhong-xiao-01";
						CancleBtnLabel.text=ExlDataMgr.GetText(3810);
					}
				}
				else
				{
					CancleBtn.gameObject.SetActive(false);
				}
			}
			else
			{
				
				if(MarchInfos.targetRoleId==Singleton<Game>.Instance.ClientRoleInfo.role_id&&JoinRally>0)
				{
					CancleBtn.gameObject.SetActive(true);
					CancleBtn.normalSprite="TY-ANhong-xiao";
					CancleBtn.hoverSprite="TY-ANhong-xiao-01";
					CancleBtn.pressedSprite="TY-ANhong-xiao-01";
					CancleBtn.disabledSprite="TY-ANhong-xiao-01";
					CancleBtnLabel.text=ExlDataMgr.GetText(2829);
				}
				else
				{
					if(Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x,MarchInfos.target.y,(int)MarchType.defend_warship, true)!=null)
					{
						if(Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x,MarchInfos.target.y,(int)MarchType.defend_warship, true).state==6)
						{
							CancleBtn.gameObject.SetActive(false);
							return;
						}
						else
						{
							CancleBtn.gameObject.SetActive(true);
							CancleBtn.normalSprite="TY-ANlan-xiao";
							CancleBtn.hoverSprite="TY-ANlan-xiao-01";
							CancleBtn.pressedSprite="TY-ANlan-xiao-01";
							CancleBtn.disabledSprite="TY-ANlan-xiao-01";
							CancleBtnLabel.text=ExlDataMgr.GetText(3006);
						}
					}
					else
					{
						CancleBtn.gameObject.SetActive(false);
					}
				}
			}
		}

		void OnClick()
		{
			ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/WarMassUI");
			if (cb==null)
				return;
			// Passes the defence data if AddDefenceForces has received any.
			if(Defencer!=null)
			{
				((WarMassUI)cb).InitRallyInfo(MarchInfos,HallType,mCount,warcount,null,Defencer);
			}
			else
			{
				((WarMassUI)cb).InitRallyInfo(MarchInfos,HallType,mCount,warcount,null,null);
			}
		}

		/// <summary>
		/// Follows the same branches as SetBtn. Rally rows ask for confirmation, then run
		/// CancleRally. A target player with joined troops confirms, then runs SendAllBack.
		/// Otherwise the player's own defend march opens a recall-item window in state 1, and in
		/// any other state it is sent home, the UI closes and the world map moves to the target.
		/// </summary>
		public void ClickCancle()
		{
			if(HallType==0)
			{
				MessageCase win = new MessageCase();	
				win.Show(ExlDataMgr.GetText(2839),
				         WorldUIMain.Instance.CenterCityUI,
				         CancleRally);
			}
			else
			{
				if(MarchInfos.targetRoleId==Singleton<Game>.Instance.ClientRoleInfo.role_id&&JoinRally>0)
				{
					MessageCase win = new MessageCase();	
					win.Show(ExlDataMgr.GetText(2840),
					         WorldUIMain.Instance.CenterCityUI,
					         SendAllBack);
				}
				else
				{	
					if(Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x,MarchInfos.target.y,(int)MarchType.defend_warship, true)!=null)
					{
						if(Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x,MarchInfos.target.y,(int)MarchType.defend_warship, true).state==1)
						{
							WorldUIMain.Instance.CloseUIWindow(0);
							var cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
							if (cb == null)
								return;
							((ItemSingle)cb).InitItemSingleByRecall((int) ArmPropType.RallyBuildingRecall, null,
								Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y,(int)MarchType.defend_warship, true),
								null, "Use Item",0,"Target");
						}
						else
						{
							GameSendMsg.C2SMarchGoHome(Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x,MarchInfos.target.y,(int)MarchType.defend_warship, true).marchId);
							WorldUIMain.Instance.CloseUIWindow(0);
							WorldUIMain.Instance.CloseAllUIPanel();

							// Switches from the city to the world scene before moving to the
							// target position.
							if(!WorldUIMain.Instance.isInWorld)
							{
								WorldUIMain.Instance.OnSceneChange(null);
							}
							
							World.Instance.GotoPositionByLand(MarchInfos.target.x,MarchInfos.target.y);
						}
					}
				}
			}
		}

		void CancleRally(object obj)
		{
			// State 7 cancels the rally directly. Any other state opens the recall-item window for
			// this march.
			if(MarchInfos.state==7)
			{
				GameSendMsg.C2SRallyCancel(MarchInfos.marchId);
				WorldUIMain.Instance.CloseUIWindow(0);
			}
			else
			{
				WorldUIMain.Instance.CloseUIWindow(0);
				var go = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle").GetComponent<ItemSingle>();
				go.InitItemSingleByRecall((int) ArmPropType.RallyBuildingRecall, null, MarchInfos,
					null, "Use Item",0,"Target");
			}
		}

		void SendAllBack(object obj)
		{
			// Sends the send-all-home request, then closes the window.
			GameSendMsg.EmbassySendAllHome();
			WorldUIMain.Instance.CloseUIWindow(0);
		}
		
		
}
