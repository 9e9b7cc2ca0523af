/*
 * Animates one material property from a start value to an end value across the time window
 * startTime..endTime. AddDeltaTime is fed by MatCtlManager. Awake finds the material and stores
 * its current property value as initData. AddDeltaTime advances currentTime and, once past
 * endTime, restores initData. RefreshShader converts currentTime to a 0–1 fraction and writes the
 * interpolated Float, Color, Int, Vector4 or texture offset. MatData holds the target material,
 * property name and both value sets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MatControl : MonoBehaviour
{
    public float refreshCd = 0.1f;
    public float timeScale;

    public float startTime;
    public float endTime;
    public float currentTime;

    public bool isLocalRefreshTime;
    public bool isPause = true;

    public float currentCd;
    public MatType matType;
    public MatData matData;
    private object initData;
    private Color tempColor = new Color();
    private Vector4 vector4 = new Vector4();
    private Vector2 offset = new Vector2();

    void Awake()
    {
        Material mat = GetDefaultMat();
        if (mat == null)
            return;
        Material[] mats = GetMats();
        // matData is a struct field, so SetMat changes the stored value in place; reading it
        // through a property would change only a copy.
        if (matData.GetMat() == null)
        {
            // Takes the component's own material if its name matches, or if no name is given.
            if (mat.name == matData.materialName || string.IsNullOrEmpty(matData.materialName))
                matData.SetMat(mat);
            if (matData.GetMat() == null)
            {
                if (mats == null)
                    return;
                // Otherwise searches the MeshRenderer's material array by exact name; Image and
                // RawImage have no array to search.
                for (int i = 0; i < mats.Length; i++)
                {
                    if (mats[i].name == matData.materialName)
                    {
                        matData.SetMat(mats[i]);
                        break;
                    }
                }
            }
        }
        // Saved so AddDeltaTime can restore it after the window ends; null if no material was
        // found.
        initData = GetCurrentValue();
    }

    /// 增加时间
    public void AddDeltaTime(float deltaTime)
    {
        // Before startTime, time advances unscaled and is clamped to startTime, which unpauses the
        // animation. After endTime it stays paused and initData is restored on every call. Inside
        // the window, time advances scaled by timeScale.
        if (currentTime < startTime)
        {
            currentTime += deltaTime;
            if (currentTime > startTime)
            {
                currentTime = startTime;
                isPause = false;
            }
        }
        else if (currentTime > endTime)
        {
            currentTime += deltaTime;
            isPause = true;
            SetCurrentValue(initData);
        }
        else
        {
            currentTime += deltaTime * timeScale;
            isPause = false;
        }

        // With isLocalRefreshTime set, the shader is refreshed only after more than refreshCd
        // seconds have accumulated.
        if (!isLocalRefreshTime)
        {
            RefreshShader();
        }
        else
        {
            currentCd += deltaTime;
            if (currentCd > refreshCd)
            {
                RefreshShader();
                currentCd = 0;
            }
        }
    }

    /// <summary>
    /// Returns the property value boxed as the type chosen by matType; SetCurrentValue unboxes it
    /// with the same type.
    /// </summary>
    private object GetCurrentValue()
    {
        if (matData.GetMat() == null)
            return null;
        try
        {
            switch (matData.matType)
            {
                case MatProperty.Float:
                    return matData.GetMat().GetFloat(matData.propertyName);
                case MatProperty.Color:
                    return matData.GetMat().GetColor(matData.propertyName);
                case MatProperty.Int:
                    return matData.GetMat().GetInt(matData.propertyName);
                case MatProperty.Vector4:
                    return matData.GetMat().GetVector(matData.propertyName);
                case MatProperty.Offset:
                    return matData.GetMat().GetTextureOffset(matData.propertyName);
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            GameDebug.LogError("==GetCurrentValue is error==" + e.Message);
        }
        return null;
    }

    private void SetCurrentValue(object fValue)
    {
        if (matData.GetMat() == null)
            return;
        try
        {
            switch (matData.matType)
            {
                case MatProperty.Float:
                    matData.GetMat().SetFloat(matData.propertyName, (float)fValue);
                    break;
                case MatProperty.Color:
                    matData.GetMat().SetColor(matData.propertyName, (Color)fValue);
                    break;
                case MatProperty.Int:
                    matData.GetMat().SetInt(matData.propertyName, (int)fValue);
                    break;
                case MatProperty.Vector4:
                    matData.GetMat().SetVector(matData.propertyName, (Vector4)fValue);
                    break;
                case MatProperty.Offset:
                    matData.GetMat().SetTextureOffset(matData.propertyName, (Vector2)fValue);
                    break;
            }
        }
        catch (Exception e)
        {
            GameDebug.LogError("==GetCurrentValue is error==" + e.Message);
        }
    }

    /// 刷新Shader
    public void RefreshShader()
    {
        // Skips the work with no material, an empty or reversed window, or while paused.
        if (matData.GetMat() == null)
            return;
        if (endTime <= startTime)
            return;
        if (isPause)
            return;
        // Example: startTime 1, endTime 3, currentTime 2 gives 0.5; a Float going from 0 to 10 is
        // then set to 5.
        float bili = (currentTime - startTime) / (endTime - startTime);
        // Clamping also pauses, so the boundary value is written once and later calls stop until
        // AddDeltaTime unpauses.
        if (bili < 0)
        {
            bili = 0;
            isPause = true;
        }
        else if (bili > 1)
        {
            bili = 1;
            isPause = true;
        }
        switch (matData.matType)
        {
            case MatProperty.Float:
                SetFloat(bili);
                break;
            case MatProperty.Color:
                SetColor(bili);
                break;
            case MatProperty.Int:
                SetInt(bili);
                break;
            case MatProperty.Vector4:
                SetVector4(bili);
                break;
            case MatProperty.Offset:
                SetOffset(bili);
                break;
            default:
                break;
        }
    }

    private void SetFloat(float bili)
    {
        float fvalue = (matData.endFloatValue - matData.floatValue) * bili + matData.floatValue;
        // Skips the write when the material already holds the value; Set* methods below do the
        // same.
        if (matData.GetMat().GetFloat(matData.propertyName) == fvalue)
            return;
        matData.GetMat().SetFloat(matData.propertyName, fvalue);
    }

    /// <summary>
    /// tempColor, vector4 and offset are scratch fields reused between calls.
    /// </summary>
    private void SetColor(float bili)
    {
        tempColor.r = (matData.endColor.r - matData.color.r) * bili + matData.color.r;
        tempColor.g = (matData.endColor.g - matData.color.g) * bili + matData.color.g;
        tempColor.b = (matData.endColor.b - matData.color.b) * bili + matData.color.b;
        tempColor.a = (matData.endColor.a - matData.color.a) * bili + matData.color.a;
        if (matData.GetMat().GetColor(matData.propertyName).Equals(tempColor))
            return;
        matData.GetMat().SetColor(matData.propertyName, tempColor);
    }

    private void SetInt(float bili)
    {
        // The scaled difference is truncated toward zero: intValue 0, endIntValue 5, fraction 0.5
        // gives (int)2.5 = 2.
        int i = (int)((matData.endIntValue - matData.intValue) * bili) + matData.intValue;
        if (matData.GetMat().GetInt(matData.propertyName) == i)
            return;
        matData.GetMat().SetInt(matData.propertyName, i);
    }

    private void SetVector4(float bili)
    {
        vector4.x = (matData.endVectorValue.x - matData.vectorValue.x) * bili + matData.vectorValue.x;
        vector4.y = (matData.endVectorValue.y - matData.vectorValue.y) * bili + matData.vectorValue.y;
        vector4.z = (matData.endVectorValue.z - matData.vectorValue.z) * bili + matData.vectorValue.z;
        vector4.w = (matData.endVectorValue.w - matData.vectorValue.w) * bili + matData.vectorValue.w;
        if (matData.GetMat().GetVector(matData.propertyName).Equals(vector4))
            return;
        matData.GetMat().SetVector(matData.propertyName, vector4);

    }

    private void SetOffset(float bili)
    {
        offset.x = (matData.endOffsetValue.x - matData.offsetValue.x) * bili + matData.offsetValue.x;
        offset.y = (matData.endOffsetValue.y - matData.offsetValue.y) * bili + matData.offsetValue.y;
        if (matData.GetMat().GetTextureOffset(matData.propertyName).Equals(offset))
            return;
        matData.GetMat().SetTextureOffset(matData.propertyName, offset);
    }

    /// 获取图片的材质
    private Material GetDefaultMat()
    {
        // Chooses the component by matType; returns null if that component is absent or the type
        // is unknown.
        switch (matType)
        {
            case MatType.Image:
                Image image = this.GetComponent<UnityEngine.UI.Image>();
                if (image == null)
                    return null;
                return image.material;
            case MatType.RawImage:
                RawImage rawImage = this.GetComponent<UnityEngine.UI.RawImage>();

                if (rawImage == null)
                    return null;
                return rawImage.material;
            case MatType.MeshRenderer:
                MeshRenderer meshRenderer = this.GetComponent<MeshRenderer>();
                if (meshRenderer == null)
                    return null;
                return meshRenderer.material;
            default:
                return null;
        }
    }

    /// 获取图片的材质数组
    private Material[] GetMats()
    {
        // Only MeshRenderer has a material array; Image and RawImage fall through to null.
        switch (matType)
        {
            case MatType.Image:
            case MatType.RawImage:
                break;
            case MatType.MeshRenderer:
                MeshRenderer meshRenderer = this.GetComponent<MeshRenderer>();
                if (meshRenderer == null)
                    return null;
                return meshRenderer.materials;
        }
        return null;
    }
}

[Serializable]
public struct MatData : ICloneable
{
    /// <summary>
    /// Private and unmarked, so Unity does not serialize it; it is filled at runtime in Awake.
    /// </summary>
    private Material material;

    public string materialName;//材质名字
    public MatProperty matType;//材质类型
    public string propertyName;//属性名字

    public float floatValue;//开始Float 的值
    public Color color;//开始Color的值
    public int intValue;//开始Int的值
    public Vector4 vectorValue;//开始Vector4的值
    public Vector2 offsetValue;//开始offset的值

    public float endFloatValue;//结束Float 的值
    public Color endColor;//结束Color的值
    public int endIntValue;//结束Int的值
    public Vector4 endVectorValue;//结束Vector4的值
    public Vector2 endOffsetValue;//结束的值Vector2

    public Material GetMat()
    {
        return material;
    }

    public void SetMat(Material material)
    {
        this.material = material;
    }

    /// 克隆一个被复制体
    public object Clone()
    {
        // MemberwiseClone copies every field; the copy shares the same Material reference.
        object cObj = this.MemberwiseClone();
        return cObj;
    }
}
