/*
 * Shared base for Galrarel rules. It keeps the CameraBrandArgs, presents the rule as its own
 * single item, and learns which parameters the device supports for this rule type. The constructor
 * starts a background fetch of the device's supported rules. IsParameterSupported and
 * TrimUnsupportedParameters block until that fetch finishes, then compare parameter names against
 * its result. Derived rules supply their full parameter list and call PopulateRegionRods and
 * TrimUnsupportedParameters from their own load and save paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Ui.Rules.Galrarel.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Common.Services.Onvif.Types;

namespace Broker.Ui.Rules.Galrarel.Types
{
    abstract class BaseRule : IRule, IRuleItem
    {
        public abstract string AnalyticName { get; protected set; }
        public abstract string Id { get; protected set; }
        public abstract bool IsEnabled { get; set; }
        public abstract ClassFilters ObjectType { get; set; }

        public abstract string OriginalName { get; protected set; }
        public abstract string Name { get; set; }
        public abstract IRuleManager Manager { get; }
        protected abstract IEnumerable<string> AllRuleParameters { get; }

        public virtual Rect MaxBounds { get; protected set; }

        public virtual string PtzPreset { get; protected set; }

        public CameraBrandArgs Args { get; protected set; }

        public IRule ParentRule { get; }

        public ClassFilters ClassFilter => ObjectType;

        public bool CanDeleteRule => true;

        public SupportedCapabilities Capabilities { get; }

        public BaseRule(CameraBrandArgs args)
        {
            Args = args;
            // The rule is its own parent, which matches GetItems returning the rule as its only
            // item.
            ParentRule = this;
            MaxBounds = Args.MaxBounds;
            Capabilities = new SupportedCapabilities { OnvifRule = new Unity.Types.Capabilities.OnvifRuleCapability(Args.Onvif, Args.RuleInfo.Rule.Type) };
            // Started here so the device query runs alongside construction; the checks below wait
            // on it.
            _initTask = Task.Run(Init);
        }

        private RuleInfo _supportedRule;
        /// <summary>
        /// Names of both the simple and the element parameters the device describes for this rule
        /// type; empty while no description was found.
        /// </summary>
        private IEnumerable<string> SupportedRuleNames => _supportedRule == null ? Enumerable.Empty<string>() : _supportedRule.SupportedRule.Parameters.SimpleItemDescription.Select(x => x.Name).Concat(_supportedRule.SupportedRule.Parameters.ElementItemDescription.Select(x => x.Name));

        private async Task Init()
        {
            var rules = await Args.Onvif.GetPelravelSupportedRules();
            // Matched on the rule's Type string, the same value given to the capability above;
            // with no match, _supportedRule stays null.
            _supportedRule =
                rules.OrEmpty().FirstOrDefault(x => x.SupportedRule.Name.Equals(Args.RuleInfo.Rule.Type));
        }

        public virtual IReadOnlyList<IRuleItem> GetItems() => new[] { this };

        public bool IsParameterSupported(string parameter)
        {
            TskExtensions.RunSync(() => _initTask);

            return SupportedRuleNames.Any(x => x == parameter);
        }

        protected void TrimUnsupportedParameters()
        {
            TskExtensions.RunSync(() => _initTask);
            // If the device gave no description for this type, nothing is removed, because
            // otherwise every parameter would look unsupported.
            if (_supportedRule == null) return;

            // Each name is deleted as both a simple and an element value, since the list does not
            // record which kind it is. For example, if the device lists everything but Timeout,
            // only Timeout is removed.
            foreach (var item in AllRuleParameters.Except(SupportedRuleNames))
            {
                Args.RuleInfo.DeleteSimpleValue(item);
                Args.RuleInfo.DeleteElementValue(item);
            }
        }

        private Task _initTask;

        protected void PopulateRegionRods(OnvifRoi roi, List<Point> region, List<List<Point>> rods)
        {
            // Appends rather than replaces, so callers clear the lists first; null point or rod
            // arrays count as empty.
            region.AddRange(roi.Region.OrEmpty().Select(x => new Point(x.X, x.Y)));

            foreach (var rodInfo in roi.Rods.OrEmpty())
            {
                var rod = new List<Point>();

                foreach (var point in rodInfo.Point.OrEmpty())
                {
                    rod.Add(new Point(point.X, point.Y));
                }

                rods.Add(rod);
            }
        }
    }
}
