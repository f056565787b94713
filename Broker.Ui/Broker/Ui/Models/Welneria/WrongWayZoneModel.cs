/*
 * Holds a wrong-way zone rule's severity, set through SetProperty, and clones it as a new model
 * carrying over name, enabled flag, class filter and severity.
 */
namespace Broker.Ui.Models.Welneria
{
    internal class WrongWayZoneModel : WelneriaRuleBaseModel
    {
        private ushort _severity;
        
        public ushort Severity
        {
            get => _severity;
            set => SetProperty(ref _severity, value);
        }

        public override object Clone()
        {
            return new WrongWayZoneModel
            {
                Name = Name,
                IsEnabled = IsEnabled,
                ClassFilter = ClassFilter,
                Severity = Severity
            };
        }
    }
}
