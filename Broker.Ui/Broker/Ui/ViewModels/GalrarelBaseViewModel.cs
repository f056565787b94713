/*
 * Keeps one form model in step with the selected item of nine rule kinds. On navigation, or when a
 * new item is published, Model is reset and refilled from whichever concrete item is selected.
 * Change notification is then raised for the nine type flags, which each test the type of
 * SelectedRuleItem. Destroy resets Model before the base teardown.
 */
using Prism.Regions;

using Broker.Ui.Rules;
using Broker.Ui.Models;
using Broker.Ui.Extensions;
using Broker.Ui.Rules.Galrarel;
using Broker.Ui.Rules.Types;

namespace Broker.Ui.ViewModels
{
    internal abstract class GalrarelBaseViewModel : BaseAddEditViewModel
    {
        /// <summary>
        /// Created once in the constructor and reused for every selection; Reset clears it before
        /// each load and again on Destroy.
        /// </summary>
        public AddEditGalrarelModel Model { get; }

        #region IsRule properties
        /// <summary>
        /// Computed flags with no backing field; at most one is true at a time, because they test
        /// SelectedRuleItem against distinct types.
        /// </summary>
        public bool IsObjectCrosses => SelectedRuleItem is ObjectCrossesRule;
        public bool IsObjectEnters => SelectedRuleItem is ObjectEntersRule;
        public bool IsObjectLeaves => SelectedRuleItem is ObjectLeavesRule;
        public bool IsObjectLoitering => SelectedRuleItem is ObjectLoiteringRule;
        public bool IsObjectNotPresent => SelectedRuleItem is ObjectNotPresentRule;
        public bool IsObjectPresentRepeated => SelectedRuleItem is ObjectPresentRepeatedRule;
        public bool IsObjectPresent => SelectedRuleItem is ObjectPresentRule;
        public bool IsObjectStops => SelectedRuleItem is ObjectStopsRule;
        public bool IsProhibitedDirection => SelectedRuleItem is ProhibitedDirectionRule;
        #endregion

        #region Instance constructors
        public GalrarelBaseViewModel() : base()
        {
            Model = new AddEditGalrarelModel();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The base navigation runs first, then the current selection is loaded into Model.
        /// </summary>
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
        /// Because the flags are computed, bindings only learn of a new selection through these
        /// notifications, so every flag must be listed here.
        /// </summary>
        private void RaisePropertiesChanged()
        {
            RaisePropertyChanged(nameof(IsObjectCrosses));
            RaisePropertyChanged(nameof(IsObjectEnters));
            RaisePropertyChanged(nameof(IsObjectLeaves));
            RaisePropertyChanged(nameof(IsObjectLoitering));
            RaisePropertyChanged(nameof(IsObjectNotPresent));
            RaisePropertyChanged(nameof(IsObjectPresentRepeated));
            RaisePropertyChanged(nameof(IsObjectPresent));
            RaisePropertyChanged(nameof(IsObjectStops));
            RaisePropertyChanged(nameof(IsProhibitedDirection));
        }

        /// <summary>
        /// The selection is set before loading, since LoadConcreteRule reads SelectedRuleItem. The
        /// base handler runs first.
        /// </summary>
        protected override void OnAddEditRuleItemChanged(IRuleItem ruleItem)
        {
            base.OnAddEditRuleItemChanged(ruleItem);
            SelectedRuleItem = ruleItem;
            LoadConcreteRule();
        }

        /// <summary>
        /// Reset runs first so values from a previous item don't carry over. An item of none of the
        /// nine types, or no item at all, leaves Model reset, but notifications are still raised so
        /// every flag reads false.
        /// </summary>
        private void LoadConcreteRule()
        {
            Model.Reset();
            switch (SelectedRuleItem)
            {
                case ObjectCrossesRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ObjectEntersRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ObjectLeavesRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ObjectLoiteringRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ObjectNotPresentRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ObjectPresentRepeatedRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ObjectPresentRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ObjectStopsRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
                case ProhibitedDirectionRule concreteRuleItem:
                    Model.UpdateModel(concreteRuleItem);
                    break;
            }
            RaisePropertiesChanged();
        }
        #endregion
    }
}
