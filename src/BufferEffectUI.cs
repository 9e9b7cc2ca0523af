/*
 * Pools NGUI child objects that show buff feedback: floating texts under GContextParent and icons
 * under GIconParent. GetFreeItem builds both kinds from prefabs cached by GetPrefab, and reuses an
 * inactive item with the same prefab name before making a new one. SetContext plays a one-shot
 * text animation, raises the texts already showing, and registers AnimationCallback so that
 * finished items are freed and dropped from _CurrAnimList. SetIcon, RemoveIcon and RemoveAllIcon
 * keep _IconList keyed by icon name, and every change except RemoveAllIcon calls IconSort to lay
 * out the active icons in a row around zero.
 */
using System.Collections.Generic;
using UnityEngine;
using Color = UnityEngine.Color;

///<summary>
///简    述：buff触发出效果UI类
///</summary>
public class BufferEffectUI : ComponentBase
{
    /// <summary>
    /// 显示文字的父物体
    /// </summary>
    public GameObject GContextParent;
    /// <summary>
    /// 显示图标的父物体
    /// </summary>
    public GameObject GIconParent;
    /// <summary>
    /// 文本间隔
    /// </summary>
    float _Padding = 6.0f;
    /// <summary>
    /// 文本高度
    /// </summary>
    float _Height = 25.0f;
    /// <summary>
    /// 动画列表
    /// </summary>
    List<BufferEffectUIItem> _AnimList;
    /// <summary>
    /// 当前类型动画列表
    /// </summary>
    List<BufferEffectUIItem> _CurrAnimList;
    /// <summary>
    /// 预制体列表
    /// </summary>
    Dictionary<string, GameObject> _PrefabList;
    /// <summary>
    /// 图标列表
    /// </summary>
    Dictionary<string, BufferEffectUIItem> _IconList;
    /// <summary>
    /// 当前图标个数
    /// </summary>
    int _CurrIconCount = 0;
    /// <summary>
    /// 当前出现文字的对象
    /// </summary>
    BufferEffectUIItem _CurrItem;

    void Start()
    {
    }

