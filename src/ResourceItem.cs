/*
 * Shows one visual resource on a game object, chosen by a row id from the ResourcesDetail table.
 * The resource can be an NGUI sprite, a sprite animation or a texture, or a prefab child holding
 * particles, a textured plane, a UI animation or a 3D model. SetResource reads the row, records
 * the resource type and flags, and dispatches to the matching Set method. That method hides the
 * unused UI widgets, loads the asset and applies depth, color, size, rotation and position parsed
 * from comma-separated strings. Loaders record the requested name in _CurrAssetName and register
 * DownLoadAssetCallback, which repeats the load for the current type when an asset of that name
 * finishes downloading.
 */
using UnityEngine;

/// <summary>
/// Most behaviour branches on _ResourceType. SetResource overwrites it from the table row, so the
/// inspector value only matters until the first call that finds its row.
/// </summary>
public class ResourceItem : ComponentBase
{
    public UISprite _UIItemSprite;
    public UISpriteAnimation _UIItemAnimation;
    public UITexture _UIItemTexture;
    public ParticleScaler _ParticleScaler;

    /// <summary>
    /// Id of the row currently shown; SetResource compares against it to skip a repeat of the same
    /// id.
    /// </summary>
    private int _resDetailId = 0;

    /// <summary>
    /// Depth offset read from the row's Depth field. Sprites and textures add it to the caller's
    /// depth, SetDepth adds it to z, and plane textures above 2000 use it as a render queue.
    /// </summary>
    private int _depth = 0;

    public EResourceType _ResourceType;

    /// <summary>
    /// For plane textures, 0 selects the Unlit/Transparent Colored shader and 1 the Unlit/Additive
    /// shader; any other value leaves the material unchanged.
    /// </summary>
    private int _AllowRenderAdditive = 0;

    private OnClickEffectCallback _EffectCallBack = null;

    private int _ResId = 0;

    public bool Working;

    public bool IsPlay = false;

    public string clipName;

    private bool _IsNoLoop;

    private float _Rotation = 0f;

    private string _ParticleName;

    private ParticleSystem _ParticleSystem = null;

    private UIAnimationCtrl _UIAnimationCtrl = null;

    private MeshRenderer _Renderer = null;

    public string _PrefabName;

    /// <summary>
    /// Separator for every comma-separated field parsed by GetSize, GetColor and the position and
    /// rotation readers.
    /// </summary>
    private char[] chars = { ',' };
    private Color _OldColor = Color.black;
    /// <summary>
    /// Particle scale read from the Size field; SetScale adds its argument to this.
    /// </summary>
    private float _Scale = 1f;

    public EResourceState _ItemState;

    void Update()
    {
    }
    /// <summary>
    /// Runs each time the object becomes active, so 3D models get a new random animation start
    /// whenever they are re-enabled.
    /// </summary>
    private void OnEnable()
    {
        DoOnEnable();
    }
    #region enetity 属性
    /// <summary>
    /// Filled on first use by SetColor or ParticleClear and never refreshed, so particle systems
    /// added later under this object are not included.
    /// </summary>
    private UnityEngine.ParticleSystem[] ParticleList = null;
    private Renderer[] RenderList = null;
    private int _CurrDepth = 0;
    /// <summary>
    /// Name of the asset last requested. DownLoadAssetCallback ignores finished downloads whose
    /// name differs from it.
    /// </summary>
    private string _CurrAssetName;

    public int AllowRenderAdditive
    {
        get
        {
            return _AllowRenderAdditive;
        }
    }

    public int ResId
    {
        get
        {
            return _ResId;
        }
        set
        {
            _ResId = value;
        }
    }

    public int ResDetailId
    {
        get
        {
            return _resDetailId;
        }
        set
        {
            _resDetailId = value;
        }
    }
    public EResourceType ResourceType
    {
        get
        {
            return _ResourceType;
        }
        set
        {
            _ResourceType = value;
        }
    }

    /// <summary>
    /// Each of these getters looks the component up on this object and keeps it. While none is
    /// found, every access repeats the lookup and returns null.
    /// </summary>
    public UISprite UIItemSprite
    {
        get
        {
            if (_UIItemSprite == null)
            {
                _UIItemSprite = this.GetComponent<UISprite>();
            }
            if (_UIItemSprite != null)
            {
                return _UIItemSprite;
            }
            return null;
        }
    }

    public UISpriteAnimation UIItemAnimation
    {
        get
        {
            if (_UIItemAnimation == null)
            {
                _UIItemAnimation = this.GetComponent<UISpriteAnimation>();
            }
            if (_UIItemAnimation != null)
            {
                return _UIItemAnimation;
            }
            return null;
        }
    }

    public UITexture UIItemTexture
    {
        get
        {
            if (_UIItemTexture == null)
            {
                _UIItemTexture = this.GetComponent<UITexture>();
            }
            if (_UIItemTexture != null)
            {
                return _UIItemTexture;
            }
            return null;
        }
    }

    /// <summary>
    /// Looked up through GetComponentInChild and kept once found. The first match is kept, so a
    /// second particle prefab added later is not returned here.
    /// </summary>
    public UnityEngine.ParticleSystem ParticleMgr
    {
        get
        {
            if (_ParticleSystem == null)
            {
                _ParticleSystem = this.GetComponentInChild<ParticleSystem>(this.gameObject);
            }
            return _ParticleSystem;
        }
    }

