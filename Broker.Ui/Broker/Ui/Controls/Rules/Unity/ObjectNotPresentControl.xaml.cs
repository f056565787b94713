/*
 * Loads the not-present-rule XAML and reports whether the selected item is a valid
 * ObjectNotPresentRule. It also lets exclusion zones be added without any condition.
 */
using System;
using System.Windows.Controls;
using Broker.Common.Extensions;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

/// <summary>
///   Interaction logic for ObjectNotPresentObject.xaml
/// </summary>
public partial class ObjectNotPresentControl
{
    public ObjectNotPresentControl()
    {
        InitializeComponent();
    }

    protected override Boolean IsSelectedRule => SelectedRule.IsValid();


    /// <summary>
    /// Null when ViewModel is null or when the selected item is another rule type.
    /// </summary>
    private ObjectNotPresentRule SelectedRule => ViewModel?.SelectedRuleItem as ObjectNotPresentRule;

    protected override Boolean CanAddExclusionZone() => true;
}
