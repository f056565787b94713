/*
 * Code-behind for a wrong-way zone rule editor that checks whether the view model's selected rule
 * is a valid wrong-way zone.
 */
using Broker.AnalyticsConfig.Rules.Welneria.Types;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Controls.Rules.Welneria
{
    /// <summary>
    /// Interaction logic for WrongWayZoneControl.xaml
    /// </summary>
    internal partial class WrongWayZoneControl : WelneriaRuleBase
    {
        public WrongWayZoneControl() : base()
        {
            InitializeComponent();
        }

        protected override bool IsSelectedRule => SelectedRule.IsValid();

        /// <summary>
        /// Yields null rather than throwing when there is no view model or the selected item is
        /// another rule type.
        /// </summary>
        private WrongWayZone SelectedRule => ViewModel?.SelectedRuleItem as WrongWayZone;
    }
}
