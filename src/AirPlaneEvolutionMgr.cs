/*
 * Checks whether a plane evolution offer applies to the player's planes. JudgeEvolution() first
 * takes a snapshot of the player's planes into AllAirItems, which is the shared state every helper
 * reads. It then sorts the PlaneEvolution rows by group and in-group order, and stops at the first
 * row that passes. A row passes when it is enabled, the player owns fewer than LimitNum planes of
 * its limit types, and some owned plane of its type meets the level test. The static lookup maps a
 * plane type to a chip id through the AirPlane and AirPlaneMake tables.
 */
using System.Collections.Generic;
using net_pb;

using Message = net_pb.Message;

public class AirPlaneEvolutionMgr {
	private float OverTime;
	private int _AirPlaneEvolutionID;
	/// <summary>
	/// Snapshot of owned plane items. The row checks read this list, so it must be filled before
	/// them.
	/// </summary>
	List<PBItem> AllAirItems = new List<PBItem>(); 

	public AirPlaneEvolutionMgr() {
	}


	public void S2CAirPlaneEvolution(S2CPlaneEvolutionTrigger info) {
	}

	public float GetOverTime() {
		return OverTime;
	}

	private void JudgeEvolution() {
		if (Game.FunctionMgr.JudgeIfCanBuyAirEvolutionGift () == false) {
			return;
		}
		AllAirItems = Game.AirPlaneMgr.GetAllPlanes ();
		if (ExlDataMgr.PlaneEvolution == null) {
			return;
		}

		List<ExlRow> EvolutionlineList = new List<ExlRow> ();
		ExlRow line = null;
		for (int i = 0; i < ExlDataMgr.PlaneEvolution.GetRowCount (); ++ i) {
			line = ExlDataMgr.PlaneEvolution.GetRowByIndex(i);
			if (line != null) {
				EvolutionlineList.Add (line);
			}
		}
		// The sort puts (group 1, order 2) before (group 2, order 1). Because the loop returns on
		// the first match, earlier rows take precedence.
		EvolutionlineList.Sort (SortLine);

		ExlRow Info = null;
		for (int j = 0; j < EvolutionlineList.Count; ++ j) {
			Info = EvolutionlineList [j];
			if (JudgeEvolution (Info)) {
				return;
			}
		}
	}

	/// <summary>
	/// Compares by GroupFirst, then by IntragroupFirst. A null row compares as equal.
	/// </summary>
	int SortLine(ExlRow a, ExlRow b) {
		if (a == null || b == null) {
			return 0;
		}
		int aGroup = (int)a.GetRowField (ExlField_PlaneEvolution.GroupFirst);
		int bGroup = (int)b.GetRowField (ExlField_PlaneEvolution.GroupFirst);

		int aGroupOrderID = (int)a.GetRowField (ExlField_PlaneEvolution.IntragroupFirst);
		int bGroupOrderID = (int)b.GetRowField (ExlField_PlaneEvolution.IntragroupFirst);

		if (aGroup < bGroup) {
			return -1;
		} else if (aGroup > bGroup) {
			return 1;
		} else if (aGroupOrderID < bGroupOrderID) {
			return -1;
		} else if (aGroupOrderID > bGroupOrderID) {
			return 1;
		}

		return 0;
	}

