/*
 * Wrong-way zone settings: the shared Dranetia rule fields plus an unsigned 16-bit severity.
 */
using Broker.Ui.Models.Dranetia;

namespace Broker.Ui.Models.Dranetia {
    internal class WrongWayZoneModel : DranetiaRuleBaseModel {
        private ushort _severity;

        public ushort Severity {
            get => _severity;
            set => SetProperty(ref _severity, value);
        }
    }
}
