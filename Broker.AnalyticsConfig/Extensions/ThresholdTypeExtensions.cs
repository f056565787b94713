/*
 * Translates ThresholdTypes to localized titles and converts between the enum and integer API
 * codes: 0 is Below, 1 is Above, 2 is Match.
 */
using Broker.AnalyticsConfig.Resources.Languages;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Extensions
{
	internal static class ThresholdTypeExtensions
	{
		public static string GetTranslation(this ThresholdTypes self)
		{
			return self switch
			{
				ThresholdTypes.Below => Strings.BelowTitle,
				ThresholdTypes.Above => Strings.AboveTitle,
				ThresholdTypes.Match => Strings.MatchTitle,
				_ => default
			};
		}

		/// <summary>
		/// An unknown code yields null instead of a title; for example, 5 returns null.
		/// </summary>
		public static string GetTranslation(int apiValue)
		{
			return apiValue switch
			{
				0 => Strings.BelowTitle,
				1 => Strings.AboveTitle,
				2 => Strings.MatchTitle,
				_ => default
			};
		}

		/// <summary>
		/// Unmatched enum values fall back to 0, so the nullable result is never null.
		/// </summary>
		public static int? GetApiValue(this ThresholdTypes self)
		{
			return self switch
			{
				ThresholdTypes.Below => 0,
				ThresholdTypes.Above => 1,
				ThresholdTypes.Match => 2,
				_ => 0
			};
		}

		/// <summary>
		/// Unknown codes fall back to Below; for example, 7 maps to ThresholdTypes.Below, so the
		/// result is never null.
		/// </summary>
		public static ThresholdTypes? GetDirectionsOfChange(int apiValue)
		{
			return apiValue switch
			{
				0 => ThresholdTypes.Below,
				1 => ThresholdTypes.Above,
				2 => ThresholdTypes.Match,
				_ => ThresholdTypes.Below
			};
		}
	}

}
