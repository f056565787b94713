/*
 * Has no fields beyond the inherited shared Galrarel rule settings.
 */
namespace Broker.Ui.Models.Galrarel {
    internal class ProhibitedDirectionModel : GalrarelRuleBaseModel {}
}
