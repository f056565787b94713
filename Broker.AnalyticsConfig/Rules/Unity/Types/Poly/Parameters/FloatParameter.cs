/*
 * Models an optional float parameter whose default is written in a culture-independent form.
 */
using System.Globalization;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class FloatParameter : PolyParameter
   {
      public required float? Default { get; init; }

      public float? Value { get; set; }


      public override string GetDefault()
      {
         // InvariantCulture keeps the decimal separator a dot, so 0.25 gives "0.25" under any
         // locale; a missing Default gives "0.5".
         return Default.HasValue ? Default.Value.ToString(CultureInfo.InvariantCulture) : "0.5";
      }

      public override object Clone()
      {
         return new FloatParameter
         {
            ParameterType = ParameterType, Default = Default, Value = Value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
