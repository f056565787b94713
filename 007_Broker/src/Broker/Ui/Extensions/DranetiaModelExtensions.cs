using Broker.Common.Extensions;
using Broker.Ui.Models;
using Broker.Ui.Models.Welneria;
using Broker.Ui.Rules.Welneria.Types;

namespace Broker.Ui.Extensions
{
    internal static class DranetiaModelExtensions
    {
        public static void UpdateModel(this AddEditWelneriaModel self, WrongWayZone rule)
        {
            if (!self.IsValid() || !rule.IsValid())
            {
                return;
            }
            
            self.WrongWayModel = rule.Model.Copy<WrongWayZoneModel>();
        }
        
        public static void UpdateModel(this AddEditWelneriaModel self, ObjectLineCounter rule)
        {
            if (!self.IsValid() || !rule.IsValid())
            {
                return;
            }
            
            self.LineCounterModel = rule.Model.Copy<ObjectLineCounterModel>();
        }
        
        public static void UpdateModel(this AddEditWelneriaModel self, DetectionZone rule)
        {
            if (!rule.IsValid() || !self.IsValid())
            {
                return;
            }

            self.DetectionZoneModel = rule.Model.Copy<DetectionZoneModel>();
        }
    }
}
