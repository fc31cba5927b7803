using Xunit;

// Windows Forms under Mono runs one window system at a time: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
