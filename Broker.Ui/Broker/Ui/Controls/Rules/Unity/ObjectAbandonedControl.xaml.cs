/*
 * Loads the control's XAML and tells its base class whether the view model's selected rule item is
 * a valid ObjectAbandonedRule.
 */
using System;
using System.Windows.Controls;
using Broker.Common.Extensions;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

/// <summary>
///   Interaction logic for ObjectAbandonedControl.xaml
/// </summary>
public partial class ObjectAbandonedControl
{
    public ObjectAbandonedControl()
    {
        InitializeComponent();
    }

    protected override Boolean IsSelectedRule => SelectedRule.IsValid();


    /// <summary>
    /// Null when ViewModel is null or when the selected item is a different rule type.
    /// </summary>
    private ObjectAbandonedRule SelectedRule => ViewModel?.SelectedRuleItem as ObjectAbandonedRule;
}
