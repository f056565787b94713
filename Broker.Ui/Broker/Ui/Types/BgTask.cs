/*
 * Runs one background function at a time and lets callers cancel it and wait for it. Start creates
 * a fresh BgItemCts and chains a continuation that logs a fault and calls Stop. Once cancellation
 * is requested IsStarted is false, so Start may run again.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Extensions;

namespace Broker.Ui.Types
{
    /// <summary>
    /// A long running task tied to a cancellation token source.
    /// </summary>
    internal class BgTask
    {
        private readonly ILogger<BgTask> _logger;

        private Task _bgItemTask;

        public BgTask()
        {
            _logger = Utilities.CreateLogger<BgTask>();
        }

        #region Properties

        public CancellationTokenSource BgItemCts { get; private set; }
        public bool IsStarted => BgItemCts.IsValid() && !BgItemCts.IsCancellationRequested;

        #endregion Properties

        public void Start(Func<Task> bgFunc)
        {
            if (IsStarted)
            {
                _logger.LogDebug("Unable to Start BgTask, already started");
                return;
            }

            if (!bgFunc.IsValid())
            {
                _logger.LogWarning("Unable to Start BgTask, bgFunc is null");
                return;
            }

            // bgFunc takes no token, so it must read BgItemCts itself to notice cancellation.
            BgItemCts = new CancellationTokenSource();
            _bgItemTask = bgFunc.RunLong();
            _bgItemTask = _bgItemTask.ContinueWith(t =>
            {
                if (t.IsFaulted)
                    _logger.LogError(t.Exception, "BgTask faulted");
                // When the function ends on its own, this Stop cancels the source and awaits the
                // continuation that is running it; that await completes as soon as this delegate
                // returns.
                return Stop();
            });
        }

        public async Task Stop()
        {
            if (!IsStarted)
            {
                _logger.LogDebug("Unable to Stop BgTask, already stopped");
                return;
            }

            BgItemCts.Cancel();
            await _bgItemTask;
        }
    }
}
