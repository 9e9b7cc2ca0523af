/*
 * Holds the three labels AddSupport fills with resource amounts.
 */
using UnityEngine;

public class WatchTowerDetailTitleItemSupport : MonoBehaviour
{
    public UILabel URANIUM;
    public UILabel ELECTRIC;
    public UILabel OIL;
}
