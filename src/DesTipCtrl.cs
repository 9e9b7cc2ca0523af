/*
 * Shows a popup description tip in one of three layouts (titled, untitled, or the kezhi panel)
 * and, one frame after SetDesTip, nudges it so its widgets stay inside the camera viewport.
 * SetDesTip fills the labels, stores the shown layout object in MoveObj and raises
 * LateUpdateFrame. The next LateUpdate then runs SetNewPostion: it multiplies the scales of
 * MoveObj and its ancestors, unions the scaled widget rectangles into Xmin..Ymax, and converts the
 * corners to viewport space. If they fall outside 0..1 it moves the tip back with a 0.05 margin;
 * either way the tip is reparented under a scene object found by path.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class DesTipCtrl : ComponentBase
{
    public Camera camera;
    public UILabel LabelTitle;
    public UILabel LabelDes;
    public PlayMusic playMusic;
    public UILabel NoTitleLabelDes;

    public GameObject HaveTitleObj;
    public GameObject NoTitleObj;
    public GameObject kezhiPanel;
    private GameObject PrentObj;
    private GameObject MoveObj;

    /// <summary>
    /// Accumulated x/y scale of MoveObj and every ancestor, recomputed by SetScxy before each
    /// bounds pass; 1 means unscaled.
    /// </summary>
    private float Scy = 1;
    private float Scx = 1;
    private List<UIWidget> uiWigetList;

    public GameObject OldVecs;

    private Vector3 _oldVec = new Vector3();

    private float newWidth;
    private float newHeight;

    /// <summary>
    /// Tracks visibility only as set through SetActive below, and DesTipMgr reads it through
    /// IsActiveSelf, so hiding the GameObject any other way leaves this flag true.
    /// </summary>
    public bool _isActiveSelf = false; 
    public bool IsActiveSelf{
        get
        {
                return _isActiveSelf;
        }
    }
    void Start()
    {
        // Falls back to the NGUI camera that renders this object's layer when none was assigned in
        // the inspector.
        if (camera == null)
        {
            UICamera uiCam = UICamera.FindCameraForLayer(this.gameObject.layer);
            camera = uiCam.GetComponent<Camera>();
        }
    }

    private char[] splits = new char[] { '&' };


    /// <summary>
    /// CommonColor only matters in the untitled branch. The tip sound plays only while the
    /// background music state is On.
    /// </summary>
    public void SetDesTip(string title, string des, bool CommonColor = true, bool haveTitle = true)
    {
        if (BackSoundMgr.Instance.MusicState == (int)BackSoundMgr.State.On)
        {
            playMusic.Play();
        }

        NGUIText.Alignment _alignModle = NGUIText.Alignment.Center;
        // Queues the one-shot reposition for the next LateUpdate; DesTipMgr.SetNotChangePosition
        // can cancel it if called after this method.
        LateUpdateFrame = true;
        kezhiPanel.SetActive(false);
        string[] des_temp = des.Split(splits);

        bool isMultiLayout = false;

        if (haveTitle)
        {
            HaveTitleObj.SetActive(true);
            NoTitleObj.SetActive(false);

            if (LabelDes != null)
            {
                LabelDes.alignment = _alignModle;
                LabelTitle.text = title;
                LabelDes.text = des;
            }


            // MoveObj is the object whose widgets SetNewPostion measures, so it has to follow the
            // layout just shown.
            if(HaveTitleObj.activeSelf)
            {
                MoveObj = HaveTitleObj;
            }

        }
        else
        {

            HaveTitleObj.SetActive(false);
            NoTitleObj.SetActive(true);
            if(NoTitleObj.activeSelf)
            {
                MoveObj = NoTitleObj;
            }
            // ResizeFreely lets the label take its natural one-line width first; above 550 it
            // switches to ResizeHeight at width 550, so a 900-wide line wraps into a 550-wide,
            // taller block.
            NoTitleLabelDes.overflowMethod = UILabel.Overflow.ResizeFreely;

            if (NoTitleLabelDes != null)
            {
                NoTitleLabelDes.alignment = _alignModle;
                NoTitleLabelDes.text = des;
            }



            if (NoTitleLabelDes.localSize.x > 550)
            {
                NoTitleLabelDes.alignment = _alignModle;
                NoTitleLabelDes.overflowMethod = UILabel.Overflow.ResizeHeight;
                NoTitleLabelDes.width = 550;
                NoTitleLabelDes.MakePixelPerfect();
            }
            NoTitleLabelDes.color = Color.white;
            if (!CommonColor) 
            {
                LabelDes.color = Color.white;
            }
         
        }
 
    }

    /// <summary>
    /// Shows only the kezhi panel; this call neither queues a reposition nor changes MoveObj.
    /// </summary>
    public void SetDesTip_kezhi()
    {
        if (BackSoundMgr.Instance.MusicState == (int)BackSoundMgr.State.On)
        {
            playMusic.Play();
        }

        kezhiPanel.SetActive(true);
        NoTitleObj.SetActive(false);
        HaveTitleObj.SetActive(false);
    }

    public void SetNotChangePosition()
    {
        LateUpdateFrame = false;
    }

    /// <summary>
    /// Order matters: scales must exist before widget sizes are scaled, and bounds must exist
    /// before CutScreenLift reads them. MoveObj must already be set by SetDesTip.
    /// </summary>
    public void SetNewPostion()
    {
        if (camera == null)
        {
            UICamera uiCam = UICamera.FindCameraForLayer(this.gameObject.layer);
            camera = uiCam.GetComponent<Camera>();
        }

        string parentName = "UI Root/UICamera/WorldMainUIObj/AnchorCenterCity";
        PrentObj = GameObject.Find(parentName);
        UIWidget[] uiUIWidgets = MoveObj.GetComponentsInChildren<UIWidget>();
        // GetComponentsInParent includes MoveObj's own Transform, so its own scale is part of the
        // product.
        Transform[] scxy = MoveObj.GetComponentsInParent<Transform>();


        SetScxy(scxy);
        SetRectPiont(uiUIWidgets);
        CutScreenLift();


    }
    /// <summary>
    /// 计算所有父对象的累计缩放
    /// </summary>
    void SetScxy(Transform[] scxy) 
    {
        // Reset to 1 so repeated passes don't compound; ancestor scales 2 and 0.5 give 1.
        Scx = 1;
        Scy = 1;
        int scxy_length = scxy.Length;


        if (scxy != null && scxy_length > 0)
        {
            for (int i = 0; i < scxy_length; i++)
            {
                Scx *= scxy[i].localScale.x;
                Scy *= scxy[i].localScale.y;
            }
        }
    }


    float Xmin;
    float Xmax;
    float Ymin;
    float Ymax;

    /// <summary>
    /// 设置整个父类对象的边界（使子对象不超出父对象的边界）。
    /// </summary>
    void SetRectPiont(UIWidget[] uiUIWidgets) 
    {
        // The first widget seeds the bounds and each later one only widens them. A 100-wide widget
        // with local scale 1, Scx 0.5 and world center x 0 spans -25..25.
        for (int i = 0; i < uiUIWidgets.Length; i++)
        {
            float width=uiUIWidgets[i].width * uiUIWidgets[i].GetComponent<Transform>().localScale.x*Scx;
            float height = uiUIWidgets[i].height * uiUIWidgets[i].GetComponent<Transform>().localScale.y*Scy;
            float posX = uiUIWidgets[i].worldCenter.x;
            float posY = uiUIWidgets[i].worldCenter.y;

            if (i == 0)
            {
                Xmax = posX + width / 2;
                Xmin = posX - width / 2;
                Ymax = posY + height / 2;
                Ymin = posY - height / 2;
            }
            else 
            {
                Xmax = Xmax >posX+ width / 2 ? Xmax : posX + width / 2;
                Xmin = Xmin < posX - width / 2  ? Xmin : posX - width / 2;
                Ymax = Ymax >  posY + height /2 ? Ymax : posY + height / 2;
                Ymin = Ymin < posY - height / 2 ? Ymin : posY - height / 2;
            }
            Vector3 minVec = camera.WorldToViewportPoint(new Vector3(Xmin, Ymax, 0));
        }



    }

    public void CloseTip()
    {
        DesTipMgr.CloseTip();
    }
    public void SetActive(bool isActive)
    {
        this.gameObject.SetActive(isActive);
        _isActiveSelf = isActive;
    }

    /// <summary>
    /// Passes the top-right and bottom-left corners, in viewport space, on to CutScreenRight.
    /// </summary>
    void CutScreenLift()
    {

        Vector3 maxVec = new Vector3(Xmin, Ymax, 0);
        Vector3 Vec2 = new Vector3(Xmax, Ymax, 0);
        Vector3 minVec = new Vector3(Xmin, Ymin, 0);
        Vector3 Vec4 = new Vector3(Xmax, Ymin, 0);

        Vector3 posVec2 = camera.WorldToViewportPoint(Vec2);
        Vector3 posVec4 = camera.WorldToViewportPoint(minVec);

        CutScreenRight(posVec2, posVec4);


    }
    /// <summary>
    /// One-shot flag: checked after the frame's Update calls and cleared after use, so each
    /// SetDesTip triggers one reposition.
    /// </summary>
    bool LateUpdateFrame = false;
    void LateUpdate()
    {

        if (LateUpdateFrame)
        {
            SetNewPostion();
            LateUpdateFrame = false;
        }
    }

    /// <summary>
    /// Shifts the tip's own viewport position by the amount the bounds overshoot, plus 0.05.
    /// Top-right x 1.2 with the tip at 0.8 gives 0.8 - 0.2 - 0.05 = 0.55. The left check runs after
    /// the right one, so it wins if both overflow; the bottom check likewise wins over the top.
    /// </summary>
    void CutScreenRight(Vector3 maxVec, Vector3 minVec)
    {
        Vector3 worldVec3 = camera.WorldToViewportPoint(this.gameObject.transform.position);
        bool isChange = false;
        float newX = worldVec3.x;
        float newY = worldVec3.y;
         
        if (maxVec.x > 1)
        {
            newX = worldVec3.x - (maxVec.x- 1) - 0.05f;
            isChange = true;
        }

        if(minVec.x<0)
        {
            newX = worldVec3.x + (0 - minVec.x) + 0.05f;
            isChange = true;
         }

        if(maxVec.y>1)
        {
            newY = worldVec3.y -( maxVec.y-1) - 0.05f;
            isChange = true;
         }

       
         if (minVec.y<0)
        {
            newY = worldVec3.y + (0 - minVec.y) + 0.05f;
            isChange = true;
        }
        // Both branches reparent under PrentObj; only an overflow also moves the tip.
        if(isChange)
        {
            CorrectCoord(newX, newY);
        }
        else
        {
            this.gameObject.transform.parent = PrentObj.gameObject.transform;
            NGUITools.MarkParentAsChanged(PrentObj);
        }
        


    }
    /// <summary>
    /// Turns the viewport target back into a world point with z 0 for SetTipCoord.
    /// </summary>
    void CorrectCoord(float offsetX, float offsetY)
    {
         Vector3 newVec=new Vector3();
        newVec.x = offsetX;
        newVec.y = offsetY;
        newVec.z = 0;
        newVec = camera.ViewportToWorldPoint(newVec);
        SetTipCoord(newVec);
    }

    private void SetTipCoord(Vector3 newVec) 
    {
        // Reparenting first means the world position set afterwards is the final one;
        // MarkParentAsChanged lets NGUI widgets refresh their panel.
        this.gameObject.transform.parent = PrentObj.gameObject.transform;
        NGUITools.MarkParentAsChanged(PrentObj);
        this.gameObject.transform.position = newVec;
    }
}
