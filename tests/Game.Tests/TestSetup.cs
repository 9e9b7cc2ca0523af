// The game keeps its state in singletons (Singleton<Game>.Instance ...), as in Unity: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
