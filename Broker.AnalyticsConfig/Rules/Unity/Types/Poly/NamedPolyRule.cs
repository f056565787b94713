/*
 * Adds a required Name to PolyRule; ConfiguredPolyRule.Clone copies it.
 */
namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly;

internal abstract class NamedPolyRule : PolyRule
{
    public required string Name { get; set; }
}
