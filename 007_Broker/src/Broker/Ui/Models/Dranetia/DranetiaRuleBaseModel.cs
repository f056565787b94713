/*
 * Gives every Dranetia rule model an object class type, with change notification inherited from
 * RuleBaseModel.
 */
using Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Models.Dranetia {
    internal class DranetiaRuleBaseModel : RuleBaseModel {
        private ObjectTypes _classType;
        public ObjectTypes ClassType {
            get => _classType;
            set => SetProperty(ref _classType, value);
        }
    }
}
