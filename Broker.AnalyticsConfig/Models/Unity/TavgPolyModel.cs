/*
 * Binds the parameters of one polygon analytics rule to an editing form. Load reads each parameter
 * through the inherited _ruleParser into a bindable property, together with its allowed range or
 * its list of choices. Save writes the edited values back through the same parser, along with
 * shape geometry taken from the view model's drawing control. Temperatures are held in the unit
 * chosen in TemperatureUnit: Load resets that unit to Celsius before reading anything, and Save
 * turns the values back into Celsius. Switching the unit rescales the temperature values and their
 * ranges, and choosing a measurement mode hides overlay items. Both Load and Save stop early when
 * the inherited IsValid is false; Load checks it after base.Load, and Save checks it before
 * base.Save.
 */
using Broker.AnalyticsConfig.Controls.Custom;
using Broker.AnalyticsConfig.Controls.Ixsario;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models.Unity.Types;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Types.Presets;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters;
using Broker.AnalyticsConfig.Types;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using ClassFilters = Broker.AnalyticsConfig.Rules.Types.Primitives.ClassFilters;
using TemperatureUnits = Broker.AnalyticsConfig.Rules.Types.Primitives.TemperatureUnits;

namespace Broker.AnalyticsConfig.Models.Unity
{
    /// <summary>
    /// TAVG polygon model
    /// </summary>
    internal class TavgPolyModel : BaseTavgPolyModel
    {
        /// <summary>
        /// Backing fields for the bindable properties. The code here assigns each one only through
        /// its property setter, never directly, so every change goes through SetProperty.
        /// </summary>
        private bool _beamIsDirectional;
        private bool _trackWithLinkedPtz;
        private bool _minMaxStartingValueEnabled;
        private BoxTemperatureTypeOption _boxTempType;
        private ClassFilters _classFilter;
        private DirectionOfChangeOption _directionOfChange;
        private float _distance;
        private int _duration;
        private int _hysteresis;
        private int _matchRange;
        private int _maximumEventCount;
        private int _maximumObjectCount;
        private int _maxTimeToIgnore;
        private MeasurementModeOption _measurementMode;
        private int _minDuration;
        private int _minimumObjectCount;
        /// <summary>
        /// Holds an absolute temperature in the current TemperatureUnit. OnTemperatureUnit converts
        /// it with Utilities, and Save converts it to Celsius through GetValueInCelsius.
        /// </summary>
        private int _minMaxStartingValue;
        private int _minUpdateThrottle;
        private int _sensitivity;
        /// <summary>
        /// The two relative-change fields that have float range options hold whole numbers produced
        /// by Denormalize in Load. Save maps them back to the rule's float scale with Normalize.
        /// </summary>
        private int _significantPixelCountChange;
        private int _significantPixelCountChangeAbsolute;
        private int _significantTemperatureChange;
        private int _significantTemperatureChangeAbsolute;
        /// <summary>
        /// An absolute temperature in the current TemperatureUnit, handled like
        /// _minMaxStartingValue.
        /// </summary>
        private int _temperature;
        /// <summary>
        /// A temperature difference rather than a reading, so unit changes scale it by 9/5 or 5/9
        /// with no offset.
        /// </summary>
        private int _temperatureChange;
        private TemperatureUnits _temperatureUnit;
        private ThresholdTypeOption _thresholdType;
        private int _timeout;

        /// <summary>
        /// Passes both arguments straight to the base class and reads nothing itself, so every
        /// property keeps its default until Load assigns it.
        /// </summary>
        public TavgPolyModel(IRuleItem ruleItem, AddEditUnityViewModel viewModel) : base(ruleItem, viewModel)
        {
        }

        #region Bindable Properties

        /// <summary>
        /// Class flags offered for ClassFilter. Load sets them only when the rule's class filter
        /// option is a StringListOption; otherwise they keep their previous value.
        /// </summary>
        public ClassFilters ClassFilterOptions { get; private set; }

        /// <summary>
        /// The choice lists start empty and are replaced in Load by lists built from the option's
        /// integer range. A rule whose option isn't an IntRangeOption leaves its list empty.
        /// </summary>
        public IReadOnlyList<DirectionOfChangeOption> DirectionOfChangeOptions { get; private set; } = Array.Empty<DirectionOfChangeOption>();

        public IReadOnlyList<MeasurementModeOption> MeasurementModeOptions { get; private set; } = Array.Empty<MeasurementModeOption>();

        /// <summary>
        /// Each end pairs the whole number shown in the form (Value1, from Denormalize) with the
        /// option's raw float bound (Value2). Load and Save both pass the Value2 bounds to
        /// Denormalize and Normalize, so the range has to be set before either converts a value.
        /// </summary>
        public RangeValue<Pair<int, float>> SignificantTemperatureChangeRange { get; private set; }

        /// <summary>
        /// Built the same way as SignificantTemperatureChangeRange, from the pixel-count option's
        /// float bounds.
        /// </summary>
        public RangeValue<Pair<int, float>> SignificantPixelCountChangeRange { get; private set; }

        public IReadOnlyList<BoxTemperatureTypeOption> BoxTemperatureTypeOptions { get; private set; } = Array.Empty<BoxTemperatureTypeOption>();

        public IReadOnlyList<TemperatureUnits> TemperatureUnitOptions { get; private set; } = Array.Empty<TemperatureUnits>();

        /// <summary>
        /// Each of these ranges is the Min and Max of the parameter's range option. Load sets a
        /// range only when the parameter also has a value; otherwise the property keeps what it
        /// held.
        /// </summary>
        public RangeValue<float> DistanceRange { get; private set; }

        public RangeValue<int> TimeoutRange { get; private set; }

        public RangeValue<int> SensitivityRange { get; private set; }

        public RangeValue<int> DurationRange { get; private set; }

        public RangeValue<int> MinimumObjectCountRange { get; private set; }

        public RangeValue<int> MaximumObjectCountRange { get; private set; }

        public RangeValue<int> MaximumEventCountRange { get; private set; }