    public UIAnimationCtrl AnimationCtrl
    {
        get
        {
            if (_UIAnimationCtrl == null)
            {
                _UIAnimationCtrl = this.GetComponentInChild<UIAnimationCtrl>(this.gameObject);
            }
            return _UIAnimationCtrl;
        }
    }
    public MeshRenderer MeshRender
    {
        get
        {
            if (_Renderer == null)
            {
                _Renderer = this.GetComponentInChild<MeshRenderer>(this.gameObject);
            }
            return _Renderer;
        }
        set { _Renderer = value; }
    }
    public ParticleScaler ParticleScale
    {
        get
        {
            if (_ParticleScaler == null)
            {
                _ParticleScaler = GetComponent<ParticleScaler>();
            }
            return _ParticleScaler;
        }
        set { _ParticleScaler = value; }
    }
    public string ParticleName
    {
        get
        {
            return _ParticleName;
        }
    }
    /// <summary>
    /// Tweens on the mesh renderer's object, used by SetIfSubmarineAircraftCarrier; they are found
    /// or added on demand and then reused.
    /// </summary>
    private TweenAlpha Ta = null;
    private TweenPosition Tp = null;
    private GameObject UnderWater = null;
    private RotationControl _RotationControl = null;

    public RotationControl RotationControl
    {
        get
        {
            if (_RotationControl == null)
            {
                _RotationControl = this.GetComponentInChild<RotationControl>(this.gameObject);
            }
            return _RotationControl;
        }
    }
    #endregion
    #region function

