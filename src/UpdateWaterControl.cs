/*
 * Keeps a two-column, three-row grid of water tiles, spawned from a prefab under this object and
 * centred on a reference point that follows the water camera, and recycles the trailing column or
 * row to the far side as the camera moves. Start scales the tile size and runs InitWater, which
 * spawns and lays out the tiles; SetWaterPosByCamera then turns on LateUpdate. Each LateUpdate,
 * UpdateWater measures how far the reference point has moved since the last layout. Past a
 * threshold it calls UpdateWaterX and UpdateWaterY, which test the trailing tile with
 * JudgeWaterIsRefreshByCamera, move that column or row and rotate _WaterTransList so index 0 keeps
 * the lowest x or y.
 */
using UnityEngine;

public class UpdateWaterControl : MonoBehaviour {

    public string WaterPrefabPath = "GameWater/WaterWorldPrefab";

    /// <summary>相机可见宽度</summary>
    public float CamShowWidthPixel = 640;
    /// <summary>相机可见高度</summary>
    private float CamShowHeightPixel = 960;

    /// <summary>
    /// InitWater does nothing while either transform is unassigned; WaterCameraTrans must carry a
    /// Camera, whose aspect sets the visible height.
    /// </summary>
    public Transform WaterCameraTrans;
    /// <summary>
    /// Scratch transform: RefreshReferCameraPos moves it to the camera and reads the projected
    /// point back from its local position, which is then compared directly with the tiles' local
    /// positions.
    /// </summary>
    public Transform ReferCameraPosTrans;

    //水系统宽度  高度
    public float OneWaterWidth = 900;
    /// <summary>
    /// Tile size; Start multiplies both by OneWaterScale once, so 900 at scale 1.5 becomes 1350,
    /// which is also the spacing between tile centres.
    /// </summary>
    public float OneWaterHeight = 900;
    /// <summary>
    /// Also multiplies each spawned tile's local scale, so tiles grow with the enlarged spacing.
    /// </summary>
    public float OneWaterScale = 1.5F;

    /// <summary>
    /// Grid dimensions; UpdateWaterX picks columns 0 and 1 directly, so it relies on the width
    /// being 2.
    /// </summary>
    private readonly int _CreateWaterListWidth = 2;
    private readonly int _CreateWaterListHeight = 3;

    /// <summary>
    /// Indexed [column, row]; after every layout or recycle, column 0 holds the lowest x and row 0
    /// the lowest y.
    /// </summary>
    private Transform[,] _WaterTransList;

    /// <summary>
    /// _ReferCameraPos is the latest projected camera point; _ReferCameraPosOld is the point at the
    /// last layout or recycle and is the base for movement deltas.
    /// </summary>
    private Vector3 _ReferCameraPos = Vector3.zero;
    private Vector3 _CurrPos = Vector3.zero;

    private float _ScreenWidth;
    private float _ScreenHeight;

    //刷新水系统额外处理距离
    private float _AddDis = 200;

    private Vector3 _ReferCameraPosOld = Vector3.zero;
    private Camera WaterCamera;

    /// <summary>
    /// Minimum movement on an axis since the last recycle before UpdateWater tests any tiles on
    /// that axis.
    /// </summary>
    private readonly int _RefreshWaterMoveDis = 20;

    private float _DirX;
    private float _DirY;

    bool _IsInited = false;

    /// <summary>
    /// Scratch shared by UpdateWaterX and UpdateWaterY: first the tile to test, then the tile
    /// carried around during the array rotation.
    /// </summary>
    private Transform trans;

    /// <summary>
    /// 单例
    /// </summary>
    private static UpdateWaterControl _Intance;

    /// <summary>
    /// 是否更新当前相机区域
    /// </summary>
    private bool _UpdatePos = false;

    void Awake()
    {
        // The last instance to wake is the one Intance returns.
        _Intance = this;
    }

    public static UpdateWaterControl Intance
    {
        get
        {
            return _Intance;
        }
    }

    void Start()
    {
        // SetWaterPosByCamera may call Start directly before Unity does; the flag stops the tile
        // size from being scaled twice.
        if(isStart)
        {
            return;
        }
        OneWaterWidth *= OneWaterScale;
        OneWaterHeight *= OneWaterScale;
        InitWater();
        // Set even when InitWater returned early on missing references, so later calls do not
        // retry initialisation.
        isStart = true;
    }