        /// <summary>
        /// TemperatureChangeRange, MinMaxStartingValueRange and TemperatureRange are the only
        /// ranges that OnTemperatureUnit rebuilds in the current unit. These auto-properties raise
        /// nothing on their own, so RaisePropertiesChanged announces them afterwards.
        /// </summary>
        public RangeValue<int> TemperatureChangeRange { get; private set; }

        public RangeValue<int> MinDurationRange { get; private set; }

        public RangeValue<int> MinMaxStartingValueRange { get; private set; }

        public RangeValue<int> HysteresisRange { get; private set; }

        public RangeValue<int> MinUpdateThrottleRange { get; private set; }

        public RangeValue<int> MaxTimeToIgnoreRange { get; private set; }

        public RangeValue<int> TemperatureRange { get; private set; }

        public IReadOnlyList<ThresholdTypeOption> ThresholdTypeOptions { get; private set; } = Array.Empty<ThresholdTypeOption>();

        public RangeValue<int> MatchRangeRange { get; private set; }

        public RangeValue<int> SignificantTemperatureChangeAbsoluteRange { get; private set; }

        public RangeValue<int> SignificantPixelCountChangeAbsoluteRange { get; private set; }

        /// <summary>
        /// The root object for the human-attribute editor: one selector root plus three roots for
        /// HardHat, SafetyVest and HasBag. Load builds it, and Save writes it only when Person is
        /// in ClassFilter.
        /// </summary>
        private HumanAttributesControl.AllHumanAttributes _humanAttributes;
        public HumanAttributesControl.AllHumanAttributes HumanAttributes
        {
            get => _humanAttributes;
            set => SetProperty(ref _humanAttributes, value);
        }

        /// <summary>
        /// A flags value. Save turns it into API names and also tests it for the Person flag before
        /// writing HumanAttributes.
        /// </summary>
        public ClassFilters ClassFilter
        {
            get => _classFilter;
            set => SetProperty(ref _classFilter, value);
        }

        public DirectionOfChangeOption DirectionOfChange
        {
            get => _directionOfChange;
            set => SetProperty(ref _directionOfChange, value);
        }

        /// <summary>
        /// The setter passes OnMeasurementMode to SetProperty as this property's follow-up. The
        /// assignment made in Load therefore goes down the same path as a user's choice.
        /// </summary>
        public MeasurementModeOption MeasurementMode
        {
            get => _measurementMode;
            set => SetProperty(ref _measurementMode, value, OnMeasurementMode);
        }

        public BoxTemperatureTypeOption BoxTemperatureType
        {
            get => _boxTempType;
            set => SetProperty(ref _boxTempType, value);
        }

        /// <summary>
        /// The setter passes OnTemperatureUnit to SetProperty, so changing the unit is also what
        /// rescales the temperature values and ranges. Save reads TemperatureChange,
        /// MinMaxStartingValue and Temperature as being in this unit.
        /// </summary>
        public TemperatureUnits TemperatureUnit
        {
            get => _temperatureUnit;
            set => SetProperty(ref _temperatureUnit, value, OnTemperatureUnit);
        }

        /// <summary>
        /// Load reads this from the beam. Save has no parser setter of its own for it; instead, the
        /// beam's update in Save receives this model.
        /// </summary>
        public bool BeamIsDirectional
        {
            get => _beamIsDirectional;
            set => SetProperty(ref _beamIsDirectional, value);
        }

        public bool TrackWithLinkedPtz
        {
            get => _trackWithLinkedPtz;
            set => SetProperty(ref _trackWithLinkedPtz, value);
        }

        public bool MinMaxStartingValueEnabled
        {
            get => _minMaxStartingValueEnabled;
            set => SetProperty(ref _minMaxStartingValueEnabled, value);
        }

        /// <summary>
        /// The only float among the scalar settings, so its range comes from a FloatRangeOption
        /// rather than an IntRangeOption.
        /// </summary>
        public float Distance
        {
            get => _distance;
            set => SetProperty(ref _distance, value);
        }

        /// <summary>
        /// The whole-number form of a float rule value, mapped between the Value2 bounds of
        /// SignificantTemperatureChangeRange. It must not be negative when saved, because Save
        /// passes it to Convert.ToUInt32, which throws OverflowException for negative input.
        /// </summary>
        public int SignificantTemperatureChange
        {
            get => _significantTemperatureChange;
            set => SetProperty(ref _significantTemperatureChange, value);
        }

        /// <summary>
        /// Has the same form and the same non-negative requirement as SignificantTemperatureChange,
        /// using SignificantPixelCountChangeRange.
        /// </summary>
        public int SignificantPixelCountChange
        {
            get => _significantPixelCountChange;
            set => SetProperty(ref _significantPixelCountChange, value);
        }

        public int Timeout
        {
            get => _timeout;
            set => SetProperty(ref _timeout, value);
        }

        public int Sensitivity
        {
            get => _sensitivity;
            set => SetProperty(ref _sensitivity, value);
        }

        public int Duration
        {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }

        public int MinimumObjectCount
        {
            get => _minimumObjectCount;
            set => SetProperty(ref _minimumObjectCount, value);
        }

        public int MaximumObjectCount
        {
            get => _maximumObjectCount;
            set => SetProperty(ref _maximumObjectCount, value);
        }

        public int MaximumEventCount
        {
            get => _maximumEventCount;
            set => SetProperty(ref _maximumEventCount, value);
        }

        /// <summary>
        /// A temperature difference, not a reading, so unit changes and Save scale it without the
        /// 32-degree offset. For example, 10 in Celsius becomes 18 in Fahrenheit.
        /// </summary>
        public int TemperatureChange
        {
            get => _temperatureChange;
            set => SetProperty(ref _temperatureChange, value);
        }

        public int MinDuration
        {
            get => _minDuration;
            set => SetProperty(ref _minDuration, value);
        }

