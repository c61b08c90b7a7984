// Windows Forms under Mono keeps one message loop: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
