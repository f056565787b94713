using System;
using System.Diagnostics;
using System.Threading;

namespace Broker.Common.Types;

/// <summary>
/// Measures the average time between invocations.
/// </summary>
public sealed class InvocationIntervalMeter
{
    private long _lastTimestamp;
    private long _totalDelta; // accumulated ticks between invocations
    private long _count; // number of deltas recorded

    private readonly long? _printInterval;

    public InvocationIntervalMeter(long? printInterval = null)
    {
        _printInterval = printInterval;
        Reset();
    }

    public void Reset()
    {
        Interlocked.Exchange(ref _lastTimestamp, 0);
        Interlocked.Exchange(ref _totalDelta, 0);
        Interlocked.Exchange(ref _count, 0);
    }

    /// <summary>
    /// Mark that this method has been called. Call this exactly once per invocation.
    /// </summary>
    public void Mark()
    {
        long now = Stopwatch.GetTimestamp(); // high-precision ticks since some epoch
        long previous = Interlocked.Exchange(ref _lastTimestamp, now);

        if (previous == 0)
            return; // first invocation → nothing to accumulate

        long delta = now - previous;
        Interlocked.Add(ref _totalDelta, delta);
        var newCount = Interlocked.Increment(ref _count);
        if (_printInterval.HasValue && _printInterval.Value > 0 && newCount % _printInterval.Value == 0)
        {
            Console.WriteLine($"Average interval over {newCount} invocations: {GetAverageMilliseconds():F3} ms");
        }
    }

    /// <summary>
    /// Average time between invocations (in milliseconds).
    /// Returns 0 if fewer than 2 invocations have been recorded.
    /// </summary>
    public double GetAverageMilliseconds()
    {
        long count = Volatile.Read(ref _count);
        if (count == 0)
            return 0;

        long total = Volatile.Read(ref _totalDelta);

        // convert ticks → seconds → ms
        double averageTicks = (double)total / count;
        return averageTicks * 1000.0 / Stopwatch.Frequency;
    }
}
