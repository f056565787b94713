/*
 * Loads the control's XAML and tells its base class whether the view model's selected rule item is
 * a valid ObjectRemovedRule.
 */
using System;
using System.Windows.Controls;
using Broker.Common.Extensions;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

/// <summary>
///   Interaction logic for ObjectRemovedControl.xaml
/// </summary>
public partial class ObjectRemovedControl
{
    public ObjectRemovedControl()
    {
        InitializeComponent();
    }

    protected override Boolean IsSelectedRule => SelectedRule.IsValid();


    /// <summary>
    /// Null when ViewModel is null or when the selected item is a different rule type.
    /// </summary>
    private ObjectRemovedRule SelectedRule => ViewModel?.SelectedRuleItem as ObjectRemovedRule;
}
