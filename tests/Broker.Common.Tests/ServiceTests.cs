/*
 * Covers a set of smaller services and helpers: per-plug-in registrations in the injection
 * container, and picking the newest release from an update feed served over local HTTP. It also
 * covers throttled logging that folds repeats, a cache helper that keeps the caller's removal
 * callback, and the certificate check that accepts chain errors only for trusted camera hosts. The
 * last tests cover UTF-8 MD5 hashing and how a parallel loop and a pipeline deal with a failing
 * item.
 */
using System.Runtime.Caching;
using System.Text;
using Broker.Common.Extensions;
using Broker.Common.Services.Crypto;
using Broker.Common.Services.Http;
using Broker.Common.Services.Injection;
using Broker.Common.Services.Updates;
using Broker.Common.Types;
using Prism.Unity;
using Xunit;

namespace Broker.Common.Tests;

public class ServiceTests
{
    [Fact]
    public void Injection_KeepsEachPluginsRegistrationUnderItsId()
    {
        var container = new UnityContainerExtension();
        IInjectionRegistry registry = new InjectionService(container, container);

        // Registering under an id keeps the singleton apart from the default registration and from
        // other plug-ins' ids.
        registry.RegisterSingletonOnce<ICryptoService, CryptoService>("plugin-a");

        var provider = (IInjectionProvider)registry;
        // Both resolves return the same instance, which shows singleton lifetime.
        Assert.Same(provider.Resolve<ICryptoService>("plugin-a"), provider.Resolve<ICryptoService>("plugin-a"));
        Assert.False(registry.IsRegistered<ICryptoService>());
        Assert.False(registry.IsRegistered<ICryptoService>("plugin-b"));
    }

    [Fact]
    public async Task GetMetadataById_PicksTheNewestReleaseOfTheKey()
    {
        // Versions are compared as numbers, so 2.10.0 beats 2.1.0 where a string comparison would
        // pick 2.1.0; the entry with another id and version 9.0 is ignored.
        var feed = "[{\"id\":\"other\",\"version\":\"9.0\",\"downloadUrl\":\"x\"},{\"id\":\"connect\",\"version\":\"2.1.0\",\"downloadUrl\":\"http://host/2.1\"}," +
                   "{\"id\":\"connect\",\"version\":\"2.10.0\",\"downloadUrl\":\"http://host/2.10\"}]";
        // digest: false skips the authentication challenge, and the handler returns the feed for
        // any path.
        using var server = new DigestHttpServer((_, _) => (200, "application/json", Encoding.UTF8.GetBytes(feed)), digest: false);
        var updates = new UpdateService(new StaticHttpClientFactory(), Utilities.CreateLogger<UpdateService>())
        {
            FeedUrl = $"http://127.0.0.1:{server.Port}/feed.json"
        };

        var update = await updates.GetMetadataById("connect", false);

        Assert.Equal((new Version(2, 10, 0), "http://host/2.10"), (update!.Version, update.DownloadUrl));
        // An id that is absent from the feed gives null.
        Assert.Null(await updates.GetMetadataById("missing", false));
    }

    [Fact]
    public async Task Throttle_CountsEachRepeatAndKeepsLevelsApart()
    {
        var log = new RecordingLog();

        // Two warnings with the same text fold into one "Repeated 2x" line, while the error with
        // that text comes out on its own, so each level keeps its own count.
        foreach (var _ in Enumerable.Range(0, 2))
            log.ThrottleWarn("camera lost");
        log.ThrottleError("camera lost");
        // Waits six seconds because the folded lines appear only once the throttle flushes them.
        await Task.Delay(TimeSpan.FromSeconds(6));

        // Sorted so the check does not depend on the order the lines are flushed in.
        Assert.Equal(new[] { "Error: camera lost", "Warning: Repeated 2x - camera lost" }, log.Lines.OrderBy(x => x));
    }

