/*
 * Adds an armed flag to the poly rule model. It is read from the rule parser on Load and written
 * back on Save, after the base class handles the name.
 */
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.ViewModels;
using Prism.Mvvm;

namespace Broker.AnalyticsConfig.Models.Unity;

internal abstract class BasePelravelAnaVidPolyModel : BasePolyModel
{
    private bool _isArmed;

    protected BasePelravelAnaVidPolyModel(IRuleItem ruleItem, AddEditUnityViewModel viewModel) : base(ruleItem, viewModel)
    {
    }

    public bool IsArmed
    {
        get => _isArmed;
        set => SetProperty(ref _isArmed, value);
    }

    protected override void Load()
    {
        base.Load();
        if (!IsValid)
            return;

        // A missing armed value loads as false.
        IsArmed = _ruleParser.GetArmed()?.Value ?? false;
    }

    public override void Save()
    {
        base.Save();
        if (!IsValid)
            return;

        // Nothing is written when IsValid is false, so the name and the flag are saved together or
        // not at all.
        _ruleParser.SetArmed(IsArmed);
    }
}
