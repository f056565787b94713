/*
 * Adds no fields; it uses only the shared Galrarel rule settings.
 */
namespace Broker.Ui.Models.Galrarel {
    internal class ObjectLoiteringModel : GalrarelRuleBaseModel {}
}
