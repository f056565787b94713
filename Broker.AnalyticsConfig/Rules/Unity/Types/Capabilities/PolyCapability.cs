/*
 * Loads a camera's poly rules in the background and picks the rule being edited, keeping a second
 * copy for reverting. The constructor starts Init on the thread pool, and CurrentRule and AllRules
 * block on _init until Init has filled _allRules and chosen _currentRule. Save and revert move
 * rules between _currentRule and _originalRule by cloning.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Types.Capabilities;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Capabilities
{
    internal class PolyCapability : IPolyCapability
    {
        private readonly List<PolyRule> _allRules;
        private readonly CameraRuleArgs _args;
        private PolyRule? _currentRule;
        private PolyRule? _originalRule;
        private readonly ManualResetEvent _init = new(false);

        public PolyCapability(CameraRuleArgs args)
        {
            _args = args;
            _allRules = new();

            _ = Task.Run(Init);
        }

        public PolyRule? CurrentRule => GetRule();
        public IReadOnlyList<PolyRule> AllRules => GetAllRules();

        public void RevertCurrentRuleToOriginal()
        {
            // Neither this method nor SaveCurrentRuleAsOriginal waits on _init, so call them only
            // after CurrentRule has been read. Each assigns the result of Clone() rather than the
            // same reference.
            if (_originalRule.IsValid()) _currentRule = (PolyRule) _originalRule!.Clone();
        }

        public void SaveCurrentRuleAsOriginal()
        {
            if (_currentRule.IsValid()) _originalRule = (PolyRule) _currentRule!.Clone();
        }

        private async Task Init()
        {
            try
            {
            var rules = await RuleFactory.GetRules(_args.Onvif, !_args.NewRule);
            _allRules.AddRange(rules);
            
            // Rules are chosen in this order. A new rule is created from RuleInfo. A named
            // existing rule is looked up among the ConfiguredPolyRule entries by FQRTN and Name,
            // and created if it is missing. Otherwise the first SupportedPolyRule with a matching
            // FQRTN is used, and _currentRule stays null if none matches.
            if (_args.NewRule)
            {
                _currentRule = await RuleFactory.CreateRule(_args.Onvif, _args.RuleInfo);
            }
            else if (_args.RuleInfo.Rule?.Name.IsValid() ?? false)
            {
                _currentRule = _allRules.OfType<ConfiguredPolyRule>()
                    .FirstOrDefault(x =>
                        x.FQRTN == _args.RuleInfo.FQRTN && x.Name == _args.RuleInfo.Rule.Name);

                if (!_currentRule.IsValid()) _currentRule = await RuleFactory.CreateRule(_args.Onvif, _args.RuleInfo);
            }
            else
            {
                _currentRule = _allRules.OfType<SupportedPolyRule>()
                    .FirstOrDefault(x => x.FQRTN == _args.RuleInfo.FQRTN);
            }

            if (_currentRule.IsValid()) _originalRule = (PolyRule) _currentRule!.Clone();
            }
            finally
            {
                _init.Set();
            }
        }
        
        private PolyRule? GetRule()
        {
            _init.WaitOne();
            return _currentRule;
        }

        private IReadOnlyList<PolyRule> GetAllRules()
        {
            _init.WaitOne();
            return _allRules;
        }
    }
}
