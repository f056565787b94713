/*
 * Rule editor for the dynamic privacy mask that allows adding inclusion and exclusion zones only
 * while the current overlay counts stay below the rule's maximums.
 */
using System;
using System.Windows.Controls;
using Broker.Common.Extensions;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

/// <summary>
///   Interaction logic for DynamicPrivacyMaskControl.xaml
/// </summary>
public partial class DynamicPrivacyMaskControl
{
    private IxsarioModel _transientModel;

    public DynamicPrivacyMaskControl()
    {
        InitializeComponent();
    }

    protected override Boolean IsSelectedRule => SelectedRule.IsValid();


    private DynamicPrivacyMaskRule SelectedRule => ViewModel?.SelectedRuleItem as DynamicPrivacyMaskRule;

    protected override void OnLoaded()
    {
        base.OnLoaded();
        // Seeds the counts from the selected model; base.OnLoaded already raised can-execute
        // before this field was set, so it is raised again.
        _transientModel = ViewModel.SelectedModel;
        RaiseCanExecuteChanged();
    }

    protected override Boolean CanAddZone()
    {
        if(!IsReady || _transientModel == null)
            return false;

        var count = _transientModel.Regions.Count;
        var max = SelectedRule.Capabilities.DynamicPrivacyMask.MaxInclusionZones;

        // With MaxInclusionZones 3, two regions allow another zone and three do not.
        return count < max;
    }

    protected override Boolean CanAddExclusionZone()
    {
        if(!IsReady || _transientModel == null)
            return false;

        var count = _transientModel.ExRegions.Count;
        var max = SelectedRule.Capabilities.DynamicPrivacyMask.MaxExclusionZones;

        return count < max;
    }

    protected override void OverlaysChanged(Object sender, EventArgs e)
    {
        // Refreshes the snapshot before the base raises can-execute, so both checks count the
        // shapes just drawn.
        _transientModel = ViewModel.IxsarioControlModel.GetCurrentModel();
        base.OverlaysChanged(sender, e);
    }
}
