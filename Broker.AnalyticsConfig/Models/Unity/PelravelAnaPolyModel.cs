/*
 * Edits an audio detector rule's sound type, confidence level and minimum interval between events.
 * Load reads each value from the rule parser, turns raw values into translated display strings and
 * fills the option lists. The interval is kept in whole seconds, with a range taken from the
 * rule's duration option. Save writes the base name and then the three values back through the
 * parser. Sound type choices leave out types already used by audio detector rules in the view
 * model.
 */
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models.Unity.Types;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Const = Broker.AnalyticsConfig.Rules.Types.Const;

namespace Broker.AnalyticsConfig.Models.Unity;

internal class PelravelAnaPolyModel : BasePelravelAnaPolyModel
{
    private string? _confidenceLevel;
    private int _minIntervalBetweenEvents;
    private string? _soundType;
    /// <summary>
    /// Both lists stay empty unless Load finds a string items option for that parameter.
    /// </summary>
    public IReadOnlyList<string> SoundTypeOptions { get; private set; } = [];
    public IReadOnlyList<string> ConfidenceLevelOptions { get; private set; } = [];

    public PelravelAnaPolyModel(IRuleItem ruleItem, AddEditUnityViewModel viewModel) : base(ruleItem, viewModel)
    {
    }

    /// <summary>
    /// Set only when Load finds a duration range option for the interval; otherwise it keeps this
    /// initial value.
    /// </summary>
    public RangeValue<int> MinIntervalBetweenEventsRange { get; private set; }
    public string? SoundType
    {
        get => _soundType;
        set => SetProperty(ref _soundType, value);
    }

    public string? ConfidenceLevel
    {
        get => _confidenceLevel;
        set => SetProperty(ref _confidenceLevel, value);
    }

    public int MinIntervalBetweenEvents
    {
        get => _minIntervalBetweenEvents;
        set => SetProperty(ref _minIntervalBetweenEvents, value);
    }

    protected override void Load()
    {
        base.Load();
        if (!IsValid)
            return;

        var soundType = _ruleParser.GetSoundType();
        if (soundType?.Value.IsValid() == true)
        {
            // SoundType holds the translated display text, not the raw parameter value.
            SoundType = AudioSoundTypeExtensions.GetTranslation(soundType.Value);
            if (soundType.Option is StringItemsOption stringOption)
            {
                // Collects the raw, valid SoundType values of every audio detector PelravelPolyRule in
                // the view model's rule list.
                var currentlyUsedSoundTypes = _viewModel.RuleItems
                    .OfType<PelravelPolyRule>().Where(x => x.FQRTN == Const.XqnPelravelAnaAudioDetector)
                    .Select(x => x.Capabilities.PolyCapability!.CurrentRule).SelectMany(x => x.Parameters)
                    .Where(x => x.Name == "SoundType").Select(x => (x as StringParameter)!.Value).Where(x => x.IsValid())
                    .ToList();
                List<string> availableSoundTypes = new List<string>();
                // Except compares raw option values with raw used values, and only the remaining
                // ones are translated.
                availableSoundTypes.AddRange(stringOption.Options.OrEmpty()
                    .Except(currentlyUsedSoundTypes).Select(x => AudioSoundTypeExtensions.GetTranslation(x)!));

                // When EditMode then add the currently selected SoundType to the list
                if (_viewModel.IsEditMode)
                    availableSoundTypes.Add(SoundType);
                else // Select the first available SoundType
                    SoundType = availableSoundTypes.FirstOrDefault();

                // If this rule's own type was among the used ones, Except removed it and edit mode
                // adds it back at the end. For example, with options A, B and C, B used elsewhere
                // and C selected here, the list becomes A, C.
                SoundTypeOptions = [..availableSoundTypes];
            }
        }

        var confidenceLevel = _ruleParser.GetConfidenceLevel();
        if (confidenceLevel?.Value.IsValid() == true)
        {
            // Unlike sound types, every confidence option is offered, with no exclusions.
            ConfidenceLevel = AudioSoundConfidenceExtensions.GetTranslation(confidenceLevel.Value);
            if (confidenceLevel.Option is StringItemsOption stringOption)
            {
                var result = stringOption.Options.OrEmpty().Select(x => AudioSoundConfidenceExtensions.GetTranslation(x));
                List<string> confidenceLevelOptions = [];
                confidenceLevelOptions.AddRange(result);
                ConfidenceLevelOptions = [..confidenceLevelOptions];
            }
        }


        // MinIntervalBetweenEvents
        var minIntervalBetweenEvents = _ruleParser.GetMinIntervalBetweenEvents();
        if (minIntervalBetweenEvents.IsValid())
            if (minIntervalBetweenEvents.Value is not null)
            {
                // Convert.ToInt32 rounds to the nearest whole second, with halves going to the
                // even number, so 2.5 s becomes 2. The range bounds are rounded the same way.
                MinIntervalBetweenEvents = Convert.ToInt32(minIntervalBetweenEvents.Value.Value.TotalSeconds);
                if (minIntervalBetweenEvents.Option is DurationRangeOption range)
                    MinIntervalBetweenEventsRange = new RangeValue<int>(
                        Convert.ToInt32(range.Min.TotalSeconds),
                        Convert.ToInt32(range.Max.TotalSeconds));
            }
    }

    public override void Save()
    {
        base.Save();
        if (!IsValid)
            return;

        var soundType = _ruleParser.GetSoundType();
        _ruleParser.SetSoundType(ToRawValue(SoundType, (soundType?.Option as StringItemsOption)?.Options.OrEmpty(),
            soundType?.Value, x => AudioSoundTypeExtensions.GetTranslation(x)));
        var confidenceLevel = _ruleParser.GetConfidenceLevel();
        _ruleParser.SetConfidenceLevel(ToRawValue(ConfidenceLevel, (confidenceLevel?.Option as StringItemsOption)?.Options.OrEmpty(),
            confidenceLevel?.Value, x => AudioSoundConfidenceExtensions.GetTranslation(x)));
        // Save writes the name, sound type, confidence level and interval in that order. The
        // interval is rebuilt from whole seconds, so 30 becomes a 30-second TimeSpan.
        _ruleParser.SetMinIntervalBetweenEvents(TimeSpan.FromSeconds(MinIntervalBetweenEvents));
    }

    private static string? ToRawValue(string? display, IEnumerable<string?>? options, string? current, Func<string, string?> translate)
        => (options ?? []).Append(current).FirstOrDefault(x => x != null && translate(x) == display) ?? display;
}
