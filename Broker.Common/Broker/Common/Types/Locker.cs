/*
 * Provides an async mutual-exclusion lock over a one-slot SemaphoreSlim, handed out as an
 * IDisposable. Lock and TryLock wrap the caller's id and a stopwatch in a LockItem. LockAsync
 * waits on the semaphore and records that item as the holder, and Releaser.Dispose calls Unlock to
 * log the hold time, clear the holder and release. A caller whose id matches the holder is treated
 * as reentrant and gets an empty disposable, so only the outer acquisition releases.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.DaemonLib.Services;

namespace Broker.Common.Types;

public class Locker : IDisposable
{
    private readonly DaemonLib.Services.LogPipe.ILogPipeService<Locker> _logger;
    /// <summary>
    /// Used by TryLock when the caller's timeout fails IsValid.
    /// </summary>
    private static readonly TimeSpan DefaultTimeout = TimeSpan.FromMilliseconds(20);

    private readonly SemaphoreSlim _semaphore = new(1,1);
    /// <summary>
    /// Default when idle, so LockId is Guid.Empty and Timer is null.
    /// </summary>
    private LockItem _lockItem;

    public Locker()
    {
        _logger = Utilities.CreateLogger<Locker>();
    }

    private class Releaser : IDisposable
    {
        private readonly Locker _locker;

        public Releaser(Locker locker)
        {
            _locker = locker;
        }

        public void Dispose()
        {
            _locker.Unlock();
        }
    }

    public void Dispose()
    {
        // Clears the holder record only; it does not release a held semaphore.
        Reset();
        _semaphore.Dispose();
    }

    private string ShortLockId(Guid id)
    {
        var guidString = id.ToString();
        // Example: 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives e82c3301.
        return guidString[^8..];
    }

    private void Reset()
    {
        _lockItem = default;
    }

    public async Task<IDisposable> Lock(Guid lockId, CancellationToken cancellationToken = default, 
        [CallerMemberName] string methodName = null,
        [CallerFilePath] string filePath = null)
    {
        var lockItem = new LockItem(lockId, Stopwatch.StartNew());

        // Passes the default TimeSpan, so the wait length is whatever LockAsync substitutes for a
        // value failing IsValid.
        if (!await LockAsync(default, cancellationToken, methodName, lockItem, filePath))
            return System.Reactive.Disposables.Disposable.Empty; // Already locked
        
        return new Releaser(this);
    }
    
    public async Task<IDisposable> TryLock(Guid lockId, TimeSpan timeout = default, CancellationToken cancellationToken = default, 
        [CallerMemberName] string methodName = null,
        [CallerFilePath] string filePath = null)
    {
        timeout = timeout.IsValid() ? timeout : DefaultTimeout;
        
        var lockItem = new LockItem(lockId, Stopwatch.StartNew());
        
        if (!await LockAsync(timeout, cancellationToken, methodName, lockItem, filePath))
            return System.Reactive.Disposables.Disposable.Empty; // Failed to lock due to timeout
        
        return new Releaser(this);
    }

    private async Task<bool> LockAsync(TimeSpan timeout, CancellationToken cancellationToken, string methodName, LockItem lockItem, string filePath)
    {
        if (!timeout.IsValid())
            timeout = Timeout.InfiniteTimeSpan;
        
        if (filePath.IsValid())
            filePath = Path.GetFileNameWithoutExtension(filePath);

        // An idle lock holds Guid.Empty, so a caller passing Guid.Empty also takes this reentrant
        // path.
        if (_lockItem.LockId == lockItem.LockId)
        {
            _logger.LogTrace($"{ShortLockId(lockItem.LockId)}-{filePath}:{methodName} - Not waiting, reentrant");
            return false;
        }
            
        _logger.LogTrace($"{ShortLockId(lockItem.LockId)}-{filePath}:{methodName} - Waiting for {ShortLockId(_lockItem.LockId)}");

        // On success the new holder is stored. On failure a cancelled token throws; otherwise
        // false makes the caller return an empty disposable that releases nothing.
        if (await _semaphore.WaitAsync(timeout, cancellationToken).EatExceptions())
        {
            _logger.LogTrace($"{ShortLockId(lockItem.LockId)}-{filePath}:{methodName} - Waited for {lockItem.Timer.ElapsedMilliseconds}ms before {ShortLockId(_lockItem.LockId)} released the lock.");
            _lockItem = lockItem;
            return true;
            
        }
        else
        {
            _logger.LogTrace($"{ShortLockId(lockItem.LockId)}-{filePath}:{methodName} - Waited for {timeout.TotalMilliseconds}ms before timing out. Still waiting for {ShortLockId(_lockItem.LockId)}");
            cancellationToken.ThrowIfCancellationRequested();
            return false;
        }
    }

    private void Unlock()
    {
        _logger.LogTrace($"{ShortLockId(_lockItem.LockId)} - Was locked for {_lockItem.Timer.ElapsedMilliseconds}ms.");
        // The holder is cleared before Release, so the next waiter's log lines do not show the old
        // id.
        Reset();
        _semaphore.Release();
    }

    private record struct LockItem(Guid LockId, Stopwatch Timer);
}
