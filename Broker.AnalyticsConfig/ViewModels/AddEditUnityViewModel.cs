/*
 * A checked option is matched to the camera's supported rules and held back when its instance
 * limit is reached; otherwise it is built and published as the item to edit. A save request pushes
 * the canvas model and the matching rule model through the item's manager and then reports the
 * outcome by event.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Prism.Regions;
using Const = Broker.AnalyticsConfig.Rules.Types.Const;

namespace Broker.AnalyticsConfig.ViewModels;

/// <summary>
/// Add/edit frame of a Unity camera: offers the supported poly rules, builds a new one when it is
/// checked, and saves the rule being edited (poly rule or dynamic privacy mask) on the camera.
/// </summary>
internal class AddEditUnityViewModel : UnityBaseViewModel
{
    private readonly ILogPipeService<AddEditUnityViewModel> _logger;
    private bool _ruleCapacityReached;

    public AddEditUnityViewModel(ILogPipeService<AddEditUnityViewModel> logger)
    {
        _logger = logger;
    }

    public bool RuleCapacityReached
    {
        get => _ruleCapacityReached;
        set => SetProperty(ref _ruleCapacityReached, value);
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);

        if (!IsEditMode) InitRules();
    }

    /// <summary>
    /// Keeps only Unity rule types whose name matches a supported rule's FQRTN, sorted by localized
    /// title; edit mode skips this list.
    /// </summary>
    private void InitRules()
    {
        NewRuleItems.Clear();
        NewRuleItems.AddRange(Const.AllUnityRules
            .Where(x => _supportedRules.OrEmpty().Any(rule => rule.FQRTN == x.name))
            .Select(x => new NewRuleOption(x.localizedTitle, x.name))
            .OrderBy(x => x.FriendlyName));
    }

    protected override async void OnRuleChecked(NewRuleOption? newRuleOption)
    {
        base.OnRuleChecked(newRuleOption);

        var supportedRule = _supportedRules.OrEmpty().FirstOrDefault(x => x.FQRTN == newRuleOption?.XmlName);
        if (!supportedRule.IsValid()) return;

        SetRuleCapacityReached(supportedRule);
        if (RuleCapacityReached) return;

        var rule = await NewPolyRule(supportedRule);
        if (rule?.GetItems().FirstOrDefault() is { } ruleItem)
            Aggregator.GetEvent<AddEditRuleItemChangedEvent>().Publish(ruleItem);
    }

    /// <summary>
    /// Example: with maxInstances "3" and three items already under that rule type, the flag is
    /// set. An unparsable or missing limit never counts as reached. The event fires only when the
    /// value changes, publishing false to disable Save or null to release it.
    /// </summary>
    private void SetRuleCapacityReached(RuleInfo supportedRule)
    {
        var reached = ushort.TryParse(supportedRule.SupportedRule.maxInstances, out var maxInstances) &&
                      RuleItems.Count(x => x.ParentRule.FQRTN == supportedRule.FQRTN) >= maxInstances;

        if (reached == RuleCapacityReached) return;

        Aggregator.GetEvent<ForceCanSaveEvent>().Publish(reached ? false : null);
        RuleCapacityReached = reached;
    }

    private async Task<IRule?> NewPolyRule(RuleInfo supportedRule)
    {
        // A recently used name is reused; otherwise the name is the rule type's local name plus
        // the current UTC epoch timestamp.
        var name = _recentName.IsValid() ? _recentName : $"{supportedRule.FQRTN.Name}-{DateTime.UtcNow.ToEpochTimestamp()}";
        try
        {
            return await PolyRules.NewPolyRule(_onvif, supportedRule.FQRTN, name);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Threw while creating a new rule");
            return null;
        }
    }

    /// <summary>
    /// Runs the update with adding set in add mode, so a new item joins its rule only after the
    /// camera accepts it. Add mode also publishes AddRuleCompletedEvent before the general
    /// completion event.
    /// </summary>
    protected override async void OnSaveRuleRequest(IRuleItem? ruleItem)
    {
        base.OnSaveRuleRequest(ruleItem);

        if (!ruleItem.IsValid() || !ruleItem.Manager.IsValid()) return;

        // Started before the update and awaited after it, so the time spent in Update counts
        // toward the one-second span.
        var minDelay = new MinDelay(TimeSpan.FromSeconds(1));

        // A dynamic privacy mask saves the view model's mask settings; any other item saves its
        // poly capability's current rule, which may be null.
        ICloneable? model = ruleItem is DynamicPrivacyMaskRule
            ? Model.DynamicPrivacyMask
            : ruleItem.Capabilities.PolyCapability?.CurrentRule;

        var currentModel = IxsarioControlModel.GetCurrentModel(ruleItem.ParentRule.MaxBounds);
        var outcome = await ruleItem.Manager.Update(currentModel, model, !IsEditMode);
        await minDelay.Delay();

        var args = new ActionCompletedArgs(outcome.Success, ruleItem, outcome.Error);
        if (!IsEditMode)
            Aggregator.GetEvent<AddRuleCompletedEvent>().Publish(args);

        Aggregator.GetEvent<SaveRuleRequestCompletedEvent>().Publish(args);
    }
}
