using System;
using System.Threading;
using System.Threading.Tasks;

namespace Broker.Common.Types
{
    /// <summary>
    /// A semaphore awaited with <c>using (await x.WaitAsync())</c>; disposing the result releases it.
    /// </summary>
    public class AsyncLock
    {
        private readonly SemaphoreSlim _semaphore;

        public AsyncLock(int initialCount, int maxCount)
        {
            _semaphore = new SemaphoreSlim(initialCount, maxCount);
        }

        public async Task<IDisposable> WaitAsync(CancellationToken token = default)
        {
            await _semaphore.WaitAsync(token).ConfigureAwait(false);
            return new ActionBlock(null, () => _semaphore.Release());
        }
    }
}