        /// <summary>
        /// An absolute temperature in TemperatureUnit. Save sends it through GetValueInCelsius.
        /// </summary>
        public int MinMaxStartingValue
        {
            get => _minMaxStartingValue;
            set => SetProperty(ref _minMaxStartingValue, value);
        }

        public int Hysteresis
        {
            get => _hysteresis;
            set => SetProperty(ref _hysteresis, value);
        }

        public int MinUpdateThrottle
        {
            get => _minUpdateThrottle;
            set => SetProperty(ref _minUpdateThrottle, value);
        }

        public int MaxTimeToIgnore
        {
            get => _maxTimeToIgnore;
            set => SetProperty(ref _maxTimeToIgnore, value);
        }

        /// <summary>
        /// An absolute temperature in TemperatureUnit, converted like MinMaxStartingValue.
        /// </summary>
        public int Temperature
        {
            get => _temperature;
            set => SetProperty(ref _temperature, value);
        }

        /// <summary>
        /// Holds one of the ThresholdTypeOptions instances built in Load. Save writes its ApiValue.
        /// </summary>
        public ThresholdTypeOption ThresholdType
        {
            get => _thresholdType;
            set => SetProperty(ref _thresholdType, value);
        }

        public int MatchRange
        {
            get => _matchRange;
            set => SetProperty(ref _matchRange, value);
        }

        public int SignificantTemperatureChangeAbsolute
        {
            get => _significantTemperatureChangeAbsolute;
            set => SetProperty(ref _significantTemperatureChangeAbsolute, value);
        }

        public int SignificantPixelCountChangeAbsolute
        {
            get => _significantPixelCountChangeAbsolute;
            set => SetProperty(ref _significantPixelCountChangeAbsolute, value);
        }

        #endregion

        #region IRulePollParser

