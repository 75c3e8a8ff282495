// The stand-in is one global scene, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
