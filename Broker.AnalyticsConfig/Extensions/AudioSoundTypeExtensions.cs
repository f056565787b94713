/*
 * Converts ten audio sound types among the enum, the API strings and localized titles from the
 * Strings resources. API strings are space-separated words such as "Glass Break", unlike the enum
 * names. Translation and API lookups return null for anything unmatched, while parsing an API
 * string falls back to GlassBreak.
 */
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Strings = Broker.AnalyticsConfig.Resources.Languages.Strings;

namespace Broker.AnalyticsConfig.Extensions;

internal static class AudioSoundTypeExtensions
{
    public static string GetTranslation(this AudioSoundType self)
    {
        return self switch
        {
            AudioSoundType.GlassBreak => Strings.GlassBreakTitle,
            AudioSoundType.Scream => Strings.ScreamTitle,
            AudioSoundType.FireAlarm => Strings.FireAlarmTitle,
            AudioSoundType.CarAlarm => Strings.CarAlarmTitle,
            AudioSoundType.DogBark => Strings.DogBarkTitle,
            AudioSoundType.TireScreech => Strings.TireScreechTitle,
            AudioSoundType.Gunshot => Strings.GunshotTitle,
            AudioSoundType.MetalCrash => Strings.MetalCrashTitle,
            AudioSoundType.LoudNoise => Strings.LoudNoiseTitle,
            AudioSoundType.Ultrasound => Strings.UltrasoundTitle,
            _ => null
        };
    }

    /// <summary>
    /// A plain static method that takes the API spelling directly, so "GlassBreak" without the
    /// space does not match and gives null.
    /// </summary>
    public static string GetTranslation(string apiValue)
    {
        return apiValue switch
        {
            "Glass Break" => Strings.GlassBreakTitle,
            "Scream" => Strings.ScreamTitle,
            "Fire Alarm" => Strings.FireAlarmTitle,
            "Car Alarm" => Strings.CarAlarmTitle,
            "Dog Bark" => Strings.DogBarkTitle,
            "Tire Screech" => Strings.TireScreechTitle,
            "Gunshot" => Strings.GunshotTitle,
            "Metal Crash" => Strings.MetalCrashTitle,
            "Loud Noise" => Strings.LoudNoiseTitle,
            "Ultrasound" => Strings.UltrasoundTitle,
            _ => null
        };
    }

    /// <summary>
    /// Each string returned here is one that GetSoundType and the string GetTranslation accept, so
    /// a round trip through GetSoundType gives back the same enum value.
    /// </summary>
    public static string GetApiValue(this AudioSoundType self)
    {
        return self switch
        {
            AudioSoundType.GlassBreak => "Glass Break",
            AudioSoundType.Scream => "Scream",
            AudioSoundType.FireAlarm => "Fire Alarm",
            AudioSoundType.CarAlarm => "Car Alarm",
            AudioSoundType.DogBark => "Dog Bark",
            AudioSoundType.TireScreech => "Tire Screech",
            AudioSoundType.Gunshot => "Gunshot",
            AudioSoundType.MetalCrash => "Metal Crash",
            AudioSoundType.LoudNoise => "Loud Noise",
            AudioSoundType.Ultrasound => "Ultrasound",
            _ => null
        };
    }

    /// <summary>
    /// Unrecognized or null input also returns GlassBreak, so callers get the same result as for a
    /// real "Glass Break". For example, "Glass break" with a lower-case b returns GlassBreak only
    /// by the fallback.
    /// </summary>
    public static AudioSoundType GetSoundType(this string apiValue)
    {
        return apiValue switch
        {
            "Glass Break" => AudioSoundType.GlassBreak,
            "Scream" => AudioSoundType.Scream,
            "Fire Alarm" => AudioSoundType.FireAlarm,
            "Car Alarm" => AudioSoundType.CarAlarm,
            "Dog Bark" => AudioSoundType.DogBark,
            "Tire Screech" => AudioSoundType.TireScreech,
            "Gunshot" => AudioSoundType.Gunshot,
            "Metal Crash" => AudioSoundType.MetalCrash,
            "Loud Noise" => AudioSoundType.LoudNoise,
            "Ultrasound" => AudioSoundType.Ultrasound,
            _ => AudioSoundType.GlassBreak
        };
    }
}
