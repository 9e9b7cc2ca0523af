/*
 * Shows or hides one HUD button for the alliance's PVE rallies, with a badge counting the rallies
 * the player can still join. Awake registers the component as the static Instance, starts it
 * hidden and hooks game events: rally-list, role-data and cross-world updates all re-run
 * JudgeIfShowArmTower, while joining or leaving an alliance refreshes or clears the rally list.
 * JudgeIfShowArmTower checks energy, alliance membership and the rally list, then calls SetBtn,
 * which records the result in the static ShowBtn and toggles the object. SetPosition then moves
 * the grid to the world or city height.
 */
using UnityEngine;
using net_pb;

public class ArmTowerBtn : MonoBehaviour

	{
		public UIGrid Grid;
		public GameObject NumAll;
		public UILabel NumLabel;
		/// <summary>
		/// Static, so other code can read whether the button should show; SetBtn sets it, and
		/// InitArmTowerBtn resets it to false.
		/// </summary>
		public static bool ShowBtn=false;
		public static ArmTowerBtn Instance;
		/// <summary>
		/// Local Y of the grid while in the world view. CityHeight is used otherwise, and
		/// SetPosition picks between them with WorldUIMain.isInWorld.
		/// </summary>
		private float WorldHeight=280f;
		private float CityHeight=390f;
		
		void Awake()
		{
			Instance = this;
			// Starts inactive. The event handlers subscribed below are plain C# delegates, so they
			// still run while the object is inactive, and SetBtn can switch it on.
			gameObject.SetActive(false);
			if(Grid!=null)
			{
				Grid.Reposition();
			}
			
			// These subscriptions are removed in Destroy, which OnDestroy calls when the object is
			// destroyed.
			Singleton<Game>.Instance.GetPveRallyListEve += JudgeIfShowArmTower;
			Singleton<Game>.Instance.AllianceDisMiss += LeaveAlliance;
			Singleton<Game>.Instance.AllianceLeave += LeaveAlliance;
			Singleton<Game>.Instance.AllianceJoinOrCreate += joinAlliance;
			Singleton<Game>.Instance.RoleDataUpdateTo += JudgeIfShowArmTower;
			Singleton<Game>.Instance.OnS2CCrossWorldEve += JudgeIfShowArmTower;
		}
		
		public void InitArmTowerBtn()
		{
			// Resetting ShowBtn first means a true result from the check is treated as a change,
			// so SetBtn also calls SetMiracleBtnPosition.
			ShowBtn=false;
			SetObj();
			JudgeIfShowArmTower();
		}

		void OnEnable()
		{
			JudgeIfShowArmTower();
			if(Grid!=null)
			{
				Grid.Reposition();
			}
		}

		void OnDestroy()
		{
			Destroy();
		}

		void Destroy()
		{
			Singleton<Game>.Instance.GetPveRallyListEve -= JudgeIfShowArmTower;
			Singleton<Game>.Instance.AllianceDisMiss -= LeaveAlliance;
			Singleton<Game>.Instance.AllianceLeave -= LeaveAlliance;
			Singleton<Game>.Instance.AllianceJoinOrCreate -= joinAlliance;
			Singleton<Game>.Instance.RoleDataUpdateTo -= JudgeIfShowArmTower;
			Singleton<Game>.Instance.OnS2CCrossWorldEve-=JudgeIfShowArmTower;
		}

		void OnClick()
		{
			// Cross-server and league-match states stop the click before any energy or alliance
			// check, showing their own message instead.
			if(Game.CrossServerMgr.IsCrossServer)
			{
				Game.CrossServerMgr.PushMessage();
				return;
			}
			
			if(Game.LeagueMatchMgr.GetJoinState())
			{
				Game.LeagueMatchMgr.ErrorTip(1);
				return;
			}
			
			ClickArmTower();
		}

		void ClickArmTower()
		{

			// This is the same gate JudgeIfShowArmTower uses: a missing or zero
			// pve_tower_cur_energy entry makes the click do nothing.
			if (!Singleton<Game>.Instance.RoleData.ContainsKey((int)RoleDataType.pve_tower_cur_energy))
				return;
			if (Singleton<Game>.Instance.RoleData[(int)RoleDataType.pve_tower_cur_energy] == 0)
				return;
			if(Game.AlliancesMgr.AllianceState)
			{
				// The panel opens only for alliance members, and the cast expects the opened
				// component to be an ArmTowerUI.
				ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/ArmTower/ArmTowerUI");
				if (cb != null)
				{
					ArmTowerUI window = (ArmTowerUI)cb;
					window.InitArmTowerUI();
				}
			}
		}

		public void SetPosition()
		{
			// Positioning is skipped unless the button is meant to be visible.
			if(ShowBtn==false)
				return;
			SetObj();
			if (Instance == null || Instance.gameObject == null)
				return;
			// Keeps the grid's X, forces Z to 0 and changes only the height.
			Vector3 oldPosition = Instance.Grid.transform.localPosition;
			if(WorldUIMain.Instance.isInWorld)
			{
				Instance.Grid.transform.localPosition = new Vector3(oldPosition.x, WorldHeight, 0);
			}
			else
			{
				Instance.Grid.transform.localPosition = new Vector3(oldPosition.x, CityHeight, 0);
			}
			
			if(Grid!=null)
			{
				Grid.Reposition();
			}
		}

		void OnDisable()
		{
			if(Grid!=null)
			{
				Grid.Reposition();
			}
		}

		/// <summary>
		/// Dismissal and leaving both clear the rally list cached in ArmTowerMgr.
		/// </summary>
		void LeaveAlliance()
		{
			Game.ArmTowerMgr.ClearPVERallyList();
		}
		void joinAlliance()
		{
			GameSendMsg.C2SGetPVERallyList();
		}

		/// <summary>
		/// The button shows only when the energy entry exists and is non-zero, the player is in an
		/// alliance and the rally list is non-empty; each failed check hides it. A null
		/// AlliancesMgr or ArmTowerMgr instead returns and leaves the current state unchanged.
		/// Example: energy 3, in an alliance, two rallies of which one is joinable, gives a shown
		/// button labelled "1" with the badge on.
		/// </summary>
		public void JudgeIfShowArmTower()
		{
			SetObj();
			if (Singleton<Game>.Instance == null || Singleton<Game>.Instance.RoleData == null ||
			    !Singleton<Game>.Instance.RoleData.ContainsKey((int)RoleDataType.pve_tower_cur_energy))
			{
				SetBtn(false);
				return;
			}
			if (Singleton<Game>.Instance.RoleData[(int)RoleDataType.pve_tower_cur_energy] == 0)
			{
				SetBtn(false);
				return;
			}
			if (Game.AlliancesMgr == null)
				return;
			
			if (Game.AlliancesMgr != null && Game.AlliancesMgr.AllianceState)
			{
				if (Game.ArmTowerMgr == null)
					return;
				if (Game.ArmTowerMgr != null && Game.ArmTowerMgr.PVERallyList.Count > 0)
				{
					SetBtn(true);
					SetPosition();
					
					int joinableCount = Game.ArmTowerMgr.GetCanJoinPVERallyNum();
					if (Instance != null)
					{
						Instance.NumLabel.text = joinableCount.ToString();
					}
					
					// The badge is switched only when its state differs from the wanted one.
					if (joinableCount > 0)
					{
						if (Instance != null && Instance.NumAll != null && !Instance.NumAll.activeSelf)
							Instance.NumAll.SetActive(true);
					}
					else
					{
						if (Instance != null && Instance.NumAll != null && Instance.NumAll.activeSelf)
							Instance.NumAll.SetActive(false);
					}
				}
				else
				{
					SetBtn(false);
					return;
				}
			}
			else
			{
				SetBtn(false);
				return;
			}
			
		}

		/// <summary>
		/// In cross-server or league-match state the object is forced inactive and the method
		/// returns before ShowBtn changes, so ShowBtn keeps its earlier value.
		/// </summary>
		void SetBtn(bool visable)
		{
			if (Game.CrossServerMgr==null)
			{
				return;
			}
			
			if(Game.CrossServerMgr.IsCrossServer && Instance!=null)
			{
				Instance.gameObject.SetActive(false);
				if(Grid!=null)
				{
					Grid.Reposition();
				}
				return;
			}
			
			if(Game.LeagueMatchMgr.GetJoinState() && Instance!=null)
			{
				Instance.gameObject.SetActive(false);
				if(Grid!=null)
				{
					Grid.Reposition();
				}
				return;
			}
			
			// WorldUIMain re-lays out its miracle button only when ShowBtn actually changes.
			if (ShowBtn != visable)
			{
				ShowBtn  =  visable;
				WorldUIMain.Instance.SetMiracleBtnPosition();
			}
			// The grid is re-laid out after every visibility toggle.
			if (Instance!=null&&Instance.gameObject!=null&&Instance.gameObject.activeSelf != ShowBtn)
			{
				Instance.gameObject.SetActive(ShowBtn);
				if(Grid!=null)
				{
					Grid.Reposition();
				}
			}
		}
		
		
		/// <summary>
		/// Fills the static Instance if Awake has not yet set it.
		/// </summary>
		void SetObj()
		{
			if (Instance == null)
				Instance = this;

		}

}
