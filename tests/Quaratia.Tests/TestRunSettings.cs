// The tests run one at a time: Mono under Xvfb now and then crashed when test classes started in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
