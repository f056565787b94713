/*
 * Shared base for the rule classes here: it keeps the camera rule arguments, and each subclass
 * fills in the name, coordinate bounds and items from them.
 */
using Rect = System.Windows.Rect;
using Broker.Ui.Rules.Types;

namespace Broker.Ui.Rules.Welneria.Types;

internal abstract class BaseRule : IRule
{
    public BaseRule(CameraRuleArgs args)
    {
        Args = args;
    }

    public CameraRuleArgs Args { get; }
    public abstract string OriginalName { get; protected set; }
    public abstract Rect MaxBounds { get; protected set; }
    /// <summary>
    /// Subclasses set this from the PtzPreset parameter during their own initialisation.
    /// </summary>
    public virtual string PtzPreset { get; protected set; }

    public abstract IReadOnlyList<IRuleItem> GetItems();
}
