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
