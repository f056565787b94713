/*
 * Models an optional boolean parameter whose default is reported as the text "1" or "0".
 */
namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class BooleanParameter : PolyParameter
   {
      public required bool? Default { get; init; }

      public bool? Value { get; set; }

      public override string GetDefault()
      {
         // True gives "1"; false and a missing Default both give "0".
         return Default.HasValue ? Default.Value ? "1" : "0" : "0";
      }

      public override object Clone()
      {
         return new BooleanParameter
         {
            ParameterType = ParameterType, Default = Default, Value = Value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
