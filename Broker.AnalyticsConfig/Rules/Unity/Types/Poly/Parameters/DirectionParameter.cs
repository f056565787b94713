/*
 * Models a parameter whose value is an optional SegmentDirection from Const, and reports the
 * default by its enum member name.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Const = Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class DirectionParameter : PolyParameter
   {
      public required Const.SegmentDirection? Default { get; init; }

      public Const.SegmentDirection? Value { get; set; }

      public override string GetDefault()
      {
         // A missing Default falls back to SegmentDirection.Right, which gives "Right"; a set
         // Default gives its own member name through ToString.
         return Default.HasValue ? Default.Value.ToString() : Const.SegmentDirection.Right.ToString();
      }

      public override object Clone()
      {
         return new DirectionParameter
         {
            ParameterType = ParameterType, Default = Default, Value = Value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
