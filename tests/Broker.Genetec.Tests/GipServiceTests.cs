/*
 * Tests the GIP service from GenetecHost. It filters the camera list by manufacturer, name and
 * count. It backs off after a unit's credentials fail and stores data for each client in a custom
 * entity. It reports errors for unknown proxy request kinds or a missing plug-in.
 */
using Broker.Common.Types.Genetec;
using Broker.Genetec.Services.Gip.Types;
using Genetec.Sdk.Entities;
using Xunit;

namespace Broker.Genetec.Tests;

public class GipServiceTests
{
    private readonly GenetecHost _host = new();

    [Fact]
    public async Task Cameras_are_filtered_by_manufacturer_and_name_up_to_the_count()
    {
        // The host's Lobby camera is moved onto an "Other" unit, so the only Dranetia cameras are
        // those added below.
        _host.Camera.Unit = _host.Engine.Add(new VideoUnit { Manufacturer = "Other" }).Guid;
        for (var i = 0; i < 10; i++) _host.AddCamera($"Other {i}", "Other");
        var dock = _host.AddCamera("Dock", "Dranetia");
        // The lowercase manufacturer still matches, so the manufacturer comparison ignores case.
        var gate = _host.AddCamera("Gate", "dranetia");

        // With null options there is no count limit, and the cameras come back in the order they
        // were added.
        Assert.Equal(new[] { dock, gate }, await _host.Gip.GetCameras(null));
        // A count of 1 keeps only the first match.
        Assert.Equal(new[] { dock }, await _host.Gip.GetCameras(new CameraQueryOptions(1)));
        // "gat" matches "Gate" despite the capital letter.
        Assert.Equal(new[] { gate }, await _host.Gip.GetCameras(new CameraQueryOptions(NameFilter: "gat")));
        // Three results are more than the two Dranetia cameras, so one of the explicit nulls lifts
        // the manufacturer restriction that null options apply.
        Assert.Equal(3, (await _host.Gip.GetCameras(new CameraQueryOptions(3, null, null))).Count);
    }

    [Fact]
    public async Task A_unit_whose_credentials_failed_is_not_asked_again_during_its_back_off()
    {
        var id = Guid.NewGuid();
        // No unit with this id exists yet, so the credential lookup fails and the back-off starts.
        Assert.False((await _host.Gip.GetUnitAuth(id)).Success);

        _host.Engine.Add(new VideoUnit { Guid = id, Name = "Late", Manufacturer = "Other" });

        // The unit now exists, but the call still fails because the id is in its back-off and the
        // unit is not queried again.
        Assert.False((await _host.Gip.GetUnitAuth(id)).Success);
    }

    [Fact]
    public async Task Data_is_kept_per_client_in_a_custom_entity()
    {
        Guid first = Guid.NewGuid(), second = Guid.NewGuid();

        Assert.True(await _host.Gip.SetData(first, new[] { "a" }));
        Assert.True(await _host.Gip.SetData(second, new[] { "b" }));
        // A second write for the same client replaces its data; "b" for the other client stays.
        Assert.True(await _host.Gip.SetData(first, new[] { "c" }));
        // Null data is refused and leaves the stored "c" in place.
        Assert.False(await _host.Gip.SetData<string[]>(first, null));

        Assert.Equal(new[] { "c" }, await _host.Gip.GetData<string[]>(first));
        Assert.Equal(new[] { "b" }, await _host.Gip.GetData<string[]>(second));
        // A client with nothing stored yields null.
        Assert.Null(await _host.Gip.GetData<string[]>(Guid.NewGuid()));

        Assert.True(await _host.Gip.RemoveCustomEntityAndType(first));
        Assert.Null(await _host.Gip.GetData<string[]>(first));
        // A second removal finds nothing and returns false.
        Assert.False(await _host.Gip.RemoveCustomEntityAndType(first));
    }

    [Fact]
    public async Task Proxy_requests_fail_without_the_plugin_or_for_unknown_kinds()
    {
        // A base ProxyRequest is not a recognized kind, whatever its method name.
        var unknownKind = await _host.Gip.SendProxyRequest(new ProxyRequest { MethodName = "GetRules", SerializeAs = Common.Types.SerializationMethod.Xml });
        Assert.Contains("Unsupported proxy request type", unknownKind.Error);

        // With the plug-in disposed, even a valid OnvifProxyRequest fails, and the error names the
        // plug-in setting.
        _host.Plugin.Dispose();
        var noPlugin = await _host.Gip.SendProxyRequest(new OnvifProxyRequest { CameraId = _host.Camera.Guid, MethodName = "GetRules", SerializeAs = Common.Types.SerializationMethod.Xml });
        Assert.Contains("ForensicSearchServerPluginName", noPlugin.Error);
    }
}
