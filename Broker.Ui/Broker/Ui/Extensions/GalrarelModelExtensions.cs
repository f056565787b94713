/*
 * Moves the settings of the Galrarel rules between a rule and the add/edit model the screen binds.
 */
using Broker.Common.Extensions;
using Broker.Ui.Models;
using Broker.Ui.Rules.Galrarel;

namespace Broker.Ui.Extensions
{
    /// <summary>
    /// Each rule has an UpdateModel that builds a fresh sub-model from the rule and an UpdateRule
    /// that writes that sub-model's fields back onto the rule. ObjectType on the rule becomes
    /// ClassType on the model and back. Invalid arguments make either method return with nothing
    /// changed.
    /// </summary>
    internal static class GalrarelModelExtensions
    {
        public static void UpdateModel(this AddEditGalrarelModel self, ObjectCrossesRule rule)
        {
            // When IsValid fails for either argument, the current ObjectCrosses is kept as it was.
            if (!self.IsValid() || !rule.IsValid())
                return;

            // Builds a new ObjectCrosses object on each call, replacing the previous one; this is
            // the only rule that carries IsDirectional as well as MinimumObjectCount.
            self.ObjectCrosses = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout, MinimumObjectCount = rule.MinimumObjectCount, IsDirectional = rule.IsDirectional };
        }

        public static void UpdateRule(this ObjectCrossesRule self, AddEditGalrarelModel model)
        {
            // Same guard as UpdateModel: an invalid rule or model leaves the rule untouched.
            if (!self.IsValid() || !model.IsValid())
                return;

            // Reads the sub-model that UpdateModel set, so ObjectCrosses must be present; the
            // lines below write back the same eight fields UpdateModel read, restoring the values
            // it took.
            var m = model.ObjectCrosses;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
            self.MinimumObjectCount = m.MinimumObjectCount;
            self.IsDirectional = m.IsDirectional;
        }

        public static void UpdateModel(this AddEditGalrarelModel self, ObjectEntersRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            // Enters, Leaves and Present carry MinimumObjectCount on top of the six shared fields.
            self.ObjectEnters = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout, MinimumObjectCount = rule.MinimumObjectCount };
        }

        public static void UpdateRule(this ObjectEntersRule self, AddEditGalrarelModel model)
        {
            if (!self.IsValid() || !model.IsValid())
                return;

            // Requires ObjectEnters to be set, as the matching UpdateModel does.
            var m = model.ObjectEnters;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
            self.MinimumObjectCount = m.MinimumObjectCount;
        }

        public static void UpdateModel(this AddEditGalrarelModel self, ObjectLeavesRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            // Same shape as ObjectEnters: the six shared fields plus MinimumObjectCount.
            self.ObjectLeaves = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout, MinimumObjectCount = rule.MinimumObjectCount };
        }

        public static void UpdateRule(this ObjectLeavesRule self, AddEditGalrarelModel model)
        {
            if (!self.IsValid() || !model.IsValid())
                return;

            // Writes back the seven fields that UpdateModel copied for leaving objects.
            var m = model.ObjectLeaves;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
            self.MinimumObjectCount = m.MinimumObjectCount;
        }

        public static void UpdateModel(this AddEditGalrarelModel self, ObjectLoiteringRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            // Loitering carries only the six shared fields: name, enabled flag, class, duration,
            // sensitivity and timeout.
            self.ObjectLoitering = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout };
        }

        public static void UpdateRule(this ObjectLoiteringRule self, AddEditGalrarelModel model)
        {
            if (!self.IsValid() || !model.IsValid())
                return;

            // No count field is copied for loitering, so only the six shared fields return to the
            // rule.
            var m = model.ObjectLoitering;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
        }

        public static void UpdateModel(this AddEditGalrarelModel self, ObjectNotPresentRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            // The only rule with MaximumObjectCount instead of MinimumObjectCount.
            self.ObjectNotPresent = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout, MaximumObjectCount = rule.MaximumObjectCount };
        }

        public static void UpdateRule(this ObjectNotPresentRule self, AddEditGalrarelModel model)
        {
            if (!self.IsValid() || !model.IsValid())
                return;

            var m = model.ObjectNotPresent;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
            // Copied after the six shared fields to complete the reverse of UpdateModel.
            self.MaximumObjectCount = m.MaximumObjectCount;
        }

        public static void UpdateModel(this AddEditGalrarelModel self, ObjectPresentRepeatedRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            // Six shared fields only, as for loitering.
            self.ObjectPresentRepeated = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout };
        }

        public static void UpdateRule(this ObjectPresentRepeatedRule self, AddEditGalrarelModel model)
        {
            if (!self.IsValid() || !model.IsValid())
                return;

            // Reads ObjectPresentRepeated, not ObjectPresent; the two sub-models are separate
            // objects filled by separate UpdateModel calls.
            var m = model.ObjectPresentRepeated;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
        }

        public static void UpdateModel(this AddEditGalrarelModel self, ObjectPresentRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            // Present carries MinimumObjectCount, unlike the repeated variant above.
            self.ObjectPresent = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout, MinimumObjectCount = rule.MinimumObjectCount };
        }

        public static void UpdateRule(this ObjectPresentRule self, AddEditGalrarelModel model)
        {
            if (!self.IsValid() || !model.IsValid())
                return;

            // Reads ObjectPresent and restores its seven fields.
            var m = model.ObjectPresent;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
            self.MinimumObjectCount = m.MinimumObjectCount;
        }

        public static void UpdateModel(this AddEditGalrarelModel self, ObjectStopsRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            // Six shared fields only; no count field is copied for stopping objects.
            self.ObjectStops = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout };
        }

        public static void UpdateRule(this ObjectStopsRule self, AddEditGalrarelModel model)
        {
            if (!self.IsValid() || !model.IsValid())
                return;

            // Requires ObjectStops to be set before the call.
            var m = model.ObjectStops;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
        }

        public static void UpdateModel(this AddEditGalrarelModel self, ProhibitedDirectionRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            // Six shared fields only; no direction value is copied, even for this direction rule.
            self.ProhibitedDirection = new() { Name = rule.Name, IsEnabled = rule.IsEnabled, ClassType = rule.ObjectType, Duration = rule.Duration, Sensitivity = rule.Sensitivity, Timeout = rule.Timeout };
        }

        public static void UpdateRule(this ProhibitedDirectionRule self, AddEditGalrarelModel model)
        {
            if (!self.IsValid() || !model.IsValid())
                return;

            // Reads ProhibitedDirection, filled by the UpdateModel above, and writes its six
            // fields to the rule.
            var m = model.ProhibitedDirection;
            (self.Name, self.IsEnabled, self.ObjectType) = (m.Name, m.IsEnabled, m.ClassType);
            (self.Duration, self.Sensitivity, self.Timeout) = (m.Duration, m.Sensitivity, m.Timeout);
        }
    }
}
