/*
 * Holds one editable instance of each Unity rule model so an add or edit screen can bind to every
 * rule kind at once. The constructor runs Reset, which assigns a new default instance to each of
 * the twenty properties through its setter. Because every setter goes through Prism's SetProperty,
 * bound views get one change notification per property and rebind to the new objects. Every setter
 * is public, so callers can also replace a single model directly between resets.
 */
#region Using Directives

using Broker.Ui.Models.Unity;

using Prism.Mvvm;

#endregion

namespace Broker.Ui.Models;

/// <summary>
/// Each property is declared nullable, yet after construction every one refers to a model because
/// the constructor calls Reset. A null appears only if a caller assigns one, so code reading these
/// properties should still allow for null.
/// </summary>
internal class AddEditUnityModel : BindableBase
{
    #region Fields

    /// <summary>
    /// Backing fields for the twenty rule models, one per concrete Unity rule type. In this class
    /// each is written only through its property setter, so PropertyChanged is raised whenever the
    /// reference changes.
    /// </summary>
    private Broker.Ui.Models.Unity.AudioDetectorModel? _audioDetector;
    private Broker.Ui.Models.Unity.CrowdGrowthAnomalyModel? _crowdGrowthAnomaly;
    private Broker.Ui.Models.Unity.CrowdSizeAnomalyModel? _crowdSizeAnomaly;
    private Broker.Ui.Models.Unity.CrowdSizeThresholdModel? _crowdSizeThreshold;
    private Broker.Ui.Models.Unity.DynamicPrivacyMaskModel? _dynamicPrivacyMask;
    private Broker.Ui.Models.Unity.ObjectAbandonedModel? _objectAbandoned;
    private Broker.Ui.Models.Unity.ObjectCrossesModel? _objectCrosses;
    private Broker.Ui.Models.Unity.ObjectEntersModel? _objectEnters;
    private Broker.Ui.Models.Unity.ObjectLeavesModel? _objectLeaves;
    private Broker.Ui.Models.Unity.ObjectLoiteringModel? _objectLoitering;
    private Broker.Ui.Models.Unity.ObjectNotPresentModel? _objectNotPresent;
    private Broker.Ui.Models.Unity.ObjectPresentModel? _objectPresent;
    private Broker.Ui.Models.Unity.ObjectPresentRepeatedModel? _objectPresentRepeated;
    private Broker.Ui.Models.Unity.ObjectRemovedModel? _objectRemoved;
    private Broker.Ui.Models.Unity.ObjectsInAreaAutoTrackModel? _objectsInAreaAutoTrack;
    private Broker.Ui.Models.Unity.ObjectStopsModel? _objectStops;
    private Broker.Ui.Models.Unity.ProhibitedDirectionModel? _prohibitedDirection;
    private Broker.Ui.Models.Unity.RadiometricTemperatureChangeModel? _radiometricTemperatureChange;
    private Broker.Ui.Models.Unity.RadiometricTemperatureThresholdModel? _radiometricTemperatureThreshold;
    private Broker.Ui.Models.Unity.SmartMotionModel? _smartMotion;

    #endregion

    #region Constructors

    /// <summary>
    /// Calling Reset here means a freshly built model already exposes non-null rule models with
    /// default values. Views can therefore bind to nested settings such as Sensitivity right away.
    /// </summary>
    public AddEditUnityModel()
    {
        Reset();
    }

    #endregion

    #region Properties

    /// <summary>
    /// SetProperty compares the old and new reference. Assigning the same instance again raises no
    /// notification. Assigning a clone with equal values still raises one, because none of the
    /// shown models override Equals.
    /// </summary>
    public Broker.Ui.Models.Unity.AudioDetectorModel? AudioDetector
    {
        get => _audioDetector;
        set => SetProperty(ref _audioDetector, value);
    }

    public Broker.Ui.Models.Unity.DynamicPrivacyMaskModel? DynamicPrivacyMask
    {
        get => _dynamicPrivacyMask;
        set => SetProperty(ref _dynamicPrivacyMask, value);
    }

    public Broker.Ui.Models.Unity.SmartMotionModel? SmartMotion
    {
        get => _smartMotion;
        set => SetProperty(ref _smartMotion, value);
    }

    public Broker.Ui.Models.Unity.ObjectCrossesModel? ObjectCrosses
    {
        get => _objectCrosses;
        set => SetProperty(ref _objectCrosses, value);
    }

    public Broker.Ui.Models.Unity.ObjectEntersModel? ObjectEnters
    {
        get => _objectEnters;
        set => SetProperty(ref _objectEnters, value);
    }

    public Broker.Ui.Models.Unity.ObjectLeavesModel? ObjectLeaves
    {
        get => _objectLeaves;
        set => SetProperty(ref _objectLeaves, value);
    }

