/*
 * Empty Unity component with no fields, no callbacks and no behaviour of its own.
 */
using UnityEngine;

public class ShipWalkControl : MonoBehaviour
{
}
