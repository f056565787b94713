/*
 * Models an optional integer parameter whose default is written in a culture-independent form.
 */
using System.Globalization;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class IntParameter : PolyParameter
   {
      public required int? Default { get; init; }

      public int? Value { get; set; }

      public override string GetDefault()
      {
         // A missing Default gives "5"; InvariantCulture keeps the digits and minus sign the same
         // on every locale.
         return Default.HasValue ? Default.Value.ToString(CultureInfo.InvariantCulture) : "5";
      }

      public override object Clone()
      {
         return new IntParameter
         {
            ParameterType = ParameterType, Default = Default, Value = Value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
