/*
 * Shows the research panel for one academy skill: what the next level costs in time, gold and
 * resources, what it requires, and what it grants. InitOneSkill stores the skill id and level,
 * then InitOneSkillDetail finds the current-level and next-level table rows for the current
 * server. From the next-level row it fills pooled requirement items and sets three flags:
 * LevelsOK, ResOk and TimeOk. SetButton turns those flags into button states. The panel subscribes
 * to the game's research queue events while enabled and rebuilds itself when a research queue
 * finishes. The click handlers send the skill-up request to the server, first checking for missing
 * resources or gold.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The requirement rows under NeedParent are pooled. They are hidden between rebuilds and reused
/// rather than destroyed.
/// </summary>
public class StrengthenOneSkill : ComponentBase
{
	public GameObject ResearchObj;

	public QueueTimeBuildList QueueTimeObj;

	public UITexture Icon;

	public UITexture Bg;

	public UISprite BgFrame;

	public UILabel Title;

	public UILabel ThisRank;

	public UILabel NextRank;

	public UILabel GetAddOnLabel;

	public UILabel GetAddOn;

	public UILabel GetPower;

	public UILabel GoldNum;

	public UILabel RealTimeLab;

	public UIButton ResearchBtn;

	public UIButton ImmediatelyBtn;

	public UILabel ResearchBtnLabel;

	public UILabel ImmediatelyBtnLabel;

	public UISprite GoldBg;

	public UITexture GoldTexture;

	public UIGrid NeedParent;

	public GameObject SpecialEffect;

	private string GrayBg = "TY-huiseANdi";

	private string YellowBg = "TY_wenzidi1";

	private string AllDesTitle;

	private string AllDesTip;

	/// <summary>
	/// Skill id set by InitOneSkill. InitOneSkillDetail uses it to match table rows, and the queue
	/// lookups and skill-up requests use it too.
	/// </summary>
	private int id;

	private int ThisLevel;

	/// <summary>
	/// Research duration in seconds after the speed boost, computed by ShowTime. SetNeedGold later
	/// turns it into a gold price, so ShowTime must run first.
	/// </summary>
	private int RealTimeNum;

	/// <summary>
	/// Each of these three flags is reset to true at the start of InitOneSkillDetail. Any failing
	/// check then clears it, and SetButton reads the result.
	/// </summary>
	private bool ResOk = true;

	private int AllTime;

	private bool TimeOk = true;

	private bool LevelsOK = true;

	/// <summary>
	/// Row for the current level. It stays null when no matching row comes before the next-level
	/// row, for example at level 0. OnEnable clears it.
	/// </summary>
	private ExlRow ThisLine;

	private ExlRow NextLine;

	private Color Blue = new Color(1f, 1f, 1f, 1f);

	private Color Yello = new Color(1f, 1f, 1f, 1f);

	private StrengthenAcademyUI AcademyUI;

	private GameObject LabRequireitemPrefab;

	/// <summary>
	/// Pool of requirement items. GetFreeItem hands out the hidden ones first and only instantiates
	/// a new item when all of them are active.
	/// </summary>
	private List<LabRequireitem> Need = new List<LabRequireitem>();

	/// <summary>
	/// Running suffix for new pool items' names and their InitBg call. It starts at 1 and only ever
	/// increases.
	/// </summary>
	private int index = 1;

	/// <summary>
	/// Resource shortfalls stored by JudgeRes as needed minus owned. A positive value means that
	/// resource is missing, and ClickResearch then opens the buy-resources window.
	/// </summary>
	private long ResearchneedEle;

	private long ResearchneedOil;

	private long ResearchneedU;

	/// <summary>
	/// Total gold for the instant upgrade from SetNeedGold. ClickImmediatelyBtn checks it against
	/// the player's gold.
	/// </summary>
	private int GoldCost;

	private void Awake()
	{
		LabRequireitemPrefab = (GameAssetCache.LoadPrefab("Prefabs/LabImproved/LabRequireitem", false, true) as GameObject);
	}

	private void InitStart()
	{
		// The effect appears 0.8 seconds later. InitOneSkill hides it first, so each time the
		// panel is opened the effect shows again after the delay.
		Invoke("ShowEffect", 0.8f);
	}

	private void ShowEffect()
	{
		SpecialEffect.SetActive(true);
	}

	private void OnEnable()
	{
		// Clearing ThisLine stops a row from a previously shown skill from leaking into ShowGet.
		ThisLine = null;
		if (QueueTimeObj != null)
		{
			QueueTimeObj.Close();
		}
		if (ResearchObj != null)
		{
			ResearchObj.SetActive(true);
		}
		// These subscriptions are undone in OnDisable, so a hidden panel gets no queue events.
		Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
		Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
		Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
	}

	private void QueueTimeUpdate(net_pb.PBQueueTimeInfo info)
	{
		// Reacts only to entries of queue type 2 for which QueueTimeAcademyState reports this
		// skill. In that case it shows the countdown and marks time as unavailable.
		if (info.type == 2 && QueueTimeUI.QueueTimeAcademyState(id))
		{
			InitQueueTime(info);
			TimeOk = false;
			SetButton();
		}
	}

	private void OnQueueTimeFinish(QueueTimeType type)
	{
		if (type == QueueTimeType.QUEUE_SCIENCE)
		{
			// An inactive ResearchObj means this skill's own countdown was on screen, so the
			// window closes and the method returns without rebuilding.
			if (!ResearchObj.activeSelf)
			{
				WorldUIMain.Instance.CloseUIWindow(0);
				ClickIconUp();
				return;
			}
			QueueTimeObj.gameObject.SetActive(false);
			ResearchObj.SetActive(true);
			ResearchBtn.isEnabled = true;
			ResearchBtnLabel.color = Blue;
			TimeOk = true;
			SetButton();
		}
		// For any queue type that reaches here, the pooled items are hidden and the whole panel is
		// rebuilt from the current data.
		SetAllNeedFalse();
		InitOneSkillDetail();
	}

	public void InitOneSkill(StrengthenAcademyUI AcademyUI, string name, int id, int level, Texture icon)
	{
		// The effect is hidden here and shown again by the delayed call in InitStart.
		SpecialEffect.SetActive(false);
		this.AcademyUI = AcademyUI;
		this.id = id;
		Title.text = name + " " + ExlDataMgr.GetText(1619) + level;
		ThisLevel = level;
		Icon.mainTexture = icon;
		// Items must be hidden before the rebuild, because every check in InitOneSkillDetail takes
		// a fresh item from GetFreeItem.
		SetAllNeedFalse();
		InitOneSkillDetail();
		WorldUIMain.Instance.HideWeakGuide();
		InitStart();
	}

	private void SetAllNeedFalse()
	{
		for (int i = 0; i < Need.Count; i++)
		{
			if (Need[i].gameObject.activeSelf)
			{
				Need[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Builds the panel from the skill table. ThisLine is taken only if its row comes before the
	/// next-level row, because the loop returns at the first next-level row for this server. If
	/// there is no such row, as at the top level, none of the panel contents are refreshed.
	/// </summary>
	private void InitOneSkillDetail()
	{
		ResOk = true;
		TimeOk = true;
		LevelsOK = true;
		int quality = ExlField_SkillType.GetQuality(id);
		Bg.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityColorPath(quality));
		BgFrame.spriteName = GameAssetCache.GetQualityFrame(quality);
		for (int j = 0; j <= ExlDataMgr.Skill.GetRowCount(); j++)
		{
			ExlRow rowByIndex = ExlDataMgr.Skill.GetRowByIndex(j);
			if (rowByIndex != null && (int)rowByIndex.GetRowField(ExlField_Skill.SkillID) == id)
			{
				if ((int)rowByIndex.GetRowField(ExlField_Skill.Skill_Lv) == ThisLevel)
				{
					string serverId = rowByIndex.GetRowField(ExlField_Skill.ServerID).ToString();
					if (!ExlDataMgr.IsCurrentServer(serverId))
					{
						continue;
					}
					ThisLine = rowByIndex;
				}
				else
				{
					if ((int)rowByIndex.GetRowField(ExlField_Skill.Skill_Lv) != ThisLevel + 1)
					{
						continue;
					}
					string serverId2 = rowByIndex.GetRowField(ExlField_Skill.ServerID).ToString();
					if (!ExlDataMgr.IsCurrentServer(serverId2))
					{
						continue;
					}
					NextLine = rowByIndex;
					// The order matters. GetQueueTime sets TimeOk, ShowTime sets RealTimeNum for
					// SetNeedGold, and JudgeLevel and JudgeRes set LevelsOK and ResOk before
					// SetButton reads them.
					GetQueueTime();
					ShowTime();
					JudgeLevel();
					JudgeRes();
					SetNeedGold();
					SetButton();
					ShowGet();
					NeedParent.Reposition();
					return;
				}
			}
		}
	}

	/// <summary>
	/// Decides whether a research slot is free. Two or more science queue entries always block
	/// research and add a queue item. If this skill has its own running research, the countdown
	/// replaces ResearchObj. If no branch returns, the fallback at the end shows ResearchObj and
	/// enables the button.
	/// </summary>
	private void GetQueueTime()
	{
		TimeOk = true;
		// The free-research window is compared with server time in seconds, so
		// GetServerTimeMilliseconds is divided by 1000. A positive value means the window is still
		// running.
		int freeSecondsLeft = QueueTimeUI.Instance.ResearchFreescount - (int)(Game.GetServerTimeMilliseconds() / 1000);
		if (freeSecondsLeft > 0)
		{
			List<net_pb.PBQueueTimeInfo> buildingTimeInfo = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_SCIENCE);
			if (buildingTimeInfo.Count > 0)
			{
				if (buildingTimeInfo.Count >= 2)
				{
					TimeOk = false;
					LabRequireitem freeItem = GetFreeItem();
					freeItem.InitQueueTime();
					ResearchBtn.isEnabled = false;
					ResearchBtnLabel.color = Color.gray;
				}
				// GetCurrentResearchQueue does not use the loop entry, so the loop only checks
				// that some type-2 entry exists before the lookup.
				foreach (net_pb.PBQueueTimeInfo queueTime in Game.QueTimeMgr.QueueTimeList)
				{
					if (queueTime.type != 2)
					{
						continue;
					}
					net_pb.PBQueueTimeInfo currentResearchQueue = QueueTimeUI.GetCurrentResearchQueue(id);
					if (currentResearchQueue != null)
					{
						InitQueueTime(currentResearchQueue);
						ResearchObj.SetActive(false);
						return;
					}
				}
			}
		}
		else
		{
			List<net_pb.PBQueueTimeInfo> buildingTimeInfo2 = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_SCIENCE);
			if (buildingTimeInfo2.Count > 0)
			{
				if (buildingTimeInfo2.Count >= 2)
				{
					TimeOk = false;
					LabRequireitem freeItem2 = GetFreeItem();
					freeItem2.InitQueueTime();
					ResearchBtn.isEnabled = false;
					ResearchBtnLabel.color = Color.gray;
					foreach (net_pb.PBQueueTimeInfo queueTime2 in Game.QueTimeMgr.QueueTimeList)
					{
						if (queueTime2.type != 2)
						{
							continue;
						}
						net_pb.PBQueueTimeInfo currentResearchQueue2 = QueueTimeUI.GetCurrentResearchQueue(id);
						if (currentResearchQueue2 != null)
						{
							InitQueueTime(currentResearchQueue2);
							ResearchObj.SetActive(false);
							return;
						}
					}
					return;
				}
				else
				{
					// With exactly one science entry, the first type-2 entry decides the outcome,
					// and the method always returns after it.
					foreach (net_pb.PBQueueTimeInfo queueTime3 in Game.QueTimeMgr.QueueTimeList)
					{
						if (queueTime3.type != 2)
						{
							continue;
						}
						net_pb.PBQueueTimeInfo currentResearchQueue3 = QueueTimeUI.GetCurrentResearchQueue(id);
						if (currentResearchQueue3 != null)
						{
							InitQueueTime(currentResearchQueue3);
							ResearchObj.SetActive(false);
						}
						else
						{
							// The third argument of that entry, equal to 1, is what marks the
							// queue as busy for this panel.
							int num2 = int.Parse(queueTime3.args.values[2]);
							if (num2 == 1)
							{
								TimeOk = false;
								LabRequireitem freeItem3 = GetFreeItem();
								freeItem3.InitQueueTime();
								if (QueueTimeUI.QueueTimeAcademyState(id))
								{
									InitQueueTime(queueTime3);
									ResearchObj.SetActive(false);
									return;
								}
								ResearchBtn.isEnabled = false;
								ResearchBtnLabel.color = Color.gray;
								return;
							}
							QueueTimeObj.gameObject.SetActive(false);
							ResearchBtn.isEnabled = true;
							ResearchBtnLabel.color = Blue;
							ResearchObj.SetActive(true);
						}
						return;
					}
				}
			}
			// Reached when no science queue entries exist but QueueTimeList still holds a type-2
			// entry. That entry blocks research unless it belongs to this skill.
			foreach (net_pb.PBQueueTimeInfo queueTime4 in Game.QueTimeMgr.QueueTimeList)
			{
				if (queueTime4.type != 2)
				{
					continue;
				}
				TimeOk = false;
				LabRequireitem freeItem4 = GetFreeItem();
				freeItem4.InitQueueTime();
				if (QueueTimeUI.QueueTimeAcademyState(id))
				{
					InitQueueTime(queueTime4);
					ResearchObj.SetActive(false);
					return;
				}
				ResearchBtn.isEnabled = false;
				ResearchBtnLabel.color = Color.gray;
				return;
			}
		}
		QueueTimeObj.gameObject.SetActive(false);
		ResearchBtn.isEnabled = true;
		ResearchBtnLabel.color = Blue;
		ResearchObj.SetActive(true);
	}

	private void InitQueueTime(net_pb.PBQueueTimeInfo info)
	{
		if (info.type == 2)
		{
			QueueTimeObj.InitQueueTimeBottomUI((QueueTimeType)info.type, int.Parse(info.args.values[2]));
		}
	}

	private void ShowTime()
	{
		// Example: OriginalTime 3600 with a boost of 5000 gives 3600 / (5000/10000 + 1) = 2400
		// seconds. The boost is divided by 10000, so 10000 halves the time.
		int needSecond = (int)NextLine.GetRowField(ExlField_Skill.OriginalTime);
		long speedBoost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_RESEARCH_SPEED);
		RealTimeNum = (int)(needSecond / (float)(speedBoost / 10000f + 1f));
		RealTimeLab.text = DateTimeExtend.ToSmartTimeFormatString(RealTimeNum);
	}

	private void JudgeRes()
	{
		// The arguments pair wood with NeedEnergy, stone with NeedOil and silver with NeedUranium.
		// Condition 3 marks these rows as resources, so a failure clears ResOk rather than
		// LevelsOK.
		SetResLabel(Game.LocalResMgr.GetLocalWood(), (int)NextLine.GetRowField(ExlField_Skill.NeedEnergy), 3, string.Empty, 2);
		SetResLabel(Game.LocalResMgr.GetLocalStone(), (int)NextLine.GetRowField(ExlField_Skill.NeedOil), 3, string.Empty, 1);
		SetResLabel(Game.LocalResMgr.GetLocalSilver(), (int)NextLine.GetRowField(ExlField_Skill.NeedUranium), 3, string.Empty, 3);
		SetNeedBuyRes((int)NextLine.GetRowField(ExlField_Skill.NeedEnergy) - Game.LocalResMgr.GetLocalWood(), (int)NextLine.GetRowField(ExlField_Skill.NeedOil) - Game.LocalResMgr.GetLocalStone(), (int)NextLine.GetRowField(ExlField_Skill.NeedUranium) - Game.LocalResMgr.GetLocalSilver());
	}

	/// <summary>
	/// There are up to three requirement slots, and a slot with type -1 is skipped in JudgeLevel2.
	/// </summary>
	private void JudgeLevel()
	{
		int type = (int)NextLine.GetRowField(ExlField_Skill.Necessary1Type);
		int secondType = (int)NextLine.GetRowField(ExlField_Skill.Necessary2Type);
		int type2 = (int)NextLine.GetRowField(ExlField_Skill.Necessary3Type);
		int level = (int)NextLine.GetRowField(ExlField_Skill.Necessary1_Lv);
		int secondLevel = (int)NextLine.GetRowField(ExlField_Skill.Necessary2_Lv);
		int level2 = (int)NextLine.GetRowField(ExlField_Skill.Necessary3_Lv);
		string id = NextLine.GetRowField(ExlField_Skill.Necessary1ID).ToString();
		string secondId = NextLine.GetRowField(ExlField_Skill.Necessary2ID).ToString();
		string thirdId = NextLine.GetRowField(ExlField_Skill.Necessary3ID).ToString();
		JudgeLevel2(type, level, id);
		JudgeLevel2(secondType, secondLevel, secondId);
		JudgeLevel2(type2, level2, thirdId);
	}

	private void JudgeLevel2(int type, int level, string id)
	{
		// Type 1 checks a building level and type 2 checks skill levels. Any other type adds no
		// row.
		if (type == -1)
		{
			return;
		}
		switch (type)
		{
		case 1:
		{
			int buildingId = int.Parse(id);
			// Compares the city's level of that building with the required level. The caption is
			// the building name followed by the level.
			SetResLabel(Game.CityMgr.BuildLevel((BuildingType)buildingId), level, type, ExlField_Building.GetBuildingName(buildingId) + " " + ExlDataMgr.GetText(1619) + level, 0, buildingId);
			break;
		}
		case 2:
		{
			int resID = 0;
			int skillLevel = 0;
			int metLevel = 0;
			string caption = string.Empty;
			// The id field may list several skill ids separated by commas. Meeting the level on
			// any one of them sets metLevel to 100, which then passes the check against level. resID
			// keeps the last id in the list.
			string[] skillIds = id.Split(',');
			foreach (string s in skillIds)
			{
				resID = int.Parse(s);
				skillLevel = Game.AcademyMgr.GetLevel(resID);
				caption = caption + ExlField_SkillType.GetSkillName(resID) + " " + ExlDataMgr.GetText(1619) + level + ExlDataMgr.GetText(1618);
				if (skillLevel >= level)
				{
					metLevel = 100;
				}
			}
			// The last separator text is cut off the caption, so three ids give three names with
			// two separators.
			SetResLabel(metLevel, level, type, caption.Substring(0, caption.Length - ExlDataMgr.GetText(1618).Length), 0, resID);
			break;
		}
		}
	}

	/// <summary>
	/// Adds one requirement row and updates the flags. Condition 3 rows display "owned/needed"
	/// amounts, while other rows display the given text. For ResType 3 the need is lowered by the
	/// SkillTaleng boost. For example, owning 800 against a need of 1000 with a 300 boost passes,
	/// because 800 &lt; 700 is false.
	/// </summary>
	private void SetResLabel(long thisnum, int neednum, int Condition, string text = "", int ResType = 0, int resID = 0)
	{
		bool isMet = true;
		string str = string.Empty;
		int boostReduction = 0;
		if (Condition == 3 && ResType == 3)
		{
			boostReduction = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.SkillTaleng);
		}
		if (thisnum < neednum - boostReduction)
		{
			isMet = false;
			if (Condition == 3)
			{
				ResOk = false;
			}
			else
			{
				LevelsOK = false;
			}
		}
		// The displayed need stays the full table value. Only the pass check uses the boosted
		// value.
		str = ((Condition != 3) ? text : (GameCoinUtil.ToQianFenHaoString(thisnum) + "/" + GameCoinUtil.ToQianFenHaoString(neednum)));
		LabRequireitem freeItem = GetFreeItem();
		freeItem.InitRequireItem(str, isMet, Condition, ResType, resID, AcademyUI);
		if (boostReduction > 0)
		{
			freeItem.InitNotEnoughResU(thisnum, neednum, neednum - boostReduction);
			freeItem.InitNotEnoughResU(thisnum, neednum, neednum - boostReduction);
		}
	}

	private LabRequireitem GetFreeItem()
	{
		for (int i = 0; i < Need.Count; i++)
		{
			if (!Need[i].gameObject.activeSelf)
			{
				Need[i].gameObject.SetActive(true);
				return Need[i];
			}
		}
		// A new item is parented under NeedParent. With index 1 its name is "Requireitem001".
		GameObject gameObject = NGUITools.AddChild(NeedParent.gameObject, LabRequireitemPrefab);
		LabRequireitem requireItem = gameObject.GetComponent<LabRequireitem>();
		requireItem.name = "Requireitem" + string.Format("{0:d3}", index);
		requireItem.InitBg(index);
		Need.Add(requireItem);
		index++;
		return requireItem;
	}

	/// <summary>
	/// The gold price is the cost of each resource shortfall plus the discounted time cost from
	/// RealTimeNum. The shortfalls are computed again here with the same formulas as in JudgeRes.
	/// </summary>
	private void SetNeedGold()
	{
		int resourceGold = 0;
		resourceGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, (int)NextLine.GetRowField(ExlField_Skill.NeedOil) - Game.LocalResMgr.GetLocalStone());
		resourceGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, (int)NextLine.GetRowField(ExlField_Skill.NeedEnergy) - Game.LocalResMgr.GetLocalWood());
		resourceGold += ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (int)NextLine.GetRowField(ExlField_Skill.NeedUranium) - Game.LocalResMgr.GetLocalSilver());
		int costGoldByTime = ExlField_ItemInstantCost.GetCostGoldByTime(RealTimeNum);
		int disCount = ExlField_AccelerateDiscounts.GetDisCount(costGoldByTime);
		GoldNum.text = GameCoinUtil.ToQianFenHaoString(resourceGold + disCount);
		GoldCost = resourceGold + disCount;
	}

	/// <summary>
	/// A failed level requirement disables both buttons. When levels pass but time is unavailable,
	/// research is disabled and the instant button stays enabled.
	/// </summary>
	private void SetButton()
	{
		if (!LevelsOK)
		{
			ResearchBtn.isEnabled = false;
			ResearchBtnLabel.color = Color.gray;
			ImmediatelyBtn.isEnabled = false;
			ImmediatelyBtnLabel.color = Color.gray;
			GoldTexture.color = Color.black;
			GoldBg.spriteName = GrayBg;
			GoldNum.color = Color.gray;
		}
		else if (TimeOk)
		{
			ResearchBtn.isEnabled = true;
			ResearchBtnLabel.color = Blue;
			ImmediatelyBtn.isEnabled = true;
			ImmediatelyBtnLabel.color = Yello;
			GoldTexture.color = Color.white;
			GoldBg.spriteName = YellowBg;
			GoldNum.color = Yello;
		}
		else if (ResOk && TimeOk)
		{
			ResearchBtn.isEnabled = true;
			ResearchBtnLabel.color = Blue;
			ImmediatelyBtn.isEnabled = true;
			ImmediatelyBtnLabel.color = Yello;
			GoldTexture.color = Color.white;
			GoldBg.spriteName = YellowBg;
			GoldNum.color = Yello;
		}
		else
		{
			ResearchBtn.isEnabled = false;
			ResearchBtnLabel.color = Color.gray;
			ImmediatelyBtn.isEnabled = true;
			ImmediatelyBtnLabel.color = Yello;
			GoldTexture.color = Color.white;
			GoldBg.spriteName = YellowBg;
			GoldNum.color = Yello;
		}
	}

	private void ShowGet()
	{
		// ThisLine is null at level 0, so the current bonus defaults to 0.
		int currentBonus = 0;
		if (ThisLine != null)
		{
			currentBonus = (int)ThisLine.GetRowField(ExlField_Skill.BonusNum);
		}
		int nextBonus = (int)NextLine.GetRowField(ExlField_Skill.BonusNum);
		int resID = (int)NextLine.GetRowField(ExlField_Skill.BonusID);
		int bonusGain = nextBonus - currentBonus;
		GetAddOnLabel.text = ExlField_RoleBoosts.GetBoostsName(resID);
		// A value type of 0 shows raw bonus numbers. Any other type treats the bonus as hundredths
		// of a percent, so 250 shows as 2.5%.
		if (ExlField_RoleBoosts.GetValueType(resID) == 0)
		{
			ThisRank.text = ExlDataMgr.GetText(1620) + " " + currentBonus;
			NextRank.text = ExlDataMgr.GetText(1621) + " " + nextBonus;
			GetAddOn.text = "+" + GameCoinUtil.ToQianFenHaoString(bonusGain);
		}
		else
		{
			ThisRank.text = ExlDataMgr.GetText(1620) + " " + currentBonus / 100f + "%";
			NextRank.text = ExlDataMgr.GetText(1621) + " " + nextBonus / 100f + "%";
			GetAddOn.text = "+" + bonusGain / 100f + "%";
		}
		int powerGain = 0;
		// At level 0 the whole power of the next row counts as the gain. Otherwise ThisLine must
		// be set, and the gain is the difference between the two rows.
		powerGain = ((ThisLevel != 0) ? ((int)NextLine.GetRowField(ExlField_Skill.Power) - (int)ThisLine.GetRowField(ExlField_Skill.Power)) : ((int)NextLine.GetRowField(ExlField_Skill.Power)));
		GetPower.text = "+" + powerGain;
	}

	public void ClickIcon()
	{
		AllDesTip = ExlField_SkillType.GetTips(id);
		AllDesTitle = ExlField_SkillType.GetSkillName(id);
		// The tip is shown with this panel at a fixed local offset. ClickIconUp closes it.
		DesTipMgr.OnenTip(AllDesTitle, AllDesTip, base.gameObject, new Vector3(-89f, 257f, 0f));
	}

	public void ClickIconUp()
	{
		DesTipMgr.CloseTip();
	}

	private void SetNeedBuyRes(long ele = 0L, long oil = 0L, long u = 0L)
	{
		ResearchneedEle = ele;
		ResearchneedOil = oil;
		ResearchneedU = u;
	}

	public void ClickResearch()
	{
		// Any missing resource redirects to the buy window, and no request is sent yet.
		if (ResearchneedEle > 0 || ResearchneedOil > 0 || ResearchneedU > 0)
		{
			OpenNeenBuyResBtn();
			return;
		}
		// Request mode 0 is the plain research request. Mode 3 is used after buying resources and
		// mode 1 for the instant upgrade.
		GameSendMsg.C2SSkillUp(0, id);
		WorldUIMain.Instance.HideWeakGuide();
		WorldUIMain.Instance.CloseUIWindow(0);
		ClickIconUp();
	}

	private void OpenNeenBuyResBtn()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CommonPrefab/CommonGetResUI", 0);
		if (componentBase != null)
		{
			CommonGetResUI commonGetResUI = (CommonGetResUI)componentBase;
			// The shortfalls are cast to int for the buy window. ResearchBuyResBtn is passed as
			// its callback.
			commonGetResUI.InitCommonGetResUI((int)ResearchneedEle, (int)ResearchneedOil, (int)ResearchneedU, ResearchBuyResBtn, ExlDataMgr.GetText(2000509));
		}
	}

	private void ResearchBuyResBtn()
	{
		GameSendMsg.C2SSkillUp(3, id);
		WorldUIMain.Instance.HideWeakGuide();
		WorldUIMain.Instance.CloseUIWindow(0);
		ClickIconUp();
	}

	public void ClickImmediatelyBtn()
	{
		// GoldCost comes from the last SetNeedGold run, so it matches what the panel shows.
		if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
			return;
		}
		// When RoleData entry 209 is nonzero, the player must confirm the gold amount first, and
		// the confirmation calls ClickImmediatelyBtn2.
		if (Singleton<Game>.Instance.RoleData[209] != 0)
		{
			MessageCase messageCase = new MessageCase();
			messageCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, ClickImmediatelyBtn2);
		}
		else
		{
			ClickImmediatelyBtn2(null);
		}
	}

	public void ClickImmediatelyBtn2(object obj)
	{
		GameSendMsg.C2SSkillUp(1, id);
		WorldUIMain.Instance.CloseUIWindow(0);
		ClickIconUp();
	}

	public void Close()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
		ClickIconUp();
	}
}