    /// <summary>
    /// Display mode passed to SetResource; Set3DModel loads the "Show" prefab variant when it is 2.
    /// It is stored before SetResource's early returns, so even an ignored call changes it.
    /// </summary>
    private int Show;
    /// <summary>
    /// Applies a ResourcesDetail row. A detailId below 1, or equal to the id already shown, returns
    /// at once. ResDetailId is stored before the row lookup, so if the lookup fails, a later call
    /// with the same id also returns early. state is the state the caller asks for: when the row's
    /// ResourcesState differs, the object is deactivated, and nothing here reactivates it.
    /// </summary>
    public void SetResource(int detailId, int depth, int show = 1, EResourceState state = EResourceState.E_Normal)
    {
        Show = show;
        if (detailId < 1)
        {
            return;
        }
        if (detailId == this.ResDetailId)
        {
            return;
        }
        this.ResDetailId = detailId;
        this._CurrDepth = depth;

        ExlRow row = ExlDataMgr.ResourcesDetail.GetRowById(detailId);

        if (row == null)
        {
            return;
        }

        this.ResourceType = (EResourceType)(row.GetRowField(ExlField_ResourcesDetail.ResourcesType));
        
        // int.Parse reads the field's text and throws if it is not a whole number; at that point
        // the type is already set but nothing has been drawn.
        this._AllowRenderAdditive = int.Parse(row.GetRowField(ExlField_ResourcesDetail.AllowRenderAdditive).ToString());
        this._IsNoLoop = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Loop).ToString()) == 0 ? true : false;
        this._ItemState = (EResourceState)int.Parse(row.GetRowField(ExlField_ResourcesDetail.ResourcesState).ToString());
        // Each Set method hides the UI widgets it does not use. Types without a case still get the
        // sorting layer and the state check below.
        switch (this.ResourceType)
        {
            case EResourceType.E_RES_ATLAS_SPRITE:
                SetSprite(row, depth);
                break;
            case EResourceType.E_RES_TEXTURE:
                SetTexture(row, depth);
                break;
            case EResourceType.E_RES_ANIMATION:
                SetAnimation(row, depth);
                break;
            case EResourceType.E_RES_PARTICLE_EFFECT:
                SetParticleEffect(row);
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                SetPlaneTexture(row);
                break;
            case EResourceType.E_RES_UI_ANIMATION:
                SetUIAnimation(row);
                break;
            case EResourceType.E_RES_3DModel:
                GameDebug.Log("设置航母资源");
                Set3DModel(row);
                break;
        }
        // Applied after the Set method so that renderers inside a prefab child just added are
        // included.
        this.SetRendererSortingLayerName(row.GetRowField(ExlField_ResourcesDetail.SortingLayerName).ToString());
        if (this._ItemState != state)
        {
            this.Active = false;
        }
    }

    /// <summary>
    /// Assigns the sorting layer to every Renderer found under this object. An empty name or "0"
    /// keeps the current layers.
    /// </summary>
    public void SetRendererSortingLayerName(string sortingLayerName)
    {
        if (string.IsNullOrEmpty(sortingLayerName) || sortingLayerName == "0")
        {
            return;
        }
        this.RenderList = this.GetComponentsInChild<Renderer>(this.gameObject);
        if (RenderList == null)
        {
            return;
        }
        Renderer render = null;
        for (int i = 0; i < RenderList.Length; i++)
        {
            render = RenderList[i];
            render.sortingLayerName = sortingLayerName;
        }
    }

    /// <summary>
    /// Draws a sprite from an atlas. Example: depth 10 with a row Depth of 3 gives widget depth 13.
    /// A Size of "0,0" takes the sprite's own size from the atlas. An empty Size or "0" instead
    /// yields 1,1 through GetSize, so only the two-part zero form triggers that fallback.
    /// </summary>
    public void SetSprite(ExlRow row, int depth)
    {
        if (row == null)
        {
            return;
        }
        if (this.UIItemTexture != null)
        {
            this.UIItemTexture.enabled = false;
        }
        // UIItemAnimation is dereferenced without a check, so sprite rows need a UISpriteAnimation
        // on this object.
        this.UIItemAnimation.enabled = false;
        this.UIItemSprite.atlas = LoadAtlas(row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString());
        this.UIItemSprite.spriteName = row.GetRowField(ExlField_ResourcesDetail.SpriteName).ToString();

        this._depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        this.UIItemSprite.depth = depth + this._depth;
        this.UIItemSprite.color = this.GetColor(row.GetRowField(ExlField_ResourcesDetail.SetColor).ToString());

        this.transform.localPosition = this.GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        this.transform.localRotation = this.GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());
        Vector3 setSize = this.GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());
        if (setSize.x == 0f && setSize.y == 0f && this.UIItemSprite.atlas != null)
        {
            UISpriteData spriteData = this.UIItemSprite.atlas.GetSprite(this.UIItemSprite.spriteName);
            if (spriteData != null)
            {
                setSize.x = spriteData.width;
                setSize.y = spriteData.height;
            }
        }

        // The casts truncate, so a size of 99.7 gives 99 pixels.
        this.UIItemSprite.height = (int)setSize.y;
        this.UIItemSprite.width = (int)setSize.x;
    }
    /// <summary>
    /// Sets up a frame animation. The sprite name doubles as the frame name prefix, framesPerSecond
    /// comes from the Frame field, and looping is on only when Loop is 1. Unlike SetSprite,
    /// rotation is not read and a zero size is not replaced by the sprite's size. ResetToBeginning
    /// makes every new row start from its first frame.
    /// </summary>
    public void SetAnimation(ExlRow row, int depth)
    {
        if (row == null)
        {
            return;
        }
        if (this.UIItemTexture != null)
        {
            this.UIItemTexture.enabled = false;
        }

        this.UIItemSprite.atlas = LoadAtlas(row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString());
        this.UIItemSprite.spriteName = row.GetRowField(ExlField_ResourcesDetail.SpriteName).ToString();
        this._depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        this.UIItemSprite.depth = depth + this._depth;
        this.UIItemSprite.color = this.GetColor(row.GetRowField(ExlField_ResourcesDetail.SetColor).ToString());

        this.transform.localPosition = this.GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        Vector3 setSize = this.GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());
        this.UIItemSprite.height = (int)setSize.y;
        this.UIItemSprite.width = (int)setSize.x;

        this.UIItemAnimation.framesPerSecond = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Frame).ToString());
        this.UIItemAnimation.namePrefix = row.GetRowField(ExlField_ResourcesDetail.SpriteName).ToString();
        this.UIItemAnimation.loop = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Loop).ToString()) == 1 ? true : false;
        this.UIItemAnimation.ResetToBeginning();
    }

    /// <summary>
    /// Shows a standalone texture whose name is stored in the row's Atlas field. The sprite and
    /// animation components are used without checks, so both must exist on this object. When there
    /// is no UITexture, only the transform is updated.
    /// </summary>
    public void SetTexture(ExlRow row, int depth)
    {
        if (row == null)
        {
            return;
        }
        this.UIItemSprite.enabled = false;
        this.UIItemAnimation.enabled = false;
        if (this.UIItemTexture != null)
        {
            this.UIItemTexture.mainTexture = this.LoadTexture(row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString());
            this._depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
            this.UIItemTexture.depth = depth + this._depth;
            this.UIItemTexture.color = this.GetColor(row.GetRowField(ExlField_ResourcesDetail.SetColor).ToString());
        }


        this.transform.localPosition = this.GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        this.transform.localRotation = this.GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());
        Vector3 setSize = this.GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());

        if (this.UIItemTexture != null)
        {
            // A size of 0,0 falls back to the loaded texture's own dimensions. This applies
            // only when mainTexture is non-null at this point.
            if (setSize.x == 0f && setSize.y == 0f && this.UIItemTexture.mainTexture != null)
            {
                setSize.x = this.UIItemTexture.mainTexture.width;
                setSize.y = this.UIItemTexture.mainTexture.height;
            }
            this.UIItemTexture.height = (int)setSize.y;
            this.UIItemTexture.width = (int)setSize.x;
        }
    }
    /// <summary>
    /// Instantiates a particle prefab named by the Atlas field as a child, then positions, scales,
    /// rotates and restarts it. The prefab load passes no download callback, but _CurrAssetName is
    /// still set, so a callback registered elsewhere under this name reruns this method. If no
    /// ParticleSystem is found after adding the child, setup stops with the child at the origin.
    /// </summary>
    public void SetParticleEffect(ExlRow row)
    {
        if (row == null)
        {
            return;
        }
        if (this.UIItemTexture != null)
        {
            this.UIItemTexture.enabled = false;
        }
        if (this.UIItemSprite != null)
        {
            this.UIItemSprite.enabled = false;
        }
        if (this.UIItemAnimation != null)
        {
            this.UIItemAnimation.enabled = false;
        }
        _ParticleName = row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString();
        _CurrAssetName = _ParticleName;
        GameObject prefab = GameAssetCache.LoadPrefab(_ParticleName, true, true, true) as GameObject;
        if (null == prefab)
        {
            return;
        }
        SetLayerAll(prefab, this.gameObject.layer);

        GameObject part = NGUITools.AddChild(this.gameObject, prefab);
        part.transform.localPosition = new Vector3(0, 0, 0);
        if (null == this.ParticleMgr)
        {
            return;
        }
        this._depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        // Sets z to the row depth. The localPosition assignment further down replaces the whole
        // vector, z included.
        SetDepth(0);
        // Example: Size "1.5" gives 1.5; "abc" or "-2" gives 1.
        if (!float.TryParse(row.GetRowField(ExlField_ResourcesDetail.Size).ToString(), out _Scale))
        {
            _Scale = 1f;
        }
        if (_Scale <= 0f)
        {
            _Scale = 1f;
        }
        // SetScale adds its argument to _Scale, so passing 0 applies the row scale as read. It
        // writes through the _ParticleScaler field rather than the ParticleScale property, so that
        // field must already be set.
        SetScale(0f);
        this.transform.localRotation = this.GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());

        this.transform.localPosition = this.GetLoacalPositionV3(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());

        // Stops, clears and replays so the effect starts from empty.
        ParticlePlay();
    }

    /// <summary>
    /// NGUITools.AddChild places the copy under parent. The prefab's local rotation, scale and
    /// position are then copied onto it so the child keeps the prefab's transform. Returns null for
    /// a null prefab.
    /// </summary>
    public GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (prefab == null) return null;
        GameObject go = NGUITools.AddChild(parent, prefab);
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        go.transform.localPosition = prefab.transform.localPosition;
        return go;
    }

    /// <summary>
    /// Instantiates a plane prefab and gives its MeshRenderer a material built from a texture name.
    /// Rows whose IfOldData field is 1 are skipped entirely, leaving the current widgets as they
    /// are. The name comes from SpriteName. A Hide field of 1 picks the Sprites/Default shader and
    /// turns on the tweens in SetIfSubmarineAircraftCarrier.
    /// </summary>
    public void SetPlaneTexture(ExlRow row)
    {
        if (row == null)
        {
            return;
        }
        if ((int)row.GetRowField(ExlField_ResourcesDetail.IfOldData) == 1)
        {
            return;
        }
        if (this.UIItemTexture != null)
        {
            this.UIItemTexture.enabled = false;
        }
        if (this.UIItemSprite != null)
        {
            this.UIItemSprite.enabled = false;
        }
        if (this.UIItemAnimation != null)
        {
            this.UIItemAnimation.enabled = false;
        }
        _PrefabName = row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString();
        GameObject prefab = GameAssetCache.LoadPrefab(_PrefabName, true, true, true) as GameObject;
        if (null == prefab)
        {
            return;
        }
        SetLayerAll(prefab, this.gameObject.layer);

        GameObject part = AddChild(this.gameObject, prefab);
        part.transform.localPosition = new Vector3(0, 0, 0);
        // With no MeshRenderer under this object there is nothing to texture, so the whole object
        // is hidden.
        if (MeshRender == null)
        {
            this.Active = false;
            return;
        }

        string materialName = row.GetRowField(ExlField_ResourcesDetail.SpriteName).ToString();
        bool ifGray = (int)row.GetRowField(ExlField_ResourcesDetail.Hide) == 1 ? true : false;
        // The callback matches on the material name, so a finished download of that texture
        // rebuilds the material with the same shader choice.
        _CurrAssetName = materialName;
        GameDebug.Log("============textureName : " + materialName);
        // An empty name or "-1", or a material already carrying this name, returns before size,
        // rotation, position and depth are applied.
        if (string.IsNullOrEmpty(materialName) || materialName == "-1")
        {
            return;
        }
        if (MeshRender.sharedMaterial != null && MeshRender.sharedMaterial.name == materialName)
        {
            return;
        }
        if (ifGray)
        {
            MeshRender.sharedMaterial = MaterialMgr.Instance.ObtainTextureMaterial_bw(materialName, true, "Sprites/Default", DownLoadAssetCallback);
        }
        else
        {
            if (_AllowRenderAdditive == 0)
            {
                MeshRender.sharedMaterial = MaterialMgr.Instance.ObtainTextureMaterial_bw(materialName, true, "Unlit/Transparent Colored", DownLoadAssetCallback);
            }
            else if (_AllowRenderAdditive == 1)
            {
                MeshRender.sharedMaterial = MaterialMgr.Instance.ObtainTextureMaterial_bw(materialName, true, "Unlit/Additive", DownLoadAssetCallback);
            }
        }
        SetIfSubmarineAircraftCarrier(ifGray);

        this._depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        Vector3 setSize = this.GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());
        part.transform.localScale = setSize;
        part.transform.localRotation = this.GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());
        this.transform.localPosition = this.GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        // Depths above 2000 become a render queue. Example: 3000 sets RenderQueue 3000 on a
        // UISortBehavior, which is added if the child has none. A depth of 50 instead moves this
        // object to z = 50 through SetDepth(0).
        if (_depth > 2000)
        {
            UISortBehavior _UISort = GetComponentInChild<UISortBehavior>(part);
            if (_UISort == null)
            {
                _UISort = part.AddComponent<UISortBehavior>();
            }
            _UISort.RenderQueue = _depth;
        }
        else
        {
            SetDepth(0);
        }
    }
    /// <summary>
    /// True adds or reuses TweenAlpha and TweenPosition on the renderer's object. It ping-pongs
    /// alpha between 1 and 0.3 and the position between the origin and 0.8 units down, taking 6
    /// seconds each way. False disables both tweens, recentres the renderer and sets its material
    /// _Color to white; MeshRender.material gives the renderer its own material instance, so the
    /// shared material is not recoloured.
    /// </summary>
    public void SetIfSubmarineAircraftCarrier(bool isSubmarineAC)
    {
        if (MeshRender == null)
        {
            return;
        }
        if (Ta == null)
        {
            Ta = this.MeshRender.gameObject.GetComponent<TweenAlpha>();
        }
        if (Tp == null)
        {
            Tp = this.MeshRender.gameObject.GetComponent<TweenPosition>();
        }
        if (isSubmarineAC)
        {
            if (Ta == null)
            {
                this.Ta = this.MeshRender.gameObject.AddComponent<TweenAlpha>();
            }
            if (Tp == null)
            {
                this.Tp = this.MeshRender.gameObject.AddComponent<TweenPosition>();
            }
            this.Ta.enabled = true;
            this.Tp.enabled = true;
            // Reset before tweening so the position tween starts from the same origin every time.
            this.MeshRender.transform.localPosition = Vector3.zero;

            this.Ta.from = 1;
            this.Ta.to = 0.3f;
            this.Tp.from = Vector3.zero;
            this.Tp.to = new Vector3(0, -0.8f, 0);
            this.Ta.duration = 6f;
            this.Tp.duration = 6f;
            this.Ta.style = UITweener.Style.PingPong;
            this.Tp.style = UITweener.Style.PingPong;
            // Resetting and then playing both tweens together keeps alpha and position in step.
            this.Ta.ResetToBeginning();
            this.Tp.ResetToBeginning();
            this.Ta.PlayForward();
            this.Tp.PlayForward();
        }
        else
        {
            this.MeshRender.transform.localPosition = Vector3.zero;
            if (Ta != null)
            {
                this.Ta.enabled = false;
            }
            if (Tp != null)
            {
                this.Tp.enabled = false;
            }
            this.MeshRender.material.SetColor("_Color", Color.white);
        }
    }

    /// <summary>
    /// Instantiates a UI animation prefab from the Atlas field. If no UIAnimationCtrl is found
    /// afterwards, the child stays at the origin with its prefab scale and rotation.
    /// </summary>
    public void SetUIAnimation(ExlRow row)
    {
        if (row == null)
        {
            return;
        }
        if (this.UIItemTexture != null)
        {
            this.UIItemTexture.enabled = false;
        }
        if (this.UIItemSprite != null)
        {
            this.UIItemSprite.enabled = false;
        }
        if (this.UIItemAnimation != null)
        {
            this.UIItemAnimation.enabled = false;
        }

        _PrefabName = row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString();
        GameObject prefab = null;
        prefab = GameAssetCache.LoadPrefab(_PrefabName, true, true, true) as GameObject;
        if (null == prefab)
        {
            return;
        }
        SetLayerAll(prefab, this.gameObject.layer);

        GameObject part = AddChild(this.gameObject, prefab);
        part.transform.localPosition = new Vector3(0, 0, 0);
        if (this.AnimationCtrl == null)
        {
            return;
        }

        this._depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        Vector3 setSize = this.GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());
        part.transform.localScale = setSize;
        part.transform.localRotation = this.GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());
        this.transform.localPosition = this.GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        SetDepth(this._depth);
    }

    /// <summary>
    /// Loads a 3D model prefab with the download callback registered, so a later download under the
    /// same name reruns this method. The child's scale and rotation and this object's position come
    /// from the row.
    /// </summary>
    private void Set3DModel(ExlRow row)
    {
        if (row == null)
        {
            return;
        }

        if (this.UIItemTexture != null)
        {
            this.UIItemTexture.enabled = false;
        }
        if (this.UIItemSprite != null)
        {
            this.UIItemSprite.enabled = false;
        }
        if (this.UIItemAnimation != null)
        {
            this.UIItemAnimation.enabled = false;
        }
        int rowId = (int)row.GetRowField(ExlField_ResourcesDetail.ID);
        _PrefabName = row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString();
        _CurrAssetName = _PrefabName;
        // A Show value of 2 loads the prefab variant whose name ends in "Show". _CurrAssetName
        // follows the variant name, so the download callback matches the variant's download.
        if (Show == 2)
        {
            _PrefabName = _PrefabName + "Show";
            _CurrAssetName = _PrefabName;
        }

        GameObject prefab = GameAssetCache.LoadPrefab(_PrefabName, true, true, true, DownLoadAssetCallback) as GameObject;
        GameDebug.Log("设置航母资源详情 _PrefabName :" + _PrefabName + ",_CurrAssetName : " + _CurrAssetName + ", prefab :" + prefab);
        if (null == prefab)
        {
            return;
        }
        SetLayerAll(prefab, this.gameObject.layer);

        GameObject part = AddChild(this.gameObject, prefab);
        // Gives the new child's animations a random start point; see RandomStartTime.
        RandomStartTime(part);

        this._depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        Vector3 setSize = this.GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());
        part.transform.localScale = setSize;

        part.transform.localEulerAngles = GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString()).eulerAngles;
        this.transform.localPosition = this.GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());

        SetDepth(this._depth);
    }

    /// <summary>
    /// Acts only when the first Animator found under prefab uses one of the two named controllers.
    /// Each clip is played at a random normalized time from Random.value, where 0.4 starts 40%
    /// through. Play looks up a state by the clip's name, so this only affects states named after
    /// their clips.
    /// </summary>
    private void RandomStartTime(GameObject prefab)
    {
        string anName1 = "GameObject 3";
        string anName2 = "GameObject 6";
        Animator ani = prefab.GetComponentInChildren<Animator>();
        if (ani != null && ani.runtimeAnimatorController != null)
        {
            if (ani.runtimeAnimatorController.name.Equals(anName1) || ani.runtimeAnimatorController.name.Equals(anName2))
            {
                for (int i = 0; i < ani.runtimeAnimatorController.animationClips.Length; i++)
                {
                    AnimationClip clip = ani.runtimeAnimatorController.animationClips[i];
                    if (clip != null)
                    {
                        float time = Random.value;
                        ani.Play(clip.name, -1, time);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the type as it stands; before SetResource runs, that is the inspector value.
    /// </summary>
    void DoOnEnable()
    {
        if (this.ResourceType == EResourceType.E_RES_3DModel)
        {
            this.RandomStartTime(this.gameObject);
        }
    }

    /// <summary>
    /// Sets the layer on every descendant of go, depth first, but not on go itself. It runs on the
    /// prefab before instantiation so that the copy's children carry this object's layer.
    /// </summary>
    public void SetLayerAll(GameObject go, int layer)
    {
        {
            int childCount = go.transform.childCount;
            Transform childTran;
            for (int i = 0; i < childCount; i++)
            {
                childTran = go.transform.GetChild(i);
                childTran.gameObject.layer = layer;
                SetLayerAll(childTran.gameObject, layer);
            }
        }
    }

    /// <summary>
    /// The 2D types are left unchanged. Particle systems get a new start color and are restarted,
    /// because startColor only affects newly emitted particles. Plane textures and 3D models tint
    /// MeshRender.material, which is a per-renderer instance.
    /// </summary>
    public void SetColor(Color color)
    {
        switch (_ResourceType)
        {
            case EResourceType.E_RES_2D_ANIMATION:
                break;
            case EResourceType.E_RES_2D_SPRITE:
                break;
            case EResourceType.E_RES_PARTICLE_EFFECT:
                if (ParticleList == null)
                {
                    ParticleList = this.GetComponentsInChild<ParticleSystem>(this.gameObject);
                }
                if (ParticleList != null)
                {
                    for (int i = 0; i < ParticleList.Length; i++)
                    {
                        ParticleList[i].startColor = color;
                        ParticleList[i].Stop();
                        ParticleList[i].Play();
                    }
                }
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                if (MeshRender == null)
                {
                    return;
                }
                this.MeshRender.material.color = color;
                break;
            case EResourceType.E_RES_3DModel:
                if (MeshRender == null)
                {
                    return;
                }
                this.MeshRender.material.color = color;
                break;

        }
    }

    /// <summary>
    /// Moves this object along z to depth plus the row's _depth, for particle and plane types only.
    /// Example: _depth 5 with depth 2 gives z = 7.
    /// </summary>
    public void SetDepth(int depth)
    {
        switch (_ResourceType)
        {
            case EResourceType.E_RES_PARTICLE_EFFECT:
                Vector3 parPos = this.transform.localPosition;
                parPos.z = depth + _depth;
                this.transform.localPosition = parPos;
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                Vector3 planePos = this.transform.localPosition;
                planePos.z = depth + _depth;
                this.transform.localPosition = planePos;
                break;
        }
    }

    /// <summary>
    /// For particles, scale is added to the row scale, so 0.5 with _Scale 1.5 gives 2. For plane
    /// textures, scale replaces this object's local scale on all three axes, so 0 collapses it.
    /// Other types ignore the call.
    /// </summary>
    public void SetScale(float scale)
    {
        switch (_ResourceType)
        {
            case EResourceType.E_RES_PARTICLE_EFFECT:
                _ParticleScaler.ParticleScale = scale + _Scale;
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                {
                    Vector3 scaleV3 = transform.localScale;
                    scaleV3.x = scale;
                    scaleV3.y = scale;
                    scaleV3.z = scale;
                    transform.localScale = scaleV3;
                }
                break;
        }
    }

    /// <summary>
    /// Sets the z rotation to rotation plus _Rotation for particles and plane textures. _Rotation
    /// is private and only set by its initializer to 0, so 45 gives 45 degrees.
    /// </summary>
    public void SetRotation(float rotation)
    {
        switch (_ResourceType)
        {
            case EResourceType.E_RES_2D_ANIMATION:
                break;
            case EResourceType.E_RES_PARTICLE_EFFECT:
                Vector3 parRot = this.transform.localEulerAngles;
                parRot.z = rotation + _Rotation;
                this.transform.localEulerAngles = parRot;
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                {
                    Vector3 rotV3 = transform.localEulerAngles;
                    rotV3.z = rotation + _Rotation;
                    transform.localEulerAngles = rotV3;
                }
                break;
        }
    }

    /// <summary>
    /// Uses the _RotationControl field rather than the RotationControl property. Nothing happens
    /// until that property has been read once and found a component.
    /// </summary>
    public void SetRotationV(Vector3 rotation)
    {
        if (this._RotationControl != null)
        {
            this._RotationControl.transform.localRotation = Quaternion.Euler(rotation);
        }
    }
    /// <summary>
    /// Parses "x,y" or "x,y,z" into a size or scale; a two-part value gets z = 1. Empty, "0" or any
    /// other part count returns (1,1,1). Example: "200,100" gives (200,100,1). float.Parse throws
    /// on a non-numeric part.
    /// </summary>
    public Vector3 GetSize(string sSize)
    {
        Vector3 size = new Vector3(1f, 1f, 1f);
        if (string.IsNullOrEmpty(sSize) || sSize == "0")
        {
            return size;
        }
        string[] szs = sSize.Split(chars);
        if (szs == null)
        {
            return size;
        }
        if (szs.Length == 2)
        {
            size.x = float.Parse(szs[0]);
            size.y = float.Parse(szs[1]);
            size.z = 1f;
        }
        else if (szs.Length == 3)
        {
            size.x = float.Parse(szs[0]);
            size.y = float.Parse(szs[1]);
            size.z = float.Parse(szs[2]);
        }
        return size;
    }

    /// <summary>
    /// Parses "r,g,b,a" on a 0 to 255 scale. Example: "255,128,0,255" gives (1, about 0.502, 0, 1).
    /// Empty, "0" or a count other than four gives white.
    /// </summary>
    public Color GetColor(string sColor)
    {
        Color becolor = Color.white;
        if (string.IsNullOrEmpty(sColor) || sColor == "0")
        {
            return becolor;
        }
        string[] szs = sColor.Split(chars);
        if (szs != null && szs.Length == 4)
        {
            becolor.r = float.Parse(szs[0]) / 255f;
            becolor.g = float.Parse(szs[1]) / 255f;
            becolor.b = float.Parse(szs[2]) / 255f;
            becolor.a = float.Parse(szs[3]) / 255f;
        }
        return becolor;
    }
    /// <summary>
    /// Parses "x,y", leaving z at 0, or "x,y,z". Empty, "0" or any other count gives the origin.
    /// </summary>
    public Vector3 GetLoacalPosition(string sLocPos)
    {
        Vector3 locaPos = Vector3.zero;
        if (string.IsNullOrEmpty(sLocPos) || sLocPos == "0")
        {
            return locaPos;
        }
        string[] pos = sLocPos.Split(chars);
        if (pos != null && pos.Length == 2)
        {
            locaPos.x = float.Parse(pos[0]);
            locaPos.y = float.Parse(pos[1]);
        }
        if (pos != null && pos.Length == 3)
        {
            locaPos.x = float.Parse(pos[0]);
            locaPos.y = float.Parse(pos[1]);
            locaPos.z = float.Parse(pos[2]);
        }
        return locaPos;
    }

    /// <summary>
    /// Parses the same way as GetLoacalPosition; the explicit z = 0 for two parts equals that
    /// method's default.
    /// </summary>
    public Vector3 GetLoacalPositionV3(string sLocPos)
    {
        Vector3 locaPos = Vector3.zero;
        if (string.IsNullOrEmpty(sLocPos) || sLocPos == "0")
        {
            return locaPos;
        }
        string[] pos = sLocPos.Split(chars);
        if (pos != null && pos.Length == 2)
        {
            locaPos.x = float.Parse(pos[0]);
            locaPos.y = float.Parse(pos[1]);
            locaPos.z = 0;
        }
        if (pos != null && pos.Length == 3)
        {
            locaPos.x = float.Parse(pos[0]);
            locaPos.y = float.Parse(pos[1]);
            locaPos.z = float.Parse(pos[2]);
        }
        return locaPos;
    }

    /// <summary>
    /// Reads Euler angles in degrees, so "0,90" gives a 90 degree turn about y. new Quaternion() is
    /// all zeros rather than identity, but eulerAngles is always assigned, so empty input still
    /// yields the identity rotation.
    /// </summary>
    public Quaternion GetLoacalRotation(string sLocRotation)
    {
        Quaternion q = new Quaternion();
        Vector3 locaRo = Vector3.zero;
        if (!string.IsNullOrEmpty(sLocRotation) && sLocRotation != "0")
        {
            string[] ro = sLocRotation.Split(chars);
            if (ro != null && ro.Length == 2)
            {
                locaRo.x = float.Parse(ro[0]);
                locaRo.y = float.Parse(ro[1]);
            }
            if (ro != null && ro.Length == 3)
            {
                locaRo.x = float.Parse(ro[0]);
                locaRo.y = float.Parse(ro[1]);
                locaRo.z = float.Parse(ro[2]);
            }
        }
        q.eulerAngles = locaRo;
        return q;
    }

    /// <summary>
    /// Records the name as _CurrAssetName before loading so the download callback recognises it.
    /// Empty or "0" returns null and leaves _CurrAssetName as it was.
    /// </summary>
    public UIAtlas LoadAtlas(string atlas)
    {
        if ((!string.IsNullOrEmpty(atlas)) && atlas != "0")
        {
            _CurrAssetName = atlas;
            return GameAssetCache.LoadAtlas(atlas, false, true, true,DownLoadAssetCallback);
        }
        return null;
    }

    /// <summary>
    /// Same as LoadAtlas for a texture: the name is recorded first and the download callback is
    /// registered.
    /// </summary>
    public Texture LoadTexture(string texture)
    {
        if ((!string.IsNullOrEmpty(texture)) && texture != "0")
        {
            _CurrAssetName = texture;
            return GameAssetCache.LoadTexture(texture, true, true, true, true,true,null,DownLoadAssetCallback);
        }
        return null;
    }

    /// <summary>
    /// Runs when a download named assetName completes. Names are compared case-insensitively with
    /// _CurrAssetName, so "Foo" matches "foo", and other names are ignored. Sprite and texture
    /// types reload just the asset, while particle, UI animation and 3D types rerun their full
    /// setup from the row at ResDetailId. Plane textures rebuild the material using the shader
    /// rules from SetPlaneTexture.
    /// </summary>
    public void DownLoadAssetCallback(string assetName)
    {
        GameDebug.Log("ResourceItem  DownLoadAssetCallback assetName: " + assetName);
        if (_CurrAssetName == null || assetName.ToLower() != _CurrAssetName.ToLower())
        {
            return;
        }
        switch (this.ResourceType)
        {
            case EResourceType.E_RES_ATLAS_SPRITE:
                this.UIItemSprite.atlas = LoadAtlas(_CurrAssetName);
                break;
            case EResourceType.E_RES_TEXTURE:
                if (this.UIItemTexture != null)
                {
                    this.UIItemTexture.mainTexture = this.LoadTexture(_CurrAssetName);
                }
                break;
            case EResourceType.E_RES_ANIMATION:
                this.UIItemSprite.atlas = LoadAtlas(_CurrAssetName);
                break;
            case EResourceType.E_RES_PARTICLE_EFFECT:
                SetParticleEffect(ExlDataMgr.ResourcesDetail.GetRowById(ResDetailId));
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                // Reads the row again for Hide, matching the choice SetPlaneTexture made for the
                // Sprites/Default shader.
                if ((int)ExlDataMgr.ResourcesDetail.GetRowById(ResDetailId).GetRowField(ExlField_ResourcesDetail.Hide) == 1)
                {
                    this.MeshRender.sharedMaterial = MaterialMgr.Instance.ObtainTextureMaterial_bw(_CurrAssetName, true, "Sprites/Default", DownLoadAssetCallback);
                }
                else if (_AllowRenderAdditive == 0)
                {
                    this.MeshRender.sharedMaterial = MaterialMgr.Instance.ObtainTextureMaterial_bw(_CurrAssetName, true, "Unlit/Transparent Colored", DownLoadAssetCallback);
                }
                else if (_AllowRenderAdditive == 1)
                {
                    this.MeshRender.sharedMaterial = MaterialMgr.Instance.ObtainTextureMaterial_bw(_CurrAssetName, true, "Unlit/Additive", DownLoadAssetCallback);
                }
                break;
            case EResourceType.E_RES_UI_ANIMATION:
                SetUIAnimation(ExlDataMgr.ResourcesDetail.GetRowById(ResDetailId));
                break;
            case EResourceType.E_RES_3DModel:
                GameDebug.Log("回调设置航母资源  ResDetailId : " + ResDetailId);
                Set3DModel(ExlDataMgr.ResourcesDetail.GetRowById(ResDetailId));
                break;

        }
    }

    /// <summary>
    /// Getting reads activeSelf. Setting a different value toggles the object. Setting the current
    /// value on a particle item instead plays or stops its particles, so Active = true on a visible
    /// effect restarts it. If no ParticleSystem is found, the child count and the first child's
    /// name are logged.
    /// </summary>
    public bool Active
    {
        get
        {
            return this.gameObject.activeSelf;
        }
        set
        {
            if (this.gameObject.activeSelf != value)
            {
                this.gameObject.SetActive(value);
            }
            else
            {
                if (this._ResourceType == EResourceType.E_RES_PARTICLE_EFFECT)
                {
                    if (this.ParticleMgr != null)
                    {
                        if (value)
                        {
                            this.ParticlePlay();
                        }
                        else
                        {
                            this.ParticleStop();
                        }
                    }
                    else
                    {
                        if (this.transform.childCount > 0)
                        {
                            GameDebug.Log("count = " + this.transform.childCount + "  " + this.transform.GetChild(0).gameObject.name);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restarts from empty: stops including children, clears live particles, then plays. Does
    /// nothing unless this is a particle item with a ParticleSystem.
    /// </summary>
    public void ParticlePlay()
    {
        if (this.ParticleMgr == null || this._ResourceType != EResourceType.E_RES_PARTICLE_EFFECT)
        {
            return;
        }
        this.ParticleMgr.Stop(true);
        ParticleClear();
        this.ParticleMgr.Play(true);
    }

    /// <summary>
    /// Clears particles on every cached system, children included.
    /// </summary>
    public void ParticleClear()
    {
        if (ParticleList == null)
        {
            ParticleList = this.GetComponentsInChild<ParticleSystem>(this.gameObject);
        }
        for (int i = 0; i < ParticleList.Length; i++)
        {
            ParticleList[i].Clear(true);
        }
    }

    /// <summary>
    /// ParticleMgr is used without a check here; the Active setter checks it before calling.
    /// </summary>
    public void ParticleStop()
    {
        if (this._ResourceType != EResourceType.E_RES_PARTICLE_EFFECT)
        {
            return;
        }

        this.ParticleMgr.Stop(true);
        ParticleClear();
    }
    /// <summary>
    /// Unloads the atlas and texture through Resources.UnloadAsset, then destroys this object
    /// immediately. The assets are read from components on the object, so they must be unloaded
    /// before it is destroyed.
    /// </summary>
    public void DestroyAll()
    {
        if (this.UIItemSprite != null)
        {
            if (this.UIItemSprite.atlas != null)
            {
                Resources.UnloadAsset(this.UIItemSprite.atlas);
            }
        }
        if (this.UIItemTexture != null)
        {
            if (this.UIItemTexture.mainTexture != null)
            {
                Resources.UnloadAsset(this.UIItemTexture.mainTexture);
            }
        }
        GameObject.DestroyImmediate(this.gameObject);
    }
    #endregion
}
