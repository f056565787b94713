/*
 * Editor code-behind for prohibited-direction rules; selection counts only for a valid
 * ProhibitedDirectionRule, and exclusion zones are always allowed.
 */
using Broker.Common.Extensions;

namespace Broker.Ui.Controls.Rules.Unity
{
    public partial class ProhibitedDirectionControl
    {
        public ProhibitedDirectionControl()
        {
            InitializeComponent();
        }

        protected override bool IsSelectedRule => SelectedRule.IsValid();
        /// <summary>
        /// Null if ViewModel is null or the item is another type.
        /// </summary>
        private Broker.Ui.Rules.Unity.ProhibitedDirectionRule SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Unity.ProhibitedDirectionRule;

        protected override bool CanAddExclusionZone()
        {
            return true;
        }
    }
}
