// The engine stand-in's objects and player loop are global: tests run one at a time.
[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]
