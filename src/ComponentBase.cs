/*
 * Gives NGUI views lazily fetched panel and tween components, component searches over a
 * GameObject's hierarchy, and a helper that fills a UIGrid or UITable with enough active children
 * for a list. InitUI and CloseUI are empty virtual hooks for subclasses to override. The tween
 * getters add the tween component on first use, so TweenAlphaBegin works on any object. CallDelay
 * runs an action after a delay through a coroutine on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using System;

public class ComponentBase : MonoBehaviour
{
	public long CloseTime;

	public bool CheckClose = true;
    //--添加panel

    private UIPanel _PanelUI;
    public UIPanel PanelUI
    {
        get
        {
            // The UIPanel is expected to exist on this object; unlike the tweens, it is never
            // added. Culling while dragging and staying on screen are switched on once, at first
            // access.
            if (_PanelUI == null)
            {
                _PanelUI = GetComponent<UIPanel>();
                _PanelUI.cullWhileDragging = true;
                _PanelUI.alwaysOnScreen = true;
            }
            return _PanelUI;
        }
    }

    private TweenPosition _TweenPosition;
    public TweenPosition TwnPosition
    {
        get
        {
            // An existing tween is looked up before one is added, so a tween set up in the editor
            // is reused.
            if (_TweenPosition == null)
            {
                _TweenPosition = gameObject.GetComponent<TweenPosition>();
                if (_TweenPosition == null)
                    _TweenPosition = gameObject.AddComponent<TweenPosition>();
            }
            return _TweenPosition;
        }
    }

    private TweenScale _TweenScale;
    public TweenScale TwnScale
    {
        get
        {
            if (_TweenScale == null)
            {
                _TweenScale = gameObject.GetComponent<TweenScale>();
                if (_TweenScale == null)
                    _TweenScale = gameObject.AddComponent<TweenScale>();
            }
            return _TweenScale;
        }
    }

    private TweenAlpha _TweenAlpha;
    public TweenAlpha TwnAlpha
    {
        get
        {
            if (_TweenAlpha == null)
            {
                _TweenAlpha = gameObject.GetComponent<TweenAlpha>();
                if (_TweenAlpha == null)
                    _TweenAlpha = gameObject.AddComponent<TweenAlpha>();
            }
            return _TweenAlpha;
        }
    }

    public TweenAlpha TweenAlphaBegin(float duration, float from, float to, EventDelegate onFinished = null)
    {
        // Each call rewrites the one shared TweenAlpha, so a second call restarts the fade with
        // the new values and callback. ResetToBeginning puts it at 'from' before it plays.
        TwnAlpha.from = from;
        TwnAlpha.to = to;
        TwnAlpha.duration = duration;
        TwnAlpha.SetOnFinished(onFinished);
        TwnAlpha.ResetToBeginning();
        TwnAlpha.PlayForward();
        return TwnAlpha;
    }

    /// <summary>
    ///     use self find childObject scripts;
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public T GetComponentInChild<T>(GameObject go) where T : Component
    {
        // Search order: go itself, then all direct children, then each child's subtree in turn. A
        // match one level down therefore wins over a deeper one, but below that level the first
        // child's whole subtree is searched before the second child's grandchildren. go must not
        // be null, because its transform is read once the first lookup fails.
        var componName = GetComponent<T>(go);
        if (componName != null)
        {
            return componName;
        }
        var childCount = go.transform.childCount;
        if (childCount <= 0)
        {
            return null;
        }
        Transform childTrans = null;
        for (var i = 0; i < childCount; i++)
        {
            childTrans = go.transform.GetChild(i);
            if (childTrans == null)
                continue;
            componName = GetComponent<T>(childTrans.gameObject);
            if (componName != null)
            {
                return componName;
            }
        }
        for (var i = 0; i < childCount; i++)
        {
            childTrans = go.transform.GetChild(i);
            if (childTrans == null)
                continue;
            componName = GetComponentInChild<T>(childTrans.gameObject);
            if (componName != null)
            {
                return componName;
            }
        }
        return null;
    }

    public T GetComponent<T>(GameObject go) where T : Component
    {
        // A null object returns null instead of throwing.
        if (go == null)
        {
            return null;
        }
        var componName = go.GetComponent<T>();
        return componName;
    }

    /// <summary>
    ///     获取自己以及子集所有的Select的组件
    /// </summary>
    /// <returns></returns>
    public T[] GetComponentsInChild<T>(GameObject go) where T : Component
    {
        // Uses the same order as GetComponentInChild, but collects every match instead of stopping
        // at the first.
        var tList = new List<T>();
        GetComponentsInChild<T>(go, tList);
        return tList.ToArray();
    }

    public void GetComponentsInChild<T>(GameObject go, List<T> tList) where T : Component
    {
        Transform childTrans = null;
        // This checks the component on go itself. A child already collected by the level above is
        // re-tested here, and the Contains check keeps it from being added more than once.
        var thisT = GetComponent<T>(go);
        if (thisT != null && tList.Contains(thisT) == false)
        {
            tList.Add(thisT);
        }
        var childCount = go.transform.childCount;
        if (childCount <= 0)
        {
            return;
        }
        for (var i = 0; i < childCount; i++)
        {
            childTrans = go.transform.GetChild(i);
            if (childTrans == null)
                continue;
            thisT = GetComponent<T>(childTrans.gameObject);
            if (thisT != null && tList.Contains(thisT) == false)
            {
                tList.Add(thisT);
            }
        }
        for (var i = 0; i < childCount; i++)
        {
            childTrans = go.transform.GetChild(i);
            if (childTrans == null)
                continue;
            GetComponentsInChild<T>(childTrans.gameObject, tList);
        }
    }

    /// <summary>
    ///     设置所有直接子对象的层
    /// </summary>
    public void SetGameObjectLayerInChild(Transform trans, int layer)
    {
        if (trans == null)
            return;
        // Only direct children get the layer; trans itself and deeper descendants keep their
        // layers.
        for (var i = 0; i < trans.childCount; i++)
        {
            trans.GetChild(i).gameObject.layer = layer;
        }
    }

    public virtual void InitUI(params object[] paramsList)
    {
    }

    public virtual void CloseUI()
    {
    }

    /// <summary>
    ///     克隆UIGrid、UITable内的第一个目标子元素
    /// </summary>
    /// <typeparam name="T"> 自定义脚本类型 </typeparam>
    /// <param name="self"> UIGridTable实例 </param>
    /// <param name="count"> 克隆数量 </param>
    /// <param name="target"> 目标子元素 </param>
    /// <param name="startChildIndex"> 修改克隆起始(下标索引 不包含startChildIndex) </param>
    /// <param name="ifReposition"> 是否重新分布 </param>
    /// <returns></returns>
    public static List<T> CloneInner<T>(UIWidgetContainer self, int count, GameObject target = null,
        int startChildIndex = 0, bool ifReposition = false) where T : Component
    {
        // If target has no T, the overload below receives null and falls back to the child at
        // startChildIndex as its template.
        return CloneInner<T>(self, count, target != null ? target.GetComponent<T>() : null, startChildIndex, ifReposition);
    }

    public static List<T> CloneInner<T>(UIWidgetContainer self, int count, Component target = null,
        int startChildIndex = 0, bool ifReposition = false) where T : Component
    {
        var trans = self.transform;
        Transform targetTrans = null;
        // Children before startChildIndex are never touched. With no template and no child from
        // startChildIndex on, an empty list is returned whatever count is.
        var childCount = trans.childCount - startChildIndex;
        if (target != null)
        {
            targetTrans = target.transform;
        }
        else if (childCount > 0)
        {
            targetTrans = trans.GetChild(startChildIndex);
        }
        else
        {
            return new List<T>();
        }
        var tList = new List<T>();
        var tCount = trans.childCount;
        // Worked example with 3 children and startChildIndex 0: count 5 reuses children 0..2 and
        // appends 2 clones of the template, while count 1 uses child 0 and the loop below hides
        // children 1 and 2.
        for (var i = startChildIndex; i < count + startChildIndex; i++)
        {
            Transform childTrans = null;
            if (i < tCount)
            {
                childTrans = trans.GetChild(i);
            }
            else
            {
                childTrans = Instantiate(targetTrans);
                // Setting parent keeps the world transform, so the template's local scale,
                // position and rotation are copied afterwards to match it inside the container.
                childTrans.parent = trans;
                childTrans.localScale = targetTrans.localScale;
                childTrans.localPosition = targetTrans.localPosition;
                childTrans.localRotation = targetTrans.localRotation;
            }
            childTrans.gameObject.SetActive(true);
            // A child without T gets one added, so every returned entry holds a component.
            var component = childTrans.GetComponent<T>();
            if (component == null)
            {
                component = childTrans.gameObject.AddComponent<T>();
            }
            tList.Add(component);
        }
        for (var i = count + startChildIndex; i < tCount; i++)
        {
            trans.GetChild(i).gameObject.SetActive(false);
        }
        if (self is UIGrid)
        {
            var uiGrid = self as UIGrid;
            // An enabled container is repositioned only when asked; a disabled one is enabled
            // instead.
            if (uiGrid.enabled)
            {
                if (ifReposition)
                {
                    uiGrid.Reposition();
                }
            }
            else
            {
                uiGrid.enabled = true;
            }
        }
        else if (self is UITable)
        {
            var uiTable = self as UITable;
            if (uiTable.enabled)
            {
                if (ifReposition)
                {
                    uiTable.Reposition();
                }
            }
            else
            {
                uiTable.enabled = true;
            }
        }
        return tList;
    }

    protected void CallDelay(Action action, float delayTime = 0f)
    {
        StartCoroutine(delayIenumerator(action, delayTime));
    }

    IEnumerator delayIenumerator(Action action, float delayTime = 0f)
    {
        if (action != null)
        {
            // A delay of 0 still waits one frame, because yielding any other value resumes the
            // coroutine on the next frame. A null action ends the coroutine at once.
            // WaitForSeconds follows scaled time, and the coroutine stops if this object is
            // deactivated or destroyed first.
            if (delayTime != 0f)
            {
                yield return new WaitForSeconds(delayTime);
            }
            else
            {
                yield return 1;
            }
            action();
        }
    }
}
