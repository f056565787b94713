/*
 * Carries a rule action's outcome: success, rule, optional error message.
 */
using Broker.AnalyticsConfig.Rules;

namespace Broker.AnalyticsConfig.Events;

internal record ActionCompletedArgs(bool Success, IRuleItem RuleItem, string? ErrorMsg = default);
