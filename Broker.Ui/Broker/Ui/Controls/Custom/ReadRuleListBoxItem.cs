/*
 * A list box item container whose default style is keyed to its own type. It applies the theme to
 * its own resources when constructed.
 */
using System.Windows;
using System.Windows.Controls;

using Broker.Ui.Extensions;

namespace Broker.Ui.Controls.Custom;

internal class ReadRuleListBoxItem : ListBoxItem
{
    static ReadRuleListBoxItem() =>
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ReadRuleListBoxItem),
                                                 new FrameworkPropertyMetadata(typeof(ReadRuleListBoxItem)));

    public ReadRuleListBoxItem() => Resources.SetTheme();
}
