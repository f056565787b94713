/*
 * Looks up, once and in the background, which parameter names the device declares for one rule
 * type, then answers queries against that list. The constructor starts Init on the thread pool.
 * Every query waits synchronously for it, so the list is only read after Init has filled it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Broker.AnalyticsConfig.Rules.Types.Capabilities;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;

namespace Broker.AnalyticsConfig.Rules.Welneria.Types.Capabilities
{
    internal class OnvifRuleCapability : IOnvifRuleCapability
    {
        private readonly Task _initTask;
        private readonly IOnvifService _onvifService;
        private readonly XmlQualifiedName _ruleName;
        private readonly List<string> _supportedRuleParamNames;
        private RuleInfo _supportedRule;

        public OnvifRuleCapability(IOnvifService onvifService, XmlQualifiedName ruleName)
        {
            _supportedRuleParamNames = new List<string>();
            _onvifService = onvifService;
            _ruleName = ruleName;
            _initTask = Task.Run(Init);
        }

        public bool IsReady => _initTask.IsCompleted;

        /// <summary>
        /// Blocks the caller until Init finishes. The list returned is the internal one, and it is
        /// empty when the rule type was not found or its parameters failed IsValid.
        /// </summary>
        public IReadOnlyList<string> SupportedRuleParamNames => TskExtensions.RunSync<bool>(IsValid) ? _supportedRuleParamNames : [];

        public bool IsParameterSupported(string parameter)
        {
            if (!TskExtensions.RunSync<bool>(IsValid))
            {
                return false;
            }

            // Exact, case-sensitive comparison of names.
            return SupportedRuleParamNames.Any(x => x == parameter);
        }

        private async Task Init()
        {
            var pelravelSupportedRules = await _onvifService.GetPelravelSupportedRules();
            _supportedRule = pelravelSupportedRules.FirstOrDefault(x => x.SupportedRule.Name.Equals(_ruleName));
            // This also covers no matching rule: a null _supportedRule gives null here, which is
            // not true, so the method returns and the list stays empty.
            if (_supportedRule?.SupportedRule?.Parameters.IsValid() != true)
            {
                return;
            }

            var simpleItemParams = _supportedRule.SupportedRule.Parameters.SimpleItemDescription.OrEmpty().Select(x => x.Name);
            var elementItemParams = _supportedRule.SupportedRule.Parameters.ElementItemDescription.OrEmpty().Select(x => x.Name);
            _supportedRuleParamNames.AddRange(simpleItemParams.Concat(elementItemParams).ToList());
        }

        private async Task<bool> IsValid()
        {
            await _initTask;
            // After the await the task is complete, so this returns true once Init has finished
            // without throwing.
            return IsReady;
        }
    }
}
