/*
 * Models a parameter whose default and current values are OnvifBeam objects. Both the default text
 * and the clone copy go through the IUtilitiesService resolved from Utilities.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.Common.Extensions;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class BeamParameter : PolyParameter
   {
      public required OnvifBeam Default { get; init; }

      public OnvifBeam Value { get; set; }

      /// <summary>
      /// When Default fails IsValid, the XML of a newly constructed OnvifBeam is returned instead.
      /// </summary>
      public override string GetDefault()
      {
         var svc = Utilities.Resolve<IUtilitiesService>();
         return Default.IsValid() ? svc.ToXml(Default) : svc.ToXml(new OnvifBeam());
      }

      public override object Clone()
      {
         // A valid Value is round-tripped through ToXml and FromXml, so the clone holds the
         // deserialized object rather than this reference; an invalid Value is passed on as it is.
         var value = Value;
         if (value.IsValid())
         {
            var svc = Utilities.Resolve<IUtilitiesService>();
            var src = svc.ToXml(value);
            value = svc.FromXml<OnvifBeam>(src);
         }

         return new BeamParameter
         {
            ParameterType = ParameterType, Default = Default, Value = value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
