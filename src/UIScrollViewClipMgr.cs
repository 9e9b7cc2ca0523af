/*
 * Keeps clipping in step with the enclosing NGUI scroll view for renderers below this object that
 * use the ship MatCap UI shader. Every 0.05 seconds of real time it turns the panel's clip region
 * into corner coordinates, scales and offsets them by the UI root, and writes the result to each
 * matching material's _clipRange.
 */
using UnityEngine;

public class UIScrollViewClipMgr : MonoBehaviour
{
    private UIScrollView SV;
    private float RootScale;
    private Vector4 clip;
    private GameObject root;
    private float nextRendererTime;
    private float delatTime = 0.05f;
    void Start()
    {
        // Needs UIMainMgr's Start to have run first. The root scale is read only once, here.
        root = UIMainMgr.Instance._UIRoot;
        RootScale = root.gameObject.transform.localScale.x;
        if (SV == null)
            SV = NGUITools.FindInParents<UIScrollView>(gameObject);
    }
    private void LateUpdate()
    {
        if (Time.realtimeSinceStartup > nextRendererTime)
        {
            nextRendererTime = delatTime + Time.realtimeSinceStartup;
            if (!SV) return;
            if (!SV.panel.hasClipping) return;
            // finalClipRegion holds the center in x,y and the size in z,w, and this converts it to
            // min and max corners. Example: (0,0,400,300) becomes (-200,-150,200,150), and with a
            // root scale of 0.0025 and no offset the clip is (-0.5,-0.375,0.5,0.375).
            Vector4 v = new Vector4(SV.panel.finalClipRegion.x - SV.panel.finalClipRegion.z / 2,
                                     SV.panel.finalClipRegion.y - SV.panel.finalClipRegion.w / 2,
                                     SV.panel.finalClipRegion.x + SV.panel.finalClipRegion.z / 2,
                                     SV.panel.finalClipRegion.y + SV.panel.finalClipRegion.w / 2);
            Vector3 v1 = SV.transform.position - (root == null ? Vector3.zero : root.transform.position);
            clip = new Vector4(v1.x + v.x * RootScale,
                                  v1.y + v.y * RootScale,
                                  v1.x + v.z * RootScale,
                                  v1.y + v.w * RootScale);
            Renderer[] rs = GetComponentsInChildren<Renderer>();
            if (rs != null)
            {
                for (int i = 0; i < rs.Length; i++)
                {
                    // Renderer.materials returns per-renderer material instances, and the vector
                    // is written only when it has changed.
                    Material[] ms = rs[i].materials;
                    for (int j = 0; j < ms.Length; j++)
                    {
                        // Materials with any other shader are skipped, and the pass goes on to
                        // the remaining materials and renderers.
                        if (ms[j].shader.name != "FastShader/ShipMatCap_UI")
                            continue;

                        if (ms[j].GetVector("_clipRange") != clip)
                            ms[j].SetVector("_clipRange", clip);
                    }
                }
            }
        }
    }


}
