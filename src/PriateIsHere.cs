/*
 * Shows one shared marker object at the position of a target's parent, creating it from a prefab
 * on first use under the world name parent. It hides the marker when asked for the target it was
 * last placed on, or when any instance of this component is disabled. The marker and target are
 * static, so every instance and caller shares them.
 */
using UnityEngine;

public class PriateIsHere : MonoBehaviour
{
    public static GameObject PriateISHereObj;

    public static GameObject Target;

    void OnDisable()
    {
        HidePriateISHer();
    }
    public static void AddPriateIsHere(GameObject target)
    {
        if (target == null)
            return;
        // Target is stored before the prefab load, so JudgeSetFalse still matches this target even
        // if loading fails.
        Target = target;
        if (PriateISHereObj == null)
        {
            GameObject PriatePrefab = GameAssetCache.LoadPrefab("Prefabs/Pirate/PriateIsHere", false, true, true, null) as GameObject;
            
            if (PriatePrefab != null)
            {
                PriateISHereObj = NGUITools.AddChild(World.Instance.WorldNameParent, PriatePrefab);
            }
        }
        if (PriateISHereObj != null)
        {
            // Copies the parent's local position, so the target must have a parent.
            PriateISHereObj.transform.localPosition = target.transform.parent.localPosition;
            if (!PriateISHereObj.activeSelf)
            {
                PriateISHereObj.SetActive(true);
            }
        }
    }

    public static void JudgeSetFalse(GameObject target)
    {
        // Hides only for the last target passed in; Target itself is not cleared afterwards.
        if (Target != null && target != null && Target == target)
        {
            HidePriateISHer();
        }
    }

    public static void HidePriateISHer()
    {
        if (PriateISHereObj != null && PriateISHereObj.activeSelf)
        {
            PriateISHereObj.SetActive(false);
        }
    }
}
