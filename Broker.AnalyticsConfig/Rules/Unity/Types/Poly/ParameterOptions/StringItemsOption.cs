/*
 * Holds a required, read-only list of string choices as a parameter option.
 */
using System.Collections.Generic;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions
{
   internal class StringItemsOption : PolyParameterOption
   {
      public required IReadOnlyList<string> Options { get; init; }

   }
}
