/*
 * Drives one row in a list of ships awaiting repair. Init loads the ship's name, type, photo and
 * per-unit heal time from the Ship table, and it must run first because the other methods read the
 * MInfo, needtime and parent UI it stores. The player picks a count with the +/- buttons or the
 * slider, and ClickAddToQueue writes that count into the shared Game.AlliancesMgr.TroopToHeal
 * list. While enabled, the row listens for heal-list changes to show its queued count, and for
 * queue-time events that switch ChoiceBtn off or on.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceTowerRepairList : MonoBehaviour
{
	public UISprite TypeGun;
	public UILabel TypeLabel;
	public UILabel nameLabel;
	public UILabel AllNumTitle;
	public UILabel AllNum;
	public UILabel SelectNum;
	public UITexture Photo;
	public UIButton AddQueueBtn;
	public UISlider slider;
	public UILabel SelectTime;
	public UILabel SelectRepairNum;
	public UISprite OpenSprite;
	public UIButton ChoiceBtn;
	public UIPlayTween playtween;
	public GameObject SpecialEffect;
	[HideInInspector]
	public bool Opend;
	private float needtime;
	private float RepairSpeed;
	private net_pb.S2CTroopInfo MInfo;
	private bool CantMove;
	private int AddedNum;
	[HideInInspector]
	public int RepairNum;
	private int AllRepairNum;
	private int AllToRepairNum;
	private AllianceTowerRepairUI allianceTowerRepairUI;
	private UIScrollView SV;
	private int ShipID;
	/// <summary>
	/// Label colours for the three type sprites that SetTypeBg chooses between.
	/// </summary>
	private Color Zhanlie = new Color(1f, 0.32549021f, 0.32549021f, 1f);
	private Color Xunyang = new Color(0.60784316f, 1f, 0.4862745f, 1f);
	private Color Quzhu = new Color(1f, 0.84705883f, 0.3882353f, 1f);
	private const string Red = "[FF5353]";
	private const string Green = "[9BFF7C]";
	private bool isDockUI = true;
	/// <summary>
	/// OpenSprite's scale also holds the row's state: ChangeUp means collapsed and ChangeDown, with
	/// Y flipped, means expanded.
	/// </summary>
	private Vector3 ChangeUp = new Vector3(1f, 1f, 1f);
	private Vector3 ChangeDown = new Vector3(1f, -1f, 1f);
	private bool isHavaMarch;
	private void OnEnable()
	{
		// Each subscription has a matching removal in OnDisable, so a disabled row receives no
		// events.
		Game.AlliancesMgr.OnTroopHealChangeEvt += new AllianceMgr.OnTroopHealChangeDelegate(this.CheckHealNum);	
		Singleton<Game>.Instance.QueueTimeUpdate += new Game.OnS2CQueueTimeUpdate(this.QueueTimeUpdate);
		Singleton<Game>.Instance.QueueTimeFinish += new Game.OnQueueTimeFinish(this.OnQueueTimeFinish);

		// Events that fired while the row was disabled were missed, so the button state is rebuilt
		// from the current queue list.
		InitChoiceBtn();
	}
	private void OnDisable()
	{
		Game.AlliancesMgr.OnTroopHealChangeEvt -= new AllianceMgr.OnTroopHealChangeDelegate(this.CheckHealNum);
		Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(this.QueueTimeUpdate);
		Singleton<Game>.Instance.QueueTimeFinish -= new Game.OnQueueTimeFinish(this.OnQueueTimeFinish);
	}
	private void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
	{
		// Only updates of type 10 disable the button; all other types leave it unchanged.
		if (qInfo.type == 10)
		{
			this.ChoiceBtn.isEnabled = false;
		}
	}
	private void InitChoiceBtn()
	{
		// The button is enabled only when no queue entry of type 10 is present.
		using (List<net_pb.PBQueueTimeInfo>.Enumerator enumerator = Game.QueTimeMgr.QueueTimeList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				net_pb.PBQueueTimeInfo queueTime = enumerator.Current;
				if (queueTime.type == 10)
				{
					this.ChoiceBtn.isEnabled = false;
					return;
				}
			}
		}
		this.ChoiceBtn.isEnabled = true;
	}
	private void OnQueueTimeFinish(QueueTimeType type)
	{
		// A finished QUEUE_HEALING re-enables the button without rechecking the other queues.
		if (type == QueueTimeType.QUEUE_HEALING)
		{
			this.ChoiceBtn.isEnabled = true;
		}
	}
	public void Init(net_pb.S2CTroopInfo info, UIScrollView sv, AllianceTowerRepairUI _allianceTowerui, bool _isHavaMarch = false)
	{
		this.SV = sv;
		this.allianceTowerRepairUI = _allianceTowerui;
		this.isHavaMarch = _isHavaMarch;
		ExlData ship = ExlDataMgr.Ship;
		this.ShipID = info.id;
		ExlRow rowById = ship.GetRowById(info.id);
		// If the id is not in the table, the method stops before any label, texture or MInfo is
		// set.
		if (rowById == null)
		{
			return;
		}
		this.nameLabel.text = ExlDataMgr.GetTranslation((string)rowById.GetRowField(ExlField_Ship.ShipName));
		this.TypeLabel.text = ExlDataMgr.GetTranslation((string)rowById.GetRowField(ExlField_Ship.ShipTypeName));
		this.SetTypeBg(info.id);
		// The per-unit time is HealTime scaled down by the boost, using float division. For
		// example, HealTime 20 with boost 2500 gives 200000 / 12500 = 16.
		this.needtime = (int)rowById.GetRowField(ExlField_Ship.HealTime) * 10000f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));
		this.SelectNum.text = "0";
		this.AddedNum = 0;
		this.SelectNum.gameObject.SetActive(false);
		this.MInfo = info;
		string path = rowById.GetRowField(ExlField_Ship.ResPhoto).ToString();
		this.Photo.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, null);
		// Without a march, the row shows the total and starts selection. With a march, SelectNum
		// shows the full count and the total labels are hidden.
		if (!_isHavaMarch)
		{
			this.AllNumTitle.gameObject.SetActive(true);
			this.AllNum.gameObject.SetActive(true);
			this.AllNum.text = GameCoinUtil.CoinFormat(info.count);
			this.AddQueueBtn.isEnabled = true;
			this.ResetDate();
			this.CheckHealNum();
		}
		else
		{
			this.SelectNum.text = GameCoinUtil.CoinFormat(info.count);
			this.SelectNum.gameObject.SetActive(true);
			this.AllNumTitle.gameObject.SetActive(false);
			this.AllNum.gameObject.SetActive(false);
		}
	}
	private void SetTypeBg(int id)
	{
		// The type is taken from the id mod 3. For example, id 7 gives 1 and picks the zhanlie
		// sprite.
		if (id % 3 == 2)
		{
			this.TypeGun.spriteName = "TY-xunyangjianpao";
			this.TypeLabel.color = this.Xunyang;
		}
		else if (id % 3 == 1)
		{
			this.TypeGun.spriteName = "TY-zhanliejianpao";
			this.TypeLabel.color = this.Zhanlie;
		}
		else
		{
			this.TypeGun.spriteName = "TY-quzhujianpao";
			this.TypeLabel.color = this.Quzhu;
		}
	}
	/// <summary>
	/// Finds this ship's entry in TroopToHeal. The shown count is capped at AllRepairNum, so 120
	/// queued with 100 ships shows 100, while AddedNum keeps 120. If there is no entry, all counts
	/// reset to zero.
	/// </summary>
	private void CheckHealNum()
	{
		using (List<net_pb.C2SCureTroop>.Enumerator enumerator = Game.AlliancesMgr.TroopToHeal.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				net_pb.C2SCureTroop cure = enumerator.Current;
				if (cure.id == this.MInfo.id)
				{
					if (cure.count != 0)
					{
						this.AddedNum = cure.count;
						if (cure.count < this.AllRepairNum)
						{
							this.SelectNum.text = GameCoinUtil.CoinFormat(cure.count);
						}
						else
						{
							this.SelectNum.text = GameCoinUtil.CoinFormat(this.AllRepairNum);
						}
						this.SelectNum.gameObject.SetActive(true);
					}
					else
					{
						this.SelectNum.gameObject.SetActive(false);
					}
					this.AllNum.text = GameCoinUtil.CoinFormat(this.MInfo.count);
					this.AllToRepairNum = cure.count;
					return;
				}
			}
		}
		this.AllToRepairNum = 0;
		this.SelectNum.text = "0";
		this.AddedNum = 0;
		this.SelectNum.gameObject.SetActive(false);
	}
	public void OnClickOpenSprite()
	{
		this.CantMove = false;
		// A scale equal to ChangeUp means the row is collapsed, so this branch expands it.
		if (this.OpenSprite.transform.localScale == this.ChangeUp)
		{
			if (this.allianceTowerRepairUI != null)
			{
				if (this.allianceTowerRepairUI.IsHaveMarch)
				{
					this.AddQueueBtn.isEnabled = false;
				}
				else
				{
					this.AddQueueBtn.isEnabled = true;
				}
			}
			// The other rows are closed before this one is marked open.
			this.allianceTowerRepairUI.closeAllRepairs();
			this.OpenSprite.transform.localScale = this.ChangeDown;
			this.Opend = true;
			this.ResetDate();
			this.allianceTowerRepairUI.SetRes(this.ShipID);
		}
		else
		{
			this.OpenSprite.transform.localScale = this.ChangeUp;
			this.Opend = false;
			// On collapse, SetRes receives 0 instead of this ShipID.
			this.allianceTowerRepairUI.SetRes(0);
		}
	}
	public void Playtween()
	{
		this.playtween.Play(true);
	}
	public void TweenFinish()
	{
		// The tween changes the row's size, so clipping is reset, and the list is repositioned
		// when it does not scroll vertically.
		this.SV.ResetClipping();
		if (!this.SV.shouldMoveVertically)
		{
			this.SV.RepositionLate();
		}
	}
	private void ResetDate()
	{
		// Starts at the parent's MaxHeal, capped at the owned count. For example, MaxHeal 500 with
		// 300 ships gives 300.
		this.RepairNum = AllianceTowerRepairUI.Instance.MaxHeal(this.MInfo.id, this.MInfo.count, false, false);
		this.AllRepairNum = this.MInfo.count;
		if (this.RepairNum > this.MInfo.count)
		{
			this.RepairNum = this.MInfo.count;
		}
		this.SetSelectRepairNum();
		this.setSlider();
	}
	public void SetEffectActive(bool isactive)
	{
		// With a zero count, the effect keeps its current state.
		if (this.RepairNum != 0)
		{
			this.SpecialEffect.SetActive(isactive);
		}
	}
	public void ClickAddToQueue()
	{
		// Any old entry for this ship is removed first, so the list holds at most one entry per
		// ship. The break is needed because removing an item invalidates the enumerator.
		using (List<net_pb.C2SCureTroop>.Enumerator enumerator = Game.AlliancesMgr.TroopToHeal.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				net_pb.C2SCureTroop cure = enumerator.Current;
				if (cure.id == this.MInfo.id)
				{
					Game.AlliancesMgr.TroopToHeal.Remove(cure);
					break;
				}
			}
		}
		if (this.RepairNum > this.MInfo.count)
		{
			this.RepairNum = this.MInfo.count;
		}
		// Limits the count to the room that CheckTroopToHeal reports, which is measured after the
		// old entry was removed.
		int healRoom = AllianceTowerRepairUI.Instance.CheckTroopToHeal(this.MInfo.id);
		if (healRoom < this.RepairNum)
		{
			this.RepairNum = healRoom;
		}
		if (this.RepairNum != 0)
		{
			net_pb.C2SCureTroop item = new net_pb.C2SCureTroop
			{
				id = this.MInfo.id,
				count = this.RepairNum
			};
			if (item.count > 0)
			{
				Game.AlliancesMgr.TroopToHeal.Add(item);
			}
		}
		// Called even when nothing was added, so listeners such as CheckHealNum refresh after a
		// removal.
		Game.AlliancesMgr.MonitorTroopHealChange();
	}
	public void OnClickAddBtn()
	{
		// Keeps RepairNum within 0 to AllRepairNum.
		this.RepairNum++;
		if (this.RepairNum > this.AllRepairNum)
		{
			this.RepairNum = this.AllRepairNum;
		}
		this.SetSelectRepairNum();
		this.setSlider();
	}
	public void OnClickCutBtn()
	{
		this.RepairNum--;
		if (this.RepairNum < 0)
		{
			this.RepairNum = 0;
		}
		this.SetSelectRepairNum();
		this.setSlider();
	}
	public void SliderChange()
	{
		// The 0–1 slider value is scaled by the total and rounded. For example, 0.335 × 200 gives
		// 67. The slider itself is not rewritten here.
		this.RepairNum = Mathf.RoundToInt(this.slider.value * AllRepairNum);
		this.SetSelectRepairNum();
		this.allianceTowerRepairUI.SetRes(this.ShipID);
	}
	private void setSlider()
	{
		// Avoids dividing by zero when there are no ships.
		if (this.AllRepairNum != 0)
		{
			this.slider.value = RepairNum / (float)this.AllRepairNum;
		}
		else
		{
			this.slider.value = 0f;
		}
	}
	private void SetSelectRepairNum()
	{
		this.SelectRepairNum.text = GameCoinUtil.ToQianFenHaoString(this.RepairNum);
		// Total time is the per-unit time multiplied by the count, truncated to seconds. For
		// example, 16 × 67 = 1072.
		this.SelectTime.text = DateTimeExtend.ToSmartTimeFormatString((int)(this.needtime * RepairNum));
	}
	public void ClickPhoto()
	{
		ExlRow rowById = ExlDataMgr.Ship.GetRowById(this.MInfo.id);
		if (rowById == null)
		{
			return;
		}
		int country = (int)rowById.GetRowField(ExlField_Ship.ShipCountry);
		// Opens the ship detail view using the ShipDetail field of the table row.
		CommonShipInfo.InitWarShipInfo(rowById.GetRowField(ExlField_Ship.ShipDetail).ToString(), null);
	}
}
