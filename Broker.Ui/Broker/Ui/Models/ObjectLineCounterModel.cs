/*
 * Holds line-counter rule settings: a direction type, a label for each side, a severity and an
 * optional count-based event. Every setter goes through SetProperty, so bound views update on each
 * change.
 */
using Broker.Ui.Models.Dranetia;
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Models.Dranetia {
    internal class ObjectLineCounterModel : DranetiaRuleBaseModel {
        private ushort _severity;
        private WelneriaDirectionTypes _type;
        private string _leftLabel;
        private string _rightLabel;
        /// <summary>
        /// IsEventEnabled, EventWindowSeconds and EventMaxCountThreshold are separate values, and
        /// nothing here keeps the window or the threshold in step with the enabled flag.
        /// </summary>
        private bool _isEventEnabled;
        private uint _eventWindowSeconds;
        private uint _eventMaxCountThreshold;
        /// <summary>
        /// Setting EventWindowSeconds leaves this flag unchanged, so callers must set both values
        /// themselves.
        /// </summary>
        private bool _eventWindowSecondsSpecified;

        public ushort Severity {
            get => _severity;
            set => SetProperty(ref _severity, value);
        }
        public WelneriaDirectionTypes Type {
            get => _type;
            set => SetProperty(ref _type, value);
        }
        public string LeftLabel {
            get => _leftLabel;
            set => SetProperty(ref _leftLabel, value);
        }
        public string RightLabel {
            get => _rightLabel;
            set => SetProperty(ref _rightLabel, value);
        }
        public bool IsEventEnabled {
            get => _isEventEnabled;
            set => SetProperty(ref _isEventEnabled, value);
        }
        public uint EventMaxCountThreshold {
            get => _eventMaxCountThreshold;
            set => SetProperty(ref _eventMaxCountThreshold, value);
        }
        public uint EventWindowSeconds {
            get => _eventWindowSeconds;
            set => SetProperty(ref _eventWindowSeconds, value);
        }
        public bool EventWindowSecondsSpecified {
            get => _eventWindowSecondsSpecified;
            set => SetProperty(ref _eventWindowSecondsSpecified, value);
        }
    }
}
