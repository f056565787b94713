/*
 * Adds an enabled flag to the poly rule model. Load reads it from the rule parser, and Save writes
 * it back after the base class has stored the name.
 */
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.ViewModels;
using Prism.Mvvm;

namespace Broker.AnalyticsConfig.Models.Unity;

internal abstract class BaseTavgPolyModel : BasePolyModel
{
    private bool _isEnabled;

    protected BaseTavgPolyModel(IRuleItem ruleItem, AddEditUnityViewModel viewModel) : base(ruleItem, viewModel)
    {
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }

    protected override void Load()
    {
        base.Load();
        if (!IsValid)
            return;

        // A missing enabled value loads as false.
        IsEnabled = _ruleParser.GetEnabled()?.Value ?? false;
    }

    public override void Save()
    {
        base.Save();
        if (!IsValid)
            return;

        // Skipped along with the name when IsValid is false, so neither value is written on its
        // own.
        _ruleParser.SetEnabled(IsEnabled);
    }
}
