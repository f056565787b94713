/*
 * Carries a rule action's outcome: a success flag, the rule, and optional error text.
 */
using Broker.Ui.Rules;

namespace Broker.Ui.Events;

internal record ActionCompletedArgs(bool Success, IRuleItem RuleItem, string ErrorMsg = null);
