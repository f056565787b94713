/*
 * Checks how RuleInfo classifies a rule by its qualified type name, meaning namespace plus local
 * name, into a namespace, a rule type and a firmware base. It also checks that a rule deserialized
 * from ONVIF XML keeps its name and parameters through a second XmlSerializer round trip as an
 * array of RuleInfo.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Xunit;

namespace Broker.Common.Tests;

public class RuleInfoTests
{
    /// <summary>
    /// The rule's Type is a prefixed qualified name, so the paa prefix must be declared on the
    /// element for it to resolve; the ElementItem holds free-form XML that ends up in the Any node.
    /// </summary>
    private const string RuleXml =
        "<tt:Rule xmlns:tt=\"http://www.onvif.org/ver10/schema\" xmlns:paa=\"urn:schemas-dranetia-com:onvif:advanced_analytics:1\" Name=\"Zone-1\" Type=\"paa:ObjectInZone\">" +
        "<tt:Parameters><tt:SimpleItem Name=\"XSize\" Value=\"10000\"/><tt:SimpleItem Name=\"MinimumConfidence\" Value=\"0.7\"/>" +
        "<tt:ElementItem Name=\"Zones\"><paa:ZoneList><paa:DetectionZone Id=\"z1\"/></paa:ZoneList></tt:ElementItem></tt:Parameters></tt:Rule>";

    /// <summary>
    /// Each row maps a namespace and local name to the expected enums. The last row pairs a known
    /// local name with an unknown namespace and gets Unknown for all three.
    /// </summary>
    [Theory]
    [InlineData("urn:schemas-dranetia-com:onvif:advanced_analytics:1", "WrongWayZone", RuleInfo.Namespaces.Welneria, RuleInfo.RuleTypes.RuleEngine_WrongWayZone, FirmwareBase.Welneria)]
    [InlineData("http://www.pritatrosolutions.com/onvif/analytics/video", "ObjectsCrossLine", RuleInfo.Namespaces.PelravelAnaVid10, RuleInfo.RuleTypes.Unity_Crossing2_ObjectCrossesMultipleSegments, FirmwareBase.Unity)]
    [InlineData("http://www.onvif.org/ver10/schema", "CountAggregation", RuleInfo.Namespaces.ONVIF, RuleInfo.RuleTypes.CountAggregation, FirmwareBase.Unknown)]
    [InlineData("http://example.invalid/rules", "ObjectInZone", RuleInfo.Namespaces.Unknown, RuleInfo.RuleTypes.Unknown, FirmwareBase.Unknown)]
    public void SupportedRule_IsClassifiedByItsQualifiedName(string ns, string name, RuleInfo.Namespaces expectedNs, RuleInfo.RuleTypes expectedType, FirmwareBase expectedFirmware)
    {
        // Built from a ConfigDescription, not a Config, so the info describes a supported rule
        // type rather than a configured rule.
        var info = new RuleInfo(new ConfigDescription { Name = new XmlQualifiedName(name, ns) });

        // Every row, the unknown one included, expects IsSupportedRule true and IsRule false, so
        // these two flags do not depend on recognising the name.
        Assert.True(info.IsSupportedRule);
        Assert.False(info.IsRule);
        Assert.Equal(new XmlQualifiedName(name, ns), info.FQRTN);
        Assert.Equal(expectedNs, info.Namespace);
        Assert.Equal(expectedType, info.RuleType);
        Assert.Equal(expectedFirmware, info.FirmwareBase);
    }

    [Fact]
    public void Rule_SurvivesXmlRoundTrips()
    {
        var config = (Config)new XmlSerializer(typeof(Config)).Deserialize(new StringReader(RuleXml));
        var info = new RuleInfo(config);

        // The same local name used by the earlier WrongWayZone row's namespace resolves here to
        // the KeyPoint variant of ObjectInZone.
        Assert.Equal(RuleInfo.RuleTypes.RuleEngine_ObjectInZone_KeyPoint, info.RuleType);
        Assert.Equal("10000", info.Rule.Parameters.SimpleItem.Single(x => x.Name == "XSize").Value);
        Assert.Equal("DetectionZone", info.Rule.Parameters.ElementItem.Single().Any.FirstChild.LocalName);

        // As the proxied services pass rules on: an array of RuleInfo in XML.
        var serializer = new XmlSerializer(typeof(RuleInfo[]));
        var writer = new StringWriter();
        serializer.Serialize(writer, new[] { info });
        // The rule's name, type name and parameters are read back only from this reserialized
        // copy.
        var back = ((RuleInfo[])serializer.Deserialize(new StringReader(writer.ToString()))).Single();

        Assert.Equal("Zone-1", back.Rule.Name);
        Assert.Equal(info.FQRTN, back.FQRTN);
        Assert.Equal(RuleInfo.Namespaces.Welneria, back.Namespace);
        // Parameter values come back in document order.
        Assert.Equal(new[] { "10000", "0.7" }, back.Rule.Parameters.SimpleItem.Select(x => x.Value));
        // The zone element keeps its attributes, so the Any content survives as XML and is not
        // dropped.
        Assert.Equal("z1", back.Rule.Parameters.ElementItem.Single().Any.FirstChild.Attributes["Id"].Value);
    }
}
