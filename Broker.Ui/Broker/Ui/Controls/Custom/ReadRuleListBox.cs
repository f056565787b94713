/*
 * A themed list box that wraps each item in a ReadRuleListBoxItem container. Items that already
 * are such containers are used as they are.
 */
using System.Windows;
using System.Windows.Controls;

using Broker.Ui.Extensions;

namespace Broker.Ui.Controls.Custom;

internal class ReadRuleListBox : ListBox
{
    static ReadRuleListBox() =>
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ReadRuleListBox),
                                                 new FrameworkPropertyMetadata(typeof(ReadRuleListBox)));

    public ReadRuleListBox() => Resources.SetTheme();

    protected override DependencyObject GetContainerForItemOverride()
    {
        return new ReadRuleListBoxItem();
    }

    protected override bool IsItemItsOwnContainerOverride(object item) => item is ReadRuleListBoxItem;
}
