/*
 * Radiometric temperature threshold rule: a signed Temperature and a threshold type, with
 * measurement and box temperature modes, timing limits, a match range and hysteresis. It also
 * holds two significance settings, each a double paired with an absolute ushort. All thirteen own
 * settings and the six shared ones raise change notifications and are copied by Clone.
 */
#region Using Directives

using static Broker.Ui.Rules.Types.Primitives;

#endregion

namespace Broker.Ui.Models.Unity;

internal class RadiometricTemperatureThresholdModel() : UnityRuleBaseModel
{
    #region Fields

    private BoxTemperatureTypes _boxTemperatureType;

    private ushort _hysteresis;
    private ushort _matchRange;
    private ushort _maxTimeToIgnore;
    private MeasurementModes _measurementMode;
    private ushort _minDuration;
    private ushort _minUpdateThrottle;

    /// <summary>
    /// Each significance setting has a double and a ushort counterpart stored side by side. Nothing
    /// here keeps the two in step, so setting SignificantTemperatureChange leaves
    /// SignificantTemperatureChangeAbsolute as it was.
    /// </summary>
    private double _significantPixelCountChange;
    private ushort _significantPixelCountChangeAbsolute;

    private double _significantTemperatureChange;
    private ushort _significantTemperatureChangeAbsolute;
    /// <summary>
    /// A short, so a threshold below zero such as -20 fits. The ushort settings in this class range
    /// only from 0 to 65535.
    /// </summary>
    private short _temperature;
    /// <summary>
    /// The field name is plural but backs the singular ThresholdType property, so searching for the
    /// property name will not find this field.
    /// </summary>
    private ThresholdTypes _thresholdTypes;

    #endregion

    #region Properties

    public short Temperature
    {
        get => _temperature;
        set => SetProperty(ref _temperature, value);
    }

    public ThresholdTypes ThresholdType
    {
        get => _thresholdTypes;
        set => SetProperty(ref _thresholdTypes, value);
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

    public ushort MinDuration
    {
        get => _minDuration;
        set => SetProperty(ref _minDuration, value);
    }

    public ushort MatchRange
    {
        get => _matchRange;
        set => SetProperty(ref _matchRange, value);
    }

    public ushort MaxTimeToIgnore
    {
        get => _maxTimeToIgnore;
        set => SetProperty(ref _maxTimeToIgnore, value);
    }

    /// <summary>
    /// SetProperty compares doubles by value. Assigning 0.5 while it already holds 0.5 raises
    /// nothing, whereas changing 0.5 to 0.50001 raises a notification.
    /// </summary>
    public double SignificantTemperatureChange
    {
        get => _significantTemperatureChange;
        set => SetProperty(ref _significantTemperatureChange, value);
    }

    public ushort SignificantTemperatureChangeAbsolute
    {
        get => _significantTemperatureChangeAbsolute;
        set => SetProperty(ref _significantTemperatureChangeAbsolute, value);
    }

    public double SignificantPixelCountChange
    {
        get => _significantPixelCountChange;
        set => SetProperty(ref _significantPixelCountChange, value);
    }

    public ushort SignificantPixelCountChangeAbsolute
    {
        get => _significantPixelCountChangeAbsolute;
        set => SetProperty(ref _significantPixelCountChangeAbsolute, value);
    }

    public ushort MinUpdateThrottle
    {
        get => _minUpdateThrottle;
        set => SetProperty(ref _minUpdateThrottle, value);
    }

    public ushort Hysteresis
    {
        get => _hysteresis;
        set => SetProperty(ref _hysteresis, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the six inherited settings and all thirteen own ones. A setting left out here would
    /// come back at its default in every clone.
    /// </summary>
    public override object Clone()
    {
        return new RadiometricTemperatureThresholdModel
        {
            Name = this.Name,
            IsEnabled = IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout,
            BoxTemperatureType = this.BoxTemperatureType,
            Hysteresis = this.Hysteresis,
            MatchRange = this.MatchRange,
            MaxTimeToIgnore = this.MaxTimeToIgnore,
            MeasurementMode = this.MeasurementMode,
            MinDuration = this.MinDuration,
            MinUpdateThrottle = this.MinUpdateThrottle,
            SignificantPixelCountChange = this.SignificantPixelCountChange,
            SignificantPixelCountChangeAbsolute = this.SignificantPixelCountChangeAbsolute,
            SignificantTemperatureChange = this.SignificantTemperatureChange,
            SignificantTemperatureChangeAbsolute = this.SignificantTemperatureChangeAbsolute,
            Temperature = this.Temperature,
            ThresholdType = this.ThresholdType
        };
    }

    #endregion
}
