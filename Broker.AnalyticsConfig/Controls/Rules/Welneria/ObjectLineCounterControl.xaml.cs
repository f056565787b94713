/*
 * Lets a Welneria object line counter rule change its line direction, and pushes the matching beam
 * direction to the Ixsario control model. The command is enabled only while IsReady holds, and its
 * state is re-evaluated whenever the base raises can-execute changes.
 */
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Rules.Welneria.Types;
using Broker.Common.Extensions;
using Prism.Commands;

namespace Broker.AnalyticsConfig.Controls.Rules.Welneria;

/// <summary>
/// Interaction logic for the ObjectLineCounterControl.
/// </summary>
internal partial class ObjectLineCounterControl : WelneriaRuleBase
{
    #region Constructors

    public ObjectLineCounterControl()
    {
        InitializeComponent();
        DirectionTypeChangedCmd = new DelegateCommand(OnDirectionTypeChanged, CanDirectionTypeChanged);
    }

    #endregion

    #region Properties

    public DelegateCommand DirectionTypeChangedCmd { get; }

    protected override bool IsSelectedRule => SelectedRule.IsValid();

    /// <summary>
    /// Null unless the selected item is an ObjectLineCounter.
    /// </summary>
    private ObjectLineCounter? SelectedRule => ViewModel?.SelectedRuleItem as ObjectLineCounter;

    #endregion

    #region Methods

    protected override void RaiseCanExecuteChanged()
    {
        base.RaiseCanExecuteChanged();
        DirectionTypeChangedCmd.RaiseCanExecuteChanged();
    }

    private bool CanDirectionTypeChanged()
    {
        return IsReady;
    }

    private void OnDirectionTypeChanged()
    {
        // Converts the line counter model's direction type with GetBeamDirection and hands the
        // update to RunAsync without awaiting it.
        ViewModel.IxsarioControlModel.UpdateBeamDirectionType(WelneriaViewModel.Model.LineCounterModel.Type.GetBeamDirection()).RunAsync();
    }

    #endregion
}
