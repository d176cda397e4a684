// The game keeps static state (singletons, scores, PlayerPrefs): its tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
