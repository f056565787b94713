/*
 * Adds only a maximum object count, starting at 0, to the shared Galrarel rule settings.
 */
namespace Broker.Ui.Models.Galrarel {
    internal class ObjectNotPresentModel : GalrarelRuleBaseModel {
        private ushort _maximumObjectCount;

        public ushort MaximumObjectCount {
            get => _maximumObjectCount;
            set => SetProperty(ref _maximumObjectCount, value);
        }
    }
}
