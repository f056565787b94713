using Broker.Common.Extensions;
using Broker.Ui.Models;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Extensions
{
    /// <summary>
    /// The set of extensions used to ease the copying and assigning of models.
    /// </summary>
    internal static class UnityModelExtensions 
    {
        /// <summary>
        /// The extension method to assign the <c>SmartMotion</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, SmartMotionRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.SmartMotion = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectCrosses</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectCrossesRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectCrosses = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectEnters</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectEntersRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectEnters = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectLeaves</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectLeavesRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectLeaves = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectLoitering</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectLoiteringRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectLoitering = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectNotPresent</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectNotPresentRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectNotPresent = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectPresentRepeated</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectPresentRepeatedRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectPresentRepeated = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectPresent</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectPresentRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectPresent = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectStops</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectStopsRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectStops = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ProhibitedDirection</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ProhibitedDirectionRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ProhibitedDirection = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>RadiometricTemperatureChange</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, RadiometricTemperatureChangeRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.RadiometricTemperatureChange = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>RadiometricTemperatureThreshold</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, RadiometricTemperatureThresholdRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.RadiometricTemperatureThreshold = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>CrowdSizeThreshold</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, CrowdSizeThresholdRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.CrowdSizeThreshold = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>CrowdSizeAnomaly</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, CrowdSizeAnomalyRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.CrowdSizeAnomaly = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectsInAreaAutoTrack</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectsInAreaAutoTrackRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectsInAreaAutoTrack = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>CrowdGrowthAnomaly</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, CrowdGrowthAnomalyRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.CrowdGrowthAnomaly = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>DynamicPrivacyMask</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, DynamicPrivacyMaskRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.DynamicPrivacyMask = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>AudioDetector</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, AudioDetectorRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.AudioDetector = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectAbandoned</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectAbandonedRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectAbandoned = rule.Model.Copy();
        }

        /// <summary>
        /// The extension method to assign the <c>ObjectRemoved</c> rule to the model.
        /// </summary>
        /// <param name="self">The model to extend.</param>
        /// <param name="rule">The class to assign.</param>
        public static void UpdateModel(this AddEditUnityModel self, ObjectRemovedRule rule)
        {
            if (!self.IsValid() || !rule.IsValid())
                return;

            self.ObjectRemoved = rule.Model.Copy();
        }
    }
}
