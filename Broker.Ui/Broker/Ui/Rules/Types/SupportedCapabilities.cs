using Broker.Ui.Rules.Types.Capabilities;

namespace Broker.Ui.Rules.Types;

/// <summary>
/// Device capabilities
/// </summary>
internal class SupportedCapabilities
{
    /// <summary> Camera supports ONVIF rules </summary>
    public bool HasOnvifRule => OnvifRule.IsValid();

    /// <summary> Camera supports dynamic privacy masks </summary>
    public bool HasDynamicPrivacyMask => DynamicPrivacyMask.IsValid();

    public IOnvifRuleCapability? OnvifRule { get; set; }

    public IDynamicPrivacyMaskCapability? DynamicPrivacyMask { get; set; }
}
