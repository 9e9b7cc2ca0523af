/*
 * Keeps at most one model per object: loading the same resource again only shows the model, while
 * a different resource destroys the old model first. Scale and rotation strings fall back to one
 * and zero when blank, "0" or not three numbers. PlayBossAnimation needs a loaded model and
 * returns early without one; each of its steps is skipped when its table value is empty or "0".
 */
using UnityEngine;

/// <summary>
/// Animated model of a world land (pirates, world bosses): InitLoadAnimation puts the model prefab under this
/// object with the table's scale ("x,y,z") and rotation; PlayBossAnimation plays a boss state's clip, adds its
/// effect, swaps the material when the state asks for it and hides the model where the state makes it vanish.
/// </summary>
public class WorldLandAnimation : MonoBehaviour
{
    private GameObject model;
    private string modelRes = string.Empty;

    public void InitLoadAnimation(string res, string scale, string rotation, float scaleFloat, bool isBoss)
    {
        if (model != null && modelRes == res)
        {
            model.SetActive(true);
            return;
        }
        if (model != null)
        {
            Destroy(model);
            model = null;
        }
        // modelRes is recorded even if the prefab is missing; because model stays null, the next
        // call with the same name tries again.
        modelRes = res;
        GameObject prefab = GameAssetCache.LoadPrefab(res, false, true, true) as GameObject;
        if (prefab == null)
        {
            return;
        }
        model = NGUITools.AddChild(gameObject, prefab);
        Vector3 s = ParseVector(scale, Vector3.one);
        if (isBoss && scaleFloat > 0f)
        {
            // Scale "1,2,1" with scaleFloat 1.5 gives (1.5,3,1.5); non-bosses and a scaleFloat of
            // 0 or less keep the parsed scale.
            s *= scaleFloat;
        }
        model.transform.localScale = s;
        model.transform.localEulerAngles = ParseVector(rotation, Vector3.zero);
    }

    public void PlayBossAnimation(WorldLandObj land, AnimationEnum state, string anim, string effect, string alterDispear, int changeMaterial, string material)
    {
        if (model == null)
        {
            return;
        }
        model.SetActive(true);
        Animator animator = model.GetComponentInChildren<Animator>();
        if (animator != null && !string.IsNullOrEmpty(anim) && anim != "0")
        {
            // Layer 0 from normalised time 0, so a repeated call restarts the clip.
            animator.Play(anim, 0, 0f);
        }
        if (!string.IsNullOrEmpty(effect) && effect != "0")
        {
            GameObject effectPrefab = GameAssetCache.LoadPrefab(effect, false, true, true) as GameObject;
            if (effectPrefab != null)
            {
                // The effect goes under the land object rather than the model, so hiding the model
                // leaves it visible; every call adds a new copy.
                NGUITools.AddChild(land != null ? land.gameObject : gameObject, effectPrefab);
            }
        }
        if (changeMaterial > 0 && !string.IsNullOrEmpty(material))
        {
            Material mat = GameAssetCache.LoadMaterial(material);
            Renderer renderer = model.GetComponentInChildren<Renderer>();
            if (mat != null && renderer != null)
            {
                // Only the first renderer found under the model gets the material.
                renderer.sharedMaterial = mat;
            }
        }
        if (!string.IsNullOrEmpty(alterDispear) && alterDispear != "0")
        {
            // Runs last, so the clip and effect are started before the model hides.
            model.SetActive(false);
        }
    }

    private static Vector3 ParseVector(string text, Vector3 fallback)
    {
        if (string.IsNullOrEmpty(text) || text == "0")
        {
            return fallback;
        }
        string[] parts = text.Split(',');
        float x, y, z;
        // "1,2" falls back, while parts after the third are ignored.
        if (parts.Length < 3 || !float.TryParse(parts[0], out x) || !float.TryParse(parts[1], out y) || !float.TryParse(parts[2], out z))
        {
            return fallback;
        }
        return new Vector3(x, y, z);
    }
}
