namespace Broker.AnalyticsConfig.Rules.Types;

/// <summary>
/// Rule type data containing the data's UI-optimized form along
/// with the actual key required for Onvif communication of the type.
/// </summary>
/// <param name="Localized">User-displayable string of Rule Type</param>
/// <param name="Key">Onvif-passable <see cref="Broker.DaemonLib.Data.TopicReader.UnrecognizedFQRTN.RuleType"/></param>
/// <param name="Literal">Onvif Rule Type's <see cref="System.Xml.XmlQualifiedName.Name"/> literal.</param>
public record RuleType(string Localized, string Key, string Literal);
