/*
 * Creates new analytics rules from built-in XML templates. Each template describes a single
 * disabled item in a 10000 by 10000 coordinate space. NewRule fills in the user's rule name and
 * the preset suffix, deserializes the XML into a rule configuration, sets or removes the PtzPreset
 * parameter according to the firmware's mapping of the chosen preset, and builds the requested
 * rule type around it. The zone and line classes in this folder then read that configuration as
 * they would read one loaded from a camera.
 */
using System;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Extensions;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Types.Presets;
using Broker.Ui.Types;

namespace Broker.Ui.Rules.Welneria.Types
{
    internal static class WelneriaRules
    {
        /// <summary>
        /// Name of the simple parameter that holds the PTZ preset value.
        /// </summary>
        public static string PtzPresetElemName { get; } = @"PtzPreset";

        /// <summary>
        /// The localized placeholder name in the templates. NewRule replaces it with the user's
        /// rule name when one is given.
        /// </summary>
        private static string NewRuleName { get; } = Strings.NewRuleName;
        /// <summary>
        /// nameof turns this into the literal text NewRulePresetSuffix, which the templates add to
        /// the rule name. For example, ObjectInZoneRule plus that text becomes ObjectInZoneRule-3
        /// when preset index 3 is selected, or ObjectInZoneRule when no preset is selected.
        /// </summary>
        private static string NewRulePresetSuffix { get; } = nameof(NewRulePresetSuffix);

        /// <summary>
        /// Because this is an expression-bodied property, every read builds the string again and
        /// gets a fresh Guid for the zone Id. The default polygon covers the whole 10000 by 10000
        /// frame.
        /// </summary>
        private static string NewObjectInZoneXml => $@"   <tt:Rule xmlns:wsa5=""http://www.w3.org/2005/08/addressing"" xmlns:td=""http://www.onvif.org/ver10/device/wsdl"" xmlns:paa=""urn:schemas-dranetia-com:onvif:advanced_analytics:1"" xmlns:plic=""urn:schemas-dranetia-com:onvif:licensing:1"" xmlns:pa=""urn:schemas-dranetia-com:onvif:analytics:1"" xmlns:ta=""http://www.onvif.org/ver20/analytics/wsdl"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:s=""http://www.w3.org/2003/05/soap-envelope"" xmlns:tavg=""http://www.galrarel.com/onvif/ver10/galrarel-types"" xmlns:tm2=""http://www.onvif.org/ver20/media/wsdl"" xmlns:ter=""http://www.onvif.org/ver10/error"" xmlns:tns1=""http://www.onvif.org/ver10/topics"" xmlns:tt=""http://www.onvif.org/ver10/schema"" Name=""{"ObjectInZoneRule" + NewRulePresetSuffix}"" Type=""paa:ObjectInZone"">
       <tt:Parameters>
           <tt:SimpleItem Name=""XSize"" Value=""10000""/>
           <tt:SimpleItem Name=""YSize"" Value=""10000""/>
           <tt:SimpleItem Name=""MinimumConfidence"" Value=""0.7""/>
           <tt:SimpleItem Name=""PtzPreset"" Value=""0""/>
           <tt:ElementItem Name=""Zones"">
               <paa:ZoneList>
                   <paa:DetectionZone FriendlyName=""{NewRuleName}"" ObjectType=""person"" Id=""{Guid.NewGuid().ToString()}"" Enabled=""0"" Sensitivity=""60"" Severity=""1"">
                       <tt:Polygon>
                           <tt:Point x=""0"" y=""0""/>
                           <tt:Point x=""10000"" y=""0""/>
                           <tt:Point x=""10000"" y=""10000""/>
                           <tt:Point x=""0"" y=""10000""/>
                       </tt:Polygon>
                   </paa:DetectionZone>
               </paa:ZoneList>
           </tt:ElementItem>
       </tt:Parameters>
   </tt:Rule>";


