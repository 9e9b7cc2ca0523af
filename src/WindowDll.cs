/*
 * Declares the Comdlg32 GetOpenFileName Windows file-open dialog through P/Invoke, plus a static
 * wrapper that forwards the same argument.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class WindowDll
{
    [DllImport("Comdlg32.dll", CharSet = CharSet.Auto, SetLastError = true, ThrowOnUnmappableChar = true)]
    public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);

    public static bool GetOpenFileName1([In, Out] OpenFileName ofn)
    {
        return GetOpenFileName(ofn);
    }
}
