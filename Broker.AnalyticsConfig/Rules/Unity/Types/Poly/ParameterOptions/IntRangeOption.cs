/*
 * Holds a required integer minimum and maximum as a parameter option; both are set only at
 * initialization.
 */
namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions
{
   internal class IntRangeOption : PolyParameterOption
   {
      public required int Min { get; init; }

      public required int Max { get; init; }
   }
}
