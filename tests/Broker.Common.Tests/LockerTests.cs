using Broker.Common.Extensions;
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
        using (await locker.Lock(id))
        {
        }

        using var held = await locker.Lock(id);
        var other = await locker.TryLock(Guid.NewGuid(), TimeSpan.FromMilliseconds(50));

        Assert.Same(System.Reactive.Disposables.Disposable.Empty, other);
    }

    [Fact]
    public async Task TaskHelpers_WorkAsExtensions()
    {
        Func<Task<int>> answer = () => Task.FromResult(42);
        using var cts = new CancellationTokenSource(50);
        var started = DateTime.UtcNow;

        await TimeSpan.FromSeconds(30).ShortcutDelay(cts.Token);

        Assert.Equal(42, answer.RunSync());
        Assert.True(DateTime.UtcNow - started < TimeSpan.FromSeconds(10));
    }
}
