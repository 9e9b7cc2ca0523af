/*
 * Holds the label references that WatchTowerDetail fills for one march-info row.
 */
using UnityEngine;

public class WatchTowerDetailMarchTypeItem : MonoBehaviour {
    public UILabel posLable;
    public UILabel xiaHuaxian;
    public UILabel marchingType;
    public UILabel attackPurp;
    public UILabel playerName;
    public UILabel ShowTime;
}
