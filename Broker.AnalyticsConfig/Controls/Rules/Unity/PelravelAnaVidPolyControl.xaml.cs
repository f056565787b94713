/*
 * Edits a selected rule of the PelravelAnaVid kind inside a unity rule editor. Once the base class
 * reports readiness on load, the control subscribes to the save-rule preview event, builds a
 * PelravelAnaVidPolyModel from the selected rule and the unity view model, and then refreshes
 * bindings and command state. When a save preview is published, the model's edits are written back
 * through Save. The message properties return localized text only while the control is ready. The
 * direction command sends a beam direction, derived from the model's segment flag, to the Ixsario
 * control model.
 */
using System;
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

namespace Broker.AnalyticsConfig.Controls.Rules.Unity
{
  internal partial class PelravelAnaVidPolyControl : UnityRuleBase
  {
    #region Dependency Properties

    /// <summary>
    /// Holds the edited model for bindings. It stays null until OnLoaded assigns it after a
    /// successful readiness check.
    /// </summary>
    public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(PelravelAnaVidPolyModel), typeof(PelravelAnaVidPolyControl), new FrameworkPropertyMetadata(null));

    #endregion

    #region Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="PelravelAnaVidPolyControl" /> class.
    /// </summary>
    public PelravelAnaVidPolyControl()
    {
      InitializeComponent();
      // Created without a CanExecute predicate, so it can always run.
      // OnSegmentsDirectionTypeChanged does its own readiness check.
      SegmentsDirectionTypeChangedCmd = new DelegateCommand(OnSegmentsDirectionTypeChanged);
    }

    #endregion

    #region Properties

    public DelegateCommand SegmentsDirectionTypeChangedCmd { get; }

    public PelravelAnaVidPolyModel Model
    {
      get => (PelravelAnaVidPolyModel)GetValue(ModelProperty);
      set => SetValue(ModelProperty, value);
    }

    /// <summary>
    /// Applies IsValid to the filtered rule below, which is null for any rule that does not
    /// qualify.
    /// </summary>
    protected override bool IsSelectedRule => SelectedRule.IsValid();


    private PelravelPolyRule SelectedRule
    {
      get
      {
        // Returns a rule only if it is a PelravelPolyRule and its RuleType flags include
        // PelravelAnaVid. No view model, or any other selection, gives null.
        var pelravelPolyRule = ViewModel?.SelectedRuleItem as PelravelPolyRule;
        if (pelravelPolyRule is not null && pelravelPolyRule.RuleType.HasFlag(AnalyticRuleType.PelravelAnaVid))
        {
          return pelravelPolyRule;
        }
        return null;
      }
    }

    public bool IsRuleNameReadOnly => GetIsRuleNameReadOnly();

    public string MinimumConfidenceMsg => GetMinimumConfidenceMsg();

    public string DurationMsg => GetDurationMsg();

    public string TimeoutMsg => GetTimeoutMsg();

    public string ThresholdMsg => GetThresholdMsg();

    public string MinimumCountMsg => GetMinimumCountMsg();

    public string RequiredCountMsg => GetRequiredCountMsg();

    public string MaximumEventCountMsg => GetMaximumEventCountMsg();

    public string DistanceMsg => GetDistanceMsg();

    /// <summary>
    /// Adds no runtime check of its own; it only tells the compiler that SelectedRule is non-null
    /// wherever IsReady is true.
    /// </summary>
    [MemberNotNullWhen(true, nameof(SelectedRule))]
    protected override bool IsReady => base.IsReady;

    #endregion

    #region Methods

    protected override void OnLoaded()
    {
      base.OnLoaded();

      // If the control is not ready, nothing is subscribed and Model stays null.
      if (!IsReady)
      {
        return;
      }

      // Paired with the Unsubscribe call in OnUnloaded, so the handler lives only as long as the
      // control is loaded.
      Aggregator.GetEvent<SaveRuleRequestPreviewEvent>().Subscribe(OnSaveRuleRequestPreview);

      // Relies on UnityViewModel being set whenever IsReady holds.
      Model = new PelravelAnaVidPolyModel(SelectedRule, UnityViewModel!);

      // Raised after Model is assigned, so the message getters and the read-only flag re-evaluate
      // with a rule present.
      RaisePropertiesChanged();
      RaiseCanExecuteChanged();
    }

