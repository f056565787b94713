/*
 * Models a parameter whose default and current values are OnvifPolygon objects. The default is
 * serialized to XML, and Clone copies the value through the resolved IUtilitiesService.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.Common.Extensions;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class PolygonParameter : PolyParameter
   {
      public required OnvifPolygon Default { get; init; }

      public OnvifPolygon Value { get; set; }

      public override string GetDefault()
      {
         var svc = Utilities.Resolve<IUtilitiesService>();
         // When Default fails IsValid, the XML of a newly constructed OnvifPolygon is returned.
         return Default.IsValid() ? svc.ToXml(Default) : svc.ToXml(new OnvifPolygon());
      }

      public override object Clone()
      {
         // A valid Value is round-tripped through ToXml and FromXml, so the clone gets the
         // deserialized polygon instead of this reference; an invalid Value is passed on
         // unchanged.
         var value = Value;
         if (value.IsValid())
         {
            var svc = Utilities.Resolve<IUtilitiesService>();
            var src = svc.ToXml(value);
            value = svc.FromXml<OnvifPolygon>(src);
         }

         return new PolygonParameter
         {
            ParameterType = ParameterType, Default = Default, Value = value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