    public Broker.Ui.Models.Unity.ObjectLoiteringModel? ObjectLoitering
    {
        get => _objectLoitering;
        set => SetProperty(ref _objectLoitering, value);
    }

    public Broker.Ui.Models.Unity.ObjectNotPresentModel? ObjectNotPresent
    {
        get => _objectNotPresent;
        set => SetProperty(ref _objectNotPresent, value);
    }

    public Broker.Ui.Models.Unity.ObjectPresentModel? ObjectPresent
    {
        get => _objectPresent;
        set => SetProperty(ref _objectPresent, value);
    }

    public Broker.Ui.Models.Unity.ObjectPresentRepeatedModel? ObjectPresentRepeated
    {
        get => _objectPresentRepeated;
        set => SetProperty(ref _objectPresentRepeated, value);
    }

    public Broker.Ui.Models.Unity.ObjectStopsModel? ObjectStops
    {
        get => _objectStops;
        set => SetProperty(ref _objectStops, value);
    }

    public Broker.Ui.Models.Unity.ProhibitedDirectionModel? ProhibitedDirection
    {
        get => _prohibitedDirection;
        set => SetProperty(ref _prohibitedDirection, value);
    }

    public Broker.Ui.Models.Unity.RadiometricTemperatureChangeModel? RadiometricTemperatureChange
    {
        get => _radiometricTemperatureChange;
        set => SetProperty(ref _radiometricTemperatureChange, value);
    }

    public Broker.Ui.Models.Unity.RadiometricTemperatureThresholdModel? RadiometricTemperatureThreshold
    {
        get => _radiometricTemperatureThreshold;
        set => SetProperty(ref _radiometricTemperatureThreshold, value);
    }

    public Broker.Ui.Models.Unity.CrowdSizeThresholdModel? CrowdSizeThreshold
    {
        get => _crowdSizeThreshold;
        set => SetProperty(ref _crowdSizeThreshold, value);
    }

    public Broker.Ui.Models.Unity.CrowdGrowthAnomalyModel? CrowdGrowthAnomaly
    {
        get => _crowdGrowthAnomaly;
        set => SetProperty(ref _crowdGrowthAnomaly, value);
    }

    public Broker.Ui.Models.Unity.CrowdSizeAnomalyModel? CrowdSizeAnomaly
    {
        get => _crowdSizeAnomaly;
        set => SetProperty(ref _crowdSizeAnomaly, value);
    }

    public Broker.Ui.Models.Unity.ObjectsInAreaAutoTrackModel? ObjectsInAreaAutoTrack
    {
        get => _objectsInAreaAutoTrack;
        set => SetProperty(ref _objectsInAreaAutoTrack, value);
    }

    public Broker.Ui.Models.Unity.ObjectAbandonedModel? ObjectAbandoned
    {
        get => _objectAbandoned;
        set => SetProperty(ref _objectAbandoned, value);
    }

    public Broker.Ui.Models.Unity.ObjectRemovedModel? ObjectRemoved
    {
        get => _objectRemoved;
        set => SetProperty(ref _objectRemoved, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Replaces every rule model with a new default instance rather than clearing the current ones.
    /// Each assignment therefore yields a different reference and raises PropertyChanged, so one
    /// Reset raises twenty notifications. Code that still holds a previous instance keeps it
    /// unchanged and no longer connected to this model. In each new instance Name is null,
    /// IsEnabled is false and numeric settings are zero.
    /// </summary>
    public void Reset()
    {
        // The order of these assignments does not change the result, since no model reads another.
        // A new rule property must be assigned here too, or it stays null from construction on.
        AudioDetector = new AudioDetectorModel();
        CrowdGrowthAnomaly = new CrowdGrowthAnomalyModel();
        CrowdSizeAnomaly = new CrowdSizeAnomalyModel();
        CrowdSizeThreshold = new CrowdSizeThresholdModel();
        DynamicPrivacyMask = new DynamicPrivacyMaskModel();
        ObjectCrosses = new ObjectCrossesModel();
        ObjectEnters = new ObjectEntersModel();
        ObjectLeaves = new ObjectLeavesModel();
        ObjectLoitering = new ObjectLoiteringModel();
        ObjectNotPresent = new ObjectNotPresentModel();
        ObjectPresentRepeated = new ObjectPresentRepeatedModel();
        ObjectPresent = new ObjectPresentModel();
        ObjectsInAreaAutoTrack = new ObjectsInAreaAutoTrackModel();
        ObjectStops = new ObjectStopsModel();
        ProhibitedDirection = new ProhibitedDirectionModel();
        RadiometricTemperatureChange = new RadiometricTemperatureChangeModel();
        RadiometricTemperatureThreshold = new RadiometricTemperatureThresholdModel();
        SmartMotion = new SmartMotionModel();
        ObjectAbandoned = new ObjectAbandonedModel();
        ObjectRemoved = new ObjectRemovedModel();
    }

    #endregion
}
