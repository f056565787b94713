using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Threading;

namespace Dranetia.Phoenix.Common.Instrumentation.Dispatcher
{
    using Dispatcher = System.Windows.Threading.Dispatcher;

    /// <summary>
    /// Wrapper class for <see cref="System.Windows.Threading.Dispatcher"/>.
    /// </summary>
    /// <remarks>
    /// This class adds some convenience methods for common invocations and auto-logging of timed
    /// invocation wait and execution times.
    /// </remarks>
    public static class DispatcherWrapper
    {
        /// <summary>
        /// If true, provides detailed timing info with each dispatched method on execution.
        /// </summary>
        public static bool TimingEnabled { get; set; }

        public static void Invoke(
            Action dispatcherAction,
            Dispatcher dispatcher,
            DispatcherPriority priority = DispatcherPriority.Normal,
            bool doLog = true,
            [CallerFilePath] string callerFilePath = "",
            [CallerLineNumber] int callerLineNumber = -1)
        {
            Stopwatch timer = new Stopwatch();
            if (TimingEnabled)
            {
                timer.Start();
                callerFilePath = Path.GetFileName(callerFilePath);
            }

            dispatcher.Invoke(dispatcherAction, priority);

            if (TimingEnabled)
            {
                timer.Stop();
                LogIf(doLog, "Dispatcher synchronous operation at from {0}:{1} took {2}.",
                    callerFilePath, callerLineNumber, timer.Elapsed);
            }
        }

        public static T Invoke<T>(
            Func<T> dispatcherAction,
            Dispatcher dispatcher,
            DispatcherPriority priority = DispatcherPriority.Normal,
            bool doLog = true,
            [CallerFilePath] string callerFilePath = "",
            [CallerLineNumber] int callerLineNumber = -1)
        {
            Stopwatch timer = new Stopwatch();
            if (TimingEnabled)
            {
                timer.Start();
                callerFilePath = Path.GetFileName(callerFilePath);
            }

            T retVal = dispatcher.Invoke(dispatcherAction, priority);

            if (TimingEnabled)
            {
                timer.Stop();
                LogIf(doLog, "Dispatcher synchronous operation at from {0}:{1} took {2}.",
                    callerFilePath, callerLineNumber, timer.Elapsed);
            }

            return retVal;
        }

        /// <summary>
        /// Provides an action wrapper to time how long the action sits queued in the dispatcher
        /// before it executes.
        /// </summary>
        /// <remarks>
        /// When usage is input from the <paramref name="callerFilePath"/> and <paramref name="callerLineNumber"/>
        /// are automatically detected and algorithmically matched to the dispatcher action you are currently
        /// using and a wrapping sit timer. When logged you can see exactly where in your code the action is.
        /// </remarks>
        /// <param name="dispatcherAction"><see cref="Action"/> to queue</param>
        /// <param name="dispatcher"><see cref="Dispatcher"/> to use as target</param>
        /// <param name="priority"><see cref="DispatcherPriority"/> to execute as</param>
        /// <param name="doLog">True to do logging.</param>
        /// <param name="callerFilePath">Auto collected calling method file path</param>
        /// <param name="callerLineNumber">Auto collected calling method line number</param>
        /// <returns>A <see cref="DispatcherOperation"/> for use as a Task continuation.</returns>
        public static DispatcherOperation InvokeAsync(
            Action dispatcherAction,
            Dispatcher dispatcher,
            DispatcherPriority priority = DispatcherPriority.Normal,
            bool doLog = true,
            [CallerFilePath] string callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = -1)
        {
            if (TimingEnabled)
            {
                Stopwatch sitTimer = new Stopwatch();
                sitTimer.Start();
                callerFilePath = Path.GetFileName(callerFilePath);
                Action wrappedAction = () =>
                {
                    Stopwatch execTimer = new Stopwatch();
                    sitTimer.Stop();
                    execTimer.Start();
                    dispatcherAction();
                    execTimer.Stop();
                    LogIf(doLog, "Dispatcher async operation at {0} from {1}:{2} sat {3} and took {4}.",
                        priority, callerFilePath, callerLineNumber, sitTimer.Elapsed, execTimer.Elapsed);
                };

                return dispatcher.InvokeAsync(wrappedAction, priority);
            }
            else
            {
                return dispatcher.InvokeAsync(dispatcherAction, priority);
            }
        }

