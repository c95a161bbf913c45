using Xunit;

// The test classes share the server's phxsys schema and the back end's start, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
