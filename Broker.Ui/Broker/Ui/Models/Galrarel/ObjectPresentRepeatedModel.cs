/*
 * Adds no fields of its own; only the shared Galrarel settings apply.
 */
namespace Broker.Ui.Models.Galrarel {
    internal class ObjectPresentRepeatedModel : GalrarelRuleBaseModel {}
}
