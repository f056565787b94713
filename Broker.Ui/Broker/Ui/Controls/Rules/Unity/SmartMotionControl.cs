/*
 * Editor code-behind for smart-motion rules; exclusion zones are always allowed.
 */
using Broker.Common.Extensions;

namespace Broker.Ui.Controls.Rules.Unity
{
    public partial class SmartMotionControl
    {
        public SmartMotionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True only when the selected item is a SmartMotionRule that passes IsValid.
        /// </summary>
        protected override bool IsSelectedRule => SelectedRule.IsValid();
        private Broker.Ui.Rules.Unity.SmartMotionRule SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Unity.SmartMotionRule;

        protected override bool CanAddExclusionZone()
        {
            return true;
        }
    }
}
