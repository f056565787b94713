/*
 * Finds, on a background task started by the constructor, the camera's supported rule whose name
 * equals this rule's FQRTN, and collects the names of its simple and element parameters. Readers
 * block on a manual-reset event until that search ends. The finally block sets the event even when
 * the search throws or finds nothing, so callers then get an empty list and do not wait forever.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Types.Capabilities;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Capabilities
{
    internal class OnvifRuleCapability : IOnvifRuleCapability
    {
        private readonly CameraRuleArgs _args;
        private readonly List<string> _supportedRuleParamNames;
        private readonly ManualResetEvent _init = new(false);

        private RuleInfo? _supportedRule;

        public OnvifRuleCapability(CameraRuleArgs args)
        {
            _args = args;
            _supportedRuleParamNames = new List<string>();
            _ = Task.Run(Init);
        }

        /// <summary>
        /// Each read blocks until Init has finished.
        /// </summary>
        public IReadOnlyList<string> SupportedRuleParamNames => GetSupportedRuleParamNames();

        public bool IsParameterSupported(string parameter)
        {
            _init.WaitOne();
            return SupportedRuleParamNames.Any(x => x == parameter);
        }

        private async Task Init()
        {
            try
            {
            var camRules = await _args.Onvif.GetPelravelSupportedRules();
            _supportedRule = camRules.FirstOrDefault(x => _args.RuleInfo.FQRTN.Equals(x.SupportedRule.Name));

            // If no rule matches or its parameter set is invalid, the list stays empty.
            if (!_supportedRule?.SupportedRule?.Parameters.IsValid() ?? true)
            {
                return;
            }

            var simples = _supportedRule.SupportedRule.Parameters!.SimpleItemDescription
                .OrEmpty().Select(x => x.Name);
            var elements = _supportedRule.SupportedRule.Parameters!.ElementItemDescription
                .OrEmpty().Select(x => x.Name);

            _supportedRuleParamNames.AddRange(simples.Concat(elements));
            }
            finally
            {
                _init.Set();
            }
        }

        private IReadOnlyList<string> GetSupportedRuleParamNames()
        {
            _init.WaitOne();
            return _supportedRuleParamNames;
        }
    }
}
