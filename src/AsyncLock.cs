/// <summary>
/// Async mutual exclusion: LockAsync waits on a one-slot semaphore and yields a releaser whose
/// Dispose frees the slot, so callers hold the lock inside a using block. Every acquisition gets
/// the same shared releaser instance.
/// </summary>
public sealed class AsyncLock
{
    private readonly Task<IDisposable> _releaser;
    private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

    public AsyncLock()
    {
        _releaser = Task.FromResult<IDisposable>(new Releaser(this));
    }

    public Task<IDisposable> LockAsync()
    {
        Task wait = _semaphore.WaitAsync();

        // A free slot completes the wait synchronously, so the cached finished task is returned
        // without a new allocation.
        if (!wait.IsCompleted)
        {
            return wait.ContinueWith(
                (_, state) => (IDisposable)state,
                _releaser.Result,
                CancellationToken.None,
                TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
        }

        return _releaser;
    }

    private sealed class Releaser : IDisposable
    {
        private readonly AsyncLock _toRelease;

        internal Releaser(AsyncLock toRelease)
        {
            _toRelease = toRelease;
        }

        public void Dispose()
        {
            _toRelease._semaphore.Release();
        }
    }
}
