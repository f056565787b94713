/*
 * Adds sensitivity and severity to the shared rule fields of a detection zone, with each setter
 * going through SetProperty.
 */
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Models.Welneria;

internal class DetectionZoneModel : WelneriaRuleBaseModel
{
    private ushort _sensitivity;
    private ushort _severity;

    public ushort Sensitivity { get => _sensitivity; set => SetProperty(ref _sensitivity, value); }

    public ushort Severity { get => _severity; set => SetProperty(ref _severity, value); }

    /// <summary>
    /// Builds a new DetectionZoneModel field by field, so the copy keeps the subtype and also
    /// carries the base Name, IsEnabled and ClassFilter.
    /// </summary>
    public override object Clone()
    {
        return new DetectionZoneModel
        {
            Name = Name,
            IsEnabled = IsEnabled,
            ClassFilter = ClassFilter,
            Sensitivity = Sensitivity,
            Severity = Severity
        };
    }
}
