namespace Broker.AnalyticsConfig.Rules.Unity.Types.RuleProxy;

/// <summary>
/// The parameter names of a PELRAVEL rule, as they stand in the rule's item list.
/// </summary>
internal enum PelravelRuleParameters
{
    Armed,
    ClassFilter,
    Direction,
    ExclusionZone,
    MinIntervalBetweenEvents,
    MinimumConfidence,
    MinimumCount,
    RequiredCount,
    Segments,
    Threshold,
    Zone
}
