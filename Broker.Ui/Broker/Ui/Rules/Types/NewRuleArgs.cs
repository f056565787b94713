using Broker.Ui.Rules.Types.Presets;
using Broker.Common.Services.Onvif;
using Broker.Ui.Types;

namespace Broker.Ui.Rules.Types;

/// <summary> Represents base model for rules </summary>
internal class NewRuleArgs
{
    public NewRuleArgs(
        IOnvifService onvif,
        IFirmware firmware,
        string ruleName = null,
        IPresetItem? selectedPreset = null
    )
    {
        if (!onvif.IsValid() || !firmware.IsValid())
        {
            var ex = new ArgumentNullException(nameof(onvif) + ", " + nameof(firmware));
            Utilities.CreateLogger<CameraRuleArgs>().LogError(ex, "A ctor arg is null");
            throw ex;
        }

        Onvif = onvif;
        Firmware = firmware;
        RuleName = ruleName;
        SelectedPreset = selectedPreset;
    }

    /// <summary> ONVIF service </summary>
    public IOnvifService Onvif { get; }

    /// <summary> Firmware </summary>
    public IFirmware Firmware { get; }

    /// <summary> Name of the new rule </summary>
    public string? RuleName { get; }

    /// <summary> Selected preset </summary>
    public IPresetItem? SelectedPreset { get; }
}
