/*
 * Converts AudioSoundType values to localized titles and to the spaced API strings, and parses
 * those strings back through an extension on string.
 */
using Broker.Ui.Resources.Languages;
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Extensions
{
    internal static class AudioSoundTypeExtensions
    {
        public static string GetTranslation(this AudioSoundType self)
        {
            // Values outside the nine named types give null.
            return self switch
            {
                AudioSoundType.GlassBreak => Strings.GlassBreakTitle,
                AudioSoundType.Gunshot => Strings.GunshotTitle,
                AudioSoundType.Scream => Strings.ScreamTitle,
                AudioSoundType.FireAlarm => Strings.FireAlarmTitle,
                AudioSoundType.CarAlarm => Strings.CarAlarmTitle,
                AudioSoundType.DogBark => Strings.DogBarkTitle,
                AudioSoundType.TireScreech => Strings.TireScreechTitle,
                AudioSoundType.LoudNoise => Strings.LoudNoiseTitle,
                AudioSoundType.Ultrasound => Strings.UltrasoundTitle,
                _ => null
            };
        }

        public static string GetApiValue(this AudioSoundType self)
        {
            // API strings contain spaces, as in "Glass Break", so they differ from the enum names;
            // GetSoundType lists the same nine strings, so each value survives a round trip.
            return self switch
            {
                AudioSoundType.GlassBreak => "Glass Break",
                AudioSoundType.Gunshot => "Gunshot",
                AudioSoundType.Scream => "Scream",
                AudioSoundType.FireAlarm => "Fire Alarm",
                AudioSoundType.CarAlarm => "Car Alarm",
                AudioSoundType.DogBark => "Dog Bark",
                AudioSoundType.TireScreech => "Tire Screech",
                AudioSoundType.LoudNoise => "Loud Noise",
                AudioSoundType.Ultrasound => "Ultrasound",
                _ => null
            };
        }

        public static AudioSoundType GetSoundType(this string value)
        {
            // Matching is exact and case-sensitive, so "glass break", null or any unknown text
            // falls back to GlassBreak; the result alone cannot tell a match from a fallback.
            return value switch
            {
                "Glass Break" => AudioSoundType.GlassBreak,
                "Gunshot" => AudioSoundType.Gunshot,
                "Scream" => AudioSoundType.Scream,
                "Fire Alarm" => AudioSoundType.FireAlarm,
                "Car Alarm" => AudioSoundType.CarAlarm,
                "Dog Bark" => AudioSoundType.DogBark,
                "Tire Screech" => AudioSoundType.TireScreech,
                "Loud Noise" => AudioSoundType.LoudNoise,
                "Ultrasound" => AudioSoundType.Ultrasound,
                _ => AudioSoundType.GlassBreak
            };
        }
    }
}
