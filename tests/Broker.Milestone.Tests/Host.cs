/*
 * Shared fixtures for the Milestone tests. They provide one server id, hardware-and-camera pairs
 * in the static configuration, a logon that sets the master site and starts message communication,
 * and a MIP service with mocked dependencies. Because these all live in process-wide static state,
 * tests in the assembly run one at a time.
 */
using System;
using Broker.Common.Services.Injection;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.Milestone.Services.Mip;
using Moq;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Broker.Milestone.Tests;

/// <summary>What the host holds for the tests: a site, hardware and cameras in its configuration.</summary>
internal static class Host
{
    /// <summary>
    /// One id for the whole run, so items, message channels and the master site all refer to the
    /// same server.
    /// </summary>
    public static readonly ServerId Server = new("XPCO", "localhost", 80, Guid.NewGuid());

    /// <summary>
    /// Cameras whose ProductId is not "Onvif" are left out of the ONVIF camera list in MipTests.
    /// </summary>
    public static Item AddCamera(string model, string productId = "Onvif")
    {
        // The hardware carries the address and credentials; the camera is parented to the
        // hardware's ObjectId so they can be found from the camera.
        var hardware = new Item(new FQID(Server, Guid.Empty, Guid.NewGuid(), FolderType.No, Kind.Hardware), model);
        hardware.Properties["Model"] = model;
        hardware.Properties["Address"] = "http://127.0.0.1:8080/";
        hardware.Properties["UserName"] = "admin";
        hardware.Properties["Password"] = "secret";
        hardware.Properties["ProductId"] = productId;
        var camera = new Item(new FQID(Server, hardware.FQID.ObjectId, Guid.NewGuid(), FolderType.No, Kind.Camera), model);
        Configuration.Instance.Add(hardware);
        Configuration.Instance.Add(camera);
        return camera;
    }

    /// <summary>
    /// The returned channel lets tests seed item states and transmit messages on the same server.
    /// </summary>
    public static MessageCommunication LogOn()
    {
        EnvironmentManager.Instance.MasterSite = new Item(new FQID(Server, Guid.Empty, Server.Id, FolderType.No, Kind.Server), "Site");
        MessageCommunicationManager.Start(Server);
        return MessageCommunicationManager.Get(Server);
    }

    /// <summary>
    /// Without a provider, a bare mock is used, so any service resolved from it is null.
    /// </summary>
    public static MipService NewMipService(IInjectionProvider provider = null) =>
        new(Utilities.CreateLogger<MipService>(), Mock.Of<IUtilitiesService>(), provider ?? Mock.Of<IInjectionProvider>());
}