        /// <summary>
        /// Template for a wrong-way zone: one disabled zone covering the full frame, with a
        /// direction point at the centre and a MinTriggerAngle of 110. A fresh Guid Id is generated
        /// on every read.
        /// </summary>
        private static string NewWrongWayZoneXml => $@"    <tt:Rule xmlns:wsa5=""http://www.w3.org/2005/08/addressing"" xmlns:td=""http://www.onvif.org/ver10/device/wsdl"" xmlns:paa=""urn:schemas-dranetia-com:onvif:advanced_analytics:1"" xmlns:plic=""urn:schemas-dranetia-com:onvif:licensing:1"" xmlns:pa=""urn:schemas-dranetia-com:onvif:analytics:1"" xmlns:ta=""http://www.onvif.org/ver20/analytics/wsdl"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:s=""http://www.w3.org/2003/05/soap-envelope"" xmlns:tavg=""http://www.galrarel.com/onvif/ver10/galrarel-types"" xmlns:tm2=""http://www.onvif.org/ver20/media/wsdl"" xmlns:ter=""http://www.onvif.org/ver10/error"" xmlns:tns1=""http://www.onvif.org/ver10/topics"" xmlns:tt=""http://www.onvif.org/ver10/schema"" Name=""{"WrongWayZoneRule" + NewRulePresetSuffix}"" Type=""paa:WrongWayZone"">
        <tt:Parameters>
            <tt:SimpleItem Name=""XSize"" Value=""10000""/>
            <tt:SimpleItem Name=""YSize"" Value=""10000""/>
            <tt:SimpleItem Name=""MinimumConfidence"" Value=""0.7""/>
            <tt:SimpleItem Name=""PtzPreset"" Value=""0""/>
            <tt:ElementItem Name=""Zones"">
            <paa:WrongWayZoneList>
                <paa:WrongWayZone FriendlyName=""{NewRuleName}"" ObjectType=""person"" Id=""{Guid.NewGuid().ToString()}"" Enabled=""0"" Severity=""0"" MinTriggerAngle=""110"">
                    <paa:Quadrilateral>
                        <paa:Point x=""0"" y=""0""/>
                        <paa:Point x=""10000"" y=""0""/>
                        <paa:Point x=""10000"" y=""10000""/>
                        <paa:Point x=""0"" y=""10000""/>
                    </paa:Quadrilateral>
                    <paa:Direction x=""5000"" y=""5000"" Angle=""0""/>
                </paa:WrongWayZone>
            </paa:WrongWayZoneList>
            </tt:ElementItem>
        </tt:Parameters>
    </tt:Rule>";

        /// <summary>
        /// Template for a counting line: one disabled unidirectional line from 4000,4000 to
        /// 6000,6000 with In and Out labels and a disabled event trigger. A fresh Guid Id is
        /// generated on every read.
        /// </summary>
        private static string NewObjectLineCounterXml => $@"    <tt:Rule xmlns:wsa5=""http://www.w3.org/2005/08/addressing"" xmlns:td=""http://www.onvif.org/ver10/device/wsdl"" xmlns:paa=""urn:schemas-dranetia-com:onvif:advanced_analytics:1"" xmlns:plic=""urn:schemas-dranetia-com:onvif:licensing:1"" xmlns:pa=""urn:schemas-dranetia-com:onvif:analytics:1"" xmlns:ta=""http://www.onvif.org/ver20/analytics/wsdl"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:s=""http://www.w3.org/2003/05/soap-envelope"" xmlns:tavg=""http://www.galrarel.com/onvif/ver10/galrarel-types"" xmlns:tm2=""http://www.onvif.org/ver20/media/wsdl"" xmlns:ter=""http://www.onvif.org/ver10/error"" xmlns:tns1=""http://www.onvif.org/ver10/topics"" xmlns:tt=""http://www.onvif.org/ver10/schema"" Name=""{"ObjectLineCounterRule" + NewRulePresetSuffix}"" Type=""paa:ObjectLineCounter"">
        <tt:Parameters>
            <tt:SimpleItem Name=""XSize"" Value=""10000""/>
            <tt:SimpleItem Name=""YSize"" Value=""10000""/>
            <tt:SimpleItem Name=""MinimumConfidence"" Value=""0.7""/>
            <tt:SimpleItem Name=""PtzPreset"" Value=""0""/>
            <tt:ElementItem Name=""Lines"">
                <paa:ObjectLineCounterList>
                    <paa:ObjectLineCounter FriendlyName=""{NewRuleName}"" ObjectType=""person"" Id=""{Guid.NewGuid().ToString()}"" Enabled=""0"" Severity=""1"" Type=""UniDirectional"" LeftLabel=""In"" RightLabel=""Out"">
                        <paa:StartPoint x=""4000"" y=""4000""/>
                        <paa:EndPoint x=""6000"" y=""6000""/>
                        <paa:EventTrigger Enabled=""0"">
                            <paa:MaximumCountThreshold>1</paa:MaximumCountThreshold>
                        </paa:EventTrigger>
                    </paa:ObjectLineCounter>
                </paa:ObjectLineCounterList>
            </tt:ElementItem>
        </tt:Parameters>
    </tt:Rule>";

