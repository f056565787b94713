/*
 * Creates the Galrarel rules the user adds: a rule of the tavg type with its parameters at their
 * defaults and, for the video source's bounds, a region (a beam for ObjectCrosses) to start from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules.Galrarel.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using Broker.Ui.Types;

namespace Broker.Ui.Rules.Galrarel.Types
{
    /// <summary>
    /// Defines each rule type's parameter names and builds new rules from generated rule XML.
    /// </summary>
    internal static class GalrarelRules
    {
        /// <summary>
        /// Simple item name under which a PTZ preset value is stored on a new rule.
        /// </summary>
        public const string PtzPresetElemName = "PtzPreset";

        /// <summary>
        /// Parameters that every rule type carries; the lists below extend them.
        /// </summary>
        private static readonly string[] Common = { "Enabled", "ObjectType", "Duration", "Sensitivity", "Timeout" };

        /// <summary>
        /// ToArray builds each list once. The lists serve both as the items of a new rule and as
        /// each rule's AllRuleParameters for trimming.
        /// </summary>
        public static readonly IEnumerable<string> ObjectCrossesParameters = Common.Concat(new[] { "MinimumObjectCount", "Beam" }).ToArray();
        public static readonly IEnumerable<string> ObjectEntersParameters = Common.Concat(new[] { "MinimumObjectCount", "Roi" }).ToArray();
        /// <summary>
        /// These aliases share the same array instance as the list they are assigned from.
        /// </summary>
        public static readonly IEnumerable<string> ObjectLeavesParameters = ObjectEntersParameters;
        public static readonly IEnumerable<string> ObjectPresentParameters = ObjectEntersParameters;
        public static readonly IEnumerable<string> ObjectNotPresentParameters = Common.Concat(new[] { "MaximumObjectCount", "Roi" }).ToArray();
        public static readonly IEnumerable<string> ObjectLoiteringParameters = Common.Concat(new[] { "Roi" }).ToArray();
        public static readonly IEnumerable<string> ObjectPresentRepeatedParameters = ObjectLoiteringParameters;
        public static readonly IEnumerable<string> ObjectStopsParameters = ObjectLoiteringParameters;
        public static readonly IEnumerable<string> ProhibitedDirectionParameters = ObjectLoiteringParameters;

        /// <summary>
        /// Values written for new simple items. A parameter with no entry here, such as Roi or
        /// Beam, becomes an empty element item instead.
        /// </summary>
        private static readonly Dictionary<string, string> Defaults = new()
        {
            ["Enabled"] = "0", ["ObjectType"] = "1", ["Duration"] = "0", ["Sensitivity"] = "50", ["Timeout"] = "0",
            ["MinimumObjectCount"] = "1", ["MaximumObjectCount"] = "0"
        };

        public static ObjectCrossesRule NewObjectCrossesRule(NewRuleArgs args) => NewRule<ObjectCrossesRule>(args, "ObjectCrosses", ObjectCrossesParameters);

        public static ObjectEntersRule NewObjectEntersRule(NewRuleArgs args) => NewRule<ObjectEntersRule>(args, "ObjectEnters", ObjectEntersParameters);

        public static ObjectLeavesRule NewObjectLeavesRule(NewRuleArgs args) => NewRule<ObjectLeavesRule>(args, "ObjectLeaves", ObjectLeavesParameters);

        public static ObjectLoiteringRule NewObjectLoiteringRule(NewRuleArgs args) => NewRule<ObjectLoiteringRule>(args, "ObjectLoitering", ObjectLoiteringParameters);

        public static ObjectNotPresentRule NewObjectNotPresentRule(NewRuleArgs args) => NewRule<ObjectNotPresentRule>(args, "ObjectNotPresent", ObjectNotPresentParameters);

        public static ObjectPresentRepeatedRule NewObjectPresentRepeatedRule(NewRuleArgs args) => NewRule<ObjectPresentRepeatedRule>(args, "ObjectPresentRepeated", ObjectPresentRepeatedParameters);

        public static ObjectPresentRule NewObjectPresentRule(NewRuleArgs args) => NewRule<ObjectPresentRule>(args, "ObjectPresent", ObjectPresentParameters);

        public static ObjectStopsRule NewObjectStopsRule(NewRuleArgs args) => NewRule<ObjectStopsRule>(args, "ObjectStops", ObjectStopsParameters);

        public static ProhibitedDirectionRule NewProhibitedDirectionRule(NewRuleArgs args) => NewRule<ProhibitedDirectionRule>(args, "ProhibitedDirection", ProhibitedDirectionParameters);

        /// <summary>
        /// T must have a constructor taking CameraBrandArgs, because Activator creates it from that
        /// single argument.
        /// </summary>
        private static T NewRule<T>(NewRuleArgs ruleArgs, string type, IEnumerable<string> parameters) where T : IRule
        {
            // For ObjectEnters this yields simple items Enabled=0, ObjectType=1, Duration=0,
            // Sensitivity=50, Timeout=0 and MinimumObjectCount=1, followed by an empty Roi element
            // item, in list order.
            var items = string.Concat(parameters.Select(x => Defaults.TryGetValue(x, out var value)
                ? $@"<tt:SimpleItem Name=""{x}"" Value=""{value}""/>"
                : $@"<tt:ElementItem Name=""{x}""/>"));
            // The name is escaped so quotes or angle brackets in it cannot break the attribute; an
            // invalid name falls back to the localized default.
            var xml = $@"<tt:Rule xmlns:tt=""http://www.onvif.org/ver10/schema"" xmlns:tavg=""http://www.galrarel.com/onvif/ver10/galrarel-types"" Name=""{System.Security.SecurityElement.Escape(ruleArgs.RuleName.IsValid() ? ruleArgs.RuleName : Strings.NewRuleName)}"" Type=""tavg:{type}""><tt:Parameters>{items}</tt:Parameters></tt:Rule>";

            // Parsing the text gives the same Config shape as rules read from the device.
            var ruleInfo = new RuleInfo(xml.DeserializeXml<Config>());

            // The preset is added only when the firmware maps the selected preset to a valid
            // value.
            var presetValue = ruleArgs.Firmware.RulePresetValueFromPreset(ruleArgs.SelectedPreset);
            if (presetValue.IsValid())
                ruleInfo.SetSimpleValue(PtzPresetElemName, presetValue);

            // Blocks on the device query for the video source bounds, which are used both for the
            // default shape and as the rule's MaxBounds.
            Rect bounds = TskExtensions.RunSync<Rect>(ruleArgs.Onvif.GetUnityVideoSourceConfigurationBounds);
            // A fresh GUID becomes the Roi or Beam Id, and so the rule's Id, which Reload later
            // uses to find it on the device.
            var id = Guid.NewGuid().ToString();
            // Of the lists above, only ObjectCrossesParameters contains Beam; every other type
            // gets a Roi.
            if (parameters.Contains("Beam"))
            {
                // The beam runs from 40% to 60% of the bounds on both axes: for bounds at (0, 0)
                // sized 1000 by 500, the points are (400, 200) and (600, 300).
                ruleInfo.SetElementValue("Beam", new OnvifBeam
                {
                    Id = id,
                    Line = new[]
                    {
                        new BeamPoint { X = bounds.Left + bounds.Width * 0.4, Y = bounds.Top + bounds.Height * 0.4 },
                        new BeamPoint { X = bounds.Left + bounds.Width * 0.6, Y = bounds.Top + bounds.Height * 0.6 }
                    }
                });
            }
            else
            {
                // Covers the whole bounds in the order top-left, top-right, bottom-right,
                // bottom-left: 1000 by 500 at the origin gives (0,0), (1000,0), (1000,500),
                // (0,500).
                ruleInfo.SetElementValue("Roi", new OnvifRoi
                {
                    Id = id,
                    Region = new[] { bounds.TopLeft, bounds.TopRight, bounds.BottomRight, bounds.BottomLeft }
                        .Select(x => new RoiPoint { X = (ushort)x.X, Y = (ushort)x.Y }).ToArray()
                });
            }

            // The new rule's constructor runs Init, so the rule immediately reflects the XML built
            // here.
            return (T)Activator.CreateInstance(typeof(T), new CameraBrandArgs(ruleArgs.Onvif, ruleInfo, bounds));
        }
    }
}
