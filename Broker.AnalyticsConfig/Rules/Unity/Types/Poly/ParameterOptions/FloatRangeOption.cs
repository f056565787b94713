/*
 * Holds a required float minimum and maximum as a parameter option; both are fixed once
 * initialized.
 */
namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions
{
   internal class FloatRangeOption : PolyParameterOption
   {
      public required float Min { get; init; }

      public required float Max { get; init; }
   }
}
