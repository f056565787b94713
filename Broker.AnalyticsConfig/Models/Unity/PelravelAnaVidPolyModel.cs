/*
 * Keeps the settings of one polygon-based analytics rule in bindable properties, taking them from
 * the rule parser and returning them to it. Load runs the base load first and stops if the base
 * marks the model invalid. Each parameter is then taken only when the parser returns a valid entry
 * with a value, together with its allowed range when the entry's option has the matching range
 * type. Save reverses this and also writes the preset, direction, inclusion zone, exclusion zones
 * and segments. It reads the drawn geometry from one overlay model taken from the view model's
 * control model.
 */
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models.Unity.Types;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters;
using static Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;
using System;
using System.Linq;

namespace Broker.AnalyticsConfig.Models.Unity
{
    /// <summary>
    /// Confidence and threshold are shown as whole numbers but stored as floats, converted with the
    /// base class's Normalize and Denormalize against the raw bounds the rule's options give.
    /// </summary>
    internal class PelravelAnaVidPolyModel : BasePelravelAnaVidPolyModel
    {
        /// <summary>
        /// Backing fields for the bindable properties below, each written only through SetProperty
        /// in its setter.
        /// </summary>
        private Broker.AnalyticsConfig.Rules.Types.Primitives.ClassFilters _classFilter;
        private float _distance;
        private int _duration;
        private int _maximumEventCount;
        private int _minimumConfidence;
        private int _minimumCount;
        private int _requiredCount;
        private bool _segmentIsDirectional;
        private int _threshold;
        private int _timeout;
        public PelravelAnaVidPolyModel(Broker.AnalyticsConfig.Rules.IRuleItem ruleItem, Broker.AnalyticsConfig.ViewModels.AddEditUnityViewModel viewModel)
            : base(ruleItem, viewModel)
        {
        }

        /// <summary>
        /// The class filters the rule's option allows, as opposed to ClassFilter, which holds the
        /// current selection; it stays unset when the option is not a StringListOption.
        /// </summary>
        public Broker.AnalyticsConfig.Rules.Types.Primitives.ClassFilters ClassFilterOptions { get; private set; }

        /// <summary>
        /// In each pair, Value1 is the denormalized bound shown in the UI and Value2 is the raw
        /// float bound; Load and Save pass Value2 to Denormalize and Normalize.
        /// </summary>
        public RangeValue<Pair<int, float>> MinimumConfidenceRange { get; private set; }
        public RangeValue<Pair<int, float>> ThresholdRange { get; private set; }
        public RangeValue<float> DistanceRange { get; private set; }

        /// <summary>
        /// Whole-second bounds, rounded from the TimeSpan bounds of a DurationRangeOption.
        /// </summary>
        public RangeValue<int> DurationRange { get; private set; }
        public RangeValue<int> TimeoutRange { get; private set; }

        /// <summary>
        /// Set only when the matching parser entry carries an IntRangeOption; otherwise they keep
        /// their previous value.
        /// </summary>
        public RangeValue<int> MinimumCountRange { get; private set; }
        public RangeValue<int> RequiredCountRange { get; private set; }
        public RangeValue<int> MaximumEventCountRange { get; private set; }

        public Broker.AnalyticsConfig.Rules.Types.Primitives.ClassFilters ClassFilter
        {
            get => _classFilter;
            set => SetProperty(ref _classFilter, value);
        }

        public int MinimumConfidence
        {
            get => _minimumConfidence;
            set => SetProperty(ref _minimumConfidence, value);
        }

        public int Duration
        {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }

        public int Timeout
        {
            get => _timeout;
            set => SetProperty(ref _timeout, value);
        }

        public int Threshold
        {
            get => _threshold;
            set => SetProperty(ref _threshold, value);
        }

        public int MinimumCount
        {
            get => _minimumCount;
            set => SetProperty(ref _minimumCount, value);
        }

        public int RequiredCount
        {
            get => _requiredCount;
            set => SetProperty(ref _requiredCount, value);
        }

        public int MaximumEventCount
        {
            get => _maximumEventCount;
            set => SetProperty(ref _maximumEventCount, value);
        }

        public float Distance
        {
            get => _distance;
            set => SetProperty(ref _distance, value);
        }

