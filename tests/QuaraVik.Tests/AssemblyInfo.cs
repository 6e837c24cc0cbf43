using Xunit;

// The caches and the stand-in's tables are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
