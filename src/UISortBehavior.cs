/*
 * Forces one render queue value onto every material on this object and its descendants. Awake
 * collects each renderer's sharedMaterials without duplicates. Update reapplies RenderQueue
 * whenever it differs from the value last applied. Because the materials are shared, the change
 * reaches every renderer that uses them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISortBehavior : MonoBehaviour {
    public int RenderQueue;
    /// <summary>
    /// Last value applied. It starts at 0, so a RenderQueue of 0 applies nothing until the value
    /// changes.
    /// </summary>
    private int _RenderQueue;

    private List<Material> _Materials;
    private Renderer _Render;

    private void Awake() {
        SetMaterials(gameObject);
    }

    /// <summary>
    /// Visits the whole hierarchy recursively. _Render ends up holding only the last renderer
    /// found.
    /// </summary>
    private void SetMaterials(GameObject obj) {
        if (obj == null)
            return;

        if (_Materials == null)
            _Materials = new List<Material>();

        _Render = obj.GetComponent<Renderer>();
        if (_Render != null) {
            foreach (Material mat in _Render.sharedMaterials) {
                if (_Materials.Contains(mat))
                    continue;
                _Materials.Add(mat);
            }
        }

        Transform trans;
        for (int i = 0; i < obj.transform.childCount; i++) {
            trans = obj.transform.GetChild(i);
            if (trans == null)
                continue;
            SetMaterials(trans.gameObject);
        }
    }

    void Start() {

    }

    /// <summary>
    /// Rescans and reapplies on demand. The list is not cleared, so the scan only adds materials
    /// that are new since the last one.
    /// </summary>
    [ContextMenu( " ReUpdate " )]
    public void ReUpdate() {
        SetMaterials( gameObject );
        UpdateSortUIByRenderQueue();
    }

    void Update() {
        if (RenderQueue == _RenderQueue)
            return;
        UpdateSortUIByRenderQueue();
    }

    public void UpdateSortUIByRenderQueue() {
        // Stored before the null check, so a missing list does not make Update retry every frame.
        _RenderQueue = RenderQueue;
        if (_Materials == null)
            return;

        Material curMat = null;
        for (int i = 0; i < _Materials.Count; i++) {
            curMat = _Materials[i];
            if (curMat == null)
                continue;
            // The write is skipped when the material already has the value.
            if (curMat.renderQueue != RenderQueue) {
                curMat.renderQueue = RenderQueue;
            }
        }
    }
}
