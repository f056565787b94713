/*
 * Editor code-behind for object-stops rules; it reports selection and always allows exclusion
 * zones.
 */
using Broker.Common.Extensions;

namespace Broker.Ui.Controls.Rules.Unity
{
    public partial class ObjectStopsControl
    {
        public ObjectStopsControl()
        {
            InitializeComponent();
        }

        protected override bool IsSelectedRule => SelectedRule.IsValid();
        /// <summary>
        /// Null when ViewModel is null or the selected item is another rule type.
        /// </summary>
        private Broker.Ui.Rules.Unity.ObjectStopsRule SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Unity.ObjectStopsRule;

        protected override bool CanAddExclusionZone()
        {
            return true;
        }
    }
}
