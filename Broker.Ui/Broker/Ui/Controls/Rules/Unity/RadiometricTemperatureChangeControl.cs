/*
 * Editor code-behind for radiometric temperature-change rules. It exposes value ranges for binding
 * and a command, guarded by IsReady, that hides one region-of-interest overlay according to the
 * model's measurement mode. The command is run once on load, and its enabled state is re-queried
 * alongside the base class's commands.
 */
using System.Diagnostics.CodeAnalysis;
using Broker.Common.Extensions;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using static Broker.Ui.Rules.Types.Primitives;
using Prism.Commands;

namespace Broker.Ui.Controls.Rules.Unity
{
    public partial class RadiometricTemperatureChangeControl
    {
        [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
        public RadiometricTemperatureChangeControl()
        {
            InitializeComponent();
            MeasurementModeSelectionChangedCmd = new DelegateCommand(OnMeasurementModeSelectionChanged, CanMeasurementModeSelectionChanged);
        }

        public DelegateCommand MeasurementModeSelectionChangedCmd { get; }
        /// <summary>
        /// Two-element ranges with the lower bound first; for example, the change range spans 6 to
        /// 174.
        /// </summary>
        public int[] TemperatureChangeMinMax { get; } = [6, 174];
        public int[] StartingValueMinMax { get; } = [-300, 1000];

        protected override bool IsSelectedRule => SelectedRule.IsValid();
        private Broker.Ui.Rules.Unity.RadiometricTemperatureChangeRule SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Unity.RadiometricTemperatureChangeRule;

        protected override void OnLoaded()
        {
            base.OnLoaded();
            MeasurementModeSelectionChangedCmd.ExecuteIfCan();
        }

        protected override void RaiseCanExecuteChanged()
        {
            base.RaiseCanExecuteChanged();
            // Notifies Prism bindings to re-check IsReady for this command too.
            MeasurementModeSelectionChangedCmd.RaiseCanExecuteChanged();
        }

        private bool CanMeasurementModeSelectionChanged()
        {
            return IsReady;
        }

        private void OnMeasurementModeSelectionChanged()
        {
            // A null mode leaves overlays untouched; Box hides ObjectAreaBoxesRules, and any other
            // mode hides ObjectAreaSpotsRules.
            if (UnityViewModel.Model.RadiometricTemperatureChange.MeasurementMode is { } measurementMode)
            {
                var roiOverlay = measurementMode == MeasurementModes.Box ? OverlayItems.ObjectAreaBoxesRules : OverlayItems.ObjectAreaSpotsRules;
                ViewModel.IxsarioControlModel.HideOverlayItems(roiOverlay);
            }
        }
    }
}
