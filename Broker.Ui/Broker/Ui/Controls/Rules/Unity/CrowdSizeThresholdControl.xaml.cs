/*
 * Code-behind for the crowd size threshold rule editor. It counts as selected when the selected
 * item is a CrowdSizeThresholdRule passing IsValid, and it always allows exclusion zones.
 */
using Broker.Common.Extensions;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

public partial class CrowdSizeThresholdControl
{
    public CrowdSizeThresholdControl() => InitializeComponent();
    protected override bool IsSelectedRule => SelectedRule.IsValid();
    private CrowdSizeThresholdRule? SelectedRule => ViewModel?.SelectedRuleItem as CrowdSizeThresholdRule;
    protected override bool CanAddExclusionZone() => true;
}
