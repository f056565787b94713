/*
 * Merges theme style and image dictionaries into a given resource dictionary, choosing the set
 * from the module's current theme. SetTheme checks IsLantedor once and adds either the Lantedor
 * pair or the base pair, each loaded from the Broker.Ui assembly through a pack URI.
 */
using Broker.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Broker.Ui.Extensions
{
    public static class ThemeExtensions
    {
        public static bool IsDefault => Module.Theme == Module.Themes.Default;
        public static bool IsLantedor => Module.Theme == Module.Themes.Lantedor;

        public static void SetTheme(this ResourceDictionary resourceDictionary)
        {
            // Any theme other than Lantedor, Default included, falls through to the base styles.
            if (IsLantedor)
            {
                resourceDictionary.MergedDictionaries.AddRange(new[]
                {
                    new ResourceDictionary
                    {
                        // The image dictionary is merged after Defaults, so for a key both define,
                        // WPF lookup takes the image dictionary's value.
                        Source = new Uri("pack://application:,,,/" + "Broker.Ui" + ";component/" + @"Themes/Styles/Lantedor/Defaults.xaml")
                    },
                    new ResourceDictionary
                    {
                        Source = new Uri("pack://application:,,,/" + "Broker.Ui" + ";component/" + @"Themes/Styles/Lantedor/Images.xaml")
                    }
                });
            }
            else
            {
                resourceDictionary.MergedDictionaries.AddRange(new[]
                {
                    new ResourceDictionary
                    {
                        Source = new Uri("pack://application:,,,/" + "Broker.Ui" + ";component/" + @"Themes/Styles/Defaults.xaml")
                    },
                    new ResourceDictionary
                    {
                        Source = new Uri("pack://application:,,,/" + "Broker.Ui" + ";component/" + @"Themes/Styles/Images.xaml")
                    }
                });
            }
        }
    }
}
