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

        registry.RegisterSingletonOnce<ICryptoService, CryptoService>("plugin-a");

        var provider = (IInjectionProvider)registry;
        Assert.Same(provider.Resolve<ICryptoService>("plugin-a"), provider.Resolve<ICryptoService>("plugin-a"));
        Assert.False(registry.IsRegistered<ICryptoService>());
        Assert.False(registry.IsRegistered<ICryptoService>("plugin-b"));
    }

    [Fact]
    public async Task GetMetadataById_PicksTheNewestReleaseOfTheKey()
    {
        var feed = "[{\"id\":\"other\",\"version\":\"9.0\",\"downloadUrl\":\"x\"},{\"id\":\"connect\",\"version\":\"2.1.0\",\"downloadUrl\":\"http://host/2.1\"}," +
                   "{\"id\":\"connect\",\"version\":\"2.10.0\",\"downloadUrl\":\"http://host/2.10\"}]";
        using var server = new DigestHttpServer((_, _) => (200, "application/json", Encoding.UTF8.GetBytes(feed)), digest: false);
        var updates = new UpdateService(new StaticHttpClientFactory(), Utilities.CreateLogger<UpdateService>())
        {
            FeedUrl = $"http://127.0.0.1:{server.Port}/feed.json"
        };

        var update = await updates.GetMetadataById("connect", false);

        Assert.Equal((new Version(2, 10, 0), "http://host/2.10"), (update!.Version, update.DownloadUrl));
        Assert.Null(await updates.GetMetadataById("missing", false));
    }

    [Fact]
    public async Task Throttle_CountsEachRepeatAndKeepsLevelsApart()
    {
        var log = new RecordingLog();

        foreach (var _ in Enumerable.Range(0, 2))
            log.ThrottleWarn("camera lost");
        log.ThrottleError("camera lost");
        await Task.Delay(TimeSpan.FromSeconds(6));

        Assert.Equal(new[] { "Error: camera lost", "Warning: Repeated 2x - camera lost" }, log.Lines.OrderBy(x => x));
    }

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

        await cache.GetOrCreateEx("key", () => Task.FromResult("factory"),
            () => new CacheItemPolicy { RemovedCallback = args => removed = (string)args.CacheItem.Value });
        cache.Remove("key");

        Assert.Equal("factory", removed);
    }
}
