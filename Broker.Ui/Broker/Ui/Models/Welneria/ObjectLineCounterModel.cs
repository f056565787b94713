/*
 * Edit model for a Welneria line-counter rule: the shared rule fields plus a direction type, a
 * label for each side, a severity and count-event settings, with every setter routed through
 * SetProperty. Clone copies all of them into a new instance, so a caller can edit the copy apart
 * from the original.
 */
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Models.Welneria
{
    internal class ObjectLineCounterModel : WelneriaRuleBaseModel
    {
        private uint _eventMaxCountThreshold;
        /// <summary>
        /// EventWindowSeconds and EventWindowSecondsSpecified are separate properties, and setting
        /// the window leaves the flag as it was, so callers set both themselves.
        /// </summary>
        private uint _eventWindowSeconds;
        private bool _eventWindowSecondsSpecified;
        private bool _isEventEnabled;
        private string _leftLabel;
        private string _rightLabel;
        private ushort _severity;
        private WelneriaDirectionTypes _type;

        public ushort Severity
        {
            get => _severity;
            set => SetProperty(ref _severity, value);
        }

        public WelneriaDirectionTypes Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }

        public string LeftLabel
        {
            get => _leftLabel;
            set => SetProperty(ref _leftLabel, value);
        }

        public string RightLabel
        {
            get => _rightLabel;
            set => SetProperty(ref _rightLabel, value);
        }

        public bool IsEventEnabled
        {
            get => _isEventEnabled;
            set => SetProperty(ref _isEventEnabled, value);
        }
        
        public uint EventMaxCountThreshold
        {
            get => _eventMaxCountThreshold;
            set => SetProperty(ref _eventMaxCountThreshold, value);
        }

        public uint EventWindowSeconds
        {
            get => _eventWindowSeconds;
            set => SetProperty(ref _eventWindowSeconds, value);
        }

        public bool EventWindowSecondsSpecified
        {
            get => _eventWindowSecondsSpecified;
            set => SetProperty(ref _eventWindowSecondsSpecified, value);
        }

        /// <summary>
        /// Lists every property of this class and of the base; a property left out here keeps its
        /// default in the copy, while the two labels share the same string references, which
        /// strings being immutable makes harmless.
        /// </summary>
        public override object Clone()
        {
            return new ObjectLineCounterModel
            {
                Name = Name,
                IsEnabled = IsEnabled,
                ClassFilter = ClassFilter,
                EventMaxCountThreshold = EventMaxCountThreshold,
                EventWindowSeconds = EventWindowSeconds,
                EventWindowSecondsSpecified = EventWindowSecondsSpecified,
                IsEventEnabled = IsEventEnabled,
                LeftLabel = LeftLabel,
                RightLabel = RightLabel,
                Severity = Severity,
                Type = Type
            };
        }
    }
}
