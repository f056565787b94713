/*
 * A list box that wraps every item in an AddRuleListBoxItem unless the item already is one; its
 * default style is looked up by its own type, and Resources.SetTheme is applied to each instance.
 */
using Broker.AnalyticsConfig.Extensions;
using System.Windows;
using System.Windows.Controls;

namespace Broker.AnalyticsConfig.Controls.Custom
{
  internal class AddRuleListBox : ListBox
  {
    static AddRuleListBox()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(AddRuleListBox), new FrameworkPropertyMetadata(typeof(AddRuleListBox)));
    }
    public AddRuleListBox()
    {
      Resources.SetTheme();
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
      return new AddRuleListBoxItem();
    }

    /// <summary>
    /// Items that are already AddRuleListBoxItem instances are shown as they are, so only other
    /// items get a new container.
    /// </summary>
    protected override bool IsItemItsOwnContainerOverride(object item)
    {
      return item is AddRuleListBoxItem;
    }
  }
}
