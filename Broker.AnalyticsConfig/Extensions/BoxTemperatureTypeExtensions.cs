/*
 * Maps BoxTemperatureTypes to localized region-of-interest temperature labels and to integer API
 * codes (Minimum 0, Maximum 1, Average 2). It also maps a raw API code straight to its label.
 */
using Broker.AnalyticsConfig.Resources.Languages;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Extensions;

internal static class BoxTemperatureTypeExtensions
{
    public static string GetTranslation(this BoxTemperatureTypes self)
    {
        return self switch
        {
            BoxTemperatureTypes.Minimum => Strings.MinimumTempInRoi,
            BoxTemperatureTypes.Maximum => Strings.MaximumTempInRoi,
            BoxTemperatureTypes.Average => Strings.AverageTempInRoi,
            _ => default
        };
    }

    /// <summary>
    /// Any code outside 0 to 2 returns null, because default for string is null.
    /// </summary>
    public static string GetTranslation(int apiValue)
    {
        return apiValue switch
        {
            0 => Strings.MinimumTempInRoi,
            1 => Strings.MaximumTempInRoi,
            2 => Strings.AverageTempInRoi,
            _ => default
        };
    }

    /// <summary>
    /// Unmapped enum values fall back to 0, the code for Minimum, so the nullable result is never
    /// null.
    /// </summary>
    public static int? GetApiValue(this BoxTemperatureTypes self)
    {
        return self switch
        {
            BoxTemperatureTypes.Minimum => 0,
            BoxTemperatureTypes.Maximum => 1,
            BoxTemperatureTypes.Average => 2,
            _ => 0
        };
    }
}