        public bool SegmentIsDirectional
        {
            get => _segmentIsDirectional;
            set => SetProperty(ref _segmentIsDirectional, value);
        }

        /// <summary>
        /// Fills each property independently, so a missing or invalid parameter leaves only that
        /// property at its earlier value.
        /// </summary>
        protected override void Load()
        {
            base.Load();

            // When the base load marks the model invalid, no parameter is read, and Save makes the
            // same check before writing.
            if (!IsValid) return;

            //*** UI - Movement ***

            //Class filter
            var classFilter = _ruleParser.GetClassFilter();
            if (classFilter.IsValid())
            {
                // Runs only after IsValid, so Value is treated as non-null here.
                ClassFilter = classFilter.Value!.GetClassFilter();
                if (classFilter.Option is StringListOption classFilterOption)
                    ClassFilterOptions = classFilterOption.Options.GetClassFilter();
            }

            //Duration
            var duration = _ruleParser.GetDuration2();
            if (duration.IsValid())
            {
                if (duration.Value.HasValue)
                {
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                    // one, so 2.5 s gives 2 and 3.5 s gives 4.
                    Duration = Convert.ToInt32(duration.Value.Value.TotalSeconds);

                    // The range is set only inside the HasValue branch, so an entry without a
                    // value sets neither the duration nor its bounds.
                    if (duration.Option is DurationRangeOption durationOption)
                        DurationRange = new RangeValue<int>(Convert.ToInt32(durationOption.Min.TotalSeconds),
                            Convert.ToInt32(durationOption.Max.TotalSeconds));
                }
            }

            //Timeout
            var timeout = _ruleParser.GetTimeout2();
            if (timeout.IsValid())
            {
                if (timeout.Value.HasValue)
                {
                    Timeout = Convert.ToInt32(timeout.Value.Value.TotalSeconds);

                    if (timeout.Option is DurationRangeOption timeoutOption)
                        TimeoutRange = new RangeValue<int>(Convert.ToInt32(timeoutOption.Min.TotalSeconds),
                            Convert.ToInt32(timeoutOption.Max.TotalSeconds));
                }
            }

            //Minimum confidence
            var minConfidence = _ruleParser.GetMinimumConfidence();
            if (minConfidence.IsValid())
            {
                if (minConfidence.Value.HasValue)
                {
                    // The range is built before the value because the value's conversion below
                    // reads the range's Value2 bounds.
                    if (minConfidence.Option is FloatRangeOption confidenceOption)
                    {
                        // Both bounds are denormalized against the option's own minimum and
                        // maximum, so the UI range is what Denormalize gives at the two ends.
                        int minMinConfidence = Convert.ToInt32(Denormalize(confidenceOption.Min, confidenceOption.Min, confidenceOption.Max));
                        int maxMinConfidence = Convert.ToInt32(Denormalize(confidenceOption.Max, confidenceOption.Min, confidenceOption.Max));
                        MinimumConfidenceRange =
                            new RangeValue<Pair<int, float>>
                            (
                                new Pair<int, float>(minMinConfidence, confidenceOption.Min),
                                new Pair<int, float>(maxMinConfidence, confidenceOption.Max)
                            );
                    }

                    // Uses MinimumConfidenceRange, so this step depends on a range having been set
                    // for this model.
                    MinimumConfidence = Convert.ToInt32(Denormalize(minConfidence.Value.Value,
                        MinimumConfidenceRange.Min.Value2,
                        MinimumConfidenceRange.Max.Value2));
                }
            }

            //Threshold
            var threshold = _ruleParser.GetThreshold();
            if (threshold.IsValid())
            {
                if (threshold.Value.HasValue)
                {
                    if (threshold.Option is FloatRangeOption thresholdOption)
                    {
                        int minThreshold = Convert.ToInt32(Denormalize(thresholdOption.Min, thresholdOption.Min, thresholdOption.Max));
                        int maxThreshold = Convert.ToInt32(Denormalize(thresholdOption.Max, thresholdOption.Min, thresholdOption.Max));
                        ThresholdRange = new RangeValue<Pair<int, float>>
                        (
                            new Pair<int, float>(minThreshold, thresholdOption.Min),
                            new Pair<int, float>(maxThreshold, thresholdOption.Max)
                        );
                    }

                    // Converted with ThresholdRange, just as the confidence value is converted
                    // with its own range above.
                    Threshold = Convert.ToInt32(Denormalize(threshold.Value.Value,
                        ThresholdRange.Min.Value2,
                        ThresholdRange.Max.Value2));
                }
            }

            //Distance
            var distance = _ruleParser.GetDistance();
            if (distance.IsValid())
            {
                if (distance.Value.HasValue)
                {
                    // Distance stays a float, with no scaling or rounding, both here and when
                    // saved.
                    Distance = distance.Value.Value;

                    if (distance.Option is FloatRangeOption distanceOption)
                        DistanceRange = new RangeValue<float>(distanceOption.Min, distanceOption.Max);
                }
            }

            //Minimum count
            var minCount = _ruleParser.GetMinimumCount();
            if (minCount.IsValid())
            {
                if (minCount.Value.HasValue)
                {
                    // Read as whole numbers; their bounds also go through Convert.ToInt32.
                    MinimumCount = Convert.ToInt32(minCount.Value.Value);

                    if (minCount.Option is IntRangeOption minCountOption)
                        MinimumCountRange = new RangeValue<int>(Convert.ToInt32(minCountOption.Min),
                            Convert.ToInt32(minCountOption.Max));
                }
            }

            //Required count
            var reqCount = _ruleParser.GetRequiredCount();
            if (reqCount.IsValid())
            {
                if (reqCount.Value.HasValue)
                {
                    RequiredCount = Convert.ToInt32(reqCount.Value.Value);

                    if (reqCount.Option is IntRangeOption reqCountOption)
                        RequiredCountRange = new RangeValue<int>(Convert.ToInt32(reqCountOption.Min),
                            Convert.ToInt32(reqCountOption.Max));
                }
            }

            //Maximum event count
            var maxEventCount = _ruleParser.GetMaximumEventCount();
            if (maxEventCount.IsValid())
            {
                if (maxEventCount.Value.HasValue)
                {
                    MaximumEventCount = Convert.ToInt32(maxEventCount.Value.Value);

                    if (maxEventCount.Option is IntRangeOption maxEventCountOption)
                        MaximumEventCountRange = new RangeValue<int>(Convert.ToInt32(maxEventCountOption.Min),
                            Convert.ToInt32(maxEventCountOption.Max));
                }
            }

            //Segment Is Directional (True = Directional, False = Non-Directional)
            var direction = _ruleParser.GetDirection2();
            if (direction.IsValid())
            {
                if (direction.Value.HasValue)
                    SegmentIsDirectional = direction.Value != SegmentDirection.Any;
            }
        }

