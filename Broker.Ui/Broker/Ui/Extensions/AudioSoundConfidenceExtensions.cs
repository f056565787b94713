/*
 * Converts AudioConfidenceLevel values to localized titles and to the strings exchanged with the
 * API, and parses those strings back.
 */
using Broker.Ui.Resources.Languages;
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Extensions
{
    internal static class AudioSoundConfidenceExtensions
    {
        public static string GetTranslation(this AudioConfidenceLevel self)
        {
            // Values outside the three levels give null rather than a title.
            return self switch
            {
                AudioConfidenceLevel.High => Strings.HighTitle,
                AudioConfidenceLevel.Medium => Strings.MediumTitle,
                AudioConfidenceLevel.Low => Strings.LowTitle,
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
        /// This is a plain static method, not an extension; any other text, including null or a
        /// different letter case, falls back to Low.
        /// </summary>
        public static AudioConfidenceLevel GetSoundType(string value)
        {
            return value switch
            {
                "High" => AudioConfidenceLevel.High,
                "Medium" => AudioConfidenceLevel.Medium,
                "Low" => AudioConfidenceLevel.Low,
                _ => AudioConfidenceLevel.Low
            };
        }
    }
}