        /// <summary>
        /// The template is passed as a delegate, so it is built, with its new Id, only when NewRule
        /// asks for it.
        /// </summary>
        public static ObjectInZoneRule NewObjectInZoneRule(NewRuleArgs ruleArgs) =>
            NewRule<ObjectInZoneRule>(ruleArgs, () => NewObjectInZoneXml);

        public static WrongWayZoneRule NewWrongWayZoneRule(NewRuleArgs ruleArgs) =>
            NewRule<WrongWayZoneRule>(ruleArgs, () => NewWrongWayZoneXml);

        public static ObjectLineCounterRule NewObjectLineCounterRule(NewRuleArgs ruleArgs)
            => NewRule<ObjectLineCounterRule>(ruleArgs, () => NewObjectLineCounterXml);

        /// <summary>
        /// Returns default(T), which is null for these rule classes, when the filled-in XML does
        /// not deserialize into a valid configuration. T needs a constructor that takes a
        /// CameraRuleArgs, because Activator looks for one with that argument.
        /// </summary>
        private static T NewRule<T>(NewRuleArgs ruleArgs, Func<string> getRuleXml) where T : IRule
        {
            var newRule = default(T);

            var ruleXml = getRuleXml();
            if (ruleArgs.RuleName.IsValid())
            {
                // The user's name is escaped first so that characters such as & or a quote mark
                // keep the attribute valid XML. For example, A&B is inserted as A&amp;B.
                ruleXml = ruleXml.Replace(NewRuleName, System.Security.SecurityElement.Escape(ruleArgs.RuleName));
            }

            var presetSuffix = string.Empty;
            if (ruleArgs.SelectedPreset.IsValid())
            {
                presetSuffix = $@"-{ruleArgs.SelectedPreset.Preset.Index}";
            }

            // Always replaced, even when the suffix is empty, so the placeholder text never
            // reaches the device.
            ruleXml = ruleXml.Replace(NewRulePresetSuffix, presetSuffix);

            var config = ruleXml.DeserializeXml<Config>();
            if (config.IsValid())
            {
                var ruleInfo = new RuleInfo(config);
                // When the firmware gives no usable preset value, the template's default PtzPreset
                // is deleted instead of being kept.
                var ptzPreset = ruleArgs.Firmware.RulePresetValueFromPreset(ruleArgs.SelectedPreset);
                if (ptzPreset.IsValid())
                {
                    ruleInfo.SetSimpleValue(PtzPresetElemName, ptzPreset);
                }
                else
                {
                    ruleInfo.DeleteSimpleValue(PtzPresetElemName);
                }

                // The last argument is left as its default value.
                var args = new CameraRuleArgs(ruleArgs.Onvif, ruleInfo, default);
                newRule = (T)Activator.CreateInstance(typeof(T), args);
            }

            return newRule;
        }
    }
}
