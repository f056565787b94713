/*
 * Holds three sub-models for an add/edit form and exposes each through a property whose setter
 * raises change notification via Prism's SetProperty; the constructor calls Reset, so no sub-model
 * starts null.
 */
using Broker.Ui.Models.Welneria;
using Prism.Mvvm;

namespace Broker.Ui.Models
{
    internal class AddEditWelneriaModel : BindableBase
    {
        private DetectionZoneModel _detectionZoneModel;
        private ObjectLineCounterModel _lineCounterModel;
        private WrongWayZoneModel _wrongWayModel;
        public AddEditWelneriaModel()
        {
            Reset();
         
        }

        public DetectionZoneModel DetectionZoneModel
        {
            get { return _detectionZoneModel; }
            set { SetProperty(ref _detectionZoneModel, value); }
        }

        public ObjectLineCounterModel LineCounterModel
        {
            get { return _lineCounterModel; }
            set { SetProperty(ref _lineCounterModel, value); }
        }

        public WrongWayZoneModel WrongWayModel
        {
            get { return _wrongWayModel; }
            set { SetProperty(ref _wrongWayModel, value); }
        }

        /// <summary>
        /// Assigns through the properties, not the fields, so bound views receive change
        /// notifications and pick up the new instances.
        /// </summary>
        public void Reset()
        {
            DetectionZoneModel = new DetectionZoneModel();
            LineCounterModel = new ObjectLineCounterModel();
            WrongWayModel = new WrongWayZoneModel();
        }

    }
}