    protected override void OnUnloaded()
    {
      Aggregator.GetEvent<SaveRuleRequestPreviewEvent>().Unsubscribe(OnSaveRuleRequestPreview);

      base.OnUnloaded();
    }

    /// <summary>
    /// Adds this control's message properties and the name lock to the notifications sent by the
    /// base class.
    /// </summary>
    protected override void RaisePropertiesChanged()
    {
      base.RaisePropertiesChanged();

      RaisePropertyChanged(nameof(DistanceMsg));
      RaisePropertyChanged(nameof(MaximumEventCountMsg));
      RaisePropertyChanged(nameof(RequiredCountMsg));
      RaisePropertyChanged(nameof(MinimumCountMsg));
      RaisePropertyChanged(nameof(ThresholdMsg));
      RaisePropertyChanged(nameof(TimeoutMsg));
      RaisePropertyChanged(nameof(DurationMsg));
      RaisePropertyChanged(nameof(MinimumConfidenceMsg));
      RaisePropertyChanged(nameof(IsRuleNameReadOnly));
    }

    protected override void RaiseCanExecuteChanged()
    {
      base.RaiseCanExecuteChanged();

      SegmentsDirectionTypeChangedCmd.RaiseCanExecuteChanged();
    }

    protected override bool CanAddExclusionZone()
    {
      // The checks run in order: a qualifying valid rule, then a valid model, and only then
      // whether the model supports the ExclusionZone property.
      if (!IsSelectedRule)
      {
        return false;
      }

      if (!Model.IsValid())
      {
        return false;
      }

      return Model.SupportsProperty("ExclusionZone");
    }

    private void OnSaveRuleRequestPreview(IRuleItem item)
    {
      // Ignores the item argument and always saves the current model.
      Model.Save();
    }

    private bool GetIsRuleNameReadOnly()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      // The name is locked when the rule's flags include Tampering.
      return ruleType.HasFlag(AnalyticRuleType.Tampering);
    }

    private string GetMinimumConfidenceMsg()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      // Every ready rule gets the same localized text. Before the control is ready, each message
      // getter returns null.
      return Strings.CommonPropertyPelravelMinimumConfidenceMsg;
    }

    private string GetDurationMsg()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      return Strings.CommonPropertyPelravelDurationMsg;
    }

    private string GetTimeoutMsg()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      return Strings.CommonPropertyPelravelTimeoutMsg;
    }

    private string GetThresholdMsg()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      return Strings.CommonPropertyPelravelThresholdMsg;
    }
    private string GetMinimumCountMsg()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      return Strings.CommonPropertyPelravelMinimumCountMsg;
    }

    private string GetRequiredCountMsg()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      return Strings.CommonPropertyPelravelRequiredCountMsg;
    }

    private string GetMaximumEventCountMsg()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      return Strings.CommonPropertyPelravelMaximumEventCountMsg;
    }

    private string GetDistanceMsg()
    {
      if (!IsReady)
      {
        return default;
      }
      var ruleType = SelectedRule.RuleType;
      return Strings.CommonPropertyPelravelDistanceMsg;
    }

    private void OnSegmentsDirectionTypeChanged()
    {
      if (!IsReady)
      {
        return;
      }
      // When SegmentIsDirectional is true the direction is UniDirectional; when it is false it is
      // BiDirectional.
      var beamDirectionType = Model.SegmentIsDirectional ? BeamDirectionTypes.UniDirectional : BeamDirectionTypes.BiDirectional;
      // Assumes both ViewModel and its IxsarioControlModel are set. The returned update is passed
      // to RunAsync rather than awaited here.
      ViewModel!.IxsarioControlModel!.UpdateBeamDirectionType(beamDirectionType).RunAsync();
    }

    #endregion
  }
}
