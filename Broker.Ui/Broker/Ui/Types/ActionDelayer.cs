/*
 * Runs the most recently submitted action or async function once a burst of Execute calls has gone
 * quiet for the signal delay. Each Execute stores its delegate under a lock on _subject and pushes
 * a signal. The Rx Throttle passes a signal on only after the delay elapses with no newer one, and
 * ObserveOn moves OnCallback onto the dispatcher captured in the constructor. If the previous run
 * is still going, OnCallback re-signals instead of running, so the work is tried again after
 * another delay.
 */
using Broker.Common.Extensions;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Broker.Ui.Types
{
    /// <summary>
    /// Allows a long running function or action to be triggered by a high activity/frequency source, without jamming the system.
    /// This class will throttle when the function or action is called.
    /// </summary>
    /// <remarks>
    /// Once all high activity/frequency events stop and allow the signal delay time to elapse, the provided function or action
    /// will execute.
    ///
    /// <see cref="Dispose"/> must be called to shutdown the Rx functionality used.
    /// </remarks>
    public class ActionDelayer : IDisposable
    {
        private Action _action;
        private Func<Task> _func;

        private readonly Dispatcher _dispatcher;
        private readonly TimeSpan _signalDelay;
        private readonly Subject<Unit> _subject;
        private IDisposable _subjectSubscription;

        public ActionDelayer(TimeSpan signalDelay)
        {
            _signalDelay = signalDelay;
            // Captured on the constructing thread, so every callback runs on that thread's
            // dispatcher; construct on the UI thread for callbacks to land there.
            _dispatcher = Dispatcher.CurrentDispatcher;
            _subject = new Subject<Unit>();
        }

        #region Properties

        public bool IsPending { get; private set; }
        public bool IsRunning { get; private set; }
        public bool IsStarted => _subjectSubscription.IsValid();

        #endregion Properties

        public void Dispose()
        {
            if (IsStarted)
            {
                // After this, IsStarted is false, so a later Execute subscribes again with a new
                // throttle.
                _subjectSubscription.Dispose();
                _subjectSubscription = null;
                _action = null;
                _func = null;
            }
        }

        public void Execute(Action action)
        {
            lock (_subject)
            {
                // Becomes true only when a request arrives while a run is in progress; OnCallback
                // clears it when it starts the next run.
                IsPending = IsRunning;

                if (!IsStarted)
                {
                    Start();
                }

                // Only the latest delegate is kept, and an action replaces any stored function and
                // vice versa. With a 500 ms delay, calls at 0, 200 and 400 ms run only the
                // delegate from the 400 ms call, at about 900 ms.
                _action = action;
                _func = null;

                _subject.OnNext(Unit.Default);
            }
        }

        public void Execute(Func<Task> func)
        {
            lock (_subject)
            {
                IsPending = IsRunning;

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

            _subjectSubscription = _subject.Throttle(_signalDelay)
                .ObserveOn(_dispatcher)
                .Subscribe(OnCallback);
        }

        private async void OnCallback(Unit d)
        {
            // Re-signalling restarts the throttle, so the stored delegate is tried again after
            // another full delay, repeating until the current run has finished.
            if (IsRunning)
            {
                _subject.OnNext(Unit.Default);
                return;
            }

            Action action;
            Func<Task> func;

            // Both delegates are copied under the lock so a concurrent Execute cannot swap them
            // between the two reads.
            lock (_subject)
            {
                action = _action;
                func = _func;
            }

            if (action.IsValid())
            {
                IsRunning = true;
                IsPending = false;

                try
                {
                    action();
                }
                finally
                {
                    // The finally block resets IsRunning even when the action throws; otherwise
                    // every later signal would keep re-queuing itself.
                    IsRunning = false;
                }
            }
            else if (func.IsValid())
            {
                IsRunning = true;
                IsPending = false;

                try
                {
                    // IsRunning stays true across the await, so signals arriving while the task
                    // runs are deferred rather than started alongside it.
                    await func();
                }
                finally
                {
                    IsRunning = false;
                }
            }
        }
    }
}
