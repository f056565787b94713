/*
 * Holds the detection-zone, line-counter and wrong-way-zone models that are edited together.
 * Replacing any one of them raises a change notification through Prism's BindableBase. The
 * constructor calls Reset, so all three start as fresh instances rather than null.
 */
using Broker.AnalyticsConfig.Models.Welneria;
using Prism.Mvvm;

namespace Broker.AnalyticsConfig.Models;

internal class AddEditWelneriaModel : BindableBase
{
    private DetectionZoneModel? _detectionZoneModel;
    private ObjectLineCounterModel? _lineCounterModel;
    private WrongWayZoneModel? _wrongWayModel;

    public AddEditWelneriaModel()
    {
        Reset();
    }

    public DetectionZoneModel? DetectionZoneModel
    {
        get => _detectionZoneModel;
        set => SetProperty(ref _detectionZoneModel, value);
    }

    public ObjectLineCounterModel? LineCounterModel
    {
        get => _lineCounterModel;
        set => SetProperty(ref _lineCounterModel, value);
    }

    public WrongWayZoneModel? WrongWayModel
    {
        get => _wrongWayModel;
        set => SetProperty(ref _wrongWayModel, value);
    }

    /// <summary>
    /// Each new instance goes through its setter, so bound views get a notification for every
    /// model, not only the first.
    /// </summary>
    public void Reset()
    {
        DetectionZoneModel = new DetectionZoneModel();
        LineCounterModel = new ObjectLineCounterModel();
        WrongWayModel = new WrongWayZoneModel();
    }
}
