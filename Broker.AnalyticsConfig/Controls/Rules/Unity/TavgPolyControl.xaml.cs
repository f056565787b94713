/*
 * Backs a WPF editor for rules whose type carries the Tavg flag, taken from the Unity view model's
 * selected rule item. On load, once the base reports ready, it builds a TavgPolyModel from that
 * rule, subscribes so each save-preview event writes the model back through Save, and raises
 * notifications so bindings re-read the computed help messages. Each message getter returns null
 * until ready, and otherwise a localized string, some of them chosen by the first matching
 * rule-type flag. Unloading drops the subscription, and the beam direction command forwards the
 * model's directional flag to the Ixsario control model.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Models.Unity;
using Broker.AnalyticsConfig.Resources.Languages;
using Broker.AnalyticsConfig.Rules;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.Common.Extensions;
using Prism.Commands;

namespace Broker.AnalyticsConfig.Controls.Rules.Unity;

/// <summary>
/// Interaction logic for the TavgPolyControl.
/// </summary>
internal partial class TavgPolyControl : UnityRuleBase
{
    #region Fields

    /// <summary>
    /// Registered as a dependency property with a null default, so replacing Model in OnLoaded
    /// notifies XAML bindings on Model or its members without a separate property-changed call.
    /// </summary>
    public static readonly DependencyProperty ModelProperty =
         DependencyProperty.Register(nameof(Model),
            typeof(TavgPolyModel),
            typeof(TavgPolyControl),
            new FrameworkPropertyMetadata(null));

    #endregion

    #region Constructors

    public TavgPolyControl()
    {
        InitializeComponent();
        // Created without a can-execute delegate, so the command stays enabled and its handler
        // checks IsReady itself.
        BeamDirectionTypeChangedCmd = new DelegateCommand(OnBeamDirectionTypeChanged);
    }

    #endregion

    #region Properties

    public DelegateCommand BeamDirectionTypeChangedCmd { get; }

    public TavgPolyModel? Model
    {
        get => (TavgPolyModel?)GetValue(ModelProperty);
        set => SetValue(ModelProperty, value);
    }

    protected override bool IsSelectedRule => SelectedRule.IsValid();

    /// <summary>
    /// Yields the selected rule item only when it is a TavgPolyRule whose RuleType includes the
    /// Tavg flag. Any other item, a missing view model or a non-Unity view model yields null.
    /// HasFlag also matches combined values, so a rule typed Tavg together with other flags still
    /// qualifies.
    /// </summary>
    private TavgPolyRule? SelectedRule
    {
        get
        {
            if (UnityViewModel?.SelectedRuleItem is TavgPolyRule item)
            {
                if (item.RuleType.HasFlag(AnalyticRuleType.Tavg))
                {
                    return item;
                }
            }

            return null;
        }
    }

    public bool IsRuleNameReadOnly => GetIsRuleNameReadOnly();

    public string DurationMsg => GetDurationMsg();

    public string SensitivityMsg => GetSensitivityMsg();

    public string TimeoutMsg => GetTimeoutMsg();

    public string MinimumObjectCountMsg => GetMinimumObjectCountMsg();

    public string MaximumObjectCountMsg => GetMaximumObjectCountMsg();

    public string DistanceMsg => GetDistanceMsg();

    public string MaximumEventCountMsg => GetMaximumEventCountMsg();

    public string MinDurationMsg => GetMinDurationMsg();

    public string MinMaxStartingValueMsg => GetMinMaxStartingValueMsg();

    public string TrackWithLinkedPtzMsg => GetTrackWithLinkedPtzMsg();

    public string MeasurementModeMsg => GetMeasurementModeMsg();

    public string DirectionOfChangeMsg => GetDirectionOfChangeMsg();

    public string BoxTemperatureTypeMsg => GetBoxTemperatureTypeMsg();

    public string HysteresisMsg => GetHysteresisMsg();

    public string MinUpdateThrottleMsg => GetMinUpdateThrottleMsg();

    public string MaxTimeToIgnoreMsg => GetMaxTimeToIgnoreMsg();

    public string SignificantTemperatureChangeMsg => GetSignificantTemperatureChangeMsg();

    public string TemperatureMsg => GetTemperatureMsg();

    public string MatchRangeMsg => GetMatchRangeMsg();

    public string SignificantTemperatureChangeAbsoluteMsg => GetSignificantTemperatureChangeAbsoluteMsg();

    public string SignificantPixelCountChangeMsg => GetSignificantPixelCountChangeMsg();

    public string SignificantPixelCountChangeAbsoluteMsg => GetSignificantPixelCountChangeAbsoluteMsg();

    /// <summary>
    /// Overridden only to attach MemberNotNullWhen, which tells nullable analysis that SelectedRule
    /// is non-null whenever IsReady is true, so the getters below can dereference it after their
    /// guard. The attribute checks nothing at run time, so IsReady must keep implying a selected
    /// Tavg rule.
    /// </summary>
    [MemberNotNullWhen(true, nameof(SelectedRule))]
    protected override bool IsReady => base.IsReady;

    #endregion

    #region Event Handlers

    protected override void OnLoaded()
    {
        base.OnLoaded();

        // When not ready, the method returns before subscribing, so no save handler is attached
        // and no new Model is built for this load.
        if (!IsReady)
        {
            return;
        }

        // Each save-preview event published while the control is loaded calls Model.Save;
        // OnUnloaded removes this handler again.
        Aggregator.GetEvent<SaveRuleRequestPreviewEvent>().Subscribe(OnSaveRuleRequestPreview);

        // The model is built from the Tavg rule and the Unity view model. All computed messages
        // and command states are then refreshed, because those properties have no backing fields
        // and bindings re-read them only on notification.
        Model = new TavgPolyModel(SelectedRule, UnityViewModel);
        RaisePropertiesChanged();
        RaiseCanExecuteChanged();
    }

    protected override void OnUnloaded()
    {
        // Unsubscribing here pairs with the subscription in OnLoaded, so later save-preview events
        // no longer reach this control's Model.
        Aggregator.GetEvent<SaveRuleRequestPreviewEvent>().Unsubscribe(OnSaveRuleRequestPreview);
        base.OnUnloaded();
    }

    protected override void RaisePropertiesChanged()
    {
        // Every message property is recomputed on each read, so a message property added to this
        // class needs its own line here, or its binding keeps showing stale text.
        base.RaisePropertiesChanged();

        RaisePropertyChanged(nameof(SignificantPixelCountChangeAbsoluteMsg));
        RaisePropertyChanged(nameof(SignificantPixelCountChangeMsg));
        RaisePropertyChanged(nameof(SignificantTemperatureChangeAbsoluteMsg));
        RaisePropertyChanged(nameof(MatchRangeMsg));
        RaisePropertyChanged(nameof(TemperatureMsg));
        RaisePropertyChanged(nameof(SignificantTemperatureChangeMsg));
        RaisePropertyChanged(nameof(MaxTimeToIgnoreMsg));
        RaisePropertyChanged(nameof(MinUpdateThrottleMsg));
        RaisePropertyChanged(nameof(HysteresisMsg));
        RaisePropertyChanged(nameof(BoxTemperatureTypeMsg));
        RaisePropertyChanged(nameof(DirectionOfChangeMsg));
        RaisePropertyChanged(nameof(MeasurementModeMsg));
        RaisePropertyChanged(nameof(MinMaxStartingValueMsg));
        RaisePropertyChanged(nameof(TrackWithLinkedPtzMsg));
        RaisePropertyChanged(nameof(MinDurationMsg));
        RaisePropertyChanged(nameof(MaximumEventCountMsg));
        RaisePropertyChanged(nameof(DistanceMsg));
        RaisePropertyChanged(nameof(MaximumObjectCountMsg));
        RaisePropertyChanged(nameof(MinimumObjectCountMsg));
        RaisePropertyChanged(nameof(TimeoutMsg));
        RaisePropertyChanged(nameof(SensitivityMsg));
        RaisePropertyChanged(nameof(DurationMsg));
        RaisePropertyChanged(nameof(IsRuleNameReadOnly));
    }

    protected override void RaiseCanExecuteChanged()
    {
        base.RaiseCanExecuteChanged();
        BeamDirectionTypeChangedCmd.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// An exclusion zone can be added only when the control is ready, the model is valid, the rule
    /// lacks the CameraTampering flag and the model supports the Roi property. For example, a ready
    /// Tavg rule that also carries CameraTampering returns false even when its model is valid.
    /// </summary>
    protected override bool CanAddExclusionZone()
    {
        if (!IsReady)
        {
            return false;
        }

        if (!Model.IsValid())
        {
            return false;
        }

        return !SelectedRule.RuleType.HasFlag(AnalyticRuleType.CameraTampering) && Model.SupportsProperty("Roi");
    }

    #endregion

    #region Methods

    private void OnBeamDirectionTypeChanged()
    {
        if (!IsReady)
        {
            return;
        }

        // The model's boolean maps to the enum: true gives UniDirectional and false gives
        // OmniDirectional.
        BeamDirectionTypes beamDirectionType = Model.BeamIsDirectional ?
            BeamDirectionTypes.UniDirectional :
            BeamDirectionTypes.OmniDirectional;

        // Passed to the RunAsync extension because this command handler is synchronous and cannot
        // await the returned task.
        UnityViewModel.IxsarioControlModel.UpdateBeamDirectionType(beamDirectionType).RunAsync();
    }

    /// <summary>
    /// The published rule item is ignored, and the rule this control is editing is saved through
    /// Model. The handler is subscribed only on the OnLoaded path that also assigns Model.
    /// </summary>
    private void OnSaveRuleRequestPreview(IRuleItem item)
    {
        Model.Save();
    }

    /// <summary>
    /// The rule name is locked for SmartMotion or CameraTampering rules, and either flag alone is
    /// enough. Before the control is ready the name stays editable.
    /// </summary>
    private bool GetIsRuleNameReadOnly()
    {
        if (!IsReady)
        {
            return false;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.SmartMotion))
        {
            return true;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.CameraTampering))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Flags are tested in a fixed order and the first match wins, so a rule carrying both
    /// CrowdSizeAnomaly and CameraTampering gets the crowd size anomaly text. A rule with none of
    /// the five flags gets the common Tavg duration text.
    /// </summary>
    private string? GetDurationMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.CrowdSizeAnomaly))
        {
            return Strings.CrowdSizeAnomalyDurationMsg;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.CrowdGrowthAnomaly))
        {
            return Strings.CrowdGrowthAnomalyDurationMsg;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.CameraTampering))
        {
            return Strings.CameraTamperingDurationMsg;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.ObjectCrosses))
        {
            return Strings.ObjectCrossesDurationMsg;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.RadiometricTemperatureChange))
        {
            return Strings.RadiometricTemperatureChangeDurationMsg;
        }

        return Strings.CommonPropertyTavgDurationMsg;
    }

    /// <summary>
    /// This getter and the ones after it, apart from GetMinimumObjectCountMsg, return one common
    /// Tavg message for every rule type once ready, and null before that.
    /// </summary>
    private string? GetSensitivityMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgSensitivityMsg;
    }

    private string? GetTimeoutMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgTimeoutMsg;
    }

    /// <summary>
    /// Uses the same first-match order as GetDurationMsg over three crowd flags: CrowdSizeAnomaly,
    /// then CrowdGrowthAnomaly, then CrowdSizeThreshold. Any other rule falls back to the common
    /// minimum object count text.
    /// </summary>
    private string? GetMinimumObjectCountMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.CrowdSizeAnomaly))
        {
            return Strings.CrowdSizeAnomalyMinimumObjectCountMsg;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.CrowdGrowthAnomaly))
        {
            return Strings.CrowdGrowthAnomalyMinimumObjectCountMsg;
        }

        if (SelectedRule.RuleType.HasFlag(AnalyticRuleType.CrowdSizeThreshold))
        {
            return Strings.CrowdSizeThresholdMinimumObjectCountMsg;
        }

        return Strings.CommonPropertyTavgMinimumObjectCountMsg;
    }

    private string? GetMaximumObjectCountMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgMaximumObjectCountMsg;
    }

    private string? GetDistanceMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgDistanceMsg;
    }

    private string? GetMaximumEventCountMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgMaximumEventCountMsg;
    }

    private string? GetMinDurationMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgMinDurationMsg;
    }

    private string? GetMinMaxStartingValueMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgMinMaxStartingValueMsg;
    }

    private string? GetTrackWithLinkedPtzMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgTrackWithLinkedPtzMsg;
    }

    private string? GetMeasurementModeMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgMeasurementModeMsg;
    }

    private string? GetDirectionOfChangeMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgDirectionOfChangeMsg;
    }

    private string? GetBoxTemperatureTypeMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgBoxTemperatureTypeMsg;
    }

    private string? GetHysteresisMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgHysteresisMsg;
    }

    private string? GetMinUpdateThrottleMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgMinUpdateThrottleMsg;
    }

    private string? GetMaxTimeToIgnoreMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgMaxTimeToIgnoreMsg;
    }

    private string? GetSignificantTemperatureChangeMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgSignificantTemperatureChangeMsg;
    }

    private string? GetTemperatureMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgTemperatureMsg;
    }

    private string? GetMatchRangeMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgMatchRangeMsg;
    }

    private string? GetSignificantTemperatureChangeAbsoluteMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgSignificantTemperatureChangeAbsoluteMsg;
    }

    private string? GetSignificantPixelCountChangeMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgSignificantPixelCountChangeMsg;
    }

    private string? GetSignificantPixelCountChangeAbsoluteMsg()
    {
        if (!IsReady)
        {
            return default;
        }

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        return Strings.CommonPropertyTavgSignificantPixelCountChangeAbsoluteMsg;
    }

    #endregion
}
