/*
 * Editor code-behind for wrong-way zone rules; selection holds only for a valid WrongWayZone item.
 */
using System.Diagnostics.CodeAnalysis;
using Broker.Common.Extensions;
using Broker.Ui.ViewModels;

namespace Broker.Ui.Controls.Rules.Welneria
{
    public partial class WrongWayZoneControl
    {
        [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
        public WrongWayZoneControl()
        {
            InitializeComponent();
        }

        protected override bool IsSelectedRule => SelectedRule.IsValid();
        /// <summary>
        /// The as-cast gives null for a null ViewModel or another item type.
        /// </summary>
        private Broker.Ui.Rules.Welneria.Types.WrongWayZone SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Welneria.Types.WrongWayZone;
    }
}
