/*
 * A list box item that uses its own default style key and applies the theme to its resources when
 * it is created.
 */
using System.Windows;
using System.Windows.Controls;
using Broker.AnalyticsConfig.Extensions;

namespace Broker.AnalyticsConfig.Controls.Custom
{
    internal class ReadRuleListBoxItem : ListBoxItem
    {
        static ReadRuleListBoxItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ReadRuleListBoxItem),
                new FrameworkPropertyMetadata(typeof(ReadRuleListBoxItem)));
        }

        public ReadRuleListBoxItem()
        {
            Resources.SetTheme();
        }
    }
}
