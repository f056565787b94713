/*
 * Base for add and edit view models that expose which kind of rule is selected and load that rule
 * into a shared model. Navigating to the view and changing the add/edit rule item both reset the
 * model and refill it for a dynamic privacy mask rule. Both then raise change notifications for
 * the rule-kind flags so bindings refresh.
 */
using System.Windows;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models;
using Broker.AnalyticsConfig.Rules;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Rules.Unity;

namespace Broker.AnalyticsConfig.ViewModels
{
  internal abstract class UnityBaseViewModel : BaseAddEditViewModel
  {
    public AddEditUnityModel Model { get; } = new AddEditUnityModel();

    /// <summary>
    /// True only for a TavgPolyRule whose RuleType includes the Tavg flag; any other item leaves it
    /// false.
    /// </summary>
    public bool IsTavgPoly => SelectedRuleItem is TavgPolyRule && ((TavgPolyRule)SelectedRuleItem).RuleType.HasFlag(AnalyticRuleType.Tavg);

    public bool IsPelravelAnaPoly => SelectedRuleItem is PelravelPolyRule && ((PelravelPolyRule)SelectedRuleItem).RuleType.HasFlag(AnalyticRuleType.PelravelAna);

    public bool IsPelravelAnaVidPoly => SelectedRuleItem is PelravelPolyRule && ((PelravelPolyRule)SelectedRuleItem).RuleType.HasFlag(AnalyticRuleType.PelravelAnaVid);

    public bool IsDynamicPrivacyMask => SelectedRuleItem is DynamicPrivacyMaskRule;

    public override void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
    {
      base.OnNavigatedTo(navigationContext);

      //Load the rule item into the model.
      LoadConcreteRule();
    }

    public override void Destroy()
    {
      Model.Reset();
      base.Destroy();
    }

    private void RaisePropertiesChanged()
    {
      RaisePropertyChanged(nameof(IsTavgPoly));
      RaisePropertyChanged(nameof(IsPelravelAnaPoly));
      RaisePropertyChanged(nameof(IsPelravelAnaVidPoly));
      RaisePropertyChanged(nameof(IsDynamicPrivacyMask));
    }

    protected override void OnAddEditRuleItemChanged(IRuleItem ruleItem)
    {
      base.OnAddEditRuleItemChanged(ruleItem);
      // Assigned before loading, because LoadConcreteRule reads SelectedRuleItem.
      SelectedRuleItem = ruleItem;
      LoadConcreteRule();
    }

    private void LoadConcreteRule()
    {
      Model.Reset();

      // Only a DynamicPrivacyMaskRule fills the model; any other rule leaves it in its reset
      // state.
      switch (SelectedRuleItem)
      {
        case DynamicPrivacyMaskRule dynamicPrivacyMaskRule:
          Model.UpdateModel(dynamicPrivacyMaskRule);
          break;
      }

      RaisePropertiesChanged();
    }
  }
}
