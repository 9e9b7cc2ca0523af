using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 读取客户端配置: Global.Start calls Init first. Each line of Resources/GameClientConfig.txt
/// reads "Class.Field=value" (the class with its namespace) and sets that static field
/// (GamePlayerConfig, GameIpConfig, GameHttpUrlConfig, the addresses SdkforWin starts with ...),
/// or "Name=value" for a named setting read through GamePlayerConfig.GetInteger; empty lines and
/// lines starting with '#' are skipped.
/// </summary>
public class GameClientConfig
{
    public const string CONFIG_PATH = "GameClientConfig";

    public void Init()
    {
        TextAsset asset = Resources.Load(CONFIG_PATH) as TextAsset;
        if (asset == null)
        {
            GameDebug.LogWarning("GameClientConfig.Init no config : " + CONFIG_PATH);
            return;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            string entry = line.Trim();
            int eq = entry.IndexOf('=');
            if (entry.Length == 0 || entry.StartsWith("#") || eq < 0)
            {
                continue;
            }
            string name = entry.Substring(0, eq).Trim();
            string value = entry.Substring(eq + 1).Trim();
            int dot = name.LastIndexOf('.');
            if (dot < 0)
            {
                GamePlayerConfig.SetValue(name, value);
                continue;
            }
            Type type = Type.GetType(name.Substring(0, dot));
            FieldInfo field = type == null ? null : type.GetField(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static);
            if (field == null)
            {
                GameDebug.LogWarning("GameClientConfig.Init unknown setting : " + entry);
                continue;
            }
            field.SetValue(null, Convert.ChangeType(value, field.FieldType));
        }
        GameDebug.Log("GameClientConfig.Init passport server : " + GameIpConfig.LocalServerIp + ":" + GameIpConfig.LocalPort + "  game server : " + GameIpConfig.LoginServerIp + ":" + GameIpConfig.LoginServerPort);
    }
}
