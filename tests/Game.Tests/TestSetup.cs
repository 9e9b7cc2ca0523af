// The game keeps its state in singletons (Singleton<Game>.Instance ...), as in Unity: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// What Global's start reads first, before any test runs: the settings that point every server and HTTP address at
// this machine, so no test reaches an address the code names. Each test class (a process of its own, tests/run) starts
// from an empty player data folder, as a new install does.
internal static class TestSettings
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Load()
	{
		string playerData = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "PlayerData");
		if (System.IO.Directory.Exists(playerData))
		{
			System.IO.Directory.Delete(playerData, true);
		}
		Singleton<GameClientConfig>.Instance.Init();
	}
}
