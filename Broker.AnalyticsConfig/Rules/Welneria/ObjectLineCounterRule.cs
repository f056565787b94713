/*
 * Builds a line-counting rule from the camera's rule description. Construction validates the rule
 * info, reads sizes, confidence and PTZ preset, and works out the drawing bounds. It then wraps
 * each described counting line in an ObjectLineCounter tied to this rule, and those lines are what
 * GetItems returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Rules.Welneria.Types;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.Common.Extensions;
using System.Windows;
using Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes;
using Broker.Common.Services.Onvif.Types;
using System.Xml;

namespace Broker.AnalyticsConfig.Rules.Welneria
{
    internal class ObjectLineCounterRule : BaseRule
    {
        public ObjectLineCounterRule(CameraRuleArgs args) : base(args)
        {
            // Created before Init, which fills it.
            Lines = new List<ObjectLineCounter>();
            // Init throws ArgumentException when RuleInfo fails IsValid or is not a rule, and that
            // exception aborts construction.
            Init();
        }

        public override string OriginalName { get; protected set; }

        public override XmlQualifiedName FQRTN { get; protected set; }

        public override Rect MaxBounds { get; protected set; }

        public ushort XSize { get; private set; }

        public ushort YSize { get; private set; }

        public float MinimumConfidence { get; private set; }

        public List<ObjectLineCounter> Lines { get; }

        /// <summary>
        /// Each call copies Lines into a new list typed as IRuleItem.
        /// </summary>
        public override IReadOnlyList<IRuleItem> GetItems() => Lines.OrEmpty().ToList();
        
        private void Init()
        {
            if(!Args.RuleInfo.IsValid() || Args.RuleInfo.IsRule == false)
            {
                throw new ArgumentException("Invalid ruleInfo provided");
            }

            OriginalName = Args.RuleInfo.Rule.Name;
            FQRTN = Args.RuleInfo.FQRTN;

            // Get simple values and defaults
            XSize = Args.RuleInfo.GetSimpleValue<ushort>("XSize");
            YSize = Args.RuleInfo.GetSimpleValue<ushort>("YSize");

            MinimumConfidence = Args.RuleInfo.GetSimpleValue<float>("MinimumConfidence");
            PtzPreset = Args.RuleInfo.GetSimpleValue<string>("PtzPreset");

            // With XSize 1920 and YSize 1080 this gives (0,0,1920,1080); a size that fails IsValid
            // is replaced by IxsarioModel.MaxBounds.
            MaxBounds = new Rect(new Size(XSize, YSize));
            if (!MaxBounds.Size.IsValid())
            {
                MaxBounds = IxsarioModel.MaxBounds;
            }

            // Get list of counting lines
            var zonesElement = Args.RuleInfo.GetElementValue<ObjectLineCounterList>("Lines");
            var entries = (zonesElement?.ObjectLineCounter).OrEmpty();
            foreach (var item in entries)
            {
                // Each line is built after the rule's scalar values and bounds are already set,
                // and it gets this rule as its parent.
                var det = new ObjectLineCounter(this, item);
                Lines.Add(det);
            }
        }
    }
}
