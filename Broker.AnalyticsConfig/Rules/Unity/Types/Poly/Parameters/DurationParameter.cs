/*
 * Models an optional TimeSpan parameter whose default is written as an XML Schema duration string.
 */
using System;
using System.Xml;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class DurationParameter : PolyParameter
   {
      public required TimeSpan? Default { get; init; }

      public TimeSpan? Value { get; set; }

      public override string GetDefault()
      {
         // XmlConvert writes ISO 8601 durations, so a missing Default gives the five-second
         // fallback as "PT5S", and 90 seconds would give "PT1M30S".
         return Default.HasValue
            ? XmlConvert.ToString(Default.Value)
            : XmlConvert.ToString(TimeSpan.FromSeconds(5));
      }

      public override object Clone()
      {
         return new DurationParameter
         {
            ParameterType = ParameterType, Default = Default, Value = Value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
