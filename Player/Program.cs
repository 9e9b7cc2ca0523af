// The start: does Unity's part. It creates the start scene's root objects with the game's start
// components, "Global" (Global, the share SDK, the SDK bridge), "LoginMain" (the login screen) and the UI
// camera (a blank placeholder on layer MyUI, as the scene's NGUI root holds it), their scene references as blank
// placeholders (StandInScene), and runs the engine stand-in's player loop. Global outlives the scene
// (DontDestroyOnLoad): a new load of the start scene ("Login", as the relogin loads it) makes the others again.
// Usage: Player [frames] (0 = until Quit).
using UnityEngine;

public static class Program
{
	public const string START_SCENE = "Login";

	public static void Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 0;
		CreateStartScene();
		StandInPlayer.Run(frames);
	}

	// each root comes alive (Awake, OnEnable) once whole, as after the scene's load
	public static void CreateStartScene()
	{
		StandInScene.CreateRoot("Global", 2, typeof(Global), typeof(AssetBundleLoadMgr), typeof(cn.sharesdk.unity3d.ShareSDK), typeof(SpecialWarShips_SDK)).SetActive(true);
		StandInScene.Contents[START_SCENE] = CreateLoginScene;
		CreateLoginScene();
	}

	// the start scene's objects but Global: the UI camera and the login screen
	static void CreateLoginScene()
	{
		int layer = LayerMask.NameToLayer("MyUI");
		GameObject root = new GameObject("UI Root");
		root.layer = layer;
		GameObject camera = new GameObject("Camera");
		camera.layer = layer;
		camera.transform.SetParent(root.transform, false);
		camera.AddComponent<Camera>().cullingMask = 1 << layer;
		camera.AddComponent<UICamera>();

		GameObject login = StandInScene.CreateRoot("LoginMain", 2, typeof(LoginMain));
		LoginMain main = login.GetComponent<LoginMain>();
		// what the scene puts on two of its plain objects: the background's fade, whose end starts the login
		// (Global.Start, LoginMain.InitGameLoginMain), and the login's own loading screen (LoginMain.Loading)
		main.BgSpr.AddComponent<TweenColor>();
		LoadingUI loading = main.LoginLoadingUI.AddComponent<LoadingUI>();
		loading.IsLoginLoading = true;
		StandInScene.FillReferences(loading, 1);
		login.SetActive(true);
	}
}
