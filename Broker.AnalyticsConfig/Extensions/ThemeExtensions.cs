/*
 * Merges theme-specific style and image resource dictionaries into a WPF ResourceDictionary,
 * choosing the set by the module's current Theme value. When IsGenetec holds, the Defaults and
 * Images files from the Genetec folder are added; for every other theme the Defaults and Images
 * files from the root Styles folder are added.
 */
using System;
using System.Windows;

using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Extensions
{
	public static class ThemeExtensions
	{
		public static bool IsDefault => AnalyticsConfigModule.Theme == AnalyticsConfigModule.Themes.Default;
		/// <summary>
		/// True only when the module theme equals Themes.Lantedor; this is the sole condition that
		/// selects the Genetec branch in SetTheme.
		/// </summary>
		public static bool IsGenetec => AnalyticsConfigModule.Theme == AnalyticsConfigModule.Themes.Lantedor;

		public static void SetTheme(this ResourceDictionary resourceDictionary)
		{
			if (IsGenetec == true)
			{
				resourceDictionary.MergedDictionaries.AddRange(new[]
				{
					new ResourceDictionary { Source = new Uri("pack://application:,,,/Broker.AnalyticsConfig;component/Themes/Styles/Genetec/Defaults.xaml") },
					new ResourceDictionary { Source = new Uri("pack://application:,,,/Broker.AnalyticsConfig;component/Themes/Styles/Genetec/Images.xaml") }
				});

				// Returning here keeps the root default dictionaries from also being merged after
				// the Genetec ones.
				return;
			}

			// Reached for Default and for any other theme value.
			resourceDictionary.MergedDictionaries.AddRange(new[]
			{
				new ResourceDictionary { Source = new Uri("pack://application:,,,/Broker.AnalyticsConfig;component/Themes/Styles/Defaults.xaml") },			
				new ResourceDictionary { Source = new Uri("pack://application:,,,/Broker.AnalyticsConfig;component/Themes/Styles/Images.xaml") }			
			});
		}
	}
}
