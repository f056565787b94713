/*
 * Adds a minimum object count and a direction flag to the shared Galrarel rule settings; both
 * start at 0 or false.
 */
namespace Broker.Ui.Models.Galrarel {
    internal class ObjectCrossesModel : GalrarelRuleBaseModel {
        private ushort _minimumObjectCount;
        private bool _isDirectional;

        public ushort MinimumObjectCount {
            get => _minimumObjectCount;
            set => SetProperty(ref _minimumObjectCount, value);
        }
        public bool IsDirectional {
            get => _isDirectional;
            set => SetProperty(ref _isDirectional, value);
        }
    }
}
