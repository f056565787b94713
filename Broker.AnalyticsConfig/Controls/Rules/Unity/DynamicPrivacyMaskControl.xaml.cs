/*
 * Rule editor for the dynamic privacy mask rule that caps how many inclusion and exclusion zones
 * can be added. It counts regions and exclusion regions in the latest overlay snapshot and
 * compares them with the rule's dynamic privacy mask maximums.
 */
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Controls.Rules.Unity;

/// <summary>
/// Interaction logic for DynamicPrivacyMaskControl.xaml
/// </summary>
partial class DynamicPrivacyMaskControl
{
    public DynamicPrivacyMaskControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The rule counts as selected only when the selected rule item is a DynamicPrivacyMaskRule
    /// that passes IsValid.
    /// </summary>
    protected override bool IsSelectedRule => SelectedRule.IsValid();

    private DynamicPrivacyMaskRule? SelectedRule => ViewModel?.SelectedRuleItem as DynamicPrivacyMaskRule;

    /// <summary>
    /// Adds to the base readiness the need for a snapshot that already holds at least one region.
    /// </summary>
    protected override bool IsReady
    {
        get
        {
            return  base.IsReady &&
                    _transientModel.IsValid() &&
                    _transientModel.Regions.Any();
        }
    }

    protected override bool CanAddZone ()
    {
        // Uses base.IsReady rather than the override, so an inclusion zone can be added while the
        // snapshot has no regions.
        if (!base.IsReady || !_transientModel.IsValid())
        {
            return false;
        }

        int numExisting = _transientModel.Regions.Count;

        // Without the capability the limit is int.MaxValue. With MaxInclusionZones 2 and two
        // regions, the result is false.
        int maxAllowed = int.MaxValue;
        if (SelectedRule.Capabilities.HasDynamicPrivacyMaskCapability)
        {
            maxAllowed = SelectedRule.Capabilities.DynamicPrivacyMaskCapability.MaxInclusionZones;
        }

        return (numExisting < maxAllowed);
    }

    protected override bool CanAddExclusionZone()
    {
        if (!IsReady)
        {
            return false;
        }

        int numExisting = _transientModel.ExRegions.Count;

        int maxAllowed = int.MaxValue;
        if (SelectedRule.Capabilities.HasDynamicPrivacyMaskCapability)
        {
            maxAllowed = SelectedRule.Capabilities.DynamicPrivacyMaskCapability.MaxExclusionZones;
        }

        return (numExisting < maxAllowed);
    }
}
