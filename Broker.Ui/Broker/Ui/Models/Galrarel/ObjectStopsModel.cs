/*
 * Declares no extra members; it carries just the shared Galrarel settings.
 */
namespace Broker.Ui.Models.Galrarel {
    internal class ObjectStopsModel : GalrarelRuleBaseModel {}
}
