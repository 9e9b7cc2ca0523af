/*
 * Shows a resource-managed 3D model in NGUI, either under a UITexture's object or under this
 * component's own object. One ResourceMgr child is created on the first SetCVModel call and
 * reused, so later calls only swap its resource id. The CreateOrRefresh entry points parse a
 * string id, then call SetCVModel, SetModelTrans and, on the texture path, SetModelDepth. That
 * order matters because the last two do nothing until the child exists.
 */
using UnityEngine;

public class CreateModelHelper : MonoBehaviour
{
    /// <summary>
    /// Model host; null until the first SetCVModel call, after which every call reuses it.
    /// </summary>
    private ResourceMgr _shipResMgr;
    /// <summary>
    /// Default scale and Euler rotation used by the CreateOrRefresh overloads that take no
    /// transform.
    /// </summary>
    private Vector3 ModelScal = new Vector3(100, 100, 100);
    private Vector3 ModelRoa = new Vector3(29, -117, 20);


    public void SetCVModel(UITexture texture, int resId)
    {
        // Hides the texture so the model is seen in its place; nothing here turns it back on.
        texture.enabled = false;
        if (_shipResMgr == null)
        {
            _shipResMgr = NGUITools.AddChild<ResourceMgr>(texture.gameObject);
        } 
        _shipResMgr.SetRes(resId, 0, 2, EResourceState.E_Normal);//0不加载特效 1加载特效
        // Searches this component's own hierarchy, not the texture's, so the new child is included
        // only when the texture sits beneath this object.
        var list = GetComponentsInChildren<Renderer>();
        if (list != null)
        {
            for (int i = 0; i < list.Length; i++)
            {
                var mas = list[i].materials;
                // The first material whose shader is not the matcap UI shader ends the whole
                // method, so later materials and renderers keep their current _clipRange.
                for (int j = 0; j < mas.Length; j++)
                {
                    //限制摇臂图更好看
                    if (mas[j].shader.name != "FastShader/ShipMatCap_UI")
                        return;
                    mas[j].SetVector("_clipRange", new Vector4(-1, -1, 1, 1));
                }
            }
        }
    }


    public void SetCVModel(int resId)
    {
        if (_shipResMgr == null)
        {
            _shipResMgr = NGUITools.AddChild<ResourceMgr>(gameObject);
        }
        _shipResMgr.SetRes(resId, 0, 2, EResourceState.E_Normal);//0不加载特效 1加载特效
        var list = GetComponentsInChildren<Renderer>();
        if (list != null)
        {
            for (int i = 0; i < list.Length; i++)
            {
                var mas = list[i].materials;
                for (int j = 0; j < mas.Length; j++)
                {
                    //限制摇臂图更好看
                    if (mas[j].shader.name != "FastShader/ShipMatCap_UI")
                        return;
                    mas[j].SetVector("_clipRange", new Vector4(-1, -1, 1, 1));
                }
            }
        }
    }

    public void SetModelTrans(Vector3 scale, Vector3 rotate)
    {
        if (_shipResMgr != null)
        {
            // Scale is local but rotation is set in world space, so a rotated parent does not
            // change the final orientation.
            _shipResMgr.transform.localScale = scale;
            _shipResMgr.transform.rotation = Quaternion.Euler(rotate);
        }
    }

    public void SetModelDepth(UIWidget widget)
    {
        if(_shipResMgr!=null&& widget!=null)
        {
            // AddMissingComponent keeps one modifier per model, so repeat calls retarget it
            // instead of stacking more.
            var modifier = NGUITools.AddMissingComponent<RenderQueueModifier>(_shipResMgr.gameObject);
            modifier.m_target = widget;
            modifier.Initial();
        }
    }

    public void CreateOrRefresh(string strResId)
    {
        CreateOrRefreshCV(strResId, ModelScal, ModelRoa);
    }

    public void CreateOrRefreshCV(string strResId, Vector3 sacle, Vector3 rotate)
    {
        int tResId;
        // A non-numeric or out-of-range id only logs an error and leaves any existing model
        // untouched.
        bool ok = int.TryParse(strResId, out tResId);
        if (ok)
        {
            SetCVModel(tResId);
            SetModelTrans(sacle, rotate);
        }
        else
        {
            GameDebug.LogError("Int.TryParse ResId Is Error " + strResId);
        }
    }



    public void CreateOrRefresh(UITexture texture,string strResId, UIWidget widget)
    {
        CreateOrRefreshCV(texture, strResId, widget, ModelScal, ModelRoa);
    }

    public void CreateOrRefreshCV(UITexture texture, string strResId, UIWidget widget, Vector3 sacle, Vector3 rotate)
    {
        int tResId;
        bool ok = int.TryParse(strResId, out tResId);
        if (ok)
        {
            SetCVModel(texture, tResId);
            SetModelTrans(sacle, rotate);
            SetModelDepth(widget);
        }
        else
        {
            GameDebug.LogError("Int.TryParse ResId Is Error " + strResId);
        }
    }
}
