/*
 * Finds out which parameters the connected device accepts for one analytics rule type. The
 * constructor starts Init on the thread pool; Init fetches the supported rules from the ONVIF
 * service and gathers the parameter names of the first rule whose qualified name matches. The
 * public members that depend on that list block on the same task through IsValid, so callers
 * always see the finished list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Types.Capabilities;

namespace Broker.Ui.Rules.Welneria.Types.Capabilities
{
    internal class OnvifRuleCapability : IOnvifRuleCapability
    {
        /// <summary>
        /// Started once in the constructor, and awaited by every later lookup.
        /// </summary>
        private readonly Task _initTask;
        private readonly IOnvifService _onvifService;
        private readonly XmlQualifiedName _ruleName;
        /// <summary>
        /// Filled only inside Init, and read only after Init has completed.
        /// </summary>
        private readonly List<string> _supportedRuleParamNames;
        private RuleInfo _supportedRule;

        public OnvifRuleCapability(IOnvifService onvifService, XmlQualifiedName ruleName)
        {
            _supportedRuleParamNames = new List<string>();
            ExtraSupportedRuleParamNames = new List<string>();
            _onvifService = onvifService;
            _ruleName = ruleName;
            _initTask = Task.Run(Init);
        }

        /// <summary>
        /// Callers may add names here. IsParameterSupported reads this list, but
        /// SupportedRuleParamNames does not.
        /// </summary>
        public IList<string> ExtraSupportedRuleParamNames { get; }

        /// <summary>
        /// Blocks the calling thread until loading ends, then returns the gathered names. The list
        /// is empty when no rule matched.
        /// </summary>
        public IEnumerable<string> SupportedRuleParamNames => TskExtensions.RunSync<bool>(IsValid) ? _supportedRuleParamNames : [];

        /// <summary>
        /// True once Init has finished, whether it returned early or not.
        /// </summary>
        public bool IsReady => _initTask.IsCompleted;

        public bool IsParameterSupported(string parameter)
        {
            if (!TskExtensions.RunSync<bool>(IsValid))
            {
                return false;
            }

            // A name counts as supported when either the device list or the extra list contains
            // it, compared with exact, case-sensitive string equality.
            return SupportedRuleParamNames.Any(x => x == parameter) ||
                   ExtraSupportedRuleParamNames.Any(x => x == parameter);
        }

        /// <summary>
        /// Sub-types are not offered for these rules, so this always answers false and GetSubTypes
        /// is always empty.
        /// </summary>
        public bool IsSubTypeSupported(string subType) => false;
        public IEnumerable<RuleSubType> GetSubTypes() => Array.Empty<RuleSubType>();

        private async Task Init()
        {
            var supportedRules = await _onvifService.GetPelravelSupportedRules();
            _supportedRule = supportedRules
                .FirstOrDefault(x => x.SupportedRule.Name.Equals(_ruleName));

            // A null supported rule makes the whole expression null, and the ?? true then ends
            // Init early with the list still empty.
            if (!_supportedRule?.SupportedRule?.Parameters.IsValid() ?? true)
            {
                return;
            }

            var simpleParams = _supportedRule.SupportedRule.Parameters.SimpleItemDescription
                .OrEmpty().Select(x => x.Name);

            var elementParams = _supportedRule.SupportedRule.Parameters.ElementItemDescription
                .OrEmpty().Select(x => x.Name);

            // Simple parameter names come first, then element parameter names.
            _supportedRuleParamNames.AddRange(simpleParams.Concat(elementParams).ToList());
        }

        private async Task<bool> IsValid()
        {
            // Waiting here means IsReady is already true when it is read, so this returns true
            // once loading has finished.
            await _initTask;
            return IsReady;
        }
    }
}
