/*
 * Adds sensitivity and severity to the shared Dranetia rule settings; both are unsigned 16-bit
 * values, so negative input can't be stored.
 */
using Broker.Ui.Models.Dranetia;

namespace Broker.Ui.Models.Dranetia {
    internal class DetectionZoneModel : DranetiaRuleBaseModel {
        private ushort _severity;
        private ushort _sensitivity;

        public ushort Sensitivity {
            get => _sensitivity;
            set => SetProperty(ref _sensitivity, value);
        }
        public ushort Severity {
            get => _severity;
            set => SetProperty(ref _severity, value);
        }
    }
}
