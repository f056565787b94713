/*
 * Copies rule settings into the add/edit models the screens bind to, and back again. The Welneria
 * overloads replace a whole sub-model with the copy of the rule's model. The Dranetia overloads,
 * on the aliased Old rule types, move single fields into an existing sub-model or rule. Each
 * method does nothing when either argument fails IsValid.
 */
using Broker.Common.Extensions;
using Broker.Ui.Models;
using Broker.Ui.Models.Welneria;
using Broker.Ui.Rules.Welneria.Types;
using Old = Broker.Ui.Rules.Dranetia.Types;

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
            
            // Replaces the sub-model with the object Copy returns instead of editing the current
            // one in place.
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

        public static void UpdateModel(this AddEditDranetiaModel self, Old.WrongWayZone rule)
        {
            if (!self.IsValid() || !rule.IsValid())
            {
                return;
            }

            // Writes into the WrongWayModel already on the model, so that sub-model has to exist
            // before this call.
            var model = self.WrongWayModel;
            (model.Name, model.IsEnabled, model.ClassType, model.Severity) = (rule.Name, rule.IsEnabled, rule.ObjectType, rule.Severity);
        }

        public static void UpdateModel(this AddEditDranetiaModel self, Old.ObjectLineCounter rule)
        {
            if (!self.IsValid() || !rule.IsValid())
            {
                return;
            }

            // Besides the shared fields, this copies the line labels and the trigger settings,
            // which requires rule.Trigger to be present.
            var model = self.LineCounterModel;
            (model.Name, model.IsEnabled, model.ClassType, model.Severity) = (rule.Name, rule.IsEnabled, rule.ObjectType, rule.Severity);
            (model.Type, model.LeftLabel, model.RightLabel) = (rule.Type, rule.LeftLabel, rule.RightLabel);
            (model.IsEventEnabled, model.EventMaxCountThreshold, model.EventWindowSeconds) = (rule.Trigger.IsEnabled, rule.Trigger.MaximumCountThreshold, rule.Trigger.EventWindowSeconds);
            // Marks the window as specified only for a non-zero value: 30 seconds sets it true,
            // and 0 sets it false.
            model.EventWindowSecondsSpecified = rule.Trigger.EventWindowSeconds != 0;
        }

        public static void UpdateModel(this AddEditDranetiaModel self, Old.DetectionZone rule)
        {
            if (!self.IsValid() || !rule.IsValid())
            {
                return;
            }

            var model = self.DetectionZoneModel;
            (model.Name, model.IsEnabled, model.ClassType, model.Severity, model.Sensitivity) = (rule.Name, rule.IsEnabled, rule.ObjectType, rule.Severity, rule.Sensitivity);
        }

        public static void UpdateRule(this Old.WrongWayZone self, AddEditDranetiaModel model)
        {
            if (!self.IsValid() || !model.IsValid())
            {
                return;
            }

            // ClassType on the model maps back to ObjectType on the rule.
            var m = model.WrongWayModel;
            (self.Name, self.IsEnabled, self.ObjectType, self.Severity) = (m.Name, m.IsEnabled, m.ClassType, m.Severity);
        }

        public static void UpdateRule(this Old.ObjectLineCounter self, AddEditDranetiaModel model)
        {
            if (!self.IsValid() || !model.IsValid())
            {
                return;
            }

            // The reverse of the line-counter UpdateModel; EventWindowSecondsSpecified is not
            // read, so a zero window is written to the trigger as zero.
            var m = model.LineCounterModel;
            (self.Name, self.IsEnabled, self.ObjectType, self.Severity) = (m.Name, m.IsEnabled, m.ClassType, m.Severity);
            (self.Type, self.LeftLabel, self.RightLabel) = (m.Type, m.LeftLabel, m.RightLabel);
            (self.Trigger.IsEnabled, self.Trigger.MaximumCountThreshold, self.Trigger.EventWindowSeconds) = (m.IsEventEnabled, m.EventMaxCountThreshold, m.EventWindowSeconds);
        }

        public static void UpdateRule(this Old.DetectionZone self, AddEditDranetiaModel model)
        {
            if (!self.IsValid() || !model.IsValid())
            {
                return;
            }

            // Sensitivity is carried both ways for detection zones only, alongside the shared
            // name, enabled, class and severity fields.
            var m = model.DetectionZoneModel;
            (self.Name, self.IsEnabled, self.ObjectType, self.Severity, self.Sensitivity) = (m.Name, m.IsEnabled, m.ClassType, m.Severity, m.Sensitivity);
        }
    }
}