        /// <summary>
        /// Writes every scalar parameter without checking whether Load found it, so unloaded ones
        /// are saved from their current values.
        /// </summary>
        public override void Save()
        {
            base.Save();

            if (!IsValid) return;

            //*** UI - Movement ***

            //Class filter
            var classFilter = ClassFilter.GetClassFilterApiNames();
            // Confidence and threshold are converted with Convert.ToUInt32 before Normalize, so a
            // negative value throws OverflowException; durations go back as whole-second
            // TimeSpans, and the preset is written only when one is selected.
            _ruleParser.SetClassFilter(classFilter);

            //Minimum confidence
            _ruleParser.SetMinimumConfidence(Normalize(Convert.ToUInt32(MinimumConfidence),
                MinimumConfidenceRange.Min.Value2,
                MinimumConfidenceRange.Max.Value2));

            //Threshold
            _ruleParser.SetThreshold(Normalize(Convert.ToUInt32(Threshold),
                ThresholdRange.Min.Value2,
                ThresholdRange.Max.Value2));

            //Duration
            _ruleParser.SetDuration2(TimeSpan.FromSeconds(Duration));

            //Timeout
            _ruleParser.SetTimeout2(TimeSpan.FromSeconds(Timeout));

            //Minimum count
            _ruleParser.SetMinimumCount(MinimumCount);

            //Required count
            _ruleParser.SetRequiredCount(RequiredCount);

            //Maximum event count
            _ruleParser.SetMaximumEventCount(MaximumEventCount);

            //Distance
            _ruleParser.SetDistance(Distance);

            //Preset
            if (_viewModel.SelectedPreset.IsValid())
                _ruleParser.SetPresetToken(_viewModel.SelectedPreset.Token);

            // Fetched once with the parent rule's maximum bounds and shared by the counterflow,
            // inclusion zone, exclusion zone and segment steps below.
            var overlayModel = _viewModel.IxsarioControlModel.GetCurrentModel(_polyRuleItem.ParentRule.MaxBounds);

            //Segment Is Directional
            var segmentIsDirectional = _ruleParser.GetDirection2();
            if (segmentIsDirectional.IsValid())
            {
                if (segmentIsDirectional.Value.HasValue)
                {
                    // The stored direction is only changed when the rule already has one, so a
                    // rule without a direction never gets one here.
                    segmentIsDirectional.Value =
                        SegmentIsDirectional ? SegmentDirection.Right : SegmentDirection.Any;

                    _ruleParser.SetDirection(segmentIsDirectional.Value.Value);
                }
            }

            // This runs after the segment direction is written, so when both apply, its
            // SetDirection call comes last.
            var direction = _ruleParser.GetDirection();
            if (direction.IsValid())
            {
                if (direction.Value.HasValue)
                {
                    //Get overlay counterflow
                    var counterflow = overlayModel.Counterflows.FirstOrDefault();
                    // Only the first drawn counterflow is used; with none drawn, the direction is
                    // left as it was.
                    if (counterflow.IsValid())
                    {
                        // Convert.ToInt16 rounds the overlay angle to a whole number before it is
                        // mapped into the rule's signed range.
                        var angle = FromCounterflowAngle(Convert.ToInt16(counterflow.Angle));

                        //convert the angle
                        direction.Value = angle;
                        _ruleParser.SetDirection(direction.Value.Value);
                    }
                }
            }

            //Inclusion zone
            var zone = _ruleParser.GetZone();
            // Updated in place from the overlay and written back only when the rule already has a
            // valid zone; the null-conditional check also covers a null result.
            if (zone?.Value.IsValid() == true)
            {
                zone.Value.SetPelravelUiValues(overlayModel);
                _ruleParser.SetZone(zone.Value);
            }

            //Exclusion zones
            var exZones = overlayModel.ExRegions.Select(exRegion => new OnvifPolygon
            {
                Point = exRegion.ExRegion.Select(x => Broker.Common.Services.Onvif.Types.Const.AbsoluteToOnvifPoint(x, overlayModel.CurrentMaxBounds))
                    .Select(p => new PolygonPoint { X = Convert.ToSingle(p.X), Y = Convert.ToSingle(p.Y) }).ToArray()
            }).ToArray();

            // An empty array is still written when the rule had exclusion zones, which clears them
            // once all drawn ones are removed; with neither stored nor drawn zones, nothing is
            // written.
            if (_ruleParser.GetExZones().Any() || exZones.Any())
            {
                // Each drawn region is turned from absolute overlay coordinates into ONVIF points
                // against CurrentMaxBounds, then into float polygon points.
                _ruleParser.SetExZones(exZones);
            }

            //Segments
            var segments = _ruleParser.GetSegments();
            if (segments?.Value.IsValid() == true)
            {
                // Like the inclusion zone, segments are changed only when the rule already holds
                // valid ones; they are never created from the overlay alone.
                segments.Value.SetPelravelUiValues(overlayModel);
                _ruleParser.SetSegments(segments.Value);
            }
        }

        /// <summary>
        /// Maps an overlay angle in 0 to 359 into the signed form written as the rule's direction.
        /// </summary>
        private static short FromCounterflowAngle(short counterflowAngle)
        {
            // Angles from 180 upward are reflected: 270 becomes 90, 180 stays 180, and 359 becomes
            // 1.
            if (counterflowAngle >= 180) return (short)(360 - counterflowAngle);

            // Smaller angles are negated: 90 becomes -90 and 0 stays 0, so each nonzero direction
            // gets the opposite sign from its reflected counterpart.
            return (short)(counterflowAngle * -1);
        }
    }
}
