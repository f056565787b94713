/*
 * Maps MeasurementModes to localized spot or box detection titles and to API codes (Spot 0, Box
 * 1), and maps a raw code straight to its title.
 */
using Broker.AnalyticsConfig.Resources.Languages;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Extensions;

internal static class MeasurementModeExtensions
{
    public static string GetTranslation(this MeasurementModes self)
    {
        return self switch
        {
            MeasurementModes.Spot => Strings.SpotDetectionTitle,
            MeasurementModes.Box => Strings.BoxDetectionTitle,
            _ => default
        };
    }

    /// <summary>
    /// Codes other than 0 and 1 return null.
    /// </summary>
    public static string GetTranslation(int apiValue)
    {
        return apiValue switch
        {
            0 => Strings.SpotDetectionTitle,
            1 => Strings.BoxDetectionTitle,
            _ => default
        };
    }

    /// <summary>
    /// Unmapped modes fall back to 0, the Spot code.
    /// </summary>
    public static int? GetApiValue(this MeasurementModes self)
    {
        return self switch
        {
            MeasurementModes.Spot => 0,
            MeasurementModes.Box => 1,
            _ => 0
        };
    }
}