    private bool isStart = false;
    void LateUpdate()
    {
        // Idle until SetWaterPosByCamera turns tracking on; running in LateUpdate means the
        // frame's camera movement has already happened.
        if(!_UpdatePos)
        {
            return;
        }
        UpdateWater();
    }

    /// <summary>
    /// 初始化水管理类
    /// </summary>
    private void InitWater()
    {       
        // Runs once: spawns one tile per grid cell with the prefab's depth and scale times
        // OneWaterScale, then centres the grid on the camera.
        if (_IsInited)
        {
            return;
        }
        if (WaterCameraTrans == null || ReferCameraPosTrans == null)
        {
            return;
        }

        if(WaterCamera == null)
        {
            WaterCamera = WaterCameraTrans.GetComponent<Camera>();
        }

        GameObject item = GameAssetCache.LoadPrefab(WaterPrefabPath, false) as GameObject;

        // Visible height follows the camera aspect: 640 wide at aspect 0.5625 gives about 1137.8,
        // replacing the 960 default.
        CamShowHeightPixel = CamShowWidthPixel / WaterCamera.aspect;

        GameObject o = null;

        _WaterTransList = new Transform[_CreateWaterListWidth, _CreateWaterListHeight];

        Vector3 scale = Vector3.zero;
        for (int i = 0; i < _CreateWaterListWidth; i++)
        {
            for (int j = 0; j < _CreateWaterListHeight; j++)
            {
                o = NGUITools.AddChild(gameObject, item);
                _WaterTransList[i, j] = o.transform;

                _CurrPos = o.transform.localPosition;
                // Each tile takes the prefab's own local z, keeping its depth.
                _CurrPos.z = item.transform.localPosition.z; ;
                o.transform.localPosition = _CurrPos;

                scale = o.transform.localScale;
                scale *= OneWaterScale;
                o.transform.localScale = scale;

                o.name += i + "" + j;
            }
        }

        // Lays the fresh tiles out around the current camera point and records that point as the
        // movement baseline.
        UpdateWaterPosByCamera();

        _IsInited = true;
    }

    /// <summary>
    /// 设置前进时水对应事件控制器
    /// </summary>
    public void SetWaterPosByCamera()
    {
        // The first call initialises, which includes the layout; later calls snap the whole grid
        // back around the camera. Either way per-frame tracking is enabled afterwards.
        if(!isStart)
        {
            Start();
        }
        else
        {
             UpdateWaterPosByCamera();
        }
            
        _UpdatePos = true;
    }

    /// <summary>
    /// 更新水系统
    /// </summary>
    private void UpdateWaterPosByCamera()
    {
        RefreshReferCameraPos();

        // Half the grid span: with 1350-unit tiles, 1350 across and 2025 up. Camera x 0 then gives
        // columns at -675 and 675, and camera y 0 gives rows at -1350, 0 and 1350, one tile apart.
        float totalWidth = _CreateWaterListWidth * OneWaterWidth / 2;
        float totalHeight = _CreateWaterListHeight * OneWaterHeight / 2;

        float halfWidth = OneWaterWidth / 2;
        float halfHeight = OneWaterHeight / 2;

        for (int i = 0; i < _CreateWaterListWidth; i++)
        {
            for (int j = 0; j < _CreateWaterListHeight; j++)
            {
                _CurrPos = _WaterTransList[i, j].localPosition;
                _CurrPos.x = _ReferCameraPos.x - (totalWidth) + halfWidth + (i*halfWidth)*2;
                _CurrPos.y = _ReferCameraPos.y - (totalHeight) + halfHeight + (j * halfHeight)*2;

                _WaterTransList[i, j].localPosition = _CurrPos;
            }
        }

        // Resets the baseline so UpdateWater measures movement from this layout.
        _ReferCameraPosOld = _ReferCameraPos;
    }

    /// <summary>
    /// 刷新参考相机的真实位置点
    /// </summary>
    private void RefreshReferCameraPos()
    {
        // Copies the camera's world position, then in the reference's local space slides it to z 0
        // along a line of slope √3: local (0, 100, -50) becomes (0, about 186.6, 0).
        ReferCameraPosTrans.position = WaterCameraTrans.position;
        Vector3 pos = ReferCameraPosTrans.localPosition;
        pos.y -= Mathf.Sqrt(3) * pos.z;
        pos.z = 0;
        ReferCameraPosTrans.localPosition = pos;
        _ReferCameraPos = ReferCameraPosTrans.localPosition;
    }

