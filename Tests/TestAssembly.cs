using Xunit;

// The engine stand-in, like the engine, is one frame loop for the whole process: tests that
// step it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
