using System.Xml;
using System.Xml.Linq;

namespace Broker.Common.Services.Onvif.Types;

/// <summary>
/// The options of one parameter (Name) of a rule type (RuleType), as the rule engine's GetRuleOptions
/// returns them: Value is the single option element, e.g. tt:IntRange or tt:StringList.
/// </summary>
public class RuleOption
{
    public RuleOption(string name, XmlQualifiedName ruleType, XElement value)
    {
        Name = name;
        RuleType = ruleType;
        Value = value;
    }

    public RuleOption() { }

    public string Name { get; set; }

    public XmlQualifiedName RuleType { get; set; }

    public XElement Value { get; set; }
}