        /// <summary>
        /// Provides an action wrapper to time how long the action sits queued in the dispatcher
        /// before it executes.
        /// </summary>
        /// <remarks>
        /// When usage is input from the <paramref name="callerFilePath"/> and <paramref name="callerLineNumber"/>
        /// are automatically detected and algorithmically matched to the dispatcher action you are currently
        /// using and a wrapping sit timer. When logged you can see exactly where in your code the action is.
        /// </remarks>
        /// <param name="dispatcherAction"><see cref="Action"/> to queue</param>
        /// <param name="dispatcher"><see cref="Dispatcher"/> to use as target</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/> for the queued item.</param>
        /// <param name="priority"><see cref="DispatcherPriority"/> of the invocation.</param>
        /// <param name="doLog">True to do logging.</param>
        /// <param name="callerFilePath">Auto collected calling method file path</param>
        /// <param name="callerLineNumber">Auto collected calling method line number</param>
        /// <returns>A <see cref="DispatcherOperation"/> for use as a Task continuation.</returns>
        public static DispatcherOperation InvokeAsync(
            Action dispatcherAction,
            Dispatcher dispatcher,
            CancellationToken cancellationToken,
            DispatcherPriority priority = DispatcherPriority.Normal,
            bool doLog = true,
            [CallerFilePath] string callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = -1)
        {
            if (TimingEnabled)
            {
                Stopwatch sitTimer = new Stopwatch();
                sitTimer.Start();
                callerFilePath = Path.GetFileName(callerFilePath);
                Action wrappedAction = () =>
                {
                    Stopwatch execTimer = new Stopwatch();
                    sitTimer.Stop();
                    execTimer.Start();
                    dispatcherAction();
                    execTimer.Stop();
                    LogIf(doLog, "Dispatcher async operation at {0} from {1}:{2} sat {3} and took {4}.",
                        priority, callerFilePath, callerLineNumber, sitTimer.Elapsed, execTimer.Elapsed);
                };

                return dispatcher.InvokeAsync(wrappedAction, priority, cancellationToken);
            }
            else
            {
                return dispatcher.InvokeAsync(dispatcherAction, priority, cancellationToken);
            }
        }

        /// <summary>
        /// Provides an action wrapper to time how long the action sits queued in the dispatcher
        /// before it executes.
        /// </summary>
        /// <remarks>
        /// When usage is input from the <paramref name="callerFilePath"/> and <paramref name="callerLineNumber"/>
        /// are automatically detected and algorithmically matched to the dispatcher action you are currently
        /// using and a wrapping sit timer. When logged you can see exactly where in your code the action is.
        /// </remarks>
        /// <typeparam name="T">Return type of the <paramref name="dispatcherAction"/>.</typeparam>
        /// <param name="dispatcherAction"><see cref="Func{T}"/> to queue.</param>
        /// <param name="dispatcher"><see cref="Dispatcher"/> to use as target.</param>
        /// <param name="priority"><see cref="DispatcherPriority"/> of the invocation.</param>
        /// <param name="doLog">True to do logging.</param>
        /// <param name="callerFilePath">Auto collected calling method file path</param>
        /// <param name="callerLineNumber">Auto collected calling method line number</param>
        /// <returns>A <see cref="DispatcherOperation{T}"/> object that contains information about the operation.</returns>
        public static DispatcherOperation<T> InvokeAsync<T>(
            Func<T> dispatcherAction,
            Dispatcher dispatcher,
            DispatcherPriority priority = DispatcherPriority.Normal,
            bool doLog = true,
            [CallerFilePath] string callerFilePath = null,
            [CallerLineNumber] int callerLineNumber = -1)
        {
            if (TimingEnabled)
            {
                Stopwatch sitTimer = new Stopwatch();
                sitTimer.Start();
                callerFilePath = Path.GetFileName(callerFilePath);
                Func<T> wrappedAction = () =>
                {
                    Stopwatch execTimer = new Stopwatch();
                    sitTimer.Stop();
                    execTimer.Start();
                    T retVal = dispatcherAction();
                    execTimer.Stop();
                    LogIf(doLog, "Dispatcher async operation at {0} from {1}:{2} sat {3} and took {4}.",
                        priority, callerFilePath, callerLineNumber, sitTimer.Elapsed, execTimer.Elapsed);
                    return retVal;
                };

                return dispatcher.InvokeAsync(wrappedAction, priority);
            }
            else
            {
                return dispatcher.InvokeAsync(dispatcherAction, priority);
            }
        }

        private static void LogIf(bool doLog, string format, params object[] args)
        {
        }
    }
}
