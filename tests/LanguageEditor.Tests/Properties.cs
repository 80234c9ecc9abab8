using Xunit;

// The tests share ApplicationSettings.Default and the windows of one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
