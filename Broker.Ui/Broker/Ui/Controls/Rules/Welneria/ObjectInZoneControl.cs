/*
 * Editor code-behind for object-in-zone rules, whose selected item is a DetectionZone; it
 * overrides no exclusion-zone behaviour.
 */
using System.Diagnostics.CodeAnalysis;
using Broker.Common.Extensions;
using Broker.Ui.ViewModels;

namespace Broker.Ui.Controls.Rules.Welneria
{
    public partial class ObjectInZoneControl
    {
        [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
        public ObjectInZoneControl()
        {
            InitializeComponent();
        }

        protected override bool IsSelectedRule => SelectedRule.IsValid();
        /// <summary>
        /// Null when ViewModel is null or its item is not a DetectionZone.
        /// </summary>
        private Broker.Ui.Rules.Welneria.Types.DetectionZone SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Welneria.Types.DetectionZone;
    }
}
