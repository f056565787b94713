/*
 * What a rule type supports over ONVIF: parameter names, an editable list of extra names, and
 * sub-types, each checkable by name.
 */
using System.Collections.Generic;

namespace Broker.Ui.Rules.Types.Capabilities
{
  internal interface IOnvifRuleCapability
  {
    bool IsReady { get; }

    IEnumerable<string> SupportedRuleParamNames { get; }

    IList<string> ExtraSupportedRuleParamNames { get; }

    IEnumerable<RuleSubType> GetSubTypes();

    bool IsParameterSupported(string parameter);

    bool IsSubTypeSupported(string subType);
  }
}
