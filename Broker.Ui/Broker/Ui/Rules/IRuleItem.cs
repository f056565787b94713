/*
 * One analytic entry inside a rule. It links back to its parent rule and to the manager that
 * loads, saves and deletes it, and exposes its identity, enabled state, class filter and
 * capabilities.
 */
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Rules
{
  internal interface IRuleItem
  {
    IRule ParentRule { get; }

    string AnalyticName { get; }

    string Id { get; }

    bool IsEnabled { get; }

    /// <summary>
    /// Can the entire rule containing this item be deleted.
    /// </summary>
    bool CanDeleteRule { get; }

    ClassFilters ClassFilter { get; }

    string Name { get; }

    IRuleManager Manager { get;}

    SupportedCapabilities Capabilities { get; }
  }
}
