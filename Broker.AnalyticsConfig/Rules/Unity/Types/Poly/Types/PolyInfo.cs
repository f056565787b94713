using System.Collections.Generic;
using System.Xml;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Common.Services.Onvif.Types;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;

/// <summary>
/// One parameter description of a supported rule, simple or element, with the rule's options and
/// the extractor for its defaults.
/// </summary>
internal record PolyInfo(
    RuleInfo SupportedRule,
    IReadOnlyList<RuleOption> AllRuleOptions,
    ExtractorInfo? ExtractorInfo,
    ItemListDescriptionSimpleItemDescription? SimpleItemDescription,
    ItemListDescriptionElementItemDescription? ElementItemDescription)
{
    public bool IsSimple => SimpleItemDescription != null;

    public bool IsElement => ElementItemDescription != null;

    public XmlQualifiedName FQRTN => SupportedRule.FQRTN;

    public string? Name => SimpleItemDescription?.Name ?? ElementItemDescription?.Name;

    public XmlQualifiedName? FQVTN => SimpleItemDescription?.Type ?? ElementItemDescription?.Type;
}
