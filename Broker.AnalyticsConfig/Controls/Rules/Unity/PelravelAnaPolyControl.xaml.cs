/*
 * Edits a selected PelravelAna polygon rule in a WPF control. When the control loads and is ready,
 * it builds a PelravelAnaPolyModel from the selected rule and UnityViewModel. It then subscribes
 * to SaveRuleRequestPreviewEvent, so each preview-save request calls Model.Save, and unloading
 * removes that subscription. The AudioDetector flag on the rule type turns off exclusion zones and
 * marks the rule name as simple.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Models.Unity;
using Broker.AnalyticsConfig.Rules;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Controls.Rules.Unity;

/// <summary>
/// Interaction logic for PelravelAnaPolyControl.xaml
/// </summary>
partial class PelravelAnaPolyControl
{
    /// <summary>
    /// Registered with a null default, so Model stays null until OnLoaded finds a ready rule and
    /// assigns it.
    /// </summary>
    public static readonly DependencyProperty ModelProperty  = DependencyProperty.Register(nameof(Model),
                                                                        typeof(PelravelAnaPolyModel),
                                                                        typeof(PelravelAnaPolyControl),
                                                                        new FrameworkPropertyMetadata(null));

    public PelravelAnaPolyControl()
    {
        InitializeComponent();
    }

    #region Data

    public PelravelAnaPolyModel Model
    {
        get { return (PelravelAnaPolyModel)GetValue(ModelProperty); }
        set { SetValue(ModelProperty, value); }
    }

    #endregion

    protected override bool IsSelectedRule => SelectedRule.IsValid();

    /// <summary>
    /// Gives the ViewModel's selected item only when it is a PelravelPolyRule whose RuleType has
    /// the PelravelAna flag; any other selection, or a null ViewModel, gives null.
    /// </summary>
    private PelravelPolyRule? SelectedRule
    {
        get
        {
            PelravelPolyRule? rule = ViewModel?.SelectedRuleItem as PelravelPolyRule;
            if (rule != null && rule.RuleType.HasFlag(AnalyticRuleType.PelravelAna))
            {
              return rule;
            }

          return null;
        }
    }

    public bool IsRuleNameReadOnly => GetIsRuleNameReadOnly();
    public bool IsRuleNameSimple => GetIsRuleNameSimple();

    /// <summary>
    /// The attribute lets the compiler treat SelectedRule as non-null once IsReady is true, which
    /// the members below rely on when they read SelectedRule.RuleType unchecked.
    /// </summary>
    [MemberNotNullWhen(true, nameof(SelectedRule))]
    protected override bool IsReady => base.IsReady;

    #region Methods, Overridden, UnityRuleBase

    protected override void OnLoaded()
    {
        base.OnLoaded();

        if (!IsReady)
        {
          return;
        }

        Aggregator.GetEvent<SaveRuleRequestPreviewEvent>().Subscribe(OnSaveRuleRequestPreview);
        
        Model = new PelravelAnaPolyModel(SelectedRule, UnityViewModel);
    }

    protected override void OnUnloaded()
    {
      // Runs even when OnLoaded returned early without subscribing.
      Aggregator.GetEvent<SaveRuleRequestPreviewEvent>().Unsubscribe(OnSaveRuleRequestPreview);
      
      base.OnUnloaded();
    }

    #endregion

    #region Methods, Overridden, UnityOverlayBase

    protected override bool CanAddExclusionZone()
    {
        if (!IsReady)
        {
            return false;
        }

        bool isSupported = true;

        AnalyticRuleType ruleType = SelectedRule.RuleType;

        // For example, a type of PelravelAna | AudioDetector gives false here.
        if (ruleType.HasFlag(AnalyticRuleType.AudioDetector))
        {
            isSupported = false;
        }

        return isSupported;
    }

    #endregion

    #region Methods

    /// <summary>
    /// The event's item is ignored; the Model built in OnLoaded is what gets saved.
    /// </summary>
    private void OnSaveRuleRequestPreview(IRuleItem item)
    {
      Model.Save();
    }
    
    private bool GetIsRuleNameReadOnly()
    {
      if (!IsReady)
      {
        return false;
      }

      bool result = false;

      return result;
    }
    
    private bool GetIsRuleNameSimple()
    {
      if (!IsReady)
      {
        return false;
      }

      AnalyticRuleType ruleType = SelectedRule.RuleType;

      bool result = false;

      // Same flag test as CanAddExclusionZone, so an audio-detector rule has a simple name and no
      // exclusion zones.
      if (ruleType.HasFlag(AnalyticRuleType.AudioDetector))
      {
        result = true;
      }

      return result;
    }
    #endregion
}
