/*
 * Builds the WPF theme by appending resource dictionaries to the merged list of the dictionary it
 * is given, choosing a dark or light variant from the module-wide theme setting. The variant's
 * MaterialDesign colour theme and its colour and image dictionaries go in first, followed by three
 * shared style dictionaries. WPF uses the last merged dictionary that defines a key, so the shared
 * styles can override keys from the variant dictionaries.
 */
using Broker.Common.Extensions;

using MaterialDesignThemes.Wpf;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Broker.ElevateAssistant.Extensions;

public static class ThemeExtensions {
	#region Public Properties

	/// <summary>
	/// Both flags are false for any other module theme value, and SetTheme then takes the light
	/// branch.
	/// </summary>
	public static bool IsDefault => ElevateAssistantModule.Theme.Equals(ElevateAssistantModule.Themes.Default);
	public static bool IsLantedor => ElevateAssistantModule.Theme.Equals(ElevateAssistantModule.Themes.Lantedor);

	#endregion Public Properties

	#region Public Methods

	/// <summary>
	/// The order of the AddRange calls sets lookup precedence, so the variant dictionaries must be
	/// added before the shared ones.
	/// </summary>
	public static void SetTheme(this ResourceDictionary resourceDictionary) {
		if (IsLantedor) {
			resourceDictionary.MergedDictionaries.AddRange(new ResourceDictionary[] {
				new CustomColorTheme {
					// ColorSelection.None turns off MaterialDesign's automatic contrast
					// adjustment, so the primary and secondary colours are used exactly as given.
					BaseTheme = BaseTheme.Dark,
					ColorAdjustment = new () {
						Colors = ColorSelection.None
					},
					PrimaryColor = (Color)ColorConverter.ConvertFromString(
						"#697785"),
					SecondaryColor = (Color)ColorConverter.ConvertFromString(
						"#CFF500")
				},
				new ResourceDictionary {
					Source = new Uri("pack://application:,,,/" +
						"Broker.ElevateAssistant;component/" +
						"Themes/Styles/Lantedor/Colors.xaml")
				},
				new ResourceDictionary {
					Source = new Uri("pack://application:,,,/" +
						"Broker.ElevateAssistant;component/" +
						"Themes/Styles/Lantedor/Images.xaml")
				}
			});
		}
		else {
			resourceDictionary.MergedDictionaries.AddRange(new ResourceDictionary[] {
				new CustomColorTheme {
					BaseTheme = BaseTheme.Light,
					ColorAdjustment = new () {
						Colors = ColorSelection.None
					},
					PrimaryColor = (Color)ColorConverter.ConvertFromString(
						"#255AC2"),
					SecondaryColor = (Color)ColorConverter.ConvertFromString(
						"#CFF500")
				},
				new ResourceDictionary {
					Source = new Uri("pack://application:,,,/" +
						"Broker.ElevateAssistant;component/" +
						"Themes/Styles/Colors.xaml")
				},
				new ResourceDictionary {
					Source = new Uri("pack://application:,,,/" +
						"Broker.ElevateAssistant;component/" +
						"Themes/Styles/Images.xaml")
				}
			});
		}

		resourceDictionary.MergedDictionaries.AddRange(new ResourceDictionary[] {
			new ResourceDictionary {
				// Last.xaml is added last, so any key it defines overrides the same key in every
				// dictionary added before it.
				Source = new Uri("pack://application:,,,/" +
					"Broker.ElevateAssistant;component/" +
					"Themes/Styles/Material.xaml")
			},
			new ResourceDictionary {
				Source = new Uri("pack://application:,,,/" +
					"Broker.ElevateAssistant;component/" +
					"Themes/Styles/Base.xaml")
			},
			new ResourceDictionary {
				Source = new Uri("pack://application:,,,/" +
					"Broker.ElevateAssistant;component/" +
					"Themes/Styles/Last.xaml")
			}
		});
	}

	#endregion Public Methods
}
