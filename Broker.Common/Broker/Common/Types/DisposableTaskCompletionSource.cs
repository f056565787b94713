using System;
using System.Threading.Tasks;

namespace Broker.Common.Types
{
    public class DisposableTaskCompletionSource : IDisposable
    {
        /// <summary>
        /// The Task we are waiting for
        /// </summary>
        public Task Task => _tcs.Task;

        public void Dispose() => _tcs.SetResult(null);

        /// <summary>
        /// Internal TaskCompletionSource used to wait for the task
        /// </summary>
        private readonly TaskCompletionSource<object?> _tcs = new();
    }
}
