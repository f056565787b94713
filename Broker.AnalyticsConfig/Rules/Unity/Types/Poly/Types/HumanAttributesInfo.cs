using System.Collections.Generic;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;

/// <summary>
/// The item names of a HumanAttributes option or value: protective equipment and carried objects
/// to include or exclude, and the match selector.
/// </summary>
internal class HumanAttributesInfo
{
    public required IReadOnlyList<string> PpeIncludeItems { get; init; }

    public required IReadOnlyList<string> PpeExcludeItems { get; init; }

    public required IReadOnlyList<string> CarryingIncludeItems { get; init; }

    public required IReadOnlyList<string> CarryingExcludeItems { get; init; }

    public required IReadOnlyList<string> SelectorItems { get; init; }
}
