/*
 * Editor code-behind for radiometric temperature-threshold rules. It exposes the threshold range
 * for binding and a command, enabled only while IsReady holds, that hides one region-of-interest
 * overlay chosen by the model's measurement mode. OnLoaded runs that command once, and
 * RaiseCanExecuteChanged re-queries it with the base class's commands.
 */
using System.Diagnostics.CodeAnalysis;
using Broker.Common.Extensions;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using static Broker.Ui.Rules.Types.Primitives;
using Prism.Commands;

namespace Broker.Ui.Controls.Rules.Unity
{
    public partial class RadiometricTemperatureThresholdControl
    {
        [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
        public RadiometricTemperatureThresholdControl()
        {
            InitializeComponent();
            MeasurementModeSelectionChangedCmd = new DelegateCommand(OnMeasurementModeSelectionChanged, CanMeasurementModeSelectionChanged);
        }

        public DelegateCommand MeasurementModeSelectionChangedCmd { get; }
        /// <summary>
        /// Lower bound first: thresholds span -40 to 250.
        /// </summary>
        public int[] TemperatureMinMax { get; } = [-40, 250];

        protected override bool IsSelectedRule => SelectedRule.IsValid();
        private Broker.Ui.Rules.Unity.RadiometricTemperatureThresholdRule SelectedRule => ViewModel?.SelectedRuleItem as Broker.Ui.Rules.Unity.RadiometricTemperatureThresholdRule;

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Applies the current measurement mode's overlay state when the control loads, if
            // IsReady allows.
            MeasurementModeSelectionChangedCmd.ExecuteIfCan();
        }

        protected override void RaiseCanExecuteChanged()
        {
            base.RaiseCanExecuteChanged();
            MeasurementModeSelectionChangedCmd.RaiseCanExecuteChanged();
        }

        private bool CanMeasurementModeSelectionChanged()
        {
            return IsReady;
        }

        private void OnMeasurementModeSelectionChanged()
        {
            // Box mode hides ObjectAreaBoxesRules and any other mode hides ObjectAreaSpotsRules; a
            // null mode hides nothing.
            if (UnityViewModel.Model.RadiometricTemperatureThreshold.MeasurementMode is { } measurementMode)
            {
                var roiOverlay = measurementMode == MeasurementModes.Box ? OverlayItems.ObjectAreaBoxesRules : OverlayItems.ObjectAreaSpotsRules;
                ViewModel.IxsarioControlModel.HideOverlayItems(roiOverlay);
            }
        }
    }
}
