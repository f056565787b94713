/*
 * Creates the Unity rules the user adds. A new rule starts as an empty configuration of the rule's
 * type, in the vendor namespace (unityNs) or in the analytics namespace otherwise, named after the
 * recent name or the default one; its parameters are written when the rule is first saved.
 */
using System.Windows;
using System.Xml;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Welneria.Types;

namespace Broker.Ui.Rules.Unity
{
    /// <summary>
    /// Each method creates a rule of one type through the same NewRule steps; only the rule type
    /// name differs.
    /// </summary>
    internal static class UnityRules
    {
        /// <summary>
        /// Rules created without a namespace choice always use RuleTypes[0].
        /// </summary>
        public static AudioDetectorRule NewAudioDetectorRule(NewRuleArgs args) => NewRule<AudioDetectorRule>(args, AudioDetectorRule.RuleTypes[0]);

        /// <summary>
        /// With unityNs true, ObjectPresentRule gets ObjectPresent, and with false it gets
        /// ObjectsInZone; the other methods taking unityNs choose the same way.
        /// </summary>
        public static ObjectPresentRule NewObjectPresentRule(NewRuleArgs args, bool unityNs) => NewRule<ObjectPresentRule>(args, Pick(ObjectPresentRule.RuleTypes, unityNs));

        public static ObjectPresentRepeatedRule NewObjectPresentRepeatedRule(NewRuleArgs args, bool unityNs) => NewRule<ObjectPresentRepeatedRule>(args, Pick(ObjectPresentRepeatedRule.RuleTypes, unityNs));

        public static ObjectNotPresentRule NewObjectNotPresentRule(NewRuleArgs args, bool unityNs) => NewRule<ObjectNotPresentRule>(args, Pick(ObjectNotPresentRule.RuleTypes, unityNs));

        public static ObjectLoiteringRule NewObjectLoiteringRule(NewRuleArgs args, bool unityNs) => NewRule<ObjectLoiteringRule>(args, Pick(ObjectLoiteringRule.RuleTypes, unityNs));

        public static ObjectCrossesRule NewObjectCrossesRule(NewRuleArgs args, bool unityNs) => NewRule<ObjectCrossesRule>(args, Pick(ObjectCrossesRule.RuleTypes, unityNs));

        public static ObjectEntersRule NewObjectEntersRule(NewRuleArgs args, bool unityNs) => NewRule<ObjectEntersRule>(args, Pick(ObjectEntersRule.RuleTypes, unityNs));

        public static ObjectLeavesRule NewObjectLeavesRule(NewRuleArgs args, bool unityNs) => NewRule<ObjectLeavesRule>(args, Pick(ObjectLeavesRule.RuleTypes, unityNs));

        public static ObjectStopsRule NewObjectStopsRule(NewRuleArgs args, bool unityNs) => NewRule<ObjectStopsRule>(args, Pick(ObjectStopsRule.RuleTypes, unityNs));

        public static ProhibitedDirectionRule NewProhibitedDirectionRule(NewRuleArgs args, bool unityNs) => NewRule<ProhibitedDirectionRule>(args, Pick(ProhibitedDirectionRule.RuleTypes, unityNs));

        public static CrowdSizeAnomalyRule NewCrowdSizeAnomalyRule(NewRuleArgs args) => NewRule<CrowdSizeAnomalyRule>(args, CrowdSizeAnomalyRule.RuleTypes[0]);

        public static CrowdGrowthAnomalyRule NewCrowdGrowthAnomalyRule(NewRuleArgs args) => NewRule<CrowdGrowthAnomalyRule>(args, CrowdGrowthAnomalyRule.RuleTypes[0]);

        public static CrowdSizeThresholdRule NewCrowdSizeThresholdRule(NewRuleArgs args) => NewRule<CrowdSizeThresholdRule>(args, CrowdSizeThresholdRule.RuleTypes[0]);

        public static RadiometricTemperatureThresholdRule NewRadiometricTemperatureThresholdRule(NewRuleArgs args) => NewRule<RadiometricTemperatureThresholdRule>(args, RadiometricTemperatureThresholdRule.RuleTypes[0]);

        public static RadiometricTemperatureChangeRule NewRadiometricTemperatureChangeRule(NewRuleArgs args) => NewRule<RadiometricTemperatureChangeRule>(args, RadiometricTemperatureChangeRule.RuleTypes[0]);

        public static ObjectsInAreaAutoTrackRule NewObjectsInAreaAutoTrackRule(NewRuleArgs args) => NewRule<ObjectsInAreaAutoTrackRule>(args, ObjectsInAreaAutoTrackRule.RuleTypes[0]);

        public static ObjectAbandonedRule NewObjectAbandonedRule(NewRuleArgs args) => NewRule<ObjectAbandonedRule>(args, ObjectAbandonedRule.RuleTypes[0]);

        public static ObjectRemovedRule NewObjectRemovedRule(NewRuleArgs args) => NewRule<ObjectRemovedRule>(args, ObjectRemovedRule.RuleTypes[0]);

        // The first type of a rule is its vendor one, the next its analytics one.
        private static XmlQualifiedName Pick(XmlQualifiedName[] ruleTypes, bool unityNs) => unityNs || ruleTypes.Length < 2 ? ruleTypes[0] : ruleTypes[1];

        /// <summary>
        /// T needs a public constructor taking CameraRuleArgs, which Activator.CreateInstance finds
        /// at run time. That constructor reads its settings from the fresh RuleInfo, whose
        /// parameter list is empty apart from an optional preset.
        /// </summary>
        private static T NewRule<T>(NewRuleArgs ruleArgs, XmlQualifiedName ruleType) where T : IRule
        {
            // The name falls back to the localized default when RuleArgs.RuleName is not valid,
            // and the parameter list starts empty.
            var config = new Config
            {
                Name = ruleArgs.RuleName.IsValid() ? ruleArgs.RuleName : Strings.NewRuleName,
                Type = ruleType,
                Parameters = new ItemList()
            };

            var ruleInfo = new RuleInfo(config);
            // The firmware turns the selected preset into the rule's preset value; only a valid
            // result is stored, as a simple value under the PTZ preset element name.
            var ptzPreset = ruleArgs.Firmware.RulePresetValueFromPreset(ruleArgs.SelectedPreset);
            if (ptzPreset.IsValid())
                ruleInfo.SetSimpleValue(WelneriaRules.PtzPresetElemName, ptzPreset);

            // Rule geometry is scaled to the video source, as for the rules read from the camera.
            Rect bounds = TskExtensions.RunSync(ruleArgs.Onvif.GetUnityVideoSourceConfigurationBounds);
            // The bounds come from a blocking RunSync call, so creating a rule waits on the
            // camera; the rule copies them as MaxBounds and rescales its zones with them for the
            // overlays.
            var args = new CameraRuleArgs(ruleArgs.Onvif, ruleInfo, bounds);
            // The cast back to T succeeds because the instance is created from typeof(T).
            return (T)Activator.CreateInstance(typeof(T), args);
        }
    }
}
