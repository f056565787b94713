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
}
