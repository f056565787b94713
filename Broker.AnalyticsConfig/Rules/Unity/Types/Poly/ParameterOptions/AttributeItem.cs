namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions;

/// <summary>
/// Item in the attribute value dropdown
/// </summary>
/// <param name="Value">The actual value to pass to the parameter</param>
/// <param name="FriendlyValue">The display value for the dropdown</param>
internal record AttributeItem(string Value, string FriendlyValue);
