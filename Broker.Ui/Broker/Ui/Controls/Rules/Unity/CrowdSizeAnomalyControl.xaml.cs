/*
 * Code-behind for the crowd size anomaly rule editor. It counts as selected when the selected item
 * is a CrowdSizeAnomalyRule passing IsValid, and it always allows exclusion zones.
 */
using Broker.Common.Extensions;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

public partial class CrowdSizeAnomalyControl
{
    public CrowdSizeAnomalyControl() => InitializeComponent();
    protected override bool IsSelectedRule => SelectedRule.IsValid();
    private CrowdSizeAnomalyRule? SelectedRule => ViewModel?.SelectedRuleItem as CrowdSizeAnomalyRule;
    protected override bool CanAddExclusionZone() => true;
}
