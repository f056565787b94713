/*
 * Builds new, unsaved rules of three analytics types from built-in XML templates. Each public
 * factory passes its template to NewRule. NewRule fills in the user's name and a preset suffix,
 * parses the XML into a Config, sets or removes PtzPreset from the firmware's recommendation for
 * the chosen preset, and then constructs the rule type. Each template describes one rule with a
 * 10000 by 10000 frame, a confidence of 0.7 and a single disabled item in a default shape, keyed
 * by a fresh Guid.
 */
using System;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.AnalyticsConfig.Rules.Welneria.Types.Capabilities;
using Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Types.Presets;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Strings = Broker.AnalyticsConfig.Resources.Languages.Strings;

namespace Broker.AnalyticsConfig.Rules.Welneria.Types
{
    internal static class WelneriaRules
    {
        /// <summary>
        /// This localized name is written into each template as the item's friendly name. NewRule
        /// later replaces it with the user's name, if one is given.
        /// </summary>
        private static string NewRuleName { get; } = Strings.NewRuleName;
        /// <summary>
        /// A marker, not the suffix itself: the templates embed this literal in the rule Name, and
        /// NewRule replaces it with the preset suffix or with nothing.
        /// </summary>
        private static string NewRulePresetSuffix { get; } = "NewRulePresetSuffix";

        private static string NewObjectInZoneXml
        {
            get
            {
                // Format items: {0} is the rule name carrying the suffix marker, {1} is the zone's
                // friendly name, and {2} is a new Guid for the zone Id. The four polygon corners
                // cover the full frame declared by XSize and YSize.
                return string.Format(
                    @"   <tt:Rule xmlns:wsa5=""http://www.w3.org/2005/08/addressing"" xmlns:td=""http://www.onvif.org/ver10/device/wsdl"" xmlns:paa=""urn:schemas-dranetia-com:onvif:advanced_analytics:1"" xmlns:plic=""urn:schemas-dranetia-com:onvif:licensing:1"" xmlns:pa=""urn:schemas-dranetia-com:onvif:analytics:1"" xmlns:ta=""http://www.onvif.org/ver20/analytics/wsdl"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:s=""http://www.w3.org/2003/05/soap-envelope"" xmlns:tavg=""http://www.galrarel.com/onvif/ver10/galrarel-types"" xmlns:tm2=""http://www.onvif.org/ver20/media/wsdl"" xmlns:ter=""http://www.onvif.org/ver10/error"" xmlns:tns1=""http://www.onvif.org/ver10/topics"" xmlns:tt=""http://www.onvif.org/ver10/schema"" Name=""{0}"" Type=""paa:ObjectInZone"">
       <tt:Parameters>
           <tt:SimpleItem Name=""XSize"" Value=""10000""/>
           <tt:SimpleItem Name=""YSize"" Value=""10000""/>
           <tt:SimpleItem Name=""MinimumConfidence"" Value=""0.7""/>
           <tt:SimpleItem Name=""PtzPreset"" Value=""0""/>
           <tt:ElementItem Name=""Zones"">
               <paa:ZoneList>
                   <paa:DetectionZone FriendlyName=""{1}"" ObjectType=""person"" Id=""{2}"" Enabled=""0"" Sensitivity=""60"" Severity=""1"">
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
   </tt:Rule>",
                    $"ObjectInZoneRule{NewRulePresetSuffix}",
                    NewRuleName,
                    Guid.NewGuid()
                );
            }
        }

        private static string NewWrongWayZoneXml 
        {
            get
            {
                // Same layout as the zone template, but the item is a quadrilateral covering the
                // full frame. Its direction point sits at the center, 5000,5000, with angle 0.
                return string.Format(
                    @"    <tt:Rule xmlns:wsa5=""http://www.w3.org/2005/08/addressing"" xmlns:td=""http://www.onvif.org/ver10/device/wsdl"" xmlns:paa=""urn:schemas-dranetia-com:onvif:advanced_analytics:1"" xmlns:plic=""urn:schemas-dranetia-com:onvif:licensing:1"" xmlns:pa=""urn:schemas-dranetia-com:onvif:analytics:1"" xmlns:ta=""http://www.onvif.org/ver20/analytics/wsdl"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:s=""http://www.w3.org/2003/05/soap-envelope"" xmlns:tavg=""http://www.galrarel.com/onvif/ver10/galrarel-types"" xmlns:tm2=""http://www.onvif.org/ver20/media/wsdl"" xmlns:ter=""http://www.onvif.org/ver10/error"" xmlns:tns1=""http://www.onvif.org/ver10/topics"" xmlns:tt=""http://www.onvif.org/ver10/schema"" Name=""{0}"" Type=""paa:WrongWayZone"">
        <tt:Parameters>
            <tt:SimpleItem Name=""XSize"" Value=""10000""/>
            <tt:SimpleItem Name=""YSize"" Value=""10000""/>
            <tt:SimpleItem Name=""MinimumConfidence"" Value=""0.7""/>
            <tt:SimpleItem Name=""PtzPreset"" Value=""0""/>
            <tt:ElementItem Name=""Zones"">
            <paa:WrongWayZoneList>
                <paa:WrongWayZone FriendlyName=""{1}"" ObjectType=""person"" Id=""{2}"" Enabled=""0"" Severity=""0"" MinTriggerAngle=""110"">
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
    </tt:Rule>",
                    $"WrongWayZoneRule{NewRulePresetSuffix}",
                    NewRuleName,
                    Guid.NewGuid()
                );
            }
        }

