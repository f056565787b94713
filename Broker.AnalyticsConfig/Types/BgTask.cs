/*
 * Runs one long-lived background function at a time and tracks it with a CancellationTokenSource
 * that Stop cancels. IsStarted is true only while that source exists and has not been cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.AnalyticsConfig.Types
{
  internal class BgTask
  {
    private readonly ILogPipeService<BgTask> _logger;
    private Task _bgItemTask;

    public BgTask()
    {
      _logger = Common.Types.Utilities.CreateLogger<BgTask>();
    }

    public CancellationTokenSource BgItemCts { get; private set; }

    public bool IsStarted => BgItemCts.IsValid() && !BgItemCts.IsCancellationRequested;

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

      // A new source is created per start, so a stopped task can be restarted. bgFunc receives no
      // token and must read BgItemCts to see cancellation.
      BgItemCts = new CancellationTokenSource();
      _bgItemTask = bgFunc.RunLong();
      // Logs a fault and calls Stop when the function ends on its own.
      _bgItemTask = _bgItemTask.ContinueWith(t =>
      {
        if (t.IsFaulted)
          _logger.LogError(t.Exception, "BgTask faulted");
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
