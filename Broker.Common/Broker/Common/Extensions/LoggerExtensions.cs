/*
 * Throttles repeated log lines: each Throttle call pushes a SubjectData into one static subject,
 * which is observed on a single EventLoopScheduler thread, grouped by the entry itself over a
 * five-second span, and then written to the entry's ILogPipeService at the matching level. Entries
 * that compare equal are merged by adding to Repeated, and the count is shown in the written
 * message. The pipeline is built once in the static constructor.
 */
using Broker.DaemonLib.Services.LogPipe;
using System;
using System.Collections.Concurrent;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Broker.Common.Extensions
{
    public static class LoggerExtensions
    {
        private static readonly Subject<SubjectData> _logSubject;
        private static readonly IDisposable _logSubscription;
        private static readonly EventLoopScheduler _logScheduler;
        static LoggerExtensions()
        {
            _logSubject = new ();
            _logScheduler = new EventLoopScheduler();
            
            // Keying by x => x lets SubjectData.Equals and GetHashCode decide which entries merge;
            // the aggregator only bumps current.Repeated, so the kept entry carries the count. The
            // second Subscribe argument is the onError handler.
            _logSubscription = _logSubject.ObserveOn(_logScheduler).GroupByInactivityWindowWithAggregation(x => x,
                TimeSpan.FromSeconds(5),
                (current, next) => 
                {
                    current.Repeated += 1;
                    return;
                },
                _logScheduler)
                .Subscribe(x =>
            {
                // Example: Repeated 3 and message "timeout" are written as "Repeated 3x -
                // timeout"; a null message becomes "No details provided".
                var detailsMsg = x.Message ?? "No details provided";
                if (x.Repeated > 1)
                    detailsMsg = $"Repeated {x.Repeated}x - {detailsMsg}";

                // Logger is stored as object, so it is type-checked again here; a level with no
                // case writes nothing.
                if (x.Logger is ILogPipeService loggerService)
                    switch (x.Level)
                    {
                        case LogLevel.Trace:
                            loggerService.LogTrace(x.Exception, detailsMsg);
                            break;

                        case LogLevel.Debug:
                            loggerService.LogDebug(x.Exception, detailsMsg);
                            break;

                        case LogLevel.Information:
                            loggerService.LogInfo(x.Exception, detailsMsg);
                            break;

                        case LogLevel.Warning:
                            loggerService.LogWarning(x.Exception, detailsMsg);
                            break;

                        case LogLevel.Error:
                            loggerService.LogError(x.Exception, detailsMsg);
                            break;

                        case LogLevel.Critical:
                            loggerService.LogCritical(x.Exception, detailsMsg);
                            break;
                    }
            }, Types.Const.EmptyAction<Exception>());
        }

        public static void ThrottleTrace(this ILogPipeService logger, string msg, Exception? e = null)
        {
            Throttle(logger, LogLevel.Trace, e, msg);
        }
        public static void ThrottleDebug(this ILogPipeService logger, string msg, Exception? e = null)
        {
            Throttle(logger, LogLevel.Debug, e, msg);
        }
        public static void ThrottleInfo(this ILogPipeService logger, string msg, Exception? e = null)
        {
            Throttle(logger, LogLevel.Information, e, msg);
        }
        public static void ThrottleWarn(this ILogPipeService logger, string msg, Exception? e = null)
        {
            Throttle(logger, LogLevel.Warning, e, msg);
        }
        public static void ThrottleError(this ILogPipeService logger, string msg, Exception? e = null)
        {
            Throttle(logger, LogLevel.Error, e, msg);
        }
        public static void ThrottleCritical(this ILogPipeService logger, string msg, Exception? e = null)
        {
            Throttle(logger, LogLevel.Critical, e, msg);
        }
        /// <summary>
        /// The public wrappers take msg before e, while this method takes e before msg.
        /// </summary>
        private static void Throttle(this ILogPipeService logger, LogLevel level, Exception? e, string msg)
        {
            var subjectData = new SubjectData(logger, level, e, msg);
            _logSubject.OnNext(subjectData);
        }

        class SubjectData
        {
            /// <summary>
            /// Repeated starts at 1 so a lone entry is written without the "Repeated" prefix, which
            /// needs a count above 1.
            /// </summary>
            public SubjectData(object logger, LogLevel level, Exception? exception, string message, uint repeated = 1)
            {
                this.Repeated = repeated;
                this.Logger = logger;
                this.Level = level;
                this.Exception = exception;
                this.Message = message;
            }

            public uint Repeated { get; set; }
            public object Logger { get; }
            public LogLevel Level { get; }
            public Exception? Exception { get; }
            public string Message { get; }

            /// <summary>
            /// Hashes the same three values that Equals compares, so equal entries share a hash.
            /// </summary>
            public override int GetHashCode()
            {
                return Types.HashCodeHelper.Combine(Level, Exception?.Message, Message);
            }
            /// <summary>
            /// Logger is not compared, so the same level, exception message and text from two
            /// loggers count as equal; exceptions are matched by message only.
            /// </summary>
            public override bool Equals(object? obj)
            {
                return Types.EqualityHelper.EqualsAll(
                    this,
                    obj as SubjectData,
                    x => x?.Level,
                    x => x?.Exception?.Message!,
                    x => x?.Message!);
            }
        }
        /// <summary>
        /// Private levels used only to pick which ILogPipeService method writes the entry.
        /// </summary>
        enum LogLevel
        {
            Trace,
            Debug,
            Information,
            Warning,
            Error,
            Critical
        }
    }
}
