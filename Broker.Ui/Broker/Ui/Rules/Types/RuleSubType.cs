namespace Broker.Ui.Rules.Types;

/// <summary>
/// Rule subtype metadata
/// </summary>
public record RuleSubType(string Localized, string Key, string Literal)
{
}
