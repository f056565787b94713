/*
 * A ListBox that looks up a default style keyed to its own type, calls SetTheme on its resources,
 * and uses ReadRuleListBoxItem as the container for each item.
 */
using Broker.AnalyticsConfig.Extensions;
using System.Windows;
using System.Windows.Controls;

namespace Broker.AnalyticsConfig.Controls.Custom
{
    /// <summary>
    /// Represents a <see cref="ListBox"/> control customized for displaying read rules.
    /// </summary>
    internal class ReadRuleListBox : ListBox
    {
        static ReadRuleListBox()
        {
            // Without this override, WPF would apply the plain ListBox default style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ReadRuleListBox), new FrameworkPropertyMetadata(typeof(ReadRuleListBox)));
        }

        public ReadRuleListBox()
        {
            this.Resources.SetTheme();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ReadRuleListBoxItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that are already ReadRuleListBoxItem instances are shown directly instead of
            // being wrapped in a second container.
            return item is ReadRuleListBoxItem;
        }
    }
}
