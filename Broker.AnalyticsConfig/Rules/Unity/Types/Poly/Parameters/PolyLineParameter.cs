/*
 * Models a parameter whose default and current values are OnvifPolyline objects. The default is
 * serialized to XML, and Clone copies the value through the resolved IUtilitiesService.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.Common.Extensions;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class PolyLineParameter : PolyParameter
   {
      public required OnvifPolyline Default { get; init; }

      public OnvifPolyline Value { get; set; }

      public override string GetDefault()
      {
         var svc = Utilities.Resolve<IUtilitiesService>();
         // When Default fails IsValid, the XML of a newly constructed OnvifPolyline is returned.
         return Default.IsValid() ? svc.ToXml(Default) : svc.ToXml(new OnvifPolyline());
      }

      public override object Clone()
      {
         // A valid Value is serialized and read back with FromXml, so the clone holds the
         // deserialized polyline rather than this reference; an invalid Value is passed on as it
         // is.
         var value = Value;
         if (value.IsValid())
         {
            var svc = Utilities.Resolve<IUtilitiesService>();
            var src = svc.ToXml(value);
            value = svc.FromXml<OnvifPolyline>(src);
         }

         return new PolyLineParameter
         {
            ParameterType = ParameterType, Default = Default, Value = value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
