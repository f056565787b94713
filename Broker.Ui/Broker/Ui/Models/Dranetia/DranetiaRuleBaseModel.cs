/*
 * Gives every Dranetia rule model an object class type, with change notification inherited from
 * RuleBaseModel.
 */
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Models.Dranetia {
    internal class DranetiaRuleBaseModel : RuleBaseModel {
        private ClassFilters _classType;
        public ClassFilters ClassType {
            get => _classType;
            set => SetProperty(ref _classType, value);
        }
    }
}
