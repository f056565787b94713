/*
 * Loads the crosses-rule XAML and exposes a command that passes the rule's directional flag to the
 * Ixsario control model as a beam direction type. The command can run only while the base class
 * reports IsReady, and it is refreshed whenever the base refreshes its own commands.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Broker.Common.Extensions;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Unity;
using Prism.Commands;

namespace Broker.Ui.Controls.Rules.Unity;

/// <summary>
///   Interaction logic for ObjectCrossesControl.xaml
/// </summary>
public partial class ObjectCrossesControl
{
    public ObjectCrossesControl()
    {
        InitializeComponent();
        DirectionTypeChangedCmd = new DelegateCommand(OnDirectionTypeChanged, CanDirectionTypeChanged);
    }

    public DelegateCommand DirectionTypeChangedCmd { get; }

    protected override Boolean IsSelectedRule => SelectedRule.IsValid();


    private ObjectCrossesRule SelectedRule => ViewModel?.SelectedRuleItem as ObjectCrossesRule;

    protected override void RaiseCanExecuteChanged()
    {
        base.RaiseCanExecuteChanged();
        // Keeps this command's enabled state in step with the base class's commands. Without this
        // call, bound buttons would not re-check IsReady.
        DirectionTypeChangedCmd.RaiseCanExecuteChanged();
    }

    private Boolean CanDirectionTypeChanged() => IsReady;

    private void OnDirectionTypeChanged()
    {
        // Maps true to UniDirectional and false to OmniDirectional. The update is started through
        // RunAsync and is not awaited by this void handler.
        var value = UnityViewModel.Model.ObjectCrosses.IsDirectional
            ? BeamDirectionTypes.UniDirectional
            : BeamDirectionTypes.OmniDirectional;

        ViewModel.IxsarioControlModel.UpdateBeamDirectionType(value).RunAsync();
    }
}