	private bool JudgeEvolution(ExlRow Evolutionline) {
		if (Evolutionline != null) {
			if (ExlField_PlaneEvolution.GetIfWork (Evolutionline) == false) {
				return false;
			}
			// The row is rejected once the ownership limit is reached.
			if (JudgeIFBeyondOwnAir (Evolutionline) == true) {
				return false;
			}
			// This is a quick test that a plane of the row's type is owned, done before the
			// per-level scan.
			if (JudgeIFHavePlaneTypeIDAir (Evolutionline) == null) {
				return false;
			}
				
			int cnt = AllAirItems.Count;
			PBItem item = null;
			for (int i = 0; i < cnt; ++ i) {
				item = AllAirItems [i];
				if (item != null) {
					if (item.plane != null) {
						int planeid = item.plane.plane_id;
						ExlRow AirPlaneline = ExlDataMgr.AirPlane.GetRowById (planeid);
						if (AirPlaneline != null) {		
							int PlaneTypeID	= (int)AirPlaneline.GetRowField (ExlField_AirPlane.PlaneTypeID);
							if (PlaneTypeID == (int)Evolutionline.GetRowField (ExlField_PlaneEvolution.PlaneTypeID)) {
								// The first owned plane of the right type that meets the level
								// test makes the row pass.
								bool ifCondife = ExlField_PlaneEvolution.JudgeJfEvolutionByLevel (Evolutionline, item.plane.level, true);
								if (ifCondife) {
									int payID = (int)Evolutionline.GetRowField (ExlField_PlaneEvolution.PayGroup);
									return true;
								}
							}
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// LimitGroup holds type ids separated by '|'. With "3|5" and LimitNum 2, owning one type 3
	/// plane and one type 5 plane gives a count of 2, so the result is true. A type listed twice
	/// counts twice per plane. A non-numeric piece makes int.Parse throw.
	/// </summary>
	private bool JudgeIFBeyondOwnAir(ExlRow Evolutionline) {
		if (Evolutionline == null) {
			return false;
		}
		string a = Evolutionline.GetRowField (ExlField_PlaneEvolution.LimitGroup).ToString ();
		int limitNum = (int)Evolutionline.GetRowField (ExlField_PlaneEvolution.LimitNum);
		int matchCount = 0;
		string[] c = a.Split ('|');
		int[] d = new int[c.Length];
		for (int i = 0; i < d.Length; ++ i) {
			d [i] = int.Parse (c [i]);
		}
		for (int i = 0; i < AllAirItems.Count; ++ i) {
			PBItem planeitem = AllAirItems [i];
			if (planeitem.plane != null) {
				ExlRow line = ExlDataMgr.AirPlane.GetRowById (planeitem.plane.plane_id);
				if (line != null) {
					int PlaneTypeID = (int)line.GetRowField (ExlField_AirPlane.PlaneTypeID);
					for (int j = 0; j < d.Length; ++ j) {
						if (PlaneTypeID == d [j]) {
							matchCount++;
							if (matchCount >= limitNum) {
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}

	private PBPlaneInfo JudgeIFHavePlaneTypeIDAir(ExlRow Evolutionline) {
		if (Evolutionline == null) {
			return null;
		}
		int planetypeid = (int)Evolutionline.GetRowField (ExlField_PlaneEvolution.PlaneTypeID);
		return JudgeIFHavePlaneTypeIDAir (planetypeid);
	}

	/// <summary>
	/// Returns the first owned plane of the given type, or null if none is owned.
	/// </summary>
	private PBPlaneInfo JudgeIFHavePlaneTypeIDAir(int planetypeid) {
		for (int i = 0; i < AllAirItems.Count; ++ i) {
			PBItem planeitem = AllAirItems [i];
			if (planeitem.plane != null) {
				ExlRow line = ExlDataMgr.AirPlane.GetRowById (planeitem.plane.plane_id);
				if (line != null) {
					int PlaneTypeID = (int)line.GetRowField (ExlField_AirPlane.PlaneTypeID);
					if (PlaneTypeID == planetypeid) {
						return planeitem.plane;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Walks the AirPlane rows in table order. For each plane of the type, it looks for an
	/// AirPlaneMake row whose MakePlaneID equals that plane's id and returns its ChipID. A later
	/// plane of the same type is tried only when an earlier one has no make row. If nothing
	/// matches, it returns -1.
	/// </summary>
	public static int GetPlaneMakeIdForPlaneType(int type) {
		for (int i = 0; i < ExlDataMgr.AirPlane.RowList.Length; i++) {
			if (ExlDataMgr.AirPlane.RowList [i].GetRowFieldInt (ExlField_AirPlane.PlaneTypeID) == type) {
				int id = ExlDataMgr.AirPlane.RowList [i].GetRowFieldInt (ExlField_AirPlane.PlaneID);
				for (int j = 0; j < ExlDataMgr.AirPlaneMake.RowList.Length; j++) {
					if (ExlDataMgr.AirPlaneMake.RowList [j].GetRowFieldInt (ExlField_AirPlaneMake.MakePlaneID) == id) {
						return ExlDataMgr.AirPlaneMake.RowList [j].GetRowFieldInt (ExlField_AirPlaneMake.ChipID);
					}
				}
			}
		}
		return -1;
	}
}
