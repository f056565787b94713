/*
 * Groups the detection zone, line counter and wrong-way zone settings for one add or edit session;
 * Reset always creates all three together.
 */
using Broker.Ui.Models.Dranetia;

using Prism.Mvvm;

namespace Broker.Ui.Models {
    internal class AddEditDranetiaModel : BindableBase {
        private DetectionZoneModel _detectionZoneModel;
        private ObjectLineCounterModel _lineCounterModel;
        private WrongWayZoneModel _wrongWayModel;

        public AddEditDranetiaModel() {
            Reset();
        }

        public DetectionZoneModel DetectionZoneModel {
            get => _detectionZoneModel;
            // The private setter means only Reset can swap the instance, so outside code edits the
            // existing object's properties instead.
            private set => SetProperty(ref _detectionZoneModel, value);
        }

        public ObjectLineCounterModel LineCounterModel {
            get => _lineCounterModel;
            private set => SetProperty(ref _lineCounterModel, value);
        }

        public WrongWayZoneModel WrongWayModel {
            get => _wrongWayModel;
            private set => SetProperty(ref _wrongWayModel, value);
        }

        public void Reset() {
            DetectionZoneModel = new DetectionZoneModel();
            LineCounterModel = new ObjectLineCounterModel();
            WrongWayModel = new WrongWayZoneModel();
        }
    }
}
