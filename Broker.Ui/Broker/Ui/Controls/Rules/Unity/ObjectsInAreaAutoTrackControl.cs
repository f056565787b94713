/*
 * Editor code-behind for objects-in-area auto-track rules; it reports selection and always allows
 * exclusion zones.
 */
using Broker.Common.Extensions;

namespace Broker.Ui.Controls.Rules.Unity
{
    public partial class ObjectsInAreaAutoTrackControl
    {
        public ObjectsInAreaAutoTrackControl()
        {
            InitializeComponent();
        }

        protected override bool IsSelectedRule => SelectedRule.IsValid();
        /// <summary>
        /// The as-cast yields null when ViewModel is null or holds a different rule type.
        /// </summary>
        private Broker.Ui.Rules.Unity.ObjectsInAreaAutoTrackRule SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Unity.ObjectsInAreaAutoTrackRule;

        protected override bool CanAddExclusionZone()
        {
            return true;
        }
    }
}
