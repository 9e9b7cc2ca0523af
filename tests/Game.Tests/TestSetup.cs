// The game keeps its state in singletons (Singleton<Game>.Instance ...), as in Unity: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// What Global's start reads first, before any test runs: the settings that point every server and HTTP address at
// this machine, so no test reaches an address the code names.
internal static class TestSettings
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Load()
	{
		Singleton<GameClientConfig>.Instance.Init();
	}
}
