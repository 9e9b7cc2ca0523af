/*
 * Plain holder that pairs a march's info with a march count.
 */
using UnityEngine;
using net_pb; 


public class HallOfWarClass {
	public PBMarchInfo Info{
		get;
		set;
	}

	public int MarchCount{
		get;
		set;
	}
}