        private static string NewObjectLineCounterXml {
            get
            {
                // The default line runs diagonally from 4000,4000 to 6000,6000 inside the 10000 by
                // 10000 frame. Its event trigger is off, with a maximum count threshold of 1.
                return string.Format(@"    <tt:Rule xmlns:wsa5=""http://www.w3.org/2005/08/addressing"" xmlns:td=""http://www.onvif.org/ver10/device/wsdl"" xmlns:paa=""urn:schemas-dranetia-com:onvif:advanced_analytics:1"" xmlns:plic=""urn:schemas-dranetia-com:onvif:licensing:1"" xmlns:pa=""urn:schemas-dranetia-com:onvif:analytics:1"" xmlns:ta=""http://www.onvif.org/ver20/analytics/wsdl"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:s=""http://www.w3.org/2003/05/soap-envelope"" xmlns:tavg=""http://www.galrarel.com/onvif/ver10/galrarel-types"" xmlns:tm2=""http://www.onvif.org/ver20/media/wsdl"" xmlns:ter=""http://www.onvif.org/ver10/error"" xmlns:tns1=""http://www.onvif.org/ver10/topics"" xmlns:tt=""http://www.onvif.org/ver10/schema"" Name=""{0}"" Type=""paa:ObjectLineCounter"">
        <tt:Parameters>
            <tt:SimpleItem Name=""XSize"" Value=""10000""/>
            <tt:SimpleItem Name=""YSize"" Value=""10000""/>
            <tt:SimpleItem Name=""MinimumConfidence"" Value=""0.7""/>
            <tt:SimpleItem Name=""PtzPreset"" Value=""0""/>
            <tt:ElementItem Name=""Lines"">
                <paa:ObjectLineCounterList>
                    <paa:ObjectLineCounter FriendlyName=""{1}"" ObjectType=""person"" Id=""{2}"" Enabled=""0"" Severity=""1"" Type=""UniDirectional"" LeftLabel=""In"" RightLabel=""Out"">
                        <paa:StartPoint x=""4000"" y=""4000""/>
                        <paa:EndPoint x=""6000"" y=""6000""/>
                        <paa:EventTrigger Enabled=""0"">
                            <paa:MaximumCountThreshold>1</paa:MaximumCountThreshold>
                        </paa:EventTrigger>
                    </paa:ObjectLineCounter>
                </paa:ObjectLineCounterList>
            </tt:ElementItem>
        </tt:Parameters>
    </tt:Rule>",
                    $"ObjectLineCounterRule{NewRulePresetSuffix}",
                    NewRuleName,
                    Guid.NewGuid()
                );
            }
        }

        public static ObjectInZoneRule NewObjectInZoneRule(NewRuleArgs ruleArgs)
        {
            // Each read of the template property creates a new Guid. Passing it as a delegate
            // means NewRule reads it exactly once, so the item gets a single Id.
            return NewRule<ObjectInZoneRule>(ruleArgs, () => NewObjectInZoneXml);
        }

        public static WrongWayZoneRule NewWrongWayZoneRule(NewRuleArgs ruleArgs)
        {
            return NewRule<WrongWayZoneRule>(ruleArgs, () => NewWrongWayZoneXml);
        }

        public static ObjectLineCounterRule NewObjectLineCounterRule(NewRuleArgs ruleArgs)
        {
            return NewRule<ObjectLineCounterRule>(ruleArgs, () => NewObjectLineCounterXml);
        }

        private static T NewRule<T>(NewRuleArgs ruleArgs, Func<string> getRuleXml) where T : IRule
        {
            // Stays default(T) when the XML does not give a valid Config.
            var rule = default(T);
            var ruleXml = getRuleXml();
            if (ruleArgs.RuleName.IsValid())
            {
                // Replaces every occurrence of the localized new-rule name, so the user's name
                // becomes the item's friendly name. Escape turns XML special characters into
                // entities, so A&B is written as A&amp;B and the XML still parses. An invalid name
                // leaves the localized default in place.
                ruleXml = ruleXml.Replace(NewRuleName, System.Security.SecurityElement.Escape(ruleArgs.RuleName));
            }

            var ruleSuffix = string.Empty;
            if (ruleArgs.SelectedPreset.IsValid())
            {
                // Example: a preset with Index 3 gives -3, so the rule Name becomes
                // ObjectInZoneRule-3. With no valid preset the marker is removed and the Name is
                // ObjectInZoneRule.
                ruleSuffix = $"-{ruleArgs.SelectedPreset.Preset.Index}";
            }

            ruleXml = ruleXml.Replace(NewRulePresetSuffix, ruleSuffix);
            var config = ruleXml.DeserializeXml<Config>();
            if (config.IsValid())
            {
                var ruleInfo = new RuleInfo(config);
                // The template's PtzPreset is overwritten with the firmware's recommended value
                // for the chosen preset. When there is none it is removed, so such a rule carries
                // no PtzPreset parameter.
                var recommendedValue = ruleArgs.Firmware.RulePresetValueFromPreset(ruleArgs.SelectedPreset);
                if (recommendedValue.IsValid())
                {
                    ruleInfo.SetSimpleValue("PtzPreset", recommendedValue);
                }
                else
                {
                    ruleInfo.DeleteSimpleValue("PtzPreset");
                }

                var rulesArgs = new CameraRuleArgs(ruleArgs.Onvif, ruleInfo);
                // T needs a public constructor that takes a CameraRuleArgs. Activator finds it
                // only at run time, so a missing constructor fails here rather than at compile
                // time.
                rule = (T)Activator.CreateInstance(typeof(T), rulesArgs);
            }

            return rule;
        }
    }
}
