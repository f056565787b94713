/*
 * Maps audio confidence levels among the enum, the API strings "High", "Medium" and "Low", and
 * localized titles from the Strings resources. Unmatched input gives null for every string result.
 */
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Strings = Broker.AnalyticsConfig.Resources.Languages.Strings;

namespace Broker.AnalyticsConfig.Extensions;

internal static class AudioSoundConfidenceExtensions
{
    public static string GetTranslation(this AudioConfidenceLevel self)
    {
        return self switch
        {
            AudioConfidenceLevel.High => Strings.HighTitle,
            AudioConfidenceLevel.Medium => Strings.MediumTitle,
            AudioConfidenceLevel.Low => Strings.LowTitle,
            _ => null
        };
    }

    /// <summary>
    /// Not an extension method. It takes the raw API string and skips the enum, and its matching is
    /// exact and case-sensitive.
    /// </summary>
    public static string GetTranslation(string apiValue)
    {
        return apiValue switch
        {
            "High" => Strings.HighTitle,
            "Medium" => Strings.MediumTitle,
            "Low" => Strings.LowTitle,
            _ => null
        };
    }

    public static string GetApiValue(this AudioConfidenceLevel self)
    {
        return self switch
        {
            AudioConfidenceLevel.High => "High",
            AudioConfidenceLevel.Medium => "Medium",
            AudioConfidenceLevel.Low => "Low",
            _ => null
        };
    }

    /// <summary>
    /// An unrecognized or null string falls back to Low instead of failing, so "high" in lower case
    /// returns Low.
    /// </summary>
    public static AudioConfidenceLevel GetConfidenceLevel(this string apiValue)
    {
        return apiValue switch
        {
            "High" => AudioConfidenceLevel.High,
            "Medium" => AudioConfidenceLevel.Medium,
            "Low" => AudioConfidenceLevel.Low,
            _ => AudioConfidenceLevel.Low
        };
    }
}