    void Update()
    {
    }
    /// <summary>
    /// 初始化其位置
    /// </summary>
    public void InitPos(Vector3 vect)
    {
        // The point is mapped by BattleSceneCtl.Pos3DToUIPos, and the result is assigned as the
        // world position of this root.
        vect = BattleSceneCtl.Pos3DToUIPos(vect);
        this.transform.position = vect;
    }
    /// <summary>
    /// 设置出现文本
    /// </summary>
    /// <param name="context">文本</param>
    /// <param name="color">颜色</param>
    /// <param name="anim">动画</param>
    /// <param name="size">文字大小</param>
    /// <param name="depth">层级</param>
    public void SetContext(string context, Color color, string anim, int size, int depth = 0)
    {
        // Empty text or animation names, and the strings "0" and "-1", mean there is nothing to
        // show, so no pooled item is taken.
        if (string.IsNullOrEmpty(anim) || string.IsNullOrEmpty(context) || context == "0" || context == "-1")
            return;

        _CurrItem = GetFreeItem(anim);
        if (_CurrItem == null)
            return;

        // A reused item may have been raised by earlier ProcessContextPos calls, so it goes back
        // to the local position recorded when it was created.
        _CurrItem.gameObject.transform.localPosition = _CurrItem.InitPos;
        _CurrItem.AnimCtrl.NoSetStruct = true;
        _CurrItem.AnimCtrl.SetLabelContext(context, color, size, depth);
        _CurrItem.AnimCtrl.IsLoop = false;
        // Stop before Play restarts a reused animation from its first frame.
        _CurrItem.AnimCtrl.Stop();
        _CurrItem.AnimCtrl.Play();

        // Only slot 0 of the callback array is set, and a one-element array is made when none
        // exists. The callback is the method named "AnimationCallback" on this gameObject, timed
        // at TotalTime so it fires when the animation ends.
        if (_CurrItem.AnimCtrl.CallbackList == null || _CurrItem.AnimCtrl.CallbackList.Length == 0)
            _CurrItem.AnimCtrl.CallbackList = new UIAnimationCallback[1];
        _CurrItem.AnimCtrl.CallbackList[0] = new UIAnimationCallback();
        _CurrItem.AnimCtrl.CallbackList[0]._CallbackFunction = "AnimationCallback";
        _CurrItem.AnimCtrl.CallbackList[0]._CallbackTarget = gameObject;
        _CurrItem.AnimCtrl.CallbackList[0]._CallbackTime = _CurrItem.AnimCtrl.TotalTime;

        _CurrItem.IsActive = true;
        // This runs before the new item is added to _CurrAnimList, so only the older texts move.
        // For example, with two texts showing, both rise by 25 and the new one stays at its
        // InitPos.
        ProcessContextPos(0);

        if (_CurrAnimList == null)
            _CurrAnimList = new List<BufferEffectUIItem>();
        _CurrAnimList.Add(_CurrItem);
    }
    /// <summary>
    /// 处理所有出现文本的位置
    /// </summary>
    /// <param name="height">文本高度</param>
    void ProcessContextPos(float height)
    {
        if(_CurrAnimList == null)
            return;

        Vector3 vect = Vector3.zero;
        for (int i = 0; i < _CurrAnimList.Count; i++)
        {
            // Destroyed or hidden objects are skipped. Each visible text rises by _Height, so a
            // text has moved 75 units after three newer texts appear.
            if (_CurrAnimList[i].gameObject == null || !_CurrAnimList[i].gameObject.activeSelf)
                continue;
            vect = _CurrAnimList[i].gameObject.transform.localPosition;
            vect.y += _Height;
            _CurrAnimList[i].gameObject.transform.localPosition = vect;
        }

    }
    /// <summary>
    /// 文字动画回调
    /// </summary>
    void AnimationCallback()
    {
        // Scans the whole pool. Any item that has an animation controller which has stopped is
        // marked free and removed from _CurrAnimList; Remove does nothing for items not in that
        // list.
        for (int i = 0; i < _AnimList.Count; i++)
        {
            if (_AnimList[i].AnimCtrl == null || _AnimList[i].AnimCtrl.isPlaying)
                continue;
            _AnimList[i].IsActive = false;
            _CurrAnimList.Remove(_AnimList[i]);
        }
    }

    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="prefabName">NGUI预制体名</param>
    /// <param name="sIconAtlas">图集</param>
    /// <param name="sIcon">图标名</param>
    /// <param name="sSize">图标大小</param>
    /// <param name="depth">层级</param>
    public void SetIcon(string prefabName, string sIconAtlas, string sIcon, string sSize, int depth = 0)
    {
        if (string.IsNullOrEmpty(prefabName))
            return;

        // An icon name already listed is only reactivated and counted again, without reloading its
        // atlas, sprite or size.
        if(_IconList != null && _IconList.ContainsKey(sIcon))
        {
            _IconList[sIcon].IsActive = true;
            _CurrIconCount++;
            IconSort();
            return;
        }

        // Passing true puts a newly created object under GIconParent instead of the text parent.
        BufferEffectUIItem item = GetFreeItem(prefabName, true);
        if (item == null)
            return;

        // The x value of the parsed size is the width kept when the item has neither a sprite nor
        // a texture.
        Vector2 vect = FString.GetVector2(sSize);
        item.Width = (int)vect.x;
        if (item.SpriteIcon != null)
        {
            item.SpriteIcon.atlas = GameAssetCache.LoadAtlas(sIconAtlas);
            // Dimensions are applied only when an atlas is given and the size is not "0" or "-1".
            // Width is then read back from the widget, so the layout uses its real size.
            if (!string.IsNullOrEmpty(sIconAtlas) && sSize != "0" && sSize != "-1")
                item.SpriteIcon.SetDimensions((int) vect.x, (int) vect.y);
            // The depth is added to the widget's current depth rather than assigned.
            item.SpriteIcon.depth += depth;
            item.Width = item.SpriteIcon.width;

            // An empty name, "0" or "-1" clears the sprite instead of naming one.
            if (string.IsNullOrEmpty(sIcon) || sIcon == "0" || sIcon == "-1")
                item.SpriteIcon.spriteName = string.Empty;
            else
                item.SpriteIcon.spriteName = sIcon;
            // Rebuilds the sprite animation's frame list after the atlas or sprite has changed.
            if (item.SpriteAnimation != null)
                item.SpriteAnimation.RebuildSpriteList();
        }
        else if (item.TextureIcon != null)
        {
            // The texture is loaded only when the current texture's name differs from the
            // requested one.
            if(item.TextureIcon.mainTexture.name != sIconAtlas)
            {
                item.TextureIcon.mainTexture = GameAssetCache.LoadTexture(sIconAtlas);
                item.TextureIcon.name = sIconAtlas;
            }
            if (!string.IsNullOrEmpty(sIconAtlas) && sSize != "0" && sSize != "-1")
                item.TextureIcon.SetDimensions((int)vect.x, (int)vect.y);
            item.TextureIcon.depth += depth;
            item.Width = item.TextureIcon.width;
        }

        item.IsActive = true;
        if (_IconList == null)
            _IconList = new Dictionary<string, BufferEffectUIItem>();
        // This is a second guard for names that were not listed when the method started.
        if(!_IconList.ContainsKey(sIcon))
            _IconList.Add(sIcon, item);
        _CurrIconCount++;
        IconSort();
    }


