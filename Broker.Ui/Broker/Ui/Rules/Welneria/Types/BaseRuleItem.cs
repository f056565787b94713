/*
 * Base for the items that belong to a rule, such as zones or counting lines. The constructor
 * records the parent rule and creates an ONVIF capability lookup for the parent's rule type.
 * Before a subclass sends its changes to the device, it calls TrimUnsupportedParameters, which
 * compares every parameter name on the parent's rule data with the names that lookup reports and
 * deletes the ones that are not listed.
 */
using System.Collections.Generic;
using System.Linq;
using Broker.Common.Extensions;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Extensions;

namespace Broker.Ui.Rules.Welneria.Types
{
    internal abstract class BaseRuleItem : IRuleItem
    {
        /// <summary>
        /// Evaluates to null when the parent rule is not a BaseRule, and every use below depends on
        /// that cast.
        /// </summary>
        private BaseRule ParentBaseRule => ParentRule as BaseRule;
        
        /// <summary>
        /// Returns the names of the parent rule's simple parameters followed by its element
        /// parameters. It returns an empty sequence when any link in the chain is null or the
        /// parameters fail their validity check.
        /// </summary>
        protected virtual IEnumerable<string> AllRuleParameters
        {
            get
            {
                if (ParentBaseRule?.Args?.RuleInfo?.Rule?.Parameters.IsValid() ?? false)
                {
                    var simpleParams = ParentBaseRule.Args.RuleInfo.Rule.Parameters.SimpleItem.OrEmpty().Select(x => x.Name);
                    var elementParams = ParentBaseRule.Args.RuleInfo.Rule.Parameters.ElementItem.OrEmpty().Select(x => x.Name);

                    var allParams = new List<string>();
                    allParams.AddRange(simpleParams);
                    allParams.AddRange(elementParams);

                    return allParams;
                }

                return Enumerable.Empty<string>();
            }
        }
        
        public virtual bool CanDeleteRule { get; protected set; }

        public IRule ParentRule { get; protected set; }

        /// <summary>
        /// Precondition: parentRule must be a BaseRule whose Args carry the ONVIF service and rule
        /// data, because the capability is built from them right away.
        /// </summary>
        public BaseRuleItem(IRule parentRule)
        {
            ParentRule = parentRule;
            CanDeleteRule = true;

            // The capability starts loading the device's supported rules in the background as soon
            // as it is created.
            Capabilities = new SupportedCapabilities
            {
                OnvifRule = new Capabilities.OnvifRuleCapability(ParentBaseRule.Args.Onvif, ParentBaseRule.Args.RuleInfo.Rule.Type)
            };
        }
      
        public SupportedCapabilities Capabilities { get; protected set; }

        public abstract string AnalyticName { get; protected set; }

        public abstract string Id { get; protected set; }

        public abstract bool IsEnabled { get; protected set; }

        public abstract ClassFilters ClassFilter { get; protected set; }

        public abstract string Name { get; protected set; }

        public abstract IRuleManager Manager { get; protected set; }

        /// <summary>
        /// Reading SupportedRuleParamNames blocks until the capability has finished loading. Each
        /// unlisted name is removed both as a simple value and as an element value, since it may be
        /// stored as either. If no matching supported rule was found, the supported list is empty
        /// and every parameter is removed.
        /// </summary>
        protected void TrimUnsupportedParameters()
        {
            foreach (var parameter in AllRuleParameters.Except(Capabilities.OnvifRule.SupportedRuleParamNames))
            {
                ParentBaseRule.Args.RuleInfo.DeleteSimpleValue(parameter);
                ParentBaseRule.Args.RuleInfo.DeleteElementValue(parameter);
            }
        }
    }
}
