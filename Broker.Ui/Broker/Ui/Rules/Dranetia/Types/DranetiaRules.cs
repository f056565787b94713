/*
 * Creates new analytics rules of three kinds (object in zone, wrong way zone, object line counter)
 * from XML templates. Each public factory hands NewRule a lambda that yields its template, so the
 * template is built only when NewRule runs. NewRule puts the user's rule name and a preset suffix
 * into the XML, deserializes it into a Config and sets or removes the PtzPreset item for the
 * firmware. It then builds the requested rule type through reflection. The parameter name lists
 * give the top-level items each template carries.
 */
using System;

using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Types.Presets;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;

using static Broker.Ui.Resources.Languages.Strings;

namespace Broker.Ui.Rules.Dranetia.Types
{
	internal static class DranetiaRules
	{
		#region Constants

		/// <summary>
		/// The name of the element holding the preset value.
		/// </summary>
		public const string PtzPresetElemName = "PtzPreset";

		/// <summary>
		/// Localized placeholder used as the zone's FriendlyName in every template. NewRule finds
		/// it by this exact text and swaps in the user's rule name, so the placeholder must not be
		/// changed on its own.
		/// </summary>
		private static readonly string NewRuleName = Broker.Ui.Resources.Languages.Strings.NewRuleName;

		/// <summary>
		/// Marker written straight after the rule kind in the Name attribute, such as
		/// "ObjectInZoneRuleNewRulePresetSuffix". NewRule always replaces it: a selected preset
		/// with index 3 gives "ObjectInZoneRule-3", and no preset gives "ObjectInZoneRule".
		/// </summary>
		private static readonly string NewRulePresetSuffix = "NewRulePresetSuffix";

		/// <summary>
		/// Each read formats a new string with a new Guid as the zone Id, so rules created one
		/// after another get distinct ids. The zone polygon covers the whole 10000 by 10000 space,
		/// and the zone starts disabled. PtzPreset holds 0 until NewRule sets or deletes it.
		/// </summary>
		private static string NewObjectInZoneXml => string.Format(
			"<tt:Rule xmlns:wsa5=\"http://www.w3.org/2005/08/addressing\" xmlns:td=\"http://www.onvif.org/ver10/device/wsdl\" xmlns:paa=\"urn:schemas-dranetia-com:onvif:advanced_analytics:1\" xmlns:plic=\"urn:schemas-dranetia-com:onvif:licensing:1\" xmlns:pa=\"urn:schemas-dranetia-com:onvif:analytics:1\" xmlns:ta=\"http://www.onvif.org/ver20/analytics/wsdl\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:tavg=\"http://www.galrarel.com/onvif/ver10/galrarel-types\" xmlns:tm2=\"http://www.onvif.org/ver20/media/wsdl\" xmlns:ter=\"http://www.onvif.org/ver10/error\" xmlns:tns1=\"http://www.onvif.org/ver10/topics\" xmlns:tt=\"http://www.onvif.org/ver10/schema\" Name=\"{0}\" Type=\"paa:ObjectInZone\">\r\n" +
			"                    <tt:Parameters>\r\n" +
			"                        <tt:SimpleItem Name=\"XSize\" Value=\"10000\"/>\r\n" +
			"                        <tt:SimpleItem Name=\"YSize\" Value=\"10000\"/>\r\n" +
			"                        <tt:SimpleItem Name=\"MinimumConfidence\" Value=\"0.7\"/>\r\n" +
			"                        <tt:SimpleItem Name=\"PtzPreset\" Value=\"0\"/>\r\n" +
			"                        <tt:ElementItem Name=\"Zones\">\r\n" +
			"                            <paa:ZoneList>\r\n" +
			"                                <paa:DetectionZone FriendlyName=\"{1}\" ObjectType=\"person\" Id=\"{2}\" Enabled=\"0\" Sensitivity=\"60\" Severity=\"1\">\r\n" +
			"                                    <tt:Polygon>\r\n" +
			"                                        <tt:Point x=\"0\" y=\"0\"/>\r\n" +
			"                                        <tt:Point x=\"10000\" y=\"0\"/>\r\n" +
			"                                        <tt:Point x=\"10000\" y=\"10000\"/>\r\n" +
			"                                        <tt:Point x=\"0\" y=\"10000\"/>\r\n" +
			"                                    </tt:Polygon>\r\n" +
			"                                </paa:DetectionZone>\r\n" +
			"                            </paa:ZoneList>\r\n" +
			"                        </tt:ElementItem>\r\n" +
			"                    </tt:Parameters>\r\n" +
			"                </tt:Rule>",
			$"ObjectInZoneRule{NewRulePresetSuffix}",
			NewRuleName,
			Guid.NewGuid().ToString());

