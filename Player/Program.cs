// The start: does Unity's part. It creates the start scene's root object with the game's start
// components (Global, the share SDK, the SDK bridge) and runs the engine stand-in's player loop. Usage: Player [frames] (0 = until Quit).
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 0;
		GameObject global = new GameObject("Global");
		global.AddComponent<Global>();
		global.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
		global.AddComponent<SpecialWarShips_SDK>();
		StandInPlayer.Run(frames);
	}
}
