using Xunit;

// The scenes share static state (singletons, PlayerPrefs, pools), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
