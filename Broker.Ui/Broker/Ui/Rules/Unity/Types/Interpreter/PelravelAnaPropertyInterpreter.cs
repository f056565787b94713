/*
 * Wraps a RuleInfo for the TavgPropertyInterpreter base by passing it the rule and the maximum
 * bounds. Every getter and setter comes from the base, and both values are also kept in private
 * fields.
 */
using System.Windows;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Extensions;

namespace Broker.Ui.Rules.Unity.Types.Interpreter
{
    internal class PelravelAnaPropertyInterpreter: TavgPropertyInterpreter
    {
        private readonly Rect _maxBounds;
        private readonly RuleInfo _ruleInfo;

        public PelravelAnaPropertyInterpreter(RuleInfo ruleInfo, Rect maxBounds) : base(ruleInfo, maxBounds)
        {
            _ruleInfo = ruleInfo;
            _maxBounds = maxBounds;
        }
    }
}
