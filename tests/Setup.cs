// The engine stand-in's state is global: the tests run one at a time, each starting from Host.Reset.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
