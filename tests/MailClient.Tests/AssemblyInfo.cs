using Xunit;

// The tests share RunTime's folders (Config, Logfiles, Temp, the user folders) and set the culture
// they depend on, so they run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
