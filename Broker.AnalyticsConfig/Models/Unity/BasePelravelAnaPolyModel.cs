/*
 * Adds no state to BasePolyModel. Load and Save run the base versions, then read IsValid and
 * discard the result.
 */
using System.Diagnostics.CodeAnalysis;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Models.Unity;

internal abstract class BasePelravelAnaPolyModel : BasePolyModel
{
    protected BasePelravelAnaPolyModel(IRuleItem ruleItem, AddEditUnityViewModel viewModel) : base(ruleItem, viewModel)
    {
    }

    /// <summary>
    /// Load first runs from the BasePolyModel constructor, before any subclass constructor body.
    /// </summary>
    protected override void Load()
    {
        base.Load();
        var _ = IsValid;
    }

    public override void Save()
    {
        base.Save();
        var _ = IsValid;
    }
}