		/// <summary>
		/// The wrong way zone is a quadrilateral over the whole 10000 by 10000 space, with its
		/// direction point at the centre (5000, 5000) and angle 0. Unlike the other templates, it
		/// has Severity 0 and a MinTriggerAngle of 110. The Id is a fresh Guid on every read.
		/// </summary>
		private static string NewWrongWayZoneXml => string.Format(
			"<tt:Rule xmlns:wsa5=\"http://www.w3.org/2005/08/addressing\" xmlns:td=\"http://www.onvif.org/ver10/device/wsdl\" xmlns:paa=\"urn:schemas-dranetia-com:onvif:advanced_analytics:1\" xmlns:plic=\"urn:schemas-dranetia-com:onvif:licensing:1\" xmlns:pa=\"urn:schemas-dranetia-com:onvif:analytics:1\" xmlns:ta=\"http://www.onvif.org/ver20/analytics/wsdl\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:tavg=\"http://www.galrarel.com/onvif/ver10/galrarel-types\" xmlns:tm2=\"http://www.onvif.org/ver20/media/wsdl\" xmlns:ter=\"http://www.onvif.org/ver10/error\" xmlns:tns1=\"http://www.onvif.org/ver10/topics\" xmlns:tt=\"http://www.onvif.org/ver10/schema\" Name=\"{0}\" Type=\"paa:WrongWayZone\">\r\n" +
			"                    <tt:Parameters>\r\n" +
			"                        <tt:SimpleItem Name=\"XSize\" Value=\"10000\"/>\r\n" +
			"                        <tt:SimpleItem Name=\"YSize\" Value=\"10000\"/>\r\n" +
			"                        <tt:SimpleItem Name=\"MinimumConfidence\" Value=\"0.7\"/>\r\n" +
			"                        <tt:SimpleItem Name=\"PtzPreset\" Value=\"0\"/>\r\n" +
			"                        <tt:ElementItem Name=\"Zones\">\r\n" +
			"                        <paa:WrongWayZoneList>\r\n" +
			"                            <paa:WrongWayZone FriendlyName=\"{1}\" ObjectType=\"person\" Id=\"{2}\" Enabled=\"0\" Severity=\"0\" MinTriggerAngle=\"110\">\r\n" +
			"                                <paa:Quadrilateral>\r\n" +
			"                                    <paa:Point x=\"0\" y=\"0\"/>\r\n" +
			"                                    <paa:Point x=\"10000\" y=\"0\"/>\r\n" +
			"                                    <paa:Point x=\"10000\" y=\"10000\"/>\r\n" +
			"                                    <paa:Point x=\"0\" y=\"10000\"/>\r\n" +
			"                                </paa:Quadrilateral>\r\n" +
			"                                <paa:Direction x=\"5000\" y=\"5000\" Angle=\"0\"/>\r\n" +
			"                            </paa:WrongWayZone>\r\n" +
			"                        </paa:WrongWayZoneList>\r\n" +
			"                        </tt:ElementItem>\r\n" +
			"                    </tt:Parameters>\r\n" +
			"                </tt:Rule>",
			$"WrongWayZoneRule{NewRulePresetSuffix}",
			NewRuleName,
			Guid.NewGuid().ToString());

		/// <summary>
		/// The counting line runs diagonally from (4000, 4000) to (6000, 6000) and is
		/// unidirectional, with In and Out labels. Its event trigger starts disabled, with a
		/// maximum count threshold of 1. Like the other templates, it gets a fresh Guid on every
		/// read.
		/// </summary>
		private static string NewObjectLineCounterXml =>
			string.Format(
				"<tt:Rule xmlns:wsa5=\"http://www.w3.org/2005/08/addressing\" xmlns:td=\"http://www.onvif.org/ver10/device/wsdl\" xmlns:paa=\"urn:schemas-dranetia-com:onvif:advanced_analytics:1\" xmlns:plic=\"urn:schemas-dranetia-com:onvif:licensing:1\" xmlns:pa=\"urn:schemas-dranetia-com:onvif:analytics:1\" xmlns:ta=\"http://www.onvif.org/ver20/analytics/wsdl\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:tavg=\"http://www.galrarel.com/onvif/ver10/galrarel-types\" xmlns:tm2=\"http://www.onvif.org/ver20/media/wsdl\" xmlns:ter=\"http://www.onvif.org/ver10/error\" xmlns:tns1=\"http://www.onvif.org/ver10/topics\" xmlns:tt=\"http://www.onvif.org/ver10/schema\" Name=\"{0}\" Type=\"paa:ObjectLineCounter\">\r\n" +
				"                    <tt:Parameters>\r\n" +
				"                        <tt:SimpleItem Name=\"XSize\" Value=\"10000\"/>\r\n" +
				"                        <tt:SimpleItem Name=\"YSize\" Value=\"10000\"/>\r\n" +
				"                        <tt:SimpleItem Name=\"MinimumConfidence\" Value=\"0.7\"/>\r\n" +
				"                        <tt:SimpleItem Name=\"PtzPreset\" Value=\"0\"/>\r\n" +
				"                        <tt:ElementItem Name=\"Lines\">\r\n" +
				"                            <paa:ObjectLineCounterList>\r\n" +
				"                                <paa:ObjectLineCounter FriendlyName=\"{1}\" ObjectType=\"person\" Id=\"{2}\" Enabled=\"0\" Severity=\"1\" Type=\"UniDirectional\" LeftLabel=\"In\" RightLabel=\"Out\">\r\n" +
				"                                    <paa:StartPoint x=\"4000\" y=\"4000\"/>\r\n" +
				"                                    <paa:EndPoint x=\"6000\" y=\"6000\"/>\r\n" +
				"                                    <paa:EventTrigger Enabled=\"0\">\r\n" +
				"                                        <paa:MaximumCountThreshold>1</paa:MaximumCountThreshold>\r\n" +
				"                                    </paa:EventTrigger>\r\n" +
				"                                </paa:ObjectLineCounter>\r\n" +
				"                            </paa:ObjectLineCounterList>\r\n" +
				"                        </tt:ElementItem>\r\n" +
				"                    </tt:Parameters>\r\n" +
				"                </tt:Rule>",
				$"ObjectLineCounterRule{NewRulePresetSuffix}",
				NewRuleName,
				Guid.NewGuid().ToString());

