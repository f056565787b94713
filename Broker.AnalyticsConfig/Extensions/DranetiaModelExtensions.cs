/*
 * Copies the model of a wrong-way zone, line counter or detection zone rule into the matching slot
 * of an AddEditWelneriaModel, using Copy<T> on the rule's model. Each overload returns without
 * change when either the target or the rule fails IsValid, so the slot keeps its previous value.
 */
namespace Broker.AnalyticsConfig.Extensions
{
  using Broker.AnalyticsConfig.Models;
  using Broker.AnalyticsConfig.Models.Welneria;
  using Broker.AnalyticsConfig.Rules.Welneria.Types;
  using Broker.Common.Extensions;

  internal static class DranetiaModelExtensions
  {
    public static void UpdateModel(this AddEditWelneriaModel self,
     WrongWayZone rule)
    {
        if (!self.IsValid() || !rule.IsValid())
        {
          return; 
        }
        self.WrongWayModel = rule.Model.Copy<WrongWayZoneModel>();
    }
    public static void UpdateModel(this AddEditWelneriaModel self,
        ObjectLineCounter rule)
    {
        if (!self.IsValid() || !rule.IsValid())
        {
          return; 
        }
        self.LineCounterModel = rule.Model.Copy<ObjectLineCounterModel>();
    }
    public static void UpdateModel(this AddEditWelneriaModel self,
        DetectionZone rule)
    {
        // Checks the rule before the target, the reverse of the other overloads; the result is the
        // same.
        if (!rule.IsValid() || !self.IsValid())
        {
          return; 
        }
        self.DetectionZoneModel = rule.Model.Copy<DetectionZoneModel>();
    }
  }
}
