/*
 * Keeps one form model in step with the selected item of three rule kinds. On navigation, or when
 * a new item is published, Model is reset and refilled from the concrete item. Change notification
 * is then raised for the three type flags, which each test the type of SelectedRuleItem.
 */
using Prism.Regions;

using Broker.Ui.Rules;
using Broker.Ui.Models;
using Broker.Ui.Extensions;
using Broker.Ui.Rules.Dranetia.Types;
using Broker.Ui.Rules.Types;

namespace Broker.Ui.ViewModels
{
    internal abstract class DranetiaBaseViewModel : BaseAddEditViewModel
    {
        /// <summary>
        /// Created once and reused; Reset clears it before each load and again on Destroy.
        /// </summary>
        public AddEditDranetiaModel Model { get; }

        #region IsRule properties
        public bool IsWrongWayZone => SelectedRuleItem is WrongWayZone;
        public bool IsObjectLineCounter => SelectedRuleItem is ObjectLineCounter;
        public bool IsDetectionZone => SelectedRuleItem is DetectionZone;           // aka ObjectInZone
        #endregion

        #region Instance constructors
        public DranetiaBaseViewModel() : base()
        {
            Model = new AddEditDranetiaModel();
        }
        #endregion

        #region Public methods
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            LoadConcreteRule();
        }

        public override void Destroy()
        {
            Model.Reset();
            base.Destroy();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The flags are computed from SelectedRuleItem, so they must be re-announced after every
        /// load.
        /// </summary>
        private void RaisePropertiesChanged()
        {
            RaisePropertyChanged(nameof(IsWrongWayZone));
            RaisePropertyChanged(nameof(IsObjectLineCounter));
            RaisePropertyChanged(nameof(IsDetectionZone));
        }

        /// <summary>
        /// The selection is set before loading, since LoadConcreteRule reads SelectedRuleItem.
        /// </summary>
        protected override void OnAddEditRuleItemChanged(IRuleItem ruleItem)
        {
            base.OnAddEditRuleItemChanged(ruleItem);
            SelectedRuleItem = ruleItem;
            LoadConcreteRule();
        }

        /// <summary>
        /// Reset runs first so values from a previous item don't carry over. An item of an unlisted
        /// type, or no item at all, leaves Model reset, but notifications are still raised.
        /// </summary>
        private void LoadConcreteRule()
        {
            Model.Reset();
            switch (SelectedRuleItem)
            {
                case WrongWayZone concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ObjectLineCounter concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case DetectionZone concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
            }
            RaisePropertiesChanged();
        }
        #endregion
    }
}
