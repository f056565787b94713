/*
 * Holds one settings object for each of the nine rule kinds being added or edited, and raises a
 * change notice whenever one is swapped. The constructor and Reset fill every slot, so bindings
 * never see a null rule model after construction.
 */
using Broker.Ui.Models.Galrarel;

using Prism.Mvvm;

namespace Broker.Ui.Models {
    internal class AddEditGalrarelModel : BindableBase {
        private ObjectCrossesModel _objectCrosses;
        private ObjectEntersModel _objectEnters;
        private ObjectLeavesModel _objectLeaves;
        private ObjectLoiteringModel _objectLoitering;
        private ObjectNotPresentModel _objectNotPresent;
        private ObjectPresentModel _objectPresent;
        private ObjectPresentRepeatedModel _objectPresentRepeated;
        private ObjectStopsModel _objectStops;
        private ProhibitedDirectionModel _prohibitedDirection;

        public AddEditGalrarelModel() {
            Reset();
        }
        public ObjectCrossesModel ObjectCrosses {
            get => _objectCrosses;
            // SetProperty stores the value and raises PropertyChanged only when the new value
            // differs from the current one.
            set => SetProperty(ref _objectCrosses, value);
        }
        public ObjectEntersModel ObjectEnters {
            get => _objectEnters;
            set => SetProperty(ref _objectEnters, value);
        }
        public ObjectLeavesModel ObjectLeaves {
            get => _objectLeaves;
            set => SetProperty(ref _objectLeaves, value);
        }
        public ObjectLoiteringModel ObjectLoitering {
            get => _objectLoitering;
            set => SetProperty(ref _objectLoitering, value);
        }
        public ObjectNotPresentModel ObjectNotPresent {
            get => _objectNotPresent;
            set => SetProperty(ref _objectNotPresent, value);
        }
        public ObjectPresentModel ObjectPresent {
            get => _objectPresent;
            set => SetProperty(ref _objectPresent, value);
        }
        public ObjectPresentRepeatedModel ObjectPresentRepeated {
            get => _objectPresentRepeated;
            set => SetProperty(ref _objectPresentRepeated, value);
        }
        public ObjectStopsModel ObjectStops {
            get => _objectStops;
            set => SetProperty(ref _objectStops, value);
        }
        public ProhibitedDirectionModel ProhibitedDirection {
            get => _prohibitedDirection;
            set => SetProperty(ref _prohibitedDirection, value);
        }
        /// <summary>
        /// Replaces each rule model with a fresh default instance rather than clearing its fields,
        /// so every property raises a change notice and bindings move to the new object. Anyone
        /// still holding an old instance keeps editing an object this model no longer exposes.
        /// </summary>
        public void Reset() {
            ObjectCrosses = new();
            ObjectEnters = new();
            ObjectLeaves = new();
            ObjectLoitering = new();
            ObjectNotPresent = new();
            ObjectPresent = new();
            ObjectPresentRepeated = new();
            ObjectStops = new();
            ProhibitedDirection = new();
        }
    }
}