    /// <summary>
    /// 更新水系统
    /// </summary>
    private void UpdateWater()
    {
        RefreshReferCameraPos();

        // Movement is measured from the last layout or recycle, not from the last frame, so slow
        // drift accumulates until it crosses the threshold.
        _DirX = _ReferCameraPos.x - _ReferCameraPosOld.x;
        _DirY = _ReferCameraPos.y - _ReferCameraPosOld.y;

        bool isUpdateWaterXFlag = false;
        if (Mathf.Abs(_DirX) > _RefreshWaterMoveDis)
        {
            isUpdateWaterXFlag = UpdateWaterX(_DirX);
        }

        if (Mathf.Abs(_DirY) > _RefreshWaterMoveDis)
        {
            // Y is still tested when X recycled; the flag only records whether either axis moved
            // tiles.
            if (!isUpdateWaterXFlag)
            {
                isUpdateWaterXFlag = UpdateWaterY(_DirY);
            }
            else
            {
                UpdateWaterY(_DirY);
            }
        }

        if (isUpdateWaterXFlag)
        {
            // With no recycle the baseline stays put, so the next frame's delta still includes
            // this frame's movement.
            _ReferCameraPosOld = _ReferCameraPos;
        }
    }

    /// <summary>
    /// 更新水系统X位置
    /// </summary>
    /// <param name="xdis">相机X位置变换距离</param>
    private bool UpdateWaterX(float xdis)
    {
        // Moving right tests the left column and moving left the right one; if that column is out
        // of view it jumps one tile past the opposite column, and each row is rotated so the
        // indices stay sorted by x.
        if (xdis == 0)
        {
            return false;
        }

        //最左
        if (xdis > 0)
        {
            trans = _WaterTransList[0, 0];
        }
        else
        {
            trans = _WaterTransList[1, 0];
        }
        if (!JudgeWaterIsRefreshByCamera(_ReferCameraPos, trans, xdis, true))
        {
            return false;
        }

        int index = xdis > 0 ? 0 : 1;

        // With columns at -675 and 675 and the camera moved to x 1500: the left tile's right edge
        // 0 is below 980, so index is 0, leftTopWaterX is -675 + 1350 = 675, and the column moves
        // to 2025.
        float leftTopWaterX = _WaterTransList[0, 0].localPosition.x + ((_CreateWaterListWidth - index - 1) * OneWaterWidth);

        Vector3 pos = Vector3.zero;
        for (int i = 0; i < _CreateWaterListHeight; i++)
        {
            pos = _WaterTransList[index, i].localPosition;

            if (xdis > 0)
            {
                pos.x = leftTopWaterX + OneWaterWidth;

                _WaterTransList[index, i].localPosition = pos;


                trans = _WaterTransList[0, i];
                // Shifting each column one slot left and putting the moved tile last keeps column
                // 0 leftmost; the names are rewritten to match the new indices.
                for (int j = 1; j < _CreateWaterListWidth; j++)
                {
                    _WaterTransList[j - 1, i] = _WaterTransList[j, i];
                    _WaterTransList[j - 1, i].gameObject.name = "WaterWorld" + (j - 1) + i;
                }
                _WaterTransList[_CreateWaterListWidth - 1, i] = trans;
                _WaterTransList[_CreateWaterListWidth - 1, i].gameObject.name = "WaterWorld" + (_CreateWaterListWidth - 1) + i;
            }
            else
            {
                pos.x = leftTopWaterX - OneWaterWidth;

                _WaterTransList[index, i].localPosition = pos;

                trans = _WaterTransList[_CreateWaterListWidth - 1, i];
                // Mirror case: shift right and put the moved tile first.
                for (int j = (_CreateWaterListWidth - 1); j > 0; j--)
                {
                    _WaterTransList[j, i] = _WaterTransList[j - 1, i];
                    _WaterTransList[j, i].gameObject.name = "WaterWorld" + (j) + i;
                }
                _WaterTransList[0, i] = trans;
                _WaterTransList[0, i].gameObject.name = "WaterWorld" + "0" + i;
            }
        }

        return true;
    }

