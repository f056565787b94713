/*
 * Tests of Locker: the lock can be taken again with the same id after release, and a held lock
 * keeps other ids out. A caller still waiting for the lock gets OperationCanceledException when
 * its token is cancelled.
 */
using Broker.Common.Types;
using Xunit;

namespace Broker.Common.Tests;

public class LockerTests
{
    [Fact]
    public async Task Lock_AgainWithTheSameIdAfterRelease_HoldsTheLock()
    {
        var locker = new Locker();
        var id = Guid.NewGuid();
        // Taken and released at once, so the next Lock with the same id starts from a free lock.
        using (await locker.Lock(id))
        {
        }

        using var held = await locker.Lock(id);
        var other = await locker.TryLock(Guid.NewGuid(), TimeSpan.FromMilliseconds(50));

        // Another id cannot get the lock within 50 ms, and TryLock signals this by returning
        // Disposable.Empty.
        Assert.Same(System.Reactive.Disposables.Disposable.Empty, other);
    }

    [Fact]
    public async Task Lock_CancelledWhileWaiting_Throws()
    {
        var locker = new Locker();
        using var held = await locker.Lock(Guid.NewGuid());
        using var cancel = new CancellationTokenSource(TimeSpan.FromMilliseconds(50));

        // ThrowsAnyAsync also accepts subclasses such as TaskCanceledException.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => locker.Lock(Guid.NewGuid(), cancel.Token));
    }
}
