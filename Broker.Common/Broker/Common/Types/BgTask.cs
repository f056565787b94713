using Broker.Common.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Types
{
    public class BgTask
    {
        public BgTask()
        {
            _logger = Utilities.CreateLogger<BgTask>();
        }

        private readonly ILogPipeService<BgTask> _logger;

        /// <summary>
        /// Started when Start is called, Cancelled (IsCancellationRequested = true)
        /// when Stop is called.
        /// </summary>
        public CancellationTokenSource? BgItemCts { get; private set; }

        /// <summary>
        /// True when the bgFunc is called until it is cancelled (IsCancellationRequested = true)
        /// </summary>
        [MemberNotNullWhen(true, nameof(BgItemCts), nameof(_bgItemTask))]
        public bool IsStarted => BgItemCts.IsValid() && BgItemCts.IsCancellationRequested is false;

        /// <summary>
        /// Called to start the background activity specified by bgFunc. When the background
        /// activity returns, the BgTask is stopped.
        /// </summary>
        public void Start(Func<Task>? bgFunc)
        {
            if (IsStarted)
            {
                _logger.LogDebug("Unable to Start BgTask, already started");
                return;
            }

            if (bgFunc.IsValid() is false)
            {
                _logger.LogWarning("Unable to Start BgTask, bgFunc is null");
                return;
            }

            BgItemCts = new CancellationTokenSource();

            _bgItemTask = bgFunc
                .RunLong(); // spin this in a new thread
            _bgItemTask = _bgItemTask.ContinueWith(t =>
            {
                if (t.IsFaulted)
                    _logger.LogError(t.Exception, "BgTask faulted");
                return Stop();
            });
        }

        /// <summary>
        /// Stops the background activity if its running 
        /// </summary>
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

        /// <summary>
        /// The task representing the actual background activity
        /// </summary>
        private Task? _bgItemTask;
    }
}
