/*
 * Loads the enters-rule XAML and reports whether the selected item is a valid ObjectEntersRule. It
 * also lets exclusion zones be added without any condition.
 */
using System;
using System.Windows.Controls;
using Broker.Common.Extensions;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

/// <summary>
///   Interaction logic for ObjectEntersControl.xaml
/// </summary>
public partial class ObjectEntersControl
{
    public ObjectEntersControl()
    {
        InitializeComponent();
    }

    protected override Boolean IsSelectedRule => SelectedRule.IsValid();


    /// <summary>
    /// Null when ViewModel is null or when the selected item is another rule type.
    /// </summary>
    private ObjectEntersRule SelectedRule => ViewModel?.SelectedRuleItem as ObjectEntersRule;

    protected override Boolean CanAddExclusionZone() => true;
}
