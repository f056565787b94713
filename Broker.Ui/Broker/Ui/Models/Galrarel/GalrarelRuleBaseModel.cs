/*
 * Shared settings for every Galrarel rule model: the object class type plus duration, sensitivity
 * and timeout. Each of the three counts is an unsigned 16-bit value that starts at 0 and raises a
 * change notice when set through SetProperty.
 */
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Models.Galrarel {
    internal class GalrarelRuleBaseModel : RuleBaseModel {
        private ClassFilters _classType;
        private ushort _duration;
        private ushort _sensitivity;
        private ushort _timeout;

        public ClassFilters ClassType {
            get => _classType;
            set => SetProperty(ref _classType, value);
        }

        public ushort Duration {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }
        public ushort Sensitivity {
            get => _sensitivity;
            set => SetProperty(ref _sensitivity, value);
        }
        public ushort Timeout {
            get => _timeout;
            set => SetProperty(ref _timeout, value);
        }
    }
}
