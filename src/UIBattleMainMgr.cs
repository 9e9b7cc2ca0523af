/*
 * Exposes inspector-set references to the battle scene's UI camera and UI root.
 */
using UnityEngine;

public class UIBattleMainMgr : MonoBehaviour {

    public Camera _MainCamera;
    public GameObject _UIRoot;
}
