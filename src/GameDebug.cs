/*
 * Wraps Unity logging behind GamePlayerConfig switches: messages print only when MyDebug is 1. Log
 * and LogError also filter by a debugger id and prefix the text with that id and a label that
 * defaults to "MyDebug = ". The shorter overloads just fill in the default label and id 0.
 */
using UnityEngine;

public class GameDebug
{
    private static readonly string DEFAULT_TISHI = "MyDebug = ";
    /// <summary>
    /// Never assigned, so it is 0; a configured DebuggerId of 0 lets every id through.
    /// </summary>
    private static readonly int DEFAULT_DEBUGGER_NAME;

    public static void Log(object msg)
    {
        GameDebug.Log(msg, GameDebug.DEFAULT_TISHI, GameDebug.DEFAULT_DEBUGGER_NAME);
    }

    public static void Log(object msg, int debuggerId)
    {
        GameDebug.Log(msg, GameDebug.DEFAULT_TISHI, debuggerId);
    }

    public static void Log(object msg, string Tishi)
    {
        GameDebug.Log(msg, Tishi, GameDebug.DEFAULT_DEBUGGER_NAME);
    }

    public static void Log(object msg, string Tishi, int debuggerId)
    {
        // Example: with DebuggerId set to 3, Log(msg, 3) prints "3 ： MyDebug = msg", while
        // Log(msg) uses id 0 and prints nothing.
        if (GamePlayerConfig.MyDebug == 1 && (debuggerId == GamePlayerConfig.DebuggerId || GamePlayerConfig.DebuggerId == GameDebug.DEFAULT_DEBUGGER_NAME))
        {
            UnityEngine.Debug.Log(debuggerId + " ： " + Tishi + msg);
        }
    }

    public static void LogError(object msg)
    {
        GameDebug.LogError(msg, GameDebug.DEFAULT_TISHI, GameDebug.DEFAULT_DEBUGGER_NAME);
    }

    public static void LogError(object msg, int debuggerId)
    {
        GameDebug.LogError(msg, GameDebug.DEFAULT_TISHI, debuggerId);
    }

    public static void LogError(object msg, string Tishi)
    {
        GameDebug.LogError(msg, Tishi, GameDebug.DEFAULT_DEBUGGER_NAME);
    }

    public static void LogError(object msg, string Tishi, int debuggerId)
    {
        if (GamePlayerConfig.MyDebug == 1 && (debuggerId == GamePlayerConfig.DebuggerId || GamePlayerConfig.DebuggerId == GameDebug.DEFAULT_DEBUGGER_NAME))
        {
            UnityEngine.Debug.LogError(debuggerId + " ： " + Tishi + msg);
        }
    }

    public static void LogWarning(object msg)
    {
        // Warnings skip the id filter and the prefix.
        if (GamePlayerConfig.MyDebug == 1)
        {
            UnityEngine.Debug.LogWarning(msg);
        }
    }
}