    /// <summary>
    /// 移除图标
    /// </summary>
    /// <param name="sIcon"></param>
    public void RemoveIcon(string sIcon)
    {
        // Names that are not listed are ignored, and the icon count is left unchanged.
        if (_IconList == null || !_IconList.ContainsKey(sIcon))
            return;
        _IconList[sIcon].IsActive = false;
        // The item stays in _AnimList with IsActive false, so GetFreeItem can hand it out again.
        _IconList.Remove(sIcon);
        _CurrIconCount--;
        IconSort();
    }
    /// <summary>
    /// 移除所有图标
    /// </summary>
    public void RemoveAllIcon()
    {
        if (_IconList == null)
            return;

        // Each icon is freed for reuse; no re-sort is needed because none remain.
        foreach(var v in _IconList)
        {
            v.Value.IsActive = false;
        }

        _IconList.Clear();
        _CurrIconCount = 0;
    }
    /// <summary>
    /// 获取一个动画
    /// </summary>
    /// <param name="prefabName">动画预制体名</param>
    /// <param name="isIcon">是否为图标</param>
    /// <returns></returns>
    BufferEffectUIItem GetFreeItem(string prefabName, bool isIcon = false)
    {
        if (string.IsNullOrEmpty(prefabName) || prefabName == "0" || prefabName == "-1")
            return null;

        BufferEffectUIItem item = null;
        if (_AnimList == null)
            _AnimList = new List<BufferEffectUIItem>();
        // The first inactive item with the same prefab name is returned. Otherwise a new child is
        // instantiated and added to the pool.
        for (int i = 0; i < _AnimList.Count; i++)
        {
            item = _AnimList[i];
            if (item.IsActive || item.Name != prefabName)
                continue;
            return item;
        }

        item = new BufferEffectUIItem();
        GameObject prefab = GetPrefab(prefabName);
        item.Name = prefabName;
        GameObject go = null;
        if (!isIcon)
            go = NGUITools.AddChild(GContextParent, prefab);
        else
            go = NGUITools.AddChild(GIconParent, prefab);
        // Each lookup fills whichever component the prefab has. SetIcon tries SpriteIcon before
        // TextureIcon.
        item.AnimCtrl = this.GetComponentInChild<UIAnimationCtrl>(go);
        item.TextureIcon = this.GetComponentInChild<UITexture>(go);
        item.SpriteIcon = this.GetComponentInChild<UISprite>(go);
        item.SpriteAnimation = this.GetComponentInChild<UISpriteAnimation>(go);
        item.gameObject = go;
        item.InitPos = go.transform.localPosition;
        _AnimList.Add(item);

        return item;
    }
    /// <summary>
    /// 获取预制体
    /// </summary>
    /// <param name="prefabName"></param>
    /// <returns></returns>
    GameObject GetPrefab(string prefabName)
    {
        // Each prefab is loaded from GameAssetCache once per name and served from the dictionary
        // after that.
        if (_PrefabList != null && _PrefabList.ContainsKey(prefabName))
            return _PrefabList[prefabName];
        if(_PrefabList == null)
            _PrefabList = new Dictionary<string, GameObject>();
        _PrefabList.Add(prefabName, GameAssetCache.LoadPrefab(prefabName) as GameObject);

        return _PrefabList[prefabName];
    }
    /// <summary>
    /// 重新排序
    /// </summary>
    void IconSort()
    {
        if (_IconList == null)
            return;
        // For example, widths 40 and 60 with padding 6 give a total of 100 and a start of -50. The
        // first icon is placed at -50, and lastWidth becomes -50+20+6=-24. The second icon then
        // adds half its width, 30, and is placed at 6.
        float totalWidth = 0;
        foreach (var v in _IconList)
        {
            if (v.Value.gameObject == null || !v.Value.IsActive)
                continue;
            totalWidth += v.Value.Width;
        }
        var lastWidth = -(totalWidth / 2);
        var i = 0;
        foreach (var v in _IconList)
        {
            if (v.Value.gameObject == null || !v.Value.IsActive)
                continue;

            if (i > 0)
                lastWidth += v.Value.Width / 2f;
            // Only x is changed; each icon keeps its own y and z.
            v.Value.gameObject.transform.localPosition = new Vector3(lastWidth, v.Value.gameObject.transform.localPosition.y, v.Value.gameObject.transform.localPosition.z);
            lastWidth += v.Value.Width / 2f + _Padding;
            i++;
        }

    }
}
