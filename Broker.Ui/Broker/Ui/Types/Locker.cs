/*
 * Gives async mutual exclusion: Lock() waits for the one semaphore slot and returns this instance,
 * whose Dispose frees the slot again.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Broker.Ui.Types
{
    internal class Locker : IDisposable
    {
        SemaphoreSlim _sem;

        public Locker()
        {
            _sem = new(1, 1);
        }
        public async Task<Locker> Lock()
        {
            await _sem.WaitAsync();
            return this;
        }

        public void Dispose()
        {
            _sem.Release();
        }
    }
}