        protected override void Load()
        {
            // The base class loads its part first. The check after it means that a rule the base
            // marks invalid leaves every property here as it was.
            base.Load();

            if (!IsValid) return;

            // Set before any temperature is read, so the loaded Temperature, MinMaxStartingValue
            // and TemperatureChange are taken as Celsius, the unit Save writes back in. Any
            // conversion that OnTemperatureUnit makes on this assignment happens before those
            // values are loaded. Those results are overwritten wherever the parser supplies a
            // value.
            TemperatureUnit = TemperatureUnits.Celsius;

            // A fixed list of the two units that OnTemperatureUnit converts between. Any other
            // unit would only raise the range notifications.
            TemperatureUnitOptions = Array.AsReadOnly(new[]
            {
                TemperatureUnits.Celsius,
                TemperatureUnits.Fahrenheit
            });

            // ClassFilter takes the rule's current value. ClassFilterOptions is filled only when
            // the option is a StringListOption.
            var classFilter = _ruleParser.GetClassFilter();
            if (classFilter.IsValid())
            {
                ClassFilter = classFilter.Value.GetClassFilter();

                if (classFilter.Option is StringListOption option)
                {
                    ClassFilterOptions = option.Options.GetClassFilter();
                }
            }

            // Booleans have no range option, so only the value is copied. A missing value leaves
            // the property as it was.
            var minMaxStartingValueEnabled = _ruleParser.GetMinMaxStartingValueEnabled();
            if (minMaxStartingValueEnabled.IsValid())
            {
                if (minMaxStartingValueEnabled.Value.HasValue)
                {
                    MinMaxStartingValueEnabled = minMaxStartingValueEnabled.Value.Value;
                }
            }

            var trackWithLinkedPtz = _ruleParser.GetTrackWithLinkedPtz();
            if (trackWithLinkedPtz.IsValid())
            {
                if (trackWithLinkedPtz.Value.HasValue)
                {
                    TrackWithLinkedPtz = trackWithLinkedPtz.Value.Value;
                }
            }

            // This is the scalar pattern used down to the absolute-change settings. Skip when the
            // wrapper isn't valid or has no value, copy the value, then copy Min and Max from the
            // range option if it has the expected type. The range is refreshed only together with
            // a value, so a rule that has a range but no value keeps the old range.
            var distance = _ruleParser.GetDistance();
            if (distance.IsValid())
            {
                if (distance.Value.HasValue)
                {
                    Distance = distance.Value.Value;
                    if (distance.Option is FloatRangeOption option)
                    {
                        DistanceRange = new RangeValue<float>(option.Min, option.Max);
                    }
                }
            }

            // Same pattern with an IntRangeOption. The timeout, sensitivity, duration and the
            // counts and times that follow differ only in the parser getter and the properties
            // they fill.
            var timeout = _ruleParser.GetTimeout();
            if (timeout.IsValid())
            {
                if (timeout.Value.HasValue)
                {
                    Timeout = timeout.Value.Value;
                    if (timeout.Option is IntRangeOption option)
                    {
                        TimeoutRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var sensitivity = _ruleParser.GetSensitivity();
            if (sensitivity.IsValid())
            {
                if (sensitivity.Value.HasValue)
                {
                    Sensitivity = sensitivity.Value.Value;
                    if (sensitivity.Option is IntRangeOption option)
                    {
                        SensitivityRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var duration = _ruleParser.GetDuration();
            if (duration.IsValid())
            {
                if (duration.Value.HasValue)
                {
                    Duration = duration.Value.Value;
                    if (duration.Option is IntRangeOption option)
                    {
                        DurationRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var minimumObjectCount = _ruleParser.GetMinimumObjectCount();
            if (minimumObjectCount.IsValid())
            {
                if (minimumObjectCount.Value.HasValue)
                {
                    MinimumObjectCount = minimumObjectCount.Value.Value;
                    if (minimumObjectCount.Option is IntRangeOption option)
                    {
                        MinimumObjectCountRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var maximumObjectCount = _ruleParser.GetMaximumObjectCount();
            if (maximumObjectCount.IsValid())
            {
                if (maximumObjectCount.Value.HasValue)
                {
                    MaximumObjectCount = maximumObjectCount.Value.Value;
                    if (maximumObjectCount.Option is IntRangeOption option)
                    {
                        MaximumObjectCountRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var maximumEventCount = _ruleParser.GetMaximumEventCount();
            if (maximumEventCount.IsValid())
            {
                if (maximumEventCount.Value.HasValue)
                {
                    MaximumEventCount = maximumEventCount.Value.Value;
                    if (maximumEventCount.Option is IntRangeOption option)
                    {
                        MaximumEventCountRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            // Read as a Celsius difference. TemperatureChangeRange is also in Celsius until the
            // unit changes.
            var temperatureChange = _ruleParser.GetTemperatureChange();
            if (temperatureChange.IsValid())
            {
                if (temperatureChange.Value.HasValue)
                {
                    TemperatureChange = temperatureChange.Value.Value;
                    if (temperatureChange.Option is IntRangeOption option)
                    {
                        TemperatureChangeRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var minDuration = _ruleParser.GetMinDuration();
            if (minDuration.IsValid())
            {
                if (minDuration.Value.HasValue)
                {
                    MinDuration = minDuration.Value.Value;
                    if (minDuration.Option is IntRangeOption option)
                    {
                        MinDurationRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            // Read as an absolute Celsius value, with its range in Celsius as well.
            var minMaxStartingValue = _ruleParser.GetMinMaxStartingValue();
            if (minMaxStartingValue.IsValid())
            {
                if (minMaxStartingValue.Value.HasValue)
                {
                    MinMaxStartingValue = minMaxStartingValue.Value.Value;
                    if (minMaxStartingValue.Option is IntRangeOption option)
                    {
                        MinMaxStartingValueRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var hysteresis = _ruleParser.GetHysteresis();
            if (hysteresis.IsValid())
            {
                if (hysteresis.Value.HasValue)
                {
                    Hysteresis = hysteresis.Value.Value;
                    if (hysteresis.Option is IntRangeOption option)
                    {
                        HysteresisRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var maxTimeToIgnore = _ruleParser.GetMaxTimeToIgnore();
            if (maxTimeToIgnore.IsValid())
            {
                if (maxTimeToIgnore.Value.HasValue)
                {
                    MaxTimeToIgnore = maxTimeToIgnore.Value.Value;
                    if (maxTimeToIgnore.Option is IntRangeOption option)
                    {
                        MaxTimeToIgnoreRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var minUpdateThrottle = _ruleParser.GetMinUpdateThrottle();
            if (minUpdateThrottle.IsValid())
            {
                if (minUpdateThrottle.Value.HasValue)
                {
                    MinUpdateThrottle = minUpdateThrottle.Value.Value;
                    if (minUpdateThrottle.Option is IntRangeOption option)
                    {
                        MinUpdateThrottleRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            // Also taken as Celsius, because of the unit set at the top of Load.
            var temperature = _ruleParser.GetTemperature();
            if (temperature.IsValid())
            {
                if (temperature.Value.HasValue)
                {
                    Temperature = temperature.Value.Value;
                    if (temperature.Option is IntRangeOption option)
                    {
                        TemperatureRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var matchRange = _ruleParser.GetMatchRange();
            if (matchRange.IsValid())
            {
                if (matchRange.Value.HasValue)
                {
                    MatchRange = matchRange.Value.Value;
                    if (matchRange.Option is IntRangeOption option)
                    {
                        MatchRangeRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var significantTemperatureChangeAbsolute = _ruleParser.GetSignificantTemperatureChangeAbsolute();
            if (significantTemperatureChangeAbsolute.IsValid())
            {
                if (significantTemperatureChangeAbsolute.Value.HasValue)
                {
                    SignificantTemperatureChangeAbsolute = significantTemperatureChangeAbsolute.Value.Value;
                    if (significantTemperatureChangeAbsolute.Option is IntRangeOption option)
                    {
                        SignificantTemperatureChangeAbsoluteRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            var significantPixelCountChangeAbsolute = _ruleParser.GetSignificantPixelCountChangeAbsolute();
            if (significantPixelCountChangeAbsolute.IsValid())
            {
                if (significantPixelCountChangeAbsolute.Value.HasValue)
                {
                    SignificantPixelCountChangeAbsolute = significantPixelCountChangeAbsolute.Value.Value;
                    if (significantPixelCountChangeAbsolute.Option is IntRangeOption option)
                    {
                        SignificantPixelCountChangeAbsoluteRange = new RangeValue<int>(option.Min, option.Max);
                    }
                }
            }

            // The float range is turned into an int/float pair before the value is mapped, because
            // the value's conversion uses the pair's Value2 bounds. Denormalize is given
            // option.Min and then option.Max as the value, with both as the bounds, which yields
            // the whole numbers for the two ends.
            var significantTemperatureChange = _ruleParser.GetSignificantTemperatureChange();
            if (significantTemperatureChange.IsValid())
            {
                if (significantTemperatureChange.Value.HasValue)
                {
                    if (significantTemperatureChange.Option is FloatRangeOption option)
                    {
                        var minTemp = Convert.ToInt32(Denormalize(option.Min, option.Min, option.Max));
                        var maxTemp = Convert.ToInt32(Denormalize(option.Max, option.Min, option.Max));
                        SignificantTemperatureChangeRange = new RangeValue<Pair<int, float>>(
                            new Pair<int, float>(minTemp, option.Min), new Pair<int, float>(maxTemp, option.Max));
                    }
                    // Maps the stored float to the whole number the form edits, between the Value2
                    // bounds held in SignificantTemperatureChangeRange. When the option isn't a
                    // FloatRangeOption, this uses whatever range the property already holds.
                    SignificantTemperatureChange = Convert.ToInt32(Denormalize(significantTemperatureChange.Value.Value, SignificantTemperatureChangeRange.Min.Value2, SignificantTemperatureChangeRange.Max.Value2));
                }
            }

            // The same two steps as the temperature change, applied to the pixel-count change.
            var significantPixelCountChange = _ruleParser.GetSignificantPixelCountChange();
            if (significantPixelCountChange.IsValid())
            {
                if (significantPixelCountChange.Value.HasValue)
                {
                    if (significantPixelCountChange.Option is FloatRangeOption option)
                    {
                        var minSignificantPixelCount = Convert.ToInt32(Denormalize(option.Min, option.Min, option.Max));
                        var maxSignificantPixelCount = Convert.ToInt32(Denormalize(option.Max, option.Min, option.Max));
                        SignificantPixelCountChangeRange = new RangeValue<Pair<int, float>>(
                            new Pair<int, float>(minSignificantPixelCount, option.Min), new Pair<int, float>(maxSignificantPixelCount, option.Max));
                    }

                    SignificantPixelCountChange = Convert.ToInt32(Denormalize(significantPixelCountChange.Value.Value, SignificantPixelCountChangeRange.Min.Value2, SignificantPixelCountChangeRange.Max.Value2));
                }
            }

            // This is the enumerated pattern. Every integer from option.Min to option.Max
            // inclusive becomes a choice if it has a translation, and the choice equal to the
            // stored value becomes the selection. For example, with Min 0, Max 3 and no
            // translation for 2, the list holds 0, 1 and 3. A stored 2 then selects nothing, and
            // ThresholdType keeps its previous value.
            var thresholdType = _ruleParser.GetThresholdType();
            if (thresholdType.IsValid())
            {
                if (thresholdType.Value.HasValue)
                {
                    if (thresholdType.Option is IntRangeOption option)
                    {
                        var options = new List<ThresholdTypeOption>();

                        for (var i = option.Min; i <= option.Max; i++)
                        {
                            // Values without a valid translation are left out entirely, so the
                            // list can have gaps compared with the range.
                            var translation = ThresholdTypeExtensions.GetTranslation(i);
                            if (translation.IsValid())
                            {
                                var temp = new ThresholdTypeOption(i, translation);
                                options.Add(temp);

                                if (i == thresholdType.Value.Value)
                                {
                                    ThresholdType = temp;
                                }
                            }
                        }

                        // The list is published after the loop, so the selection is assigned
                        // before its list.
                        ThresholdTypeOptions = options;
                    }
                }
            }

            // Same enumerated pattern, using the direction-of-change translations.
            var directionOfChange = _ruleParser.GetDirectionOfChange();
            if (directionOfChange.IsValid())
            {
                if (directionOfChange.Value.HasValue)
                {
                    if (directionOfChange.Option is IntRangeOption option)
                    {
                        var options = new List<DirectionOfChangeOption>();

                        for (var i = option.Min; i <= option.Max; i++)
                        {
                            var translation = DirectionsOfChangeExtensions.GetTranslation(i);
                            if (translation.IsValid())
                            {
                                var temp = new DirectionOfChangeOption(i, translation);
                                options.Add(temp);

                                if (i == directionOfChange.Value.Value)
                                {
                                    DirectionOfChange = temp;
                                }
                            }
                        }

                        DirectionOfChangeOptions = options;
                    }
                }
            }

            // Builds the four attribute roots: the selector, then HardHat, SafetyVest and HasBag.
            // Each root gets every entry the option offers for it, an enabled flag, and a selected
            // entry. Without a HumanAttributesOption the lists stay empty, the selections stay
            // null and the three flags stay false, yet HumanAttributes is still replaced.
            var humanAttributes = _ruleParser.GetHumanAttributes();
            if (humanAttributes.IsValid())
            {
                var selectorItems = new List<HumanAttributesControl.AttributeItem>();
                // enabledPPE collects HardHat entries, classes collects SafetyVest entries, and
                // enabledCarrying collects HasBag entries. Each list becomes the choices of one
                // root.
                var enabledPPE = new List<HumanAttributesControl.AttributeItem>();
                var enabledCarrying = new List<HumanAttributesControl.AttributeItem>();
                var classes = new List<HumanAttributesControl.AttributeItem>();

                HumanAttributesControl.AttributeItem persAttrItem = null;
                HumanAttributesControl.AttributeItem hardHatAttrItem = null;
                HumanAttributesControl.AttributeItem safetyVestAttrItem = null;
                HumanAttributesControl.AttributeItem hasBagAttrItem = null;

                // These flags stay false unless the rule's own lists mention the item.
                var isHardHatEnabled = false;
                var isSafetyVestEnabled = false;
                var isHasBagEnabled = false;

                if (humanAttributes.Option is HumanAttributesOption option)
                {
                    // Tags each offered entry with whether it came from the include or the exclude
                    // list, includes first. An item offered in both lists appears twice, once with
                    // each flag.
                    var ppeItems = option.PpeIncludeItems.Select(x => new { Include = true, Item = x }).Concat(option.PpeExcludeItems.Select(x => new { Include = false, Item = x }));
                    var carryingItems = option.CarryingIncludeItems.Select(x => new { Include = true, Item = x }).Concat(option.CarryingExcludeItems.Select(x => new { Include = false, Item = x }));

                    // OrEmpty is applied to each possibly null list before it is enumerated below.
                    // persAttr stays null when the rule has no value, so no selector entry matches
                    // it and the fallback later picks the first entry.
                    var persAttr = humanAttributes.Value?.AttributesSelector;
                    var includePpe = (humanAttributes.Value?.PersonalProtectiveEquipment?.Include).OrEmpty();
                    var excludePpe = (humanAttributes.Value?.PersonalProtectiveEquipment?.Exclude).OrEmpty();
                    var includeCarrying = (humanAttributes.Value?.Carrying?.Include).OrEmpty();
                    var excludeCarrying = (humanAttributes.Value?.Carrying?.Exclude).OrEmpty();

                    // The rule's current choices, tagged the same way. These are deferred LINQ
                    // queries, so each FirstOrDefault below enumerates them again.
                    var ppe = includePpe.Select(x => new { Include = true, Item = x }).Concat(excludePpe.Select(x => new { Include = false, Item = x }));
                    var carrying = includeCarrying.Select(x => new { Include = true, Item = x }).Concat(excludeCarrying.Select(x => new { Include = false, Item = x }));

                    // Selector entries are all created as included. The one whose Value equals the
                    // rule's selector becomes the selection.
                    foreach (var a in option.SelectorItems)
                    {
                        var temp = new HumanAttributesControl.AttributeItem(a.Value, a.FriendlyValue, true);
                        if (persAttr == a.Value)
                        {
                            persAttrItem = temp;
                        }
                        selectorItems.Add(temp);
                    }

                    // HardHat counts as enabled when the rule lists it in either its include or
                    // its exclude list, whatever the entry's own flag, so every pass gives the
                    // same result. An entry is selected only when the rule lists the item with the
                    // same flag. For example, if HardHat is offered for both lists and the rule
                    // excludes it, two entries are made, the flag is true, and the exclude entry
                    // is selected.
                    foreach (var item in ppeItems.Where(x => x.Item.Value == "HardHat"))
                    {
                        var temp = new HumanAttributesControl.AttributeItem(item.Item.Value, item.Item.FriendlyValue, item.Include);
                        isHardHatEnabled = ppe.FirstOrDefault(x => x.Item == item.Item.Value).IsValid();
                        if (ppe.FirstOrDefault(x => x.Include == item.Include && x.Item == item.Item.Value).IsValid())
                        {
                            hardHatAttrItem = temp;
                        }
                        enabledPPE.Add(temp);
                    }

                    // SafetyVest is matched against the PPE lists in the same way as HardHat. Its
                    // entries go into classes, which becomes the choice list of the third root.
                    foreach (var item in ppeItems.Where(x => x.Item.Value == "SafetyVest"))
                    {
                        var temp = new HumanAttributesControl.AttributeItem(item.Item.Value, item.Item.FriendlyValue, item.Include);
                        isSafetyVestEnabled = ppe.FirstOrDefault(x => x.Item == item.Item.Value).IsValid();
                        if (ppe.FirstOrDefault(x => x.Include == item.Include && x.Item == item.Item.Value).IsValid())
                        {
                            safetyVestAttrItem = temp;
                        }
                        classes.Add(temp);
                    }

                    // HasBag follows the same steps, matched against the carrying lists instead.
                    foreach (var item in carryingItems.Where(x => x.Item.Value == "HasBag"))
                    {
                        var temp = new HumanAttributesControl.AttributeItem(item.Item.Value, item.Item.FriendlyValue, item.Include);
                        isHasBagEnabled = carrying.FirstOrDefault(x => x.Item == item.Item.Value).IsValid();
                        if (carrying.FirstOrDefault(x => x.Include == item.Include && x.Item == item.Item.Value).IsValid())
                        {
                            hasBagAttrItem = temp;
                        }
                        enabledCarrying.Add(temp);
                    }

                    // When the rule names no entry, or names one that isn't offered, the first
                    // offered entry is selected. An empty list leaves the selection null.
                    if (!persAttrItem.IsValid() && selectorItems.Any())
                    {
                        persAttrItem = selectorItems.First();
                    }

                    if (!hardHatAttrItem.IsValid() && enabledPPE.Any())
                    {
                        hardHatAttrItem = enabledPPE.First();
                    }

                    if (!safetyVestAttrItem.IsValid() && classes.Any())
                    {
                        safetyVestAttrItem = classes.First();
                    }

                    if (!hasBagAttrItem.IsValid() && enabledCarrying.Any())
                    {
                        hasBagAttrItem = enabledCarrying.First();
                    }
                }

                // The selector root is always passed as enabled; the other three roots use the
                // flags computed above.
                HumanAttributes = new HumanAttributesControl.AllHumanAttributes(
                    new HumanAttributesControl.AttributeRoot(true, persAttrItem, selectorItems),
                    new HumanAttributesControl.AttributeRoot(isHardHatEnabled, hardHatAttrItem, enabledPPE),
                    new HumanAttributesControl.AttributeRoot(isSafetyVestEnabled, safetyVestAttrItem, classes),
                    new HumanAttributesControl.AttributeRoot(isHasBagEnabled, hasBagAttrItem, enabledCarrying));
            }

            // Same enumerated pattern, for the box temperature type.
            var boxTempType = _ruleParser.GetBoxTemperatureType();
            if (boxTempType.IsValid())
            {
                if (boxTempType.Value.HasValue)
                {
                    if (boxTempType.Option is IntRangeOption option)
                    {
                        var options = new List<BoxTemperatureTypeOption>();

                        for (var i = option.Min; i <= option.Max; i++)
                        {
                            var translation = BoxTemperatureTypeExtensions.GetTranslation(i);
                            if (translation.IsValid())
                            {
                                var temp = new BoxTemperatureTypeOption(i, translation);
                                options.Add(temp);

                                if (i == boxTempType.Value.Value)
                                {
                                    BoxTemperatureType = temp;
                                }
                            }
                        }

                        BoxTemperatureTypeOptions = options;
                    }
                }
            }

            // Same enumerated pattern. Assigning MeasurementMode here goes through its setter,
            // which passes OnMeasurementMode to SetProperty, so loading a mode can hide overlay
            // items on the drawing control.
            var measurementMode = _ruleParser.GetMeasurementMode();
            if (measurementMode.IsValid())
            {
                if (measurementMode.Value.HasValue)
                {
                    if (measurementMode.Option is IntRangeOption option)
                    {
                        var options = new List<MeasurementModeOption>();

                        for (var i = option.Min; i <= option.Max; i++)
                        {
                            var translation = MeasurementModeExtensions.GetTranslation(i);
                            if (translation.IsValid())
                            {
                                var temp = new MeasurementModeOption(i, translation);
                                options.Add(temp);

                                if (i == measurementMode.Value.Value)
                                {
                                    MeasurementMode = temp;
                                }
                            }
                        }

                        MeasurementModeOptions = options;
                    }
                }
            }

            // Unlike the other settings, this wrapper is null-checked rather than checked with
            // IsValid. Only a non-null beam value changes BeamIsDirectional.
            var directional = _ruleParser.GetBeam();
            if (directional?.Value is { })
            {
                BeamIsDirectional = directional.Value.IsDirectional;
            }
        }

        public override void Save()
        {
            // Returning before base.Save means an invalid model writes nothing, either from the
            // base class or from here.
            if (!IsValid) return;

            base.Save();

            // The flags are written to the rule as their API names.
            var names = ClassFilter.GetClassFilterApiNames();

            _ruleParser.SetClassFilter(names);

            _ruleParser.SetTimeout(Timeout);

            _ruleParser.SetSensitivity(Sensitivity);

            _ruleParser.SetDuration(Duration);

            _ruleParser.SetMinimumObjectCount(MinimumObjectCount);

            _ruleParser.SetMaximumObjectCount(MaximumObjectCount);

            _ruleParser.SetDistance(Distance);

            _ruleParser.SetMaximumEventCount(MaximumEventCount);

            // DirectionOfChange, MeasurementMode, BoxTemperatureType and ThresholdType are written
            // as their ApiValue, which is the integer each was built from in Load.
            _ruleParser.SetDirectionOfChange(DirectionOfChange.ApiValue);

            // A difference, so Fahrenheit becomes Celsius by scaling alone: 18 gives 18*5/9.0 =
            // 10, and 10 gives 5.56, which rounds to 6. The multiplication by 5 is integer
            // arithmetic done before the division by 9.0. Celsius values pass through unchanged.
            _ruleParser.SetTemperatureChange(TemperatureUnit == TemperatureUnits.Fahrenheit ? Convert.ToInt32(Math.Round(TemperatureChange * 5 / 9.0, MidpointRounding.AwayFromZero)) : TemperatureChange);

            _ruleParser.SetMinDuration(MinDuration);

            _ruleParser.SetMinMaxStartingValueEnabled(MinMaxStartingValueEnabled);

            _ruleParser.SetTrackWithLinkedPtz(TrackWithLinkedPtz);

            // MinMaxStartingValue, and Temperature further down, are absolute readings, so they go
            // through GetValueInCelsius rather than the scaling used for TemperatureChange.
            _ruleParser.SetMinMaxStartingValue(GetValueInCelsius(MinMaxStartingValue));

            _ruleParser.SetMeasurementMode(MeasurementMode.ApiValue);

            _ruleParser.SetBoxTemperatureType(BoxTemperatureType.ApiValue);

            _ruleParser.SetHysteresis(Hysteresis);

            _ruleParser.SetMaxTimeToIgnore(MaxTimeToIgnore);

            _ruleParser.SetMinUpdateThrottle(MinUpdateThrottle);

            _ruleParser.SetTemperature(GetValueInCelsius(Temperature));

            _ruleParser.SetThresholdType(ThresholdType.ApiValue);

            _ruleParser.SetMatchRange(MatchRange);

            _ruleParser.SetSignificantTemperatureChangeAbsolute(SignificantTemperatureChangeAbsolute);

            _ruleParser.SetSignificantPixelCountChangeAbsolute(SignificantPixelCountChangeAbsolute);

            // The whole numbers edited in the form are mapped back to the rule's float scale,
            // using the same Value2 bounds Load used to read them. Convert.ToUInt32 throws
            // OverflowException for a negative value.
            _ruleParser.SetSignificantTemperatureChange(Normalize(Convert.ToUInt32(SignificantTemperatureChange),
                SignificantTemperatureChangeRange.Min.Value2,
                SignificantTemperatureChangeRange.Max.Value2));

            _ruleParser.SetSignificantPixelCountChange(Normalize(Convert.ToUInt32(SignificantPixelCountChange),
                SignificantPixelCountChangeRange.Min.Value2,
                SignificantPixelCountChangeRange.Max.Value2));

            // Human attributes are written only when HumanAttributes passes IsValid and
            // ClassFilter includes Person. Otherwise SetHumanAttributes isn't called.
            if (HumanAttributes.IsValid() && ClassFilter.HasFlag(ClassFilters.Person))
            {
                _ruleParser.SetHumanAttributes(HumanAttributes.ToHumanAttributes());
            }

            // The preset token is written only when the view model's selected preset passes
            // IsValid.
            if (_viewModel.SelectedPreset.IsValid())
            {
                _ruleParser.SetPresetToken(_viewModel.SelectedPreset.Token);
            }

            // Reads the geometry currently on the drawing control, within the parent rule's
            // maximum bounds, once. It is then applied to each shape the rule has.
            var newValues = _viewModel.IxsarioControlModel.GetCurrentModel(_polyRuleItem.ParentRule.MaxBounds);

            // Each shape is read, updated in place with SetTavgUiValues, and written back. A shape
            // whose wrapper or value is null is skipped.
            var roi = _ruleParser.GetRoi();
            if (roi?.Value is { })
            {
                roi.Value.SetTavgUiValues(newValues);
                _ruleParser.SetRoi(roi.Value);
            }

            var aoi = _ruleParser.GetAoi();
            if (aoi?.Value is { })
            {
                aoi.Value.SetTavgUiValues(newValues);
                _ruleParser.SetAoi(aoi.Value);
            }

            // The spot point goes through the same read, update and write-back steps.
            var spotPoint = _ruleParser.GetSpotPoint();
            if (spotPoint?.Value is { })
            {
                spotPoint.Value.SetTavgUiValues(newValues);
                _ruleParser.SetAoi(spotPoint.Value);
            }

            // The beam's update receives this model as well as the shared geometry.
            var beam = _ruleParser.GetBeam();
            if (beam?.Value is { })
            {
                beam.Value.SetTavgUiValues(newValues, this);
                _ruleParser.SetBeam(beam.Value);
            }
        }

        #endregion

        #region Properties changed

        private void OnTemperatureUnit()
        {
            // Converts the three temperature values and their ranges into the newly selected unit.
            // It assumes they are still in the other unit, which holds because it runs as the unit
            // setter's follow-up.
            if (TemperatureUnit == TemperatureUnits.Fahrenheit)
            {
                // Differences scale by 9/5 only: 10 becomes 18, and 7 becomes 12.6, which rounds
                // to 13. MidpointRounding.AwayFromZero sends exact ties such as 2.5 to 3 and -2.5
                // to -3.
                TemperatureChange = Convert.ToInt32(Math.Round(TemperatureChange * 9 / 5.0, MidpointRounding.AwayFromZero));

                // Absolute readings go through Utilities.ToFahrenheit and are then rounded to a
                // whole number.
                MinMaxStartingValue = Convert.ToInt32(Math.Round(Utilities.ToFahrenheit(MinMaxStartingValue), MidpointRounding.AwayFromZero));

                Temperature = Convert.ToInt32(Math.Round(Utilities.ToFahrenheit(Temperature), MidpointRounding.AwayFromZero));


                // Range ends use the same formula as the value they bound, so they stay in step
                // with it. With the 9/5 scaling, a range from 0 to 50 becomes 0 to 90.
                var temperatureChangeMin = Convert.ToInt32(Math.Round(TemperatureChangeRange.Min * 9 / 5.0, MidpointRounding.AwayFromZero));
                var temperatureChangeMax = Convert.ToInt32(Math.Round(TemperatureChangeRange.Max * 9 / 5.0, MidpointRounding.AwayFromZero));
                TemperatureChangeRange = new RangeValue<int>(temperatureChangeMin, temperatureChangeMax);

                var minMaxStartingValueMin = Convert.ToInt32(Math.Round(Utilities.ToFahrenheit(MinMaxStartingValueRange.Min), MidpointRounding.AwayFromZero));
                var minMaxStartingValueMax = Convert.ToInt32(Math.Round(Utilities.ToFahrenheit(MinMaxStartingValueRange.Max), MidpointRounding.AwayFromZero));
                MinMaxStartingValueRange = new RangeValue<int>(minMaxStartingValueMin, minMaxStartingValueMax);

                var temperatureMin = Convert.ToInt32(Math.Round(Utilities.ToFahrenheit(TemperatureRange.Min), MidpointRounding.AwayFromZero));
                var temperatureMax = Convert.ToInt32(Math.Round(Utilities.ToFahrenheit(TemperatureRange.Max), MidpointRounding.AwayFromZero));
                TemperatureRange = new RangeValue<int>(temperatureMin, temperatureMax);
            }

            else if (TemperatureUnit == TemperatureUnits.Celsius)
            {
                // Back to Celsius by 5/9: 18 becomes 10. Repeated switching can drift through
                // rounding. For example, a change of 1 entered in Fahrenheit becomes 0.56 and
                // rounds to 1 in Celsius, then becomes 1.8 and rounds to 2 in Fahrenheit.
                TemperatureChange = Convert.ToInt32(Math.Round(TemperatureChange * 5 / 9.0, MidpointRounding.AwayFromZero));

                MinMaxStartingValue = Convert.ToInt32(Math.Round(Utilities.ToCelsius(MinMaxStartingValue), MidpointRounding.AwayFromZero));

                Temperature = Convert.ToInt32(Math.Round(Utilities.ToCelsius(Temperature), MidpointRounding.AwayFromZero));

                var temperatureChangeMin = Convert.ToInt32(Math.Round(TemperatureChangeRange.Min * 5 / 9.0, MidpointRounding.AwayFromZero));
                var temperatureChangeMax = Convert.ToInt32(Math.Round(TemperatureChangeRange.Max * 5 / 9.0, MidpointRounding.AwayFromZero));
                TemperatureChangeRange = new RangeValue<int>(temperatureChangeMin, temperatureChangeMax);

                var minMaxStartingValueMin = Convert.ToInt32(Math.Round(Utilities.ToCelsius(MinMaxStartingValueRange.Min), MidpointRounding.AwayFromZero));
                var minMaxStartingValueMax = Convert.ToInt32(Math.Round(Utilities.ToCelsius(MinMaxStartingValueRange.Max), MidpointRounding.AwayFromZero));
                MinMaxStartingValueRange = new RangeValue<int>(minMaxStartingValueMin, minMaxStartingValueMax);

                var temperatureMin = Convert.ToInt32(Math.Round(Utilities.ToCelsius(TemperatureRange.Min), MidpointRounding.AwayFromZero));
                var temperatureMax = Convert.ToInt32(Math.Round(Utilities.ToCelsius(TemperatureRange.Max), MidpointRounding.AwayFromZero));
                TemperatureRange = new RangeValue<int>(temperatureMin, temperatureMax);
            }

            // The ranges are plain auto-properties, so their new values are announced here. The
            // three values themselves were set through SetProperty.
            RaisePropertiesChanged();
        }

        private void OnMeasurementMode()
        {
            // Returns early when the selected mode has no valid translation, so nothing is hidden.
            if (!MeasurementMode.Translation.IsValid())
            {
                return;
            }

            // An ApiValue of 1 hides the Spot overlay items; any other value hides the Region
            // ones.
            OverlayItems modelLines =
                MeasurementMode.ApiValue == 1
                ? OverlayItems.Spot
                : OverlayItems.Region;

            _viewModel.IxsarioControlModel.HideOverlayItems(modelLines);
        }

        private void RaisePropertiesChanged()
        {
            // Announces the three ranges that OnTemperatureUnit rebuilds. Any further range that
            // should follow the unit would need adding here too.
            RaisePropertyChanged(nameof(TemperatureChangeRange));
            RaisePropertyChanged(nameof(MinMaxStartingValueRange));
            RaisePropertyChanged(nameof(TemperatureRange));
        }

        #endregion

        private int GetValueInCelsius(int value)
        {
            // Turns an absolute reading shown in Fahrenheit into Celsius for the rule, rounding to
            // a whole number; in any other unit the value is returned unchanged. TemperatureChange
            // doesn't use this, because it is a difference and Save scales it instead.
            return TemperatureUnit == TemperatureUnits.Fahrenheit
                ? Convert.ToInt32(Math.Round(Utilities.ToCelsius(value), MidpointRounding.AwayFromZero))
                : value;
        }
    }
}