    /// <summary>
    /// 更新水系统Y位置
    /// </summary>
    /// <param name="ydis">相机Y位置变换距离</param>
    private bool UpdateWaterY(float ydis)
    {
        // Same scheme on rows: moving up tests the bottom row and moving down the top row, in both
        // cases through column 0, and that one tile decides for every column.
        if (ydis == 0)
        {
            return false;
        }

        if (ydis > 0)
        {
            trans = _WaterTransList[0, 0];
        }
        else
        {
            trans = _WaterTransList[0, _CreateWaterListHeight - 1];
        }

        if (!JudgeWaterIsRefreshByCamera(_ReferCameraPos, trans, ydis, false))
        {
            return false;
        }

        int index = ydis > 0 ? 0 : (_CreateWaterListHeight - 1);

        // Moving up with rows at -1350, 0 and 1350 gives index 0, so the base is -1350 + 2 × 1350
        // = 1350 (the top row) and the bottom row moves to 2700; moving down, the base is the
        // bottom row and the top row goes one tile below it.
        float leftTopWaterY = _WaterTransList[0, 0].localPosition.y + ((_CreateWaterListHeight - index - 1) * OneWaterHeight);

        Vector3 pos = Vector3.zero;
        for (int i = 0; i < _CreateWaterListWidth; i++)
        {
            pos = _WaterTransList[i, index].localPosition;

            if (ydis > 0)//Y轴正向移动
            {
                pos.y = leftTopWaterY + OneWaterHeight;

                _WaterTransList[i, index].localPosition = pos;

                trans = _WaterTransList[i, 0];
                // The rotation keeps row 0 at the lowest y in every column.
                for (int j = 1; j < _CreateWaterListHeight; j++)
                {
                    _WaterTransList[i, j - 1] = _WaterTransList[i, j];
                    _WaterTransList[i, j - 1].gameObject.name = "WaterWorld" + i + (j - 1);
                }
                _WaterTransList[i, _CreateWaterListHeight - 1] = trans;
                _WaterTransList[i, _CreateWaterListHeight - 1].gameObject.name = "WaterWorld" + i + (_CreateWaterListHeight - 1);
            }
            else //Y轴反向移动
            {
                pos.y = leftTopWaterY - OneWaterHeight;

                _WaterTransList[i, index].localPosition = pos;

                trans = _WaterTransList[i, _CreateWaterListHeight - 1];
                for (int j = (_CreateWaterListHeight - 1); j > 0; j--)
                {
                    _WaterTransList[i, j] = _WaterTransList[i, j - 1];
                    _WaterTransList[i, j].gameObject.name = "WaterWorld" + i + (j);
                }
                _WaterTransList[i, 0] = trans;
                _WaterTransList[i, 0].gameObject.name = "WaterWorld" + i + "0";
            }
        }

        return true;
    }


    /// <summary>
    /// 判断是否更新
    /// </summary>
    private bool JudgeWaterIsRefreshByCamera(Vector3 cameraPos,Transform trans, float dir, bool isX)
    {
        // A tile is recycled only when it lies wholly past the trailing edge of the visible span
        // plus the _AddDis margin. For x, the tile's centre ± half a width is compared with the
        // camera ± half CamShowWidthPixel ± 200; camera x 1500 gives a left limit of 980.
        if (isX)
        {
            //最左
            if (dir > 0)
            {
                float target = trans.localPosition.x + OneWaterWidth / 2;
                float cameraEdge = cameraPos.x - CamShowWidthPixel / 2 - _AddDis;
                if (target < cameraEdge)
                {
                    return true;
                }
            }

            //最右
            if (dir < 0)
            {
                float target = trans.localPosition.x - OneWaterWidth / 2;
                float cameraEdge = cameraPos.x + CamShowWidthPixel / 2 + _AddDis;
                if (target > cameraEdge)
                {
                    return true;
                }
            }


            return false;
        }

        // For y the offset from the tile centre is a full OneWaterHeight and the span uses
        // CamShowHeightPixel. Camera y 3000 with height 1137.8 gives a lower limit of about 2231;
        // a bottom tile centred at -1350 reaches 0, so it is recycled.
        if (dir > 0)
        {
            float target = trans.localPosition.y + OneWaterHeight;
            float cameraEdge = cameraPos.y - CamShowHeightPixel / 2 - _AddDis;
            if (target < cameraEdge)
            {
                return true;
            }
        }
        if (dir < 0)
        {
            float target = trans.localPosition.y - OneWaterHeight;
            float cameraEdge = cameraPos.y + CamShowHeightPixel / 2 + _AddDis;
            if (target > cameraEdge)
            {
                return true;
            }
        }

        // Zero movement matches neither branch and returns false.
        return false;
    }
}
