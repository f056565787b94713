using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Ui.Rules.Dranetia.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;

namespace Broker.Ui.Rules.Dranetia.Types
{
    /// <summary>
    /// Represents a base rule item for any type of rule currently supported
    /// </summary>
    internal abstract class BaseRuleItem : IRuleItem
    {
        private RuleInfo _supportedRule;
        private Task _initTask;

        /// <summary>
        /// Get the analytic name for this <see cref="BaseRuleItem"/>
        /// </summary>
        public abstract string AnalyticName { get; protected set; }

        /// <summary>
        /// Get the id for this <see cref="BaseRuleItem"/>
        /// </summary>
        public abstract string Id { get; protected set; }

        /// <summary>
        /// Get if this <see cref="BaseRuleItem"/> is enabled
        /// </summary>
        public abstract bool IsEnabled { get; set; }

        /// <summary>
        /// Get/set the <see cref="ClassFilters"/>
        /// </summary>
        public abstract ClassFilters ObjectType { get; set; }

        /// <summary>
        /// Get the name for this <see cref="BaseRuleItem"/>
        /// </summary>
        public abstract string Name { get; set; }

        /// <summary>
        /// Gets/sets the <see cref="IRuleManager"/> for this <see cref="BaseRuleItem"/>
        /// </summary>
        public abstract IRuleManager Manager { get; protected set; }

        public ClassFilters ClassFilter => ObjectType;

        public bool CanDeleteRule => true;

        public SupportedCapabilities Capabilities { get; }

        /// <summary>
        /// Gets all the supported rule names for this
        /// <see cref="BaseRuleItem"/>
        /// </summary>
        private IEnumerable<string> SupportedRuleNames
        {
            get
            {
                return _supportedRule.SupportedRule.Parameters.SimpleItemDescription.Select(x => x.Name)
                    .Concat(_supportedRule.SupportedRule.Parameters.ElementItemDescription.Select(x => x.Name));
            }
        }

        /// <summary>
        /// Get all possible rule parameters for this <see cref="BaseRuleItem"/>
        /// </summary>
        protected abstract IEnumerable<string> AllRuleParameters { get; }

        /// <summary>
        /// Gets/sets the <see cref="IRule"/> implementation that is
        /// the parent of this rule item
        /// </summary>
        public IRule ParentRule { get; protected set; }

        /// <summary>
        /// Initializes a new <see cref="BaseRuleItem"/>
        /// </summary>
        /// <param name="parentRule"></param>
        public BaseRuleItem(IRule parentRule)
        {
            this.ParentRule = parentRule;
            var args = (parentRule as BaseRule).Args;
            Capabilities = new SupportedCapabilities { OnvifRule = new Welneria.Types.Capabilities.OnvifRuleCapability(args.Onvif, args.RuleInfo.Rule.Type) };
            _initTask = Task.Run(Init);
        }

        /// <summary>
        /// Init this <see cref="BaseRuleItem"/>
        /// </summary>
        private async Task Init()
        {
            BaseRule parentRule = this.ParentRule as BaseRule;
            var supportedRules = await parentRule.Args.Onvif.GetPelravelSupportedRules();
            _supportedRule = supportedRules.OrEmpty().FirstOrDefault(x => x.SupportedRule.Name.Equals(parentRule.Args.RuleInfo.Rule.Type));
        }

        /// <summary>
        /// Determines if the supplied parameter is supported by the underlying rule
        /// </summary>
        public bool IsParameterSupported(string parameter)
        {
            TskExtensions.RunSync(() => _initTask);
            return SupportedRuleNames.Any(x => x == parameter);
        }

        /// <summary>
        /// Ensures all unsupported parameters are not saved by the underlying rule
        /// </summary>
        protected void TrimUnsupportedParameters()
        {
            TskExtensions.RunSync(() => _initTask);
            BaseRule parentRule = this.ParentRule as BaseRule;
            var unsupportedParameters = AllRuleParameters.Except(SupportedRuleNames);
            foreach (var unsupportedParameter in unsupportedParameters)
            {
                parentRule.Args.RuleInfo.DeleteSimpleValue(unsupportedParameter);
                parentRule.Args.RuleInfo.DeleteElementValue(unsupportedParameter);
            }
        }
    }
}
