/*
 * Holds two label references for a bonus entry; Start does nothing.
 */
using UnityEngine;
using net_pb;

public class BarracksBonuses : MonoBehaviour 
{
    public UILabel Des;
    public UILabel Num;

    private void Start () 
    {
	}
}
