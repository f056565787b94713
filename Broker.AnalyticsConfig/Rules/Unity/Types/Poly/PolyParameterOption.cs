/*
 * Abstract holder of an option's Name and its FQRTN and FQVTN, all of which must be given at
 * initialization.
 */
using System.Xml;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly;

internal abstract class PolyParameterOption
{
    public required string           Name  { get; init; }
    public required XmlQualifiedName FQRTN { get; init; }
    public required XmlQualifiedName FQVTN { get; init; }
}
