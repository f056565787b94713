/*
 * Models a plain string parameter whose default is reported as the string itself, copied field by
 * field in Clone.
 */
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class StringParameter : PolyParameter
   {
      public required string Default { get; init; }

      public string Value { get; set; }

      public override string GetDefault()
      {
         // Returns Default when it passes IsValid and an empty string otherwise.
         return Default.IsValid() ? Default : string.Empty;
      }

      public override object Clone()
      {
         return new StringParameter
         {
            ParameterType = ParameterType, Default = Default, Value = Value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
