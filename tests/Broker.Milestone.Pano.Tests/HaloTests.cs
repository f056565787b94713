/*
 * Tests the bulk event switch of HaloMainViewModel. For each HALO item it sets the Enabled
 * property of the device's "Input Activated" event and reports success per device. Two HALO
 * cameras are placed in the configuration, one with driver class "HaloVision" and one "Other", and
 * only the first is switched. The private ConfigureEvents method is invoked by reflection on an
 * uninitialized view model that holds only a mocked logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone.Services.Mip.Types;
using Milestone.Accelerator.Features.Halo.Types;
using Milestone.Accelerator.Features.Halo.ViewModels;
using Moq;
using VideoOS.Platform;
using VideoOS.Platform.ConfigurationItems;
using Xunit;

namespace Broker.Milestone.Pano.Tests;

public class HaloTests
{
    /// <summary>
    /// Every item created here hangs from this one server id, which the configuration API
    /// connection is also keyed by.
    /// </summary>
    private static readonly ServerId Server = new("XPCO", "localhost", 80, Guid.NewGuid());

    /// <summary>A HALO camera whose hardware names <paramref name="driverClass"/>, with one "Input Activated" event (disabled).</summary>
    private static HaloItem AddHalo(string name, string driverClass, out ConfigurationItem inputActivated)
    {
        // The hardware item sits at the root, and the camera below is parented to its ObjectId, so
        // the camera's hardware properties can be found from the camera.
        var hardware = new Item(new FQID(Server, Guid.Empty, Guid.NewGuid(), FolderType.No, Kind.Hardware), name);
        hardware.Properties["Model"] = "HALO";
        hardware.Properties["Address"] = "http://127.0.0.1:8080/";
        hardware.Properties["UserName"] = "admin";
        hardware.Properties["DriverClass"] = driverClass;
        var camera = new Item(new FQID(Server, hardware.FQID.ObjectId, Guid.NewGuid(), FolderType.No, Kind.Camera), name);
        Configuration.Instance.Add(hardware);
        Configuration.Instance.Add(camera);

        inputActivated = new ConfigurationItem { DisplayName = "Input Activated", Properties = { ["Enabled"] = "False" } };
        // The event container's path embeds the camera's ObjectId, and it is attached under that
        // id on the server's configuration connection.
        var deviceEvent = new ConfigurationItem { Path = $"HardwareDeviceEvent[{camera.FQID.ObjectId}]", Children = { inputActivated } };
        ConfigurationApiConnection.Get(Server).AddChild(camera.FQID.ObjectId.ToString(), deviceEvent);
        // The item's IP address matches the host in the hardware Address.
        return new HaloItem(name, "127.0.0.1", new MipCamera(camera));
    }

    [Fact]
    public async Task Input_alarms_are_switched_and_counted_per_selected_device()
    {
        var halo = AddHalo("HALO 1", "HaloVision", out var haloInput);
        var other = AddHalo("HALO 2", "Other", out var otherInput);
        // Its constructor needs WPF's CollectionViewSource, which Mono lacks; the bulk job needs only the logger.
        var viewModel = (HaloMainViewModel)FormatterServices.GetUninitializedObject(typeof(HaloMainViewModel));
        typeof(HaloMainViewModel).GetField("_logger", BindingFlags.NonPublic | BindingFlags.Instance)!
            .SetValue(viewModel, Mock.Of<ILogPipeService<HaloMainViewModel>>());

        var configure = typeof(HaloMainViewModel).GetMethod("ConfigureEvents", BindingFlags.NonPublic | BindingFlags.Instance)!;
        // The first argument true asks for the events to be enabled; reflection returns object, so
        // the result is cast back to its task type.
        var results = await (Task<IEnumerable<HaloConfigResult>>)configure.Invoke(viewModel, [true, new[] { halo, other }]);

        // Results keep the input order; the "Other" driver class is reported as a failure.
        Assert.Equal(new[] { ("HALO 1", true), ("HALO 2", false) }, results.Select(x => (x.Name, x.Success)));
        Assert.Equal("True", haloInput.Properties["Enabled"]);
        // The device that was not switched keeps "False".
        Assert.Equal("False", otherInput.Properties["Enabled"]);
    }
}
