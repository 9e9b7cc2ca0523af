/*
 * Declares a MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;
using net_pb;

public class AddUIScrollViewClipMgr : MonoBehaviour {
}
