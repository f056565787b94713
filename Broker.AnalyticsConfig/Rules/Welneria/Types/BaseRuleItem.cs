/*
 * Base for rule items. It holds the owning rule, a capability object for that rule's type, and a
 * step that removes parameters the device does not list. The constructor builds the capability
 * from the parent's Args, which starts a background lookup. TrimUnsupportedParameters later reads
 * the capability's names, which blocks until that lookup ends. It then deletes every other
 * parameter from the parent's RuleInfo, and derived managers call it just before sending the rule
 * to the device.
 */
using System;
using System.Linq;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.AnalyticsConfig.Rules.Welneria.Types.Capabilities;
using Broker.AnalyticsConfig.Rules.Types;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.Common.Extensions;
using System.Collections.ObjectModel;

namespace Broker.AnalyticsConfig.Rules.Welneria.Types
{
    internal abstract class BaseRuleItem : IRuleItem
    {
        public BaseRuleItem(IRule parentRule)
        {
            // ParentRule must be set before Capabilities, because ParentBaseRule reads it. A
            // parentRule that is not a BaseRule makes ParentBaseRule null, and the Args access
            // below then throws.
            ParentRule = parentRule;
            CanDeleteRule = true;

            Capabilities = new SupportedCapabilities
            {
                OnvifRuleCapability = new OnvifRuleCapability(
                    ParentBaseRule.Args.Onvif,
                    ParentBaseRule.Args.RuleInfo.FQRTN)
            };
        }

        protected virtual System.Collections.Generic.IEnumerable<string> AllRuleParameters
        {
            get
            {
                // Gives the names in the rule's current parameters, simple names first and then
                // element names, with duplicates kept. An absent parent, args or rule, or
                // parameters that fail IsValid, give an empty list.
                if (ParentBaseRule?.Args?.RuleInfo?.Rule?.Parameters.IsValid() ?? false)
                {
                    var simple = ParentBaseRule
                        .Args
                        .RuleInfo
                        .Rule
                        .Parameters
                        .SimpleItem
                        .OrEmpty()
                        .Select(x => x.Name);

                    var element = ParentBaseRule
                        .Args
                        .RuleInfo
                        .Rule
                        .Parameters
                        .ElementItem
                        .OrEmpty()
                        .Select(x => x.Name);

                    var ret = new System.Collections.Generic.List<string>();
                    ret.AddRange(simple);
                    ret.AddRange(element);

                    return new ReadOnlyCollection<string>(ret);
                }

                return Array.Empty<string>();
            }
        }

        public virtual bool CanDeleteRule { get; protected set; }

        private BaseRule ParentBaseRule => ParentRule as BaseRule;

        public IRule ParentRule { get; protected set; }

        public SupportedCapabilities Capabilities { get; protected set; }

        public abstract string AnalyticName { get; protected set; }

        public abstract string Id { get; protected set; }

        public abstract bool IsEnabled { get; protected set; }

        public abstract ClassFilters ClassFilter { get; protected set; }

        public abstract string Name { get; protected set; }

        public abstract IRuleManager Manager { get; protected set; }

        protected void TrimUnsupportedParameters()
        {
            System.Collections.Generic.IReadOnlyList<string> supported = Array.Empty<string>();

            // Without an ONVIF capability the supported list stays empty, so every parameter of
            // the rule is deleted.
            if (Capabilities.HasOnvifRuleCapability)
            {
                supported = Capabilities.OnvifRuleCapability.SupportedRuleParamNames;
            }

            var all = AllRuleParameters;
            // Example: the rule holds XSize, YSize, PtzPreset and Zones, and the device lists all
            // but PtzPreset, so only PtzPreset is deleted. Except also drops repeated names, so
            // each name is handled once.
            var delete = all.Except(supported);

            foreach (var param in delete)
            {
                // Each name is removed both as a simple value and as an element value, since the
                // name alone doesn't say which kind it is.
                ParentBaseRule
                        .Args
                        .RuleInfo
                        .DeleteSimpleValue(param);

                ParentBaseRule
                        .Args
                        .RuleInfo
                        .DeleteElementValue(param);
            }
        }
    }
}
