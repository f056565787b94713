/*
 * Declares a read-only view of rules and their items: a rule reports its name, bounds and preset
 * and lists its items, while each item links back to its parent rule and its manager.
 */
namespace Broker.Ui.Interfaces
{
    using System.Collections.Generic;
    using System.Windows;

    using Broker.Ui.Rules;
    using static Broker.Ui.Rules.Types.Primitives;

    internal interface IRule
    {
        string OriginalName { get; }

        Rect MaxBounds { get; }

        string PtzPreset { get; }

        IReadOnlyList<IRuleItem> GetItems();
    }

    internal interface IRuleItem
    {
        IRule ParentRule { get; }

        string AnalyticName { get; }

        string Id { get; }

        bool IsEnabled { get; }

        ClassFilters ObjectType { get; }

        string Name { get; }

        IRuleManager Manager { get; }

        bool IsParameterSupported(string parameter);
    }
}
