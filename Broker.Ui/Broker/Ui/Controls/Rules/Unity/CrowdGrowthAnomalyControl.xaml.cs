/*
 * Code-behind for the crowd growth anomaly rule editor. It counts as selected when the selected
 * item is a CrowdGrowthAnomalyRule passing IsValid, and it always allows exclusion zones.
 */
using Broker.Common.Extensions;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

public partial class CrowdGrowthAnomalyControl
{
    public CrowdGrowthAnomalyControl() => InitializeComponent();
    protected override bool IsSelectedRule => SelectedRule.IsValid();
    private CrowdGrowthAnomalyRule? SelectedRule => ViewModel?.SelectedRuleItem as CrowdGrowthAnomalyRule;
    protected override bool CanAddExclusionZone() => true;
}
