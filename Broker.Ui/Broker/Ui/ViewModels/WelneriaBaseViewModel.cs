/*
 * Base view model for adding or editing three rule types: DetectionZone, WrongWayZone and
 * ObjectLineCounter. It keeps one AddEditWelneriaModel. When the view is navigated to or the
 * edited rule item changes, the model is reset and filled from the selected item by its concrete
 * type. Change notifications then go out for the three type flags.
 */
using System;
using Broker.Common.Extensions;
using Broker.Ui.Extensions;
using Broker.Ui.Models;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Welneria.Types;
using Prism.Regions;

namespace Broker.Ui.ViewModels
{
    internal abstract class WelneriaBaseViewModel : BaseAddEditViewModel
    {
        public WelneriaBaseViewModel()
        {
            // Created once and cleared with Reset rather than replaced, so bindings to Model keep
            // the same instance.
            Model = new AddEditWelneriaModel();
        }

        public AddEditWelneriaModel Model { get; }

        public bool IsWrongWayZone => SelectedRuleItem is WrongWayZone;

        public bool IsObjectLineCounter => SelectedRuleItem is ObjectLineCounter;

        public bool IsDetectionZone => SelectedRuleItem is DetectionZone;

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Runs after the base navigation handling, so whatever SelectedRuleItem it leaves is
            // the item loaded.
            LoadConcreteRule();
        }

        public override void Destroy()
        {
            Model.Reset();

            base.Destroy();
        }

        private void RaisePropertiesChanged()
        {
            RaisePropertyChanged(nameof(IsWrongWayZone));
            RaisePropertyChanged(nameof(IsObjectLineCounter));
            RaisePropertyChanged(nameof(IsDetectionZone));
        }

        protected override void OnAddEditRuleItemChanged(IRuleItem ruleItem)
        {
            base.OnAddEditRuleItemChanged(ruleItem);

            // Set before LoadConcreteRule, which chooses the model update by the type of
            // SelectedRuleItem.
            SelectedRuleItem = ruleItem;

            LoadConcreteRule();
        }

        private void LoadConcreteRule()
        {
            // Reset first so no values from an earlier rule remain; the Action cast on the first
            // arm gives the switch a type, and a null or other item runs the empty arm.
            Model.Reset();

            (SelectedRuleItem switch
            {
                WrongWayZone wrongWayZone => (Action)(() => Model.UpdateModel(wrongWayZone)),
                ObjectLineCounter lineCounter => () => Model.UpdateModel(lineCounter),
                DetectionZone motionWindow => () => Model.UpdateModel(motionWindow),
                _ => () =>
                {
                }
            }).Invoke();

            // The flags are derived from SelectedRuleItem, so they are raised after every load.
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Names are tried against DetectionZone, WrongWayZone and ObjectLineCounter in that order;
        /// a null name or one matching none yields null.
        /// </summary>
        protected override Type GetRuleItemTypeFromFriendlyName(string friendlyName) =>
            friendlyName switch
            {
                null => null,
                _ when friendlyName.SensitiveEquals(DetectionZone.FriendlyName) => typeof(DetectionZone),
                _ when friendlyName.SensitiveEquals(WrongWayZone.FriendlyName) => typeof(WrongWayZone),
                _ when friendlyName.SensitiveEquals(ObjectLineCounter.FriendlyName) => typeof(ObjectLineCounter),
                _ => null
            };
    }
}
