/*
 * Adds only a minimum object count, starting at 0, to the shared Galrarel rule settings.
 */
namespace Broker.Ui.Models.Galrarel {
    internal class ObjectLeavesModel : GalrarelRuleBaseModel {
        private ushort _minimumObjectCount;

        public ushort MinimumObjectCount {
            get => _minimumObjectCount;
            set => SetProperty(ref _minimumObjectCount, value);
        }
    }
}
