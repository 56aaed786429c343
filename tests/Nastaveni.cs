using Xunit;

// Windows Forms under Mono is not safe to drive from several threads at once, and the tests share one registry store.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
