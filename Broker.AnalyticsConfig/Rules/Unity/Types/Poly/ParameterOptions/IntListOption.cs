/*
 * Holds a required, read-only list of integer choices as a parameter option.
 */
using System.Collections.Generic;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions
{
   internal class IntListOption : PolyParameterOption
   {
      public required IReadOnlyList<int> Options { get; init; }
   }
}
