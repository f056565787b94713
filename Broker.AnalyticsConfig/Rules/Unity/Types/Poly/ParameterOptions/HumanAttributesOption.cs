/*
 * Groups five required, read-only lists of AttributeItem entries into one parameter option. There
 * are include and exclude lists for PPE, include and exclude lists for carried items, and a
 * selector list, and all of them are set only at initialization.
 */
using System.Collections.Generic;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions
{
   internal class HumanAttributesOption : PolyParameterOption
   {
      public required IReadOnlyList<AttributeItem> PpeIncludeItems { get; init; }

      public required IReadOnlyList<AttributeItem> PpeExcludeItems { get; init; }

      public required IReadOnlyList<AttributeItem> CarryingIncludeItems { get; init; }

      public required IReadOnlyList<AttributeItem> CarryingExcludeItems { get; init; }

      public required IReadOnlyList<AttributeItem> SelectorItems { get; init; }
   }
}
