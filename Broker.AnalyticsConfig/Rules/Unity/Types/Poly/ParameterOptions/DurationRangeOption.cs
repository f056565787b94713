/*
 * Holds a required minimum and maximum TimeSpan as a parameter option; both are fixed once
 * initialized.
 */
using System;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions
{
   internal class DurationRangeOption : PolyParameterOption
   {
      public required TimeSpan Min { get; init; }

      public required TimeSpan Max { get; init; }
   }
}