    /// <summary>
    /// Records messages instead of sending them. Because the class re-implements the interface,
    /// calls made through ILogPipeService reach these new methods and not the base class's.
    /// </summary>
    private sealed class RecordingLog : QuietLog<RecordingLog>, DaemonLib.Services.LogPipe.ILogPipeService<RecordingLog>
    {
        public List<string> Lines { get; } = new();
        public new void LogWarning(Exception ex, string message) => Lines.Add("Warning: " + message);
        public new void LogError(Exception ex, string message) => Lines.Add("Error: " + message);
    }

    [Fact]
    public async Task GetOrCreateEx_KeepsTheRemovedCallback()
    {
        var cache = new MemoryCache(nameof(GetOrCreateEx_KeepsTheRemovedCallback));
        string? removed = null;

        // The policy factory supplies a RemovedCallback; removing the entry by hand fires it with
        // the cached value "factory".
        await cache.GetOrCreateEx("key", () => Task.FromResult("factory"),
            () => new CacheItemPolicy { RemovedCallback = args => removed = (string)args.CacheItem.Value });
        cache.Remove("key");

        Assert.Equal("factory", removed);
    }

    [Fact]
    public void CertificateCallback_RefusesBadCertificatesExceptFromCameraHosts()
    {
        // Forces ElevateService's static constructor to run so that the process-wide validation
        // callback is in place before it is read.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Broker.Common.Services.Elevate.ElevateService).TypeHandle);
        var callback = System.Net.ServicePointManager.ServerCertificateValidationCallback;
        var errors = System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors;

        // A chain error from a host that was never trusted is refused.
        Assert.False(callback(System.Net.WebRequest.Create("https://feed.example.com/updates.json"), null, null, errors));
        // Trusting a base address with port 443 is enough to accept a request to the same host on
        // the default https port with another path.
        Broker.Common.Services.Elevate.ElevateService.TrustCameraHost("https://192.0.2.10:443");
        Assert.True(callback(System.Net.WebRequest.Create("https://192.0.2.10/onvif/device_service"), null, null, errors));
    }

    [Fact]
    public void Md5_HashesNonAsciiTextAsUtf8() =>
        Assert.Equal(DigestHttpServer.Md5("admin:cam:p\u00e4sswort"), "admin:cam:p\u00e4sswort".Md5());

    [Fact]
    public async Task ForEach_ReportsAFailingItem()
    {
        // Both the synchronous and the asynchronous delegate forms must surface the
        // InvalidOperationException thrown for item 1 as that type.
        await Assert.ThrowsAsync<InvalidOperationException>(() => TskExtensions.ForEach(0, 3, 2, i => { if (i == 1) throw new InvalidOperationException(); }));
        await Assert.ThrowsAsync<InvalidOperationException>(() => TskExtensions.ForEach(0, 3, 2, async i => { await Task.Yield(); if (i == 1) throw new InvalidOperationException(); }));
    }

    [Fact]
    public async Task Pipeline_KeepsGoingPastAFailingItem()
    {
        // The ten-second token bounds how long the pipeline can run.
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        // The step fails for item 1, so that item never reaches the handler. The handler then
        // throws for item 2, and item 3 must still arrive, so neither failure stops the pipeline.
        var pipeline = Broker.Common.Types.PipelineMgr.PipelineBuilder<int, int>.Start()
            .Step((x, _) => x == 1 ? Task.FromException<int>(new InvalidOperationException()) : Task.FromResult(x))
            .Build(cts.Token);
        var handled = new System.Collections.Concurrent.ConcurrentQueue<int>();
        var done = new TaskCompletionSource<bool>();
        pipeline.RunAutonomously(x =>
        {
            handled.Enqueue(x);
            if (x == 2) throw new InvalidOperationException();
            if (x == 3) done.TrySetResult(true);
            return Task.CompletedTask;
        });
        foreach (var i in new[] { 0, 1, 2, 3 })
            await pipeline.SendAsync(i);

        // Waits up to five seconds for item 3 instead of hanging if the pipeline stalls.
        Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(5000)));
        // The handled items arrive in the order they were sent, with item 1 missing.
        Assert.Equal(new[] { 0, 2, 3 }, handled);
    }
}
