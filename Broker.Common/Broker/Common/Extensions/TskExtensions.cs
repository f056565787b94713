using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Broker.Common.Extensions;

/// <summary>
/// Extensions to aide in task management
/// </summary>
public static class TskExtensions
{
    private static ILogPipeService? _logger;

    private static ILogPipeService Logger => _logger ??= Utilities.CreateLogger();

    /// <summary>
    /// Run a delegate on a new STA thread, then await it
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static Task RunStaTask(Func<Task>? func)
    {
        if (null == func)
        {
            func = () => Task.CompletedTask;
        }

        var tcs = new TaskCompletionSource<object?>();
        var thread = new Thread(() =>
        {
            // Pump the STA thread's dispatcher so that code after each await comes back to this thread
            var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            dispatcher.InvokeAsync(async () =>
            {
                try
                {
                    await func();
                    tcs.SetResult(null);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }

                dispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Normal);
            });
            System.Windows.Threading.Dispatcher.Run();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return tcs.Task;
    }

    /// <summary>
    /// Run a delegate on a new STA thread, then await it
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static Task<T> RunStaTask<T>(Func<T>? func)
    {
        if (null == func)
        {
            func = () => default(T);
        }

        var result = default(T)!;
        var tcs = new TaskCompletionSource<T>();
        var thread = new Thread(() =>
        {
            try
            {
                result = func.Invoke();
                tcs.SetResult(result);
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return tcs.Task;
    }

    /// <summary>
    /// Just like <see cref="Parallel.ForEach"/> except this one is asynchronous, because we are awesome.
    /// </summary>
    /// <param name="fromInclusive"></param>
    /// <param name="toExclusive"></param>
    /// <param name="threads"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public static async Task ForEach(int fromInclusive, int toExclusive, int threads, Action<int>? action)
    {
        if (null == action)
        {
            action = _ => { };
        }

        var sem = new SemaphoreSlim(threads, threads);
        var tasks = new List<Task>();
        for (int i = fromInclusive; i < toExclusive; i++)
        {
            int idx = i;
            await sem.WaitAsync();
            var task = Task.Run(() =>
            {
                action(idx);
            }).ContinueWith(t =>
            {
                sem.Release();
                return t;
            }).Unwrap();
            tasks.Add(task);
        }

        await Task.WhenAll(tasks);
    }

    /// <summary>
    /// Just like <see cref="Parallel.ForEach"/> except this one is asynchronous, because we are awesome.
    /// </summary>
    /// <param name="fromInclusive"></param>
    /// <param name="toExclusive"></param>
    /// <param name="threads"></param>
    /// <param name="func"></param>
    /// <returns></returns>
    public static async Task ForEach(int fromInclusive, int toExclusive, int threads, Func<int, Task>? func)
    {
        if (null == func)
        {
            func = _ => Task.CompletedTask;
        }

        var sem = new SemaphoreSlim(threads, threads);
        var tasks = new List<Task>();
        for (int i = fromInclusive; i < toExclusive; i++)
        {
            int idx = i;
            await sem.WaitAsync();
            var task = Task.Run(() =>
            {
                return func(idx);
            }).ContinueWith(t =>
            {
                sem.Release();
                return t;
            }).Unwrap();
            tasks.Add(task);
        }

        await Task.WhenAll(tasks);
    }

    /// <summary>
    /// Call a delegate if the cancellation token hasn't been triggered yet
    /// </summary>
    /// <param name="func"></param>
    /// <param name="token"></param>
    /// <returns></returns>
    public static async Task RunIfCan(Func<Task>? func, CancellationToken token)
    {
        if (null == func)
        {
            func = () => Task.CompletedTask;
        }

        if (!token.IsCancellationRequested)
        {
            await func();
        }
    }

    /// <summary>
    /// Run a long-running task on a thread
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static Task RunLong(this Func<Task>? func)
    {
        if (null == func)
        {
            func = () => Task.CompletedTask;
        }

        return Task.Factory.StartNew(async () => await func(), TaskCreationOptions.LongRunning).Unwrap();
    }

    /// <summary>
    /// Run a long-running task on a thread
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static Task RunLong(Action? action)
    {
        if (null == action)
        {
            action = () => { };
        }

        return Task.Factory.StartNew(() => action(), TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// Configures an awaiter used to await this <see cref="Task"/>
    /// to not attempt to marshal the continuation back to the original context captured.
    /// </summary>
    public static ConfiguredTaskAwaitable IgnoreContext(this Task self)
    {
        if (null == self)
        {
            self = Task.CompletedTask;
        }

        return self.ConfigureAwait(false);
    }

    /// <summary>
    /// Configures an awaiter used to await this <see cref="Task"/>
    /// to not attempt to marshal the continuation back to the original context captured.
    /// </summary>
    public static ConfiguredTaskAwaitable<T> IgnoreContext<T>(this Task<T> self)
    {
        if (null == self)
        {
            self = Task.FromResult(default(T))!;
        }

        return self.ConfigureAwait(false);
    }

    /// <summary>
    /// Run a function synchronously by a Task that's asynchronous
    /// </summary>
    /// <param name="func"></param>
    public static void RunSync(Func<Task> func)
    {
        if (null == func)
        {
            func = () => Task.CompletedTask;
        }

        var syncContext = SynchronizationContext.Current;

        if (!syncContext.IsValid())
        {
            // No synchronization context, so just run task synchronously
            func().GetAwaiter().GetResult();
        }
        else
        {
            // Clear current context and then call the function
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                func().GetAwaiter().GetResult();
            }
            finally
            {
                // restore the context
                SynchronizationContext.SetSynchronizationContext(syncContext);
            }
        }
    }

    /// <summary>
    /// Run a function synchronously by a Task that's asynchronous, then returns an output
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static T RunSync<T>(this Func<Task<T>> func)
    {
        if (null == func)
        {
            func = () => Task.FromResult(default(T)!);
        }

        var syncContext = SynchronizationContext.Current;

        // Clear current context and then call the function
        SynchronizationContext.SetSynchronizationContext(null);
        try
        {
            return func().GetAwaiter().GetResult();
        }
        finally
        {
            // restore the context
            if (syncContext.IsValid())
            {
                SynchronizationContext.SetSynchronizationContext(syncContext);
            }
        }
    }


    /// <summary>
    /// Run a parameterized function synchronously by a Task that's asynchronous
    /// </summary>
    /// <param name="func"></param>
    public static void RunSync<I1>(Func<I1, Task>? func, I1 p1)
    {
        if (null == func)
        {
            func = _ => Task.CompletedTask;
        }

        RunSync(() => func.Invoke(p1));
    }

    /// <summary>
    /// Run a parameterized function synchronously by a Task that's asynchronous
    /// </summary>
    /// <param name="func"></param>
    public static void RunSync<I1, I2>(Func<I1, I2, Task>? func, I1 p1, I2 p2)
    {
        if (null == func)
        {
            func = (_, __) => Task.CompletedTask;
        }

        RunSync(() => func.Invoke(p1, p2));
    }

    /// <summary>
    /// Run a parameterized function synchronously by a Task that's asynchronous
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static O RunSync<I1, O>(Func<I1, Task<O>>? func, I1 p1)
    {
        if (null == func)
        {
            func = _ => Task.FromResult(default(O)!);
        }

        return RunSync(() => func.Invoke(p1));
    }

    /// <summary>
    /// Run a parameterized function synchronously by a Task that's asynchronous
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static O RunSync<I1, I2, O>(Func<I1, I2, Task<O>>? func, I1 p1, I2 p2)
    {
        if (null == func)
        {
            func = (_, __) => Task.FromResult(default(O)!);
        }

        return RunSync(() => func.Invoke(p1, p2));
    }

    /// <summary>
    /// Run a parameterized function synchronously by a Task that's asynchronous
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static O RunSync<I1, I2, I3, O>(Func<I1, I2, I3, Task<O>>? func, I1 p1, I2 p2, I3 p3)
    {
        if (null == func)
        {
            func = (_, __, ___) => Task.FromResult(default(O)!);
        }

        return RunSync(() => func.Invoke(p1, p2, p3));
    }

    /// <summary>
    /// Run a parameterized function synchronously by a Task that's asynchronous
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    public static O RunSync<I1, I2, I3, I4, O>(Func<I1, I2, I3, I4, Task<O>>? func, I1 p1, I2 p2, I3 p3, I4 p4)
    {
        if (null == func)
        {
            func = (_, __, ___, ____) => Task.FromResult(default(O)!);
        }

        return RunSync(() => func.Invoke(p1, p2, p3, p4));
    }

    /// <summary>
    /// RunAsync on a Task so the compiler doesn't complain
    /// </summary>
    /// <param name="self"></param>
    public static void RunAsync(this Task self)
    {
        return;
    }

    /// <summary>
    /// Waits for something to return true, within a specific period of time, with no exception thrown
    /// </summary>
    /// <param name="func"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    public static async Task<bool> WaitForTruth(Func<bool> func, TimeSpan timeout)
    {
        if (null == func)
        {
            func = () => true;
        }

        var success = false;
        var endTime = DateTimeOffset.Now.AddMilliseconds(timeout.TotalMilliseconds);
        do
        {
            success = func();
            if (!success)
            {
                await Task.Delay(TimeSpan.FromMilliseconds((double)60));
            }
        }
        while (!success && DateTimeOffset.Now < endTime);

        return success;
    }

    /// <summary>
    /// Waits for something to return true, within a specific period of time, with no exception thrown
    /// </summary>
    /// <param name="func"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    public static async Task<(bool Success, T Value)> WaitForTruth<T>(Func<(bool Success, T Value)> func, TimeSpan timeout, TimeSpan retryTimeout)
    {
        if (null == func)
        {
            func = () => (true, default(T)!);
        }

        var endTime = DateTimeOffset.Now.AddMilliseconds(timeout.TotalMilliseconds);
        (bool Success, T Value) funcResult;
        do
        {
            funcResult = func();
            if (!funcResult.Success)
            {
                await Task.Delay(retryTimeout);
            }
        }
        while (!funcResult.Success && DateTimeOffset.Now < endTime);

        return funcResult;
    }

    /// <summary>
    /// Returns whether the task completed in the time given.
    /// </summary>
    public static async Task<bool> Timeout(this Task self, TimeSpan timeout, bool log = false)
    {
        if (null == self)
        {
            self = Task.CompletedTask;
        }

        System.Diagnostics.Stopwatch? sw = null;
        using var cts = new CancellationTokenSource();

        var delayTask = Task.Delay(timeout, cts.Token);
        if (log)
        {
            sw = System.Diagnostics.Stopwatch.StartNew();
            Logger.LogDebug("Task Timeout - Waiting...");
        }

        var resultTask = await System.Threading.Tasks.Task.WhenAny(self, delayTask).IgnoreContext();

        if (log)
        {
            Logger.LogDebug($"Task Timeout - Done in {sw!.ElapsedMilliseconds}ms");
        }

        if (resultTask == self)
        {
            // Task executed
            cts.Cancel(); // as the task is finished, we cancel the Delay
            await self.IgnoreContext(); // to be sure that there is no exception in the task
            return true;
        }
        // Timeout
        return false;
    }

    /// <summary>
    /// Returns the task's result, or default if it doesn't complete in time given.
    /// </summary>
    public static async Task<T> Timeout<T>(this Task<T> self, TimeSpan timeout, bool log = false)
    {
        if (null == self)
        {
            self = Task.FromResult(default(T)!);
        }

        System.Diagnostics.Stopwatch? sw = null;
        using var cts = new CancellationTokenSource();

        var delayTask = Task.Delay(timeout, cts.Token);
        if (log)
        {
            sw = System.Diagnostics.Stopwatch.StartNew();
            Logger.LogDebug("Task Timeout - Waiting...");
        }

        var resultTask = await System.Threading.Tasks.Task.WhenAny(self, delayTask).IgnoreContext();

        if (log)
        {
            Logger.LogDebug($"Task Timeout - Done in {sw!.ElapsedMilliseconds}ms");
        }

        if (resultTask == self)
        {
            // Task executed
            cts.Cancel(); // as the task is finished, we cancel the Delay
            return await self.IgnoreContext(); // to be sure that there is no exception in the task
        }
        // Timeout
        return default!;
    }

    public static async Task ShortcutDelay(this TimeSpan timeSpan, CancellationToken token)
    {
        await Task.Delay(timeSpan, token).EatExceptions().IgnoreContext();
    }

    public static async Task WaitOrTimeout(this Task self, TimeSpan timeSpan, CancellationToken token)
    {
        if (null == self)
        {
            self = Task.CompletedTask;
        }

        try
        {
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(token);
            
            var delayTask = Task.Delay(timeSpan, cts.Token);
            if (self == await Task.WhenAny(self, delayTask).ConfigureAwait(false))
            {
                cts.Cancel();
                await self.ConfigureAwait(false);
            }
        }
        catch
        {
            
        }
    }

    public static Task EatExceptions(this ValueTask self)
    {
        return self.AsTask().EatExceptions();
    }

    public static Task<T> EatExceptions<T>(this ValueTask<T> self)
    {
        return self.AsTask().EatExceptions();
    }

    /// <summary>
    /// Catches exceptions and takes no action, await's a <see cref="Task"/> while eating exceptions, basically an egotistical EnsureSucess without the whining
    /// </summary>
    public static Task EatExceptions(this Task self)
    {
        if (null == self)
        {
            self = Task.CompletedTask;
        }

        return self.ContinueWith(x =>
        {
            var test = x.Exception;
        });
    }

    /// <summary>
    /// Catches exceptions and takes no action, await's a <see cref="Task{T}"/> while eating exceptions, basically an egotistical EnsureSucess without the whining
    /// </summary>
    public static Task<T> EatExceptions<T>(this Task<T> task)
    {
        if (null == task)
        {
            task = Task.FromResult(default(T)!);
        }

        task = task.ContinueWith(x =>
        {
            T result = default!;
            if (x.Status == TaskStatus.RanToCompletion)
            {
                result = x.Result;
            }
            else
            {
                var test = x.Exception;
            }

            return result;
        });

        return task;
    }

    /// <summary>
    /// Returns whether the task ran to completion
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    public static async Task<bool> RanToCompletion(this Task task)
    {
        if (null == task)
        {
            task = Task.CompletedTask;
        }

        var rtc = await task.RanToCompletionOutcome().IgnoreContext();

        return rtc.Success;
    }

    /// <summary>
    /// Returns outcome of task completion and exception
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    public static async Task<Outcome> RanToCompletionOutcome(this Task task)
    {
        if (null == task)
        {
            task = Task.CompletedTask;
        }

        var rtc = default(Outcome);
        task = task.ContinueWith(x =>
       {
           if (x.Status == TaskStatus.RanToCompletion)
           {
               rtc.Success = true;
           }
           else
           {
               var test = x.Exception;
               rtc.Error = GetHttpResponse(x.Exception);
           }
       });

        await task.IgnoreContext();

        return rtc;
    }

    /// <summary>
    /// Returns task or an awaitable function that produces default
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    public static Task OrCompleted(this Task task)
    {
        return task ?? Task.CompletedTask;
    }

    /// <summary>
    /// Returns task or a <see cref="Task{T}"/> for a default value
    /// </summary>
    public static Task<T> OrCompleted<T>(this Task<T> task, T defaultValue = default)
    {
        return task ?? Task.FromResult(defaultValue);
    }

    private static string? GetHttpResponse(Exception e)
    {
        var we = FindWebException(e);
        if (!we.IsValid())
        {
            return default;
        }

        using var stream = we.Response?.GetResponseStream();
        if (!stream.IsValid())
        {
            return default;
        }

        using var reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }

    private static WebException? FindWebException(Exception e)
    {
        if (e is WebException we)
        {
            return we;
        }

        if (!(e?.InnerException).IsValid())
        {
            return default;
        }

        return FindWebException(e.InnerException);
    }
}
