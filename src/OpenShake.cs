/*
 * Triggers a low, normal or high screen shake on this object. Each level passes its fixed asset
 * path to Shake, which uses the ScreenShake component already on the same GameObject or adds one
 * on first use.
 */
using UnityEngine;
/// <summary>
/// 震屏.
/// </summary>
public class OpenShake:MonoBehaviour
{
    public static readonly string shake_Low = "ShakeAsset/shake_zhenping_Low";
    public static readonly string shake_Normal = "ShakeAsset/shake_zhenping_Normal";
    public static readonly string shake_High = "ShakeAsset/shake_zhenping_High";
    public void ShakeLow()
    {
        Shake(shake_Low);
    }
    public void ShakeNormal()
    {
        Shake(shake_Normal);
    }
    public void ShakeHigh()
    {
        Shake(shake_High);
    }
    void Shake(string buffPath)
    {
        ScreenShake mShake = this.GetComponent<ScreenShake>();
        if( mShake == null )
        {
            mShake = gameObject.AddComponent<ScreenShake>();
        }
        if ( mShake != null )
        {
            mShake.Shake_bw( buffPath );
        }
    }

}
