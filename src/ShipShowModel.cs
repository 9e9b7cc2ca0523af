/*
 * Shows a ship model by resource id under this object. Init creates the resource manager on its
 * first call, swaps the resource when a later call passes a different id, and moves the whole
 * hierarchy to the MyUI3D layer. The rotation setters forward to that manager and do nothing
 * before Init has run.
 */
using UnityEngine;

public class ShipShowModel : MonoBehaviour
{
    private ResourceMgr _shipResMgr;
    public string ResId;

    public void Init(string resId, int show = 1)
    {
        ResId = resId ;
        if (_shipResMgr == null)
        {
            // resId must be a numeric string, otherwise int.Parse throws.
            _shipResMgr = ResourceAddMgr.AddRes(gameObject, int.Parse(resId), 0, show);
            
        }
        // Right after creation the ids match, so SetRes runs only when a later call passes a new
        // id.
        if (_shipResMgr != null && _shipResMgr.ResId != int.Parse(resId) )
        {
            _shipResMgr.SetRes(int.Parse(resId), 0, show, EResourceState.E_Normal);
        }
        ChangeLayer(transform, "MyUI3D");
    }
    private void ChangeLayer(Transform trans, string targetLayer)
    {
        // NameToLayer returns -1 for an undefined layer, and then nothing is changed; otherwise
        // the layer is applied recursively to every descendant.
        if (LayerMask.NameToLayer(targetLayer) == -1) { return; }
        trans.gameObject.layer = LayerMask.NameToLayer(targetLayer);
        foreach (Transform child in trans)
        {
            ChangeLayer(child, targetLayer);
        };
    }

    public void SetRotation(Vector3 angle)
    {
        if (_shipResMgr != null)
        {
            _shipResMgr.SetResItemRotation(angle);
        }

    }

    public void SetCanRotation(bool value)
    {
        if (_shipResMgr != null)
        {
            _shipResMgr.SetCanRotation(value);
        }
    }

}
