/*
 * Test doubles shared by the Broker.Common tests. FakeOnvif stands in for the camera-protocol
 * service, and FakeUtilities lets a test choose whether a port looks open. QuietLog discards every
 * log call. OnvifContainer.Use installs a fresh Prism container holding these loggers and named
 * camera services, which the services under test then resolve.
 */
using System;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Prism.Ioc;
using Prism.Unity;

namespace Broker.Common.Tests;

/// <summary>
/// A camera-protocol service that remembers the endpoint it was given, hands out the credentials
/// and firmware it was set up with, and counts the firmware queries.
/// </summary>
internal class FakeOnvif : DummyOnvifService, IOnvifService
{
    /// <summary>
    /// Firmware returned by every GetFirmwareBase call.
    /// </summary>
    private readonly FirmwareBase _firmware;

    public FakeOnvif(FirmwareBase firmware = FirmwareBase.Unknown, bool accepts = true)
    {
        _firmware = firmware;
        Accepts = accepts;
    }

    /// <summary>
    /// When false, SetEndpointInfo refuses the endpoint, as a camera that rejects it would.
    /// </summary>
    public bool Accepts { get; set; }
    /// <summary>
    /// Returned by GetCredentials, null included, which is how a test presents a service with no
    /// credentials to hand out.
    /// </summary>
    public OnvifCredential? Credentials { get; set; }
    public int CredentialRequests;
    public int FirmwareRequests;
    /// <summary>
    /// Awaited inside each firmware query, so a test can hold a query open or watch for overlap.
    /// </summary>
    public Func<Task>? DuringFirmware { get; set; }
    /// <summary>
    /// Lets tests see exactly which endpoint a wrapper or proxy passed in.
    /// </summary>
    public OnvifEndpointInfo Endpoint => EndpointInfo;

    public override bool IsEndpointInfoSet => EndpointInfo.IsValid();

    /// <summary>
    /// The class lists IOnvifService again, so calls made through that interface reach these new
    /// members rather than the base ones.
    /// </summary>
    public new Task<bool> SetEndpointInfo(OnvifEndpointInfo info)
    {
        // A refused endpoint stores default instead.
        EndpointInfo = Accepts ? info : default;
        return Task.FromResult(Accepts);
    }

    public new Task Reset()
    {
        EndpointInfo = default;
        return Task.CompletedTask;
    }

    public new Task<OnvifCredential> GetCredentials()
    {
        CredentialRequests++;
        return Task.FromResult(Credentials!);
    }

    public new async Task<FirmwareBase> GetFirmwareBase()
    {
        FirmwareRequests++;
        if (DuringFirmware != null)
            await DuringFirmware();
        return _firmware;
    }

    public new Task<bool> DeleteRule(string name) => Task.FromResult(true);
}

/// <summary>
/// Only IsPortOpen carries behaviour; every conversion method returns default or null.
/// </summary>
internal class FakeUtilities : IUtilitiesService
{
    public bool PortOpen { get; set; } = true;
    public T? FromJson<T>(string json) => default;
    public string? ToJson<T>(T value) => null;
    public string? ToJsonTypeSpecific(params object?[] values) => null;
    public T? FromXml<T>(string xml) => default;
    public string? ToXml<T>(T value) => null;
    public Task<bool> IsPortOpen(string host, int port) => Task.FromResult(PortOpen);
}

/// <summary>
/// Logs nowhere, so that the services under test do not wait on the daemon's pipe.
/// </summary>
internal class QuietLog<T> : ILogPipeService<T>
{
    public void LogTrace(string message) { }
    public void LogTrace(Exception ex, string message) { }
    public void LogDebug(string message) { }
    public void LogDebug(Exception ex, string message) { }
    public void LogInfo(string message) { }
    public void LogInfo(Exception ex, string message) { }
    public void LogWarning(string message) { }
    public void LogWarning(Exception ex, string message) { }
    public void LogError(string message) { }
    public void LogError(Exception ex, string message) { }
    public void LogCritical(string message) { }
    public void LogCritical(Exception ex, string message) { }
    /// <summary>
    /// Loggers made from this one are quiet too.
    /// </summary>
    public ILogPipeService<T2> CreateLogger<T2>() where T2 : class => new QuietLog<T2>();
}

internal static class OnvifContainer
{
    /// <summary>
    /// A fresh container with quiet loggers and the camera services given by name.
    /// </summary>
    public static void Use(params (string Name, IOnvifService Service)[] services)
    {
        var container = new UnityContainerExtension();
        // Open generic registration, so ILogPipeService of any type resolves to one QuietLog per
        // type argument.
        container.RegisterSingleton(typeof(ILogPipeService<>), typeof(QuietLog<>));
        foreach (var (name, service) in services)
            container.RegisterInstance(typeof(IOnvifService), service, name);
        // Replaces whatever container a previous test installed.
        ContainerLocator.SetContainerExtension(() => container);
    }
}
