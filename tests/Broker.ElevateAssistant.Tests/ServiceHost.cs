using System.Net;
using System.Net.Sockets;
using Broker.Common.Services.Elevate;
using Broker.Common.Services.Http;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;

namespace Broker.ElevateAssistant.Tests;

/// <summary>
/// ElevateService as the bootstrapper builds it. The ElevateBaseAddress setting beside
/// Broker.Common.dll is pointed at a free port of this machine, where the stand-in listens.
/// </summary>
internal static class ServiceHost
{
    private static readonly string ConfigPath = typeof(IElevateService).Assembly.Location + ".config";

    static ServiceHost()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        var config = Utilities.GetConfig(ConfigPath);
        config.AppSettings.Settings.Remove("ElevateBaseAddress");
        config.AppSettings.Settings.Add("ElevateBaseAddress", $"http://127.0.0.1:{port}/");
        config.Save();
        CloudAddress = new Uri(Utilities.GetSettingValue(Utilities.GetConfig(ConfigPath), "ElevateBaseAddress")!);
    }

    public static Uri CloudAddress { get; }

    public static IElevateService ElevateService() =>
        new ElevateService(new StaticHttpClientFactory(), Utilities.CreateLogger<ElevateService>(),
            new UtilitiesService(Utilities.CreateLogger<UtilitiesService>()));
}