		/// <summary>
		/// These names match the SimpleItem and ElementItem names in the matching template. If a
		/// template's items change, its list must change with it.
		/// </summary>
		public static readonly System.Collections.Generic.IEnumerable<string> ObjectInZoneParameters = new[] { "XSize", "YSize", "MinimumConfidence", "PtzPreset", "Zones" };
		public static readonly System.Collections.Generic.IEnumerable<string> WrongWayZoneParameters = new[] { "XSize", "YSize", "MinimumConfidence", "PtzPreset", "Zones" };
		/// <summary>
		/// The line counter's list ends in "Lines" rather than "Zones", because its element item
		/// has that name in its template.
		/// </summary>
		public static readonly System.Collections.Generic.IEnumerable<string> ObjectLineCounterParameters = new[] { "XSize", "YSize", "MinimumConfidence", "PtzPreset", "Lines" };

		#endregion

		#region Methods

		/// <summary>
		/// The template is passed as a lambda rather than a string. It is then read once per call
		/// inside NewRule, and each new rule gets its own Guid.
		/// </summary>
		public static ObjectInZoneRule NewObjectInZoneRule(NewRuleArgs ruleArgs) => NewRule<ObjectInZoneRule>(ruleArgs, () => NewObjectInZoneXml);

		public static WrongWayZoneRule NewWrongWayZoneRule(NewRuleArgs ruleArgs) => NewRule<WrongWayZoneRule>(ruleArgs, () => NewWrongWayZoneXml);

		public static ObjectLineCounterRule NewObjectLineCounterRule(NewRuleArgs ruleArgs) => NewRule<ObjectLineCounterRule>(ruleArgs, () => NewObjectLineCounterXml);

		/// <summary>
		/// Returns default(T) when the deserialized Config is not valid, so callers must handle
		/// that result. T needs a public constructor that takes a CameraBrandArgs. If it lacks one,
		/// Activator throws at runtime, which the IRule constraint cannot catch at compile time.
		/// </summary>
		private static T NewRule<T>(NewRuleArgs ruleArgs, Func<string> getRuleXml) where T : IRule
		{
			var newRule = default(T);
			var xml = getRuleXml();

			if (ruleArgs.RuleName.IsValid())
			{
				// The user's name goes into an XML attribute, so it is escaped first: a name such
				// as A&B becomes A&amp;B, and the XML still parses. If the name is not valid, the
				// localized placeholder stays as the FriendlyName.
				xml = xml.Replace(NewRuleName, System.Security.SecurityElement.Escape(ruleArgs.RuleName));
			}

			var presetSuffix = string.Empty;
			if (ruleArgs.SelectedPreset.IsValid())
			{
				presetSuffix = $"-{ruleArgs.SelectedPreset.Preset.Index}";
			}
			// This runs even with no preset selected, so the marker text is always removed from
			// the Name attribute.
			xml = xml.Replace(NewRulePresetSuffix, presetSuffix);

			var ruleConfig = xml.DeserializeXml<Config>();
			if (ruleConfig.IsValid())
			{
				// Everything after this point works on the RuleInfo wrapper, not on the raw XML.
				var ruleInfo = new RuleInfo(ruleConfig);

				// Add a ptz preset value for the selected camera brand if we need it
				var presetValue = ruleArgs.Firmware.RulePresetValueFromPreset(ruleArgs.SelectedPreset);
				// Each template carries PtzPreset with value 0. When the firmware gives no usable
				// value for the selected preset, that item is removed rather than left at 0.
				if (presetValue.IsValid())
				{
					ruleInfo.SetSimpleValue(PtzPresetElemName, presetValue);
				}
				else
				{
					ruleInfo.DeleteSimpleValue(PtzPresetElemName);
				}

				// The Onvif value from the arguments travels with the finished RuleInfo into the
				// rule's constructor.
				var args = new CameraBrandArgs(ruleArgs.Onvif, ruleInfo);

				// The cast is safe only because typeof(T) is the type being created. The
				// constructor is chosen by matching the CameraBrandArgs argument.
				newRule = (T)Activator.CreateInstance(typeof(T), args);
			}

			return newRule;
		}

		#endregion
	}
}
