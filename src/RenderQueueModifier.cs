/*
 * Keeps the renderers under this object drawn just in front of or behind an NGUI widget. Each
 * LateUpdate it copies the widget's draw call render queue, plus or minus one, into their
 * materials. Initial must run again whenever child renderers are added.
 */
using UnityEngine;

public class RenderQueueModifier : MonoBehaviour {

    public UIWidget m_target = null;
    public RenderType m_type = RenderType.FRONT;

    public enum RenderType
    {
        FRONT       = 0,       //作用在前面
        BACK        = 1,        //作用在后面
    }

    Renderer[] _renderers = null;
    /// <summary>
    /// Queue last applied. Resetting it to 0 forces the next LateUpdate to write the queue again.
    /// </summary>
    int _lastQueue = 0;
    
    void Awake()
    {
        Initial();
    }

    /// <summary>
    /// Clears the applied queue and re-collects the child renderers. SetChild in the teleport panel
    /// calls it after adding a boss model.
    /// </summary>
    [ContextMenu("Initial")]
    public void Initial()
    {
        _lastQueue = 0;
        _renderers = gameObject.GetComponentsInChildren<Renderer>();
    }

	// Update is called once per frame
	void LateUpdate () 
    {
        if (m_target==null || m_target.drawCall == null || _renderers == null)
        {
            return;
        }
        int targetQueue = m_target.drawCall.renderQueue;
        // Example: a draw call at 3000 gives 3001 for FRONT and 2999 for BACK.
        targetQueue += (m_type == RenderType.FRONT) ? 1 : -1;
        if (_lastQueue != targetQueue)
        {
            _lastQueue = targetQueue;
            if (_renderers != null)
            {
                foreach (Renderer r in _renderers)
                {
                    if (r.sharedMaterials != null)
                    {
                        // Materials are written only when the target queue changes.
                        for (int k = 0; k < r.materials.Length; k++)
                        {
                            if (r.materials[k].renderQueue != _lastQueue)
                                r.materials[k].renderQueue = _lastQueue;
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Forces a reapply once the object is enabled again.
    /// </summary>
    void OnDisable()
    {
        _lastQueue = 0;
    }
}
