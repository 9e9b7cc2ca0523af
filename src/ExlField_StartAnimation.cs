/*
 * Holds the column indices of the opening-animation table, set once by the static constructor from
 * ExlDataMgr.StartAnimation. It has no reader methods of its own; the indices are meant for
 * ExlRow.GetRowField. Every index stays 0 if that table is null when the type is first used.
 */
using UnityEngine;



/// <summary>
/// 开场动画表字段
/// </summary>
public class ExlField_StartAnimation
{

    public static readonly int ID;

    public static readonly int Res;

    public static readonly int Speed;


    public static readonly int X;

    public static readonly int Y;

    public static readonly int Des;

    public static readonly int DesSpeed;

    public static readonly int Audio;

    static ExlField_StartAnimation()
    {
        ExlData StartAnimation = ExlDataMgr.StartAnimation;
        // A null table leaves all indices at 0, and the constructor does not run again.
        if (StartAnimation != null)
        {
            StartAnimation.GetFieldByName("ID", out  ID);
            StartAnimation.GetFieldByName("Res", out  Res);
            StartAnimation.GetFieldByName("Speed", out  Speed);
            StartAnimation.GetFieldByName("X", out  X);
            StartAnimation.GetFieldByName("Y", out  Y);
            StartAnimation.GetFieldByName("Des", out  Des);
            StartAnimation.GetFieldByName("DesSpeed", out  DesSpeed);
            StartAnimation.GetFieldByName("Audio", out  Audio);
        }
    }

}
