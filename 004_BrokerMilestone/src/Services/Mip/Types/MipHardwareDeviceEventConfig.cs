using System.Linq;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using VideoOS.Platform.ConfigurationItems;

namespace Broker.Milestone.Services.Mip.Types;

/// <summary>
/// Turns the alarm of one hardware device event on or off: every child item of the event is
/// enabled or disabled and the event is saved to the server.
/// </summary>
public class MipHardwareDeviceEventConfig(HardwareDeviceEvent hardwareDeviceEvent)
{
    public Task<bool> EnableAlarm() => SetEnabled(true);

    public Task<bool> DisableAlarm() => SetEnabled(false);

    private Task<bool> SetEnabled(bool enabled)
    {
        foreach (var child in hardwareDeviceEvent.HardwareDeviceEventChildItems.OrEmpty())
            child.Enabled = enabled;
        hardwareDeviceEvent.Save();
        return Task.FromResult(true);
    }
}

/// <summary>
/// The hardware's driver as its driver settings ("Settings"/"General") name it, and the server's
/// configuration API that holds its devices.
/// </summary>
public static class MipHardwareDriver
{
    extension(MipHardware hardware)
    {
        public string DriverClass => hardware.GeneralSetting("DriverClass");

        public string Channel => hardware.GeneralSetting("Channel");

        public ConfigurationApiConnection Connection => ConfigurationApiConnection.Get(hardware.ServerId);
    }

    private static string GeneralSetting(this MipHardware hardware, string key)
    {
        var general = hardware.HardwareConfigItem.HardwareDriverSettingsFolder.HardwareDriverSettings
            .FirstOrDefault(x => x.DisplayName.InsensitiveEquals("Settings"))?.HardwareDriverSettingsChildItems
            .FirstOrDefault(x => x.DisplayName.InsensitiveEquals("General"));
        var name = general?.GetPropertyKeys().FirstOrDefault(x => x.InsensitiveEquals(key));
        return name.IsValid() ? general!.GetProperty(name) ?? string.Empty : string.Empty;
    }
}
