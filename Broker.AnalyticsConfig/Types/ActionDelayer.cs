/*
 * Debounces work onto the dispatcher of the thread that created the instance. Each Execute call
 * stores the latest action or async function and signals a subject, and the stored callback runs
 * on that dispatcher once the signals have been quiet for the given delay. The Rx pipeline is
 * built lazily on the first Execute, and Concat makes queued async callbacks run one after
 * another. A lock on the subject guards the fields shared by callers and the callback, while the
 * callback itself runs outside the lock and its exceptions are swallowed.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Types
{
  public sealed class ActionDelayer : IDisposable
  {
    private readonly System.Windows.Threading.Dispatcher _dispatcher;
    private readonly TimeSpan _signalDelay;
    private readonly Subject<Unit> _subject;
    private Action _action;
    private Func<Task> _func;
    private IDisposable _subjectSubscription;
    private bool _disposed;

    public ActionDelayer(TimeSpan signalDelay)
    {
      _signalDelay = signalDelay;
      // Captured at construction, so callbacks run on the constructing thread's dispatcher,
      // whichever thread later calls Execute.
      _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
      _subject = new Subject<Unit>();
    }

    public bool IsPending { get; private set; }
    public bool IsRunning { get; private set; }
    public bool IsStarted => _subjectSubscription.IsValid();

    public void Dispose()
    {
      lock (_subject)
      {
        if (_disposed)
        {
          return;
        }

        // Set under the lock so a callback that has already passed the throttle sees it and
        // returns without running anything.
        _disposed = true;
        _subjectSubscription?.Dispose();
        _subjectSubscription = null;
      }

      _subject.Dispose();
      _action = null;
      _func = null;
    }

    public void Execute(Action action)
    {
      if (!action.IsValid())
      {
        throw new ArgumentNullException(nameof(action));
      }

      lock (_subject)
      {
        ThrowIfDisposed();

        IsPending = true;

        if (!IsStarted)
        {
          Start();
        }

        // Only the last callback given within the delay runs, and setting one kind clears the
        // other so at most one is ever stored.
        _action = action;
        _func = null;
        _subject.OnNext(Unit.Default);
      }
    }

    public void Execute(Func<Task> func)
    {
      if (!func.IsValid())
      {
        throw new ArgumentNullException(nameof(func));
      }

      lock (_subject)
      {
        ThrowIfDisposed();

        IsPending = true;

        if (!IsStarted)
        {
          Start();
        }

        _func = func;
        _action = null;
        _subject.OnNext(Unit.Default);
      }
    }

    private void Start()
    {
      if (IsStarted)
      {
        return;
      }

      // Throttle waits for a quiet period of _signalDelay; with 300 ms, calls at 0 ms and 200 ms
      // produce a single run at about 500 ms.
      _subjectSubscription = _subject
                             .Throttle(_signalDelay)
                             .ObserveOn(_dispatcher)
                             .Select(_ => Observable.FromAsync(OnCallbackAsync))
                             .Concat()
                             .Subscribe();
    }

    private async Task OnCallbackAsync()
      // OnCallbackAsync methods are special in the sense that exceptions thrown will not be caught, 
      // and eventually crash to process (or at least the VS17 debugger)
    {
      try
      {
        Action _localAction;
        Func<Task> _localFunc;

        //Only lock while manipulating the fields that are protected by the lock...
        lock (_subject)
        {
          if (_disposed)
          {
            return;
          }

          IsRunning = true;
          // Cleared as the run begins, so an Execute that arrives during a run sets it again and
          // triggers another run after the delay.
          IsPending = false;
          _localAction = _action;
          _localFunc = _func;
        }

        //... and then never include the execute action inside the lock
        if (_localAction.IsValid())
        {
          _localAction();
          return;
        }

        if (_localFunc.IsValid())
        {
          await _localFunc();
        }
      }
      catch
      {
        // ignored
      }
      finally
      {
        lock (_subject)
        {
          IsRunning = false;
        }
      }
    }

    private void ThrowIfDisposed()
    {
      if (_disposed)
      {
        throw new ObjectDisposedException(nameof(ActionDelayer));
      }
    }
  }
}
