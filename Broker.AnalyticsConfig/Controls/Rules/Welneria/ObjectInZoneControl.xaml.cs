/*
 * WPF code-behind for a rule editor that reports a rule as selected by checking the view model's
 * selected item, taken as a detection zone, with IsValid.
 */
using System.Windows;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Welneria.Types;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Controls.Rules.Welneria
{
    /// <summary>
    /// Interaction logic for ObjectInZoneControl.xaml
    /// </summary>
    internal partial class ObjectInZoneControl : WelneriaRuleBase
    {
        public ObjectInZoneControl()
        {
            InitializeComponent();
        }

        protected override bool IsSelectedRule => SelectedRule.IsValid();

        /// <summary>
        /// Null when ViewModel is null or the selected item is not a DetectionZone.
        /// </summary>
        private DetectionZone SelectedRule => ViewModel?.SelectedRuleItem as DetectionZone;

    }
}
