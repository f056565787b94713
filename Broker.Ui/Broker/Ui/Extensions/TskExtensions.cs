namespace Broker.Ui.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;

    internal static class TskExtensions
    {
        #region Methods

       
        /// <summary>
        /// ForEach loop made a little more useful.
        /// </summary>
        public static async Task ForEach(int fromInclusive, int toExclusive, int threads, Action<int> action)
        {
            // Get default action.
            action = action.IsValid() ? action : _ => { };
            SemaphoreSlim sem = new SemaphoreSlim(threads, threads);
            List<Task> tasks = new List<Task>();
            for (int i = fromInclusive; i < toExclusive; i++)
            {
                // Take a copy.
                int count = i;

                // Wait for I/O (if needed).
                await sem.WaitAsync();

                // Start the long running operation.
                Task tsk = Task.Run(() => action(count)).ContinueWith(t => { sem.Release(); t.GetAwaiter().GetResult(); });
                tasks.Add(tsk);
            }

            // Wait for the rest to complete.
            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// This version has an async delegate.
        /// </summary>
        public static async Task ForEach(int fromInclusive, int toExclusive, int threads, Func<int, Task> func)
        {
            // Get default action.
            func = func.IsValid() ? func : _ => Task.CompletedTask;
            SemaphoreSlim sem = new SemaphoreSlim(threads, threads);
            List<Task> tasks = new List<Task>();
            for (int i = fromInclusive; i < toExclusive; i++)
            {
                // Take a copy.
                int count = i;

                // Wait for I/O (if needed).
                await sem.WaitAsync();

                // Start the long running operation.
                Task tsk = Task.Run(async() => await func(count)).ContinueWith(t => { sem.Release(); t.GetAwaiter().GetResult(); });
                tasks.Add(tsk);
            }

            // Wait for the rest to complete.
            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// Run a task for a long time.
        /// </summary>
        public static Task RunLong(Func<Task> func)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<Task>(() => Task.CompletedTask);

            return Task.Factory.StartNew(async () =>
            {
                await func();
            }, TaskCreationOptions.LongRunning).Unwrap();
        }
        
        
        /// <summary>
        /// Run a task for a long time.
        /// </summary>
        public static Task RunLong(Action action)
        {
            // Make sure we always have a func.
            action = action.IsValid() ? action : new Action(() => { });

            return Task.Factory.StartNew(action.Invoke, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static void RunSync(Task tsk)
        {
            // Run the function on a new, short lived task.
            Task.Run(async() => await tsk).Wait();
        }
        
        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static void RunSync(Action action)
        {
            // Make sure we always have a func.
            action = action.IsValid() ? action : new Action(() => { });

            // Run the function on a new, short lived task.
            Task.Run(action.Invoke).Wait();
        }

        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static void RunSync(Func<Task> func)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<Task>(() => Task.CompletedTask);

            // Run the function on a new, short lived task.
            Task.Run(async () => await func()).Wait();
        }
        
        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static void RunSync<I1>(Func<I1, Task> func, I1 p1)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<I1, Task>(_ => Task.CompletedTask);

            // Run the function on a new, short lived task.
            Task.Run(async () => await func(p1)).Wait();
        }
        
        
        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static void RunSync<I1, I2>(Func<I1, I2, Task> func, I1 p1, I2 p2)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<I1, I2, Task>((_, __) => Task.CompletedTask);

            // Run the function on a new, short lived task.
            Task.Run(async () => await func(p1, p2)).Wait();
        }

        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static T RunSync<T>(Func<Task<T>> func)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<Task<T>>(() => Task.FromResult(default(T)));

            // Run the function on a new, short lived task.
            return Task.Run(async () => await func()).Result;
        }
        
        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static O RunSync<I1, O>(Func<I1, Task<O>> func, I1 p1)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<I1, Task<O>>(_ => Task.FromResult(default(O)));

            // Run the function on a new, short lived task.
            return Task.Run(async () => await func(p1)).Result;
        }
        
        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static O RunSync<I1, I2, O>(Func<I1, I2, Task<O>> func, I1 p1, I2 p2)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<I1, I2, Task<O>>((_, __) => Task.FromResult(default(O)));

            // Run the function on a new, short lived task.
            return Task.Run(async () => await func(p1, p2)).Result;
        }
        
        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static O RunSync<I1, I2, I3, O>(Func<I1, I2, I3, Task<O>> func, I1 p1, I2 p2, I3 p3)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<I1, I2, I3, Task<O>>((_, __, ___) => Task.FromResult(default(O)));

            // Run the function on a new, short lived task.
            return Task.Run(async () => await func(p1, p2, p3)).Result;
        }

        /// <summary>
        /// Run a task, and block the current task until it's completed.
        /// Note, it's really the calling code that should be refactored to
        /// be async, but in cases where that isn't possible, this can work.
        /// </summary>
        public static O RunSync<I1, I2, I3, I4, O>(Func<I1, I2, I3, I4, Task<O>> func, I1 p1, I2 p2, I3 p3, I4 p4)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<I1, I2, I3, I4, Task<O>>((_, __, ___, ____) => Task.FromResult(default(O)));

            // Run the function on a new, short lived task.
            return Task.Run(async () => await func(p1, p2, p3, p4)).Result;
        }

        /// <summary>
        /// Run a task, fire and forget.
        /// </summary>
        public static void RunAsync(Func<Task> func)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : new Func<Task>(() => Task.CompletedTask);

            // Don't care so much about success/failure.
            // If you care, you should add a continue with, with all the error reporting logic.
            Task.Run(func);
        }
        
        /// <summary>
        /// Run a task, fire and forget.
        /// </summary>
        public static void RunAsync<T>(Func<T, Task> func, T arg)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : ((_) => Task.CompletedTask);

            // Don't care so much about success/failure.
            // If you care, you should add a continue with, with all the error reporting logic.
            Task.Run(async () => await func(arg));
        }
        
        public static void RunAsync(this Task self)
        {

        }
        
        /// <summary>
        /// Run a task, fire and forget.
        /// </summary>
        public static void RunAsync(Action action)
        {
            // Make sure we always have a func.
            action = action.IsValid() ? action : () => { };

            // Don't care so much about success/failure.
            // If you care, you should add a continue with, with all the error reporting logic.
            Task.Run(action);
        }
        
        /// <summary>
        /// Wait for a function to return true.
        /// </summary>
        public static async Task<bool> WaitForTruth(Func<bool> func, TimeSpan timeout)
        {
            // Make sure we always have a func.
            func = func.IsValid() ? func : () => true; //A default function that always succeeds, so this loop returns true immediately.
            
            bool success = false;
            DateTimeOffset endTime = DateTimeOffset.Now.AddMilliseconds(timeout.TotalMilliseconds);

            do
            {
                success = func();
                if (!success)
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(60)); //so we don't monopolize the cpu.
                }
            } while (!success && DateTimeOffset.Now < endTime);

            return success;

        }

        public static async Task ShortcutDelay(TimeSpan timeSpan, CancellationToken token)
        {
            await Task.Delay(timeSpan, token).EatExceptions();
        }
        
        public static Task EatExceptions(this Task self)
        {
            return self.ContinueWith(x =>
            {
                if (x.Exception is {} ex)
                {
                }
            });
        }

        public static Task<T> EatExceptions<T>(this Task<T> task)
        {
            task = task.ContinueWith(x =>
            {
                T result = default;
                if (x.Status == TaskStatus.RanToCompletion)
                {
                    result = x.Result;
                }
                else if (x.Exception is {} ex)
                {
                }

                return result;
            });
            return task;
        }

        public static async Task<bool> RanToCompletion(this Task task)
        {
            bool success = false;
            task = task.ContinueWith(x =>
            {
                if (x.Status == TaskStatus.RanToCompletion)
                {
                    success = true;
                }
                else if (x.Exception is {} ex)
                {
                    // Don't throw, don't care.This is an extension function.
                }
            });
            await task;
            return success;
        }
        
        /// <summary>
        /// Return a completed task if the given one is null.
        /// </summary>
        public static Task OrCompleted(this Task task)
        {
            return task ?? Task.CompletedTask;
        }
        
        /// <summary>
        /// Return a completed task if the given one is null.
        /// </summary>
        public static Task<T> OrCompleted<T>(this Task<T> task, T defaultValue = default)
        {
            return task ?? Task.FromResult(defaultValue);
        }

        #endregion
    }
}
