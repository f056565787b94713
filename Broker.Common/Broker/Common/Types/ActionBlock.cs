using System;
using System.Threading;

namespace Broker.Common.Types
{
    /// <summary>
    /// Runs onEnter at once and onExit when disposed (once), so a using block brackets a scope.
    /// </summary>
    public sealed class ActionBlock : IDisposable
    {
        private Action? _onExit;

        public ActionBlock(Action? onEnter, Action? onExit)
        {
            _onExit = onExit;
            onEnter?.Invoke();
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref _onExit, null)?.Invoke();
        }
    }
}
