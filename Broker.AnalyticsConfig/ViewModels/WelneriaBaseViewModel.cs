/*
 * Base for the add/edit screens of the Welneria rule types. A single AddEditWelneriaModel, created
 * in the constructor, is refilled from SelectedRuleItem whenever the view is navigated to or the
 * add/edit rule item changes. LoadConcreteRule resets the model and copies from whichever of
 * WrongWayZone, ObjectLineCounter or DetectionZone the item is. It then raises change
 * notifications for the three Is flags so bindings re-read which type is selected.
 */
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Welneria.Types;
using Prism.Regions;
using Broker.Common.Types;
using Const = Broker.Common.Types.Const;

namespace Broker.AnalyticsConfig.ViewModels
{
    internal abstract class WelneriaBaseViewModel : BaseAddEditViewModel
    {
        public WelneriaBaseViewModel()
        {
            Model = new AddEditWelneriaModel();
        }

        public AddEditWelneriaModel Model { get; }

        public bool IsWrongWayZone
        {
            get { return SelectedRuleItem is WrongWayZone; }
        }

        public bool IsObjectLineCounter
        {
            get { return SelectedRuleItem is ObjectLineCounter; }
        }

        public bool IsDetectionZone
        {
            get { return SelectedRuleItem is DetectionZone; }
        }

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

        private void RaisePropertiesChanged()
        {
            RaisePropertyChanged("IsWrongWayZone");
            RaisePropertyChanged("IsObjectLineCounter");
            RaisePropertyChanged("IsDetectionZone");
        }

        protected override void OnAddEditRuleItemChanged(IRuleItem ruleItem)
        {
            base.OnAddEditRuleItemChanged(ruleItem);
            // SelectedRuleItem is set before loading because LoadConcreteRule reads it to choose
            // which model update runs.
            SelectedRuleItem = ruleItem;
            LoadConcreteRule();
        }

        private void LoadConcreteRule()
        {
            // Reset comes first so that values from a previous rule type do not survive when the
            // new item matches a different case or none.
            Model.Reset();
            switch (SelectedRuleItem)
            {
                case WrongWayZone wwz:
                    Model.UpdateModel(wwz);
                    break;
                case ObjectLineCounter objLineCounter:
                    Model.UpdateModel(objLineCounter);
                    break;
                case DetectionZone detectionZone:
                    Model.UpdateModel(detectionZone);
                    break;
                // Any other item, including null (type patterns never match null), leaves the
                // model reset and does nothing.
                default:
                    Const.EmptyAction().Invoke();
                    break;
            }
            // Raised after every load, even when no case matched, so all three flags are
            // re-evaluated.
            RaisePropertiesChanged();
        }
    }
}
