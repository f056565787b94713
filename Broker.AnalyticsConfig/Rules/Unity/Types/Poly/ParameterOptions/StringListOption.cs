/*
 * Carries a required, read-only list of strings as a parameter option, shaped the same as
 * StringItemsOption.
 */
using System.Collections.Generic;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions
{
   internal class StringListOption : PolyParameterOption
   {
      public required IReadOnlyList<string> Options { get; init; }
   }
}
