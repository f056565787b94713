/*
 * Radiometric temperature change rule with ten settings beyond the shared Unity ones. They cover
 * measurement mode, box temperature type, direction and size of the change, throttling, hysteresis
 * and an optional starting value. Each setter raises PropertyChanged only when the value differs,
 * and Clone copies all sixteen settings into a new instance.
 */
#region Using Directives

using static Broker.Ui.Rules.Types.Primitives;

#endregion

namespace Broker.Ui.Models.Unity;

internal class RadiometricTemperatureChangeModel() : UnityRuleBaseModel
{
    #region Fields

    /// <summary>
    /// Of the ten fields, five are ushort and cannot hold a negative value. MinMaxStartingValue is
    /// the only signed number, a short from -32768 to 32767.
    /// </summary>
    private BoxTemperatureTypes _boxTemperatureType;
    private DirectionsOfChange _directionOfChange;
    private ushort _hysteresis;
    private bool _isMinMaxStartingValueEnabled;
    private ushort _maxTimeToIgnore;
    private MeasurementModes _measurementMode;
    private ushort _minDuration;
    private short _minMaxStartingValue;
    private ushort _minUpdateThrottle;
    private ushort _temperatureChange;

    #endregion

    #region Properties

    public ushort MinUpdateThrottle
    {
        get => _minUpdateThrottle;
        set => SetProperty(ref _minUpdateThrottle, value);
    }

    public ushort MaxTimeToIgnore
    {
        get => _maxTimeToIgnore;
        set => SetProperty(ref _maxTimeToIgnore, value);
    }

    public ushort Hysteresis
    {
        get => _hysteresis;
        set => SetProperty(ref _hysteresis, value);
    }

    public MeasurementModes MeasurementMode
    {
        get => _measurementMode;
        set => SetProperty(ref _measurementMode, value);
    }

    public BoxTemperatureTypes BoxTemperatureType
    {
        get => _boxTemperatureType;
        set => SetProperty(ref _boxTemperatureType, value);
    }

    /// <summary>
    /// Separate from the inherited Duration. Both are stored and cloned independently, so editing
    /// one leaves the other unchanged.
    /// </summary>
    public ushort MinDuration
    {
        get => _minDuration;
        set => SetProperty(ref _minDuration, value);
    }

    public DirectionsOfChange DirectionOfChange
    {
        get => _directionOfChange;
        set => SetProperty(ref _directionOfChange, value);
    }

    public ushort TemperatureChange
    {
        get => _temperatureChange;
        set => SetProperty(ref _temperatureChange, value);
    }

    /// <summary>
    /// Nothing in this class ties this flag to MinMaxStartingValue. The value is kept and cloned
    /// even while the flag is false.
    /// </summary>
    public bool IsMinMaxStartingValueEnabled
    {
        get => _isMinMaxStartingValueEnabled;
        set => SetProperty(ref _isMinMaxStartingValueEnabled, value);
    }

    public short MinMaxStartingValue
    {
        get => _minMaxStartingValue;
        set => SetProperty(ref _minMaxStartingValue, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the six inherited settings, then the ten own ones in alphabetical order, each once. A
    /// new field needs a line here, or clones fall back to its default.
    /// </summary>
    public override object Clone()
    {
        return new RadiometricTemperatureChangeModel
        {
            Name = this.Name,
            IsEnabled = this.IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout,

            BoxTemperatureType = this.BoxTemperatureType,
            DirectionOfChange = this.DirectionOfChange,
            Hysteresis = this.Hysteresis,
            IsMinMaxStartingValueEnabled = this.IsMinMaxStartingValueEnabled,
            MaxTimeToIgnore = this.MaxTimeToIgnore,
            MeasurementMode = this.MeasurementMode,
            MinDuration = this.MinDuration,
            MinMaxStartingValue = this.MinMaxStartingValue,
            MinUpdateThrottle = this.MinUpdateThrottle,
            TemperatureChange = this.TemperatureChange
        };
    }

    #endregion
}
