/*
 * Maps DirectionsOfChange to localized increase or decrease titles and to API codes (Decrease 0,
 * Increase 1), with reverse lookups from a raw code. Unknown inputs resolve differently in each
 * method.
 */
using Broker.AnalyticsConfig.Resources.Languages;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Extensions;

internal static class DirectionsOfChangeExtensions
{
    public static string GetTranslation(this DirectionsOfChange self)
    {
        return self switch
        {
            DirectionsOfChange.Decrease => Strings.DecreasesByTitle,
            DirectionsOfChange.Increase => Strings.IncreasesByTitle,
            _ => default
        };
    }

    /// <summary>
    /// Codes other than 0 and 1 yield null.
    /// </summary>
    public static string GetTranslation(int apiValue)
    {
        return apiValue switch
        {
            0 => Strings.DecreasesByTitle,
            1 => Strings.IncreasesByTitle,
            _ => default
        };
    }

    /// <summary>
    /// Unmapped values yield 0, which reads back as Decrease.
    /// </summary>
    public static int? GetApiValue(this DirectionsOfChange self)
    {
        return self switch
        {
            DirectionsOfChange.Decrease => 0,
            DirectionsOfChange.Increase => 1,
            _ => 0
        };
    }

    /// <summary>
    /// Unknown codes also map to Decrease, so 5 gives Decrease and the nullable result is never
    /// null.
    /// </summary>
    public static DirectionsOfChange? GetDirectionsOfChange(int apiValue)
    {
        return apiValue switch
        {
            0 => DirectionsOfChange.Decrease,
            1 => DirectionsOfChange.Increase,
            _ => DirectionsOfChange.Decrease
        };
    }
}
