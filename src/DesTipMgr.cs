/*
 * Static front end that keeps one shared DesTipCtrl, created on first use from a prefab loaded
 * once and cached, then reused and reparented on each call. OnenTip shows the text tip and
 * OpenKezhiTip the kezhi panel. Both reset scale, apply localPos unless it is zero, activate the
 * tip and, when present, register a close callback with the Android back-button manager. The close
 * methods hide the tip and pop that registration only while it reports itself active.
 */
using UnityEngine;
using LitJson;

public class DesTipMgr
{
    private static DesTipCtrl _DesTipCtrl;
    private static GameObject TipPrefab;
    private static System.Action tk;
    private static System.Action tm;
    /// <summary>
    /// Vector3.zero keeps the previous position. The reposition SetDesTip queues still moves the
    /// tip next frame unless SetNotChangePosition follows.
    /// </summary>
    public static void OnenTip(string title, string des, GameObject parent, Vector3 localPos, bool haveTitle = true, bool commonColor = true)
    {

        GameObject pfb = null;
        if (_DesTipCtrl == null)
        {
            if (TipPrefab == null)
            {
                TipPrefab = GameAssetCache.LoadPrefab("Prefabs/DesTips/DesTitleTip", false, true) as GameObject;
            }

            pfb = NGUITools.AddChild(parent, TipPrefab);
            // A fresh instance takes the prefab's local position, unit scale and zero rotation.
            pfb.transform.localPosition = TipPrefab.transform.localPosition;
            pfb.transform.localScale = new Vector3(1, 1, 1);
            pfb.transform.eulerAngles = new Vector3(0, 0, 0);
            _DesTipCtrl = pfb.GetComponent<DesTipCtrl>();
        }
        else
        {
            pfb = _DesTipCtrl.gameObject;
            pfb.transform.localScale = new Vector3(1, 1, 1);
        }

        // Reparented on every call, because the reused instance may still sit under an earlier
        // parent or the one DesTipCtrl moved it to.
        _DesTipCtrl.transform.parent = parent.transform;
        _DesTipCtrl.SetDesTip(title, des, commonColor, haveTitle);

        if (localPos != Vector3.zero)
        {
            _DesTipCtrl.transform.localPosition = localPos;
        }

        if (!_DesTipCtrl.IsActiveSelf)
        {
            _DesTipCtrl.SetActive(true);
        }


        // Pairs with the PopUI in CloseTip, so the back button closes this tip.
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(pfb.GetComponent<DesTipCtrl>(), CloseTip);
        }
    }

    /// <summary>
    /// Requires a tip created by an earlier open call; with none, _DesTipCtrl is null and this
    /// throws.
    /// </summary>
    public static void SetNotChangePosition()
    {
        _DesTipCtrl.SetNotChangePosition();
    }




    public static void OpenKezhiTip(GameObject parent, Vector3 localPos)
    {

        GameObject pfb = null;
        if (_DesTipCtrl == null)
        {
            if (TipPrefab == null)
            {
                TipPrefab = GameAssetCache.LoadPrefab("Prefabs/DesTips/DesTitleTip", false, true) as GameObject;
            }

            pfb = NGUITools.AddChild(parent, TipPrefab);
            pfb.transform.localPosition = TipPrefab.transform.localPosition;
            pfb.transform.localScale = new Vector3(1, 1, 1);
            pfb.transform.localRotation = TipPrefab.transform.localRotation;
            _DesTipCtrl = pfb.GetComponent<DesTipCtrl>();
        }
        else
        {
            pfb = _DesTipCtrl.gameObject;
            pfb.transform.localScale = new Vector3(1, 1, 1);
        }

        _DesTipCtrl.transform.parent = parent.transform;
        _DesTipCtrl.SetDesTip_kezhi();

        if (localPos != Vector3.zero)
        {
            _DesTipCtrl.transform.localPosition = localPos;
        }

        if (!_DesTipCtrl.IsActiveSelf)
        {
            _DesTipCtrl.SetActive(true);
        }


        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(pfb.GetComponent<DesTipCtrl>(), CloseTip_kezhi);
        }
    }

    /// <summary>
    /// Hides the kezhi panel as well as the tip itself.
    /// </summary>
    public static void CloseTip_kezhi()
    {
        if (_DesTipCtrl != null && _DesTipCtrl.IsActiveSelf)
        {
            _DesTipCtrl.SetActive(false);
        _DesTipCtrl.kezhiPanel.SetActive(false);
            if (Game.AndroidBackBtnMgr != null)
            {
                Game.AndroidBackBtnMgr.PopUI();
            }
        }
    }


    public static void CloseTip()
    {
        // The active check makes a repeated close a no-op, so PopUI is not called twice for one
        // open.
        if (_DesTipCtrl != null && _DesTipCtrl.IsActiveSelf)
        {
            _DesTipCtrl.SetActive(false);

            if (Game.AndroidBackBtnMgr != null)
            {
                Game.AndroidBackBtnMgr.PopUI();
            }
        }
    }

}
