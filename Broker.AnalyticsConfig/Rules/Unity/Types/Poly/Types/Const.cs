/*
 * Holds the XML names used to read and write poly-rule descriptions, rule options and values. The
 * namespace URIs are kept as strings, XNamespace instances are built from them, element XNames
 * come from those for LINQ to XML, and XmlQualifiedNames identify the parameter types that a
 * description declares.
 */
using System.Xml;
using System.Xml.Linq;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;

/// <summary>
/// XML names of the poly-rule descriptions, options and values, and the value types they declare.
/// </summary>
internal static class Const
{
    /// <summary>
    /// The XML Schema namespace. XmlQualifiedName equality compares both the name and the
    /// namespace, so a type written under another namespace does not match these fields.
    /// </summary>
    public const string XsdNs = "http://www.w3.org/2001/XMLSchema";
    /// <summary>
    /// The ONVIF schema namespace, source of the item, range and list element names and of geometry
    /// types such as Polygon.
    /// </summary>
    public const string TtNs = "http://www.onvif.org/ver10/schema";
    /// <summary>
    /// The ONVIF analytics namespace; only Rule and RuleOptions use it.
    /// </summary>
    public const string TanNs = "http://www.onvif.org/ver20/analytics/wsdl";
    /// <summary>
    /// The Tavg namespace, used for description extensions, defaults, string-list options and the
    /// Roi and Beam types.
    /// </summary>
    public const string TavgNs = "http://www.galrarel.com/onvif/ver10/galrarel-types";
    /// <summary>
    /// The Pelravel common namespace, holding default values and the human-attribute selector
    /// elements.
    /// </summary>
    public const string PelravelCommonNs = "http://www.ralromex.com/onvif/common";

    /// <summary>
    /// These fields let the XName fields be built with the + operator, and they must stay above
    /// them because static initializers run in textual order.
    /// </summary>
    private static readonly XNamespace Tt = TtNs;
    private static readonly XNamespace Tan = TanNs;
    private static readonly XNamespace Tavg = TavgNs;
    private static readonly XNamespace PelravelCommon = PelravelCommonNs;

    /// <summary>
    /// Names of items and of their option ranges and lists; comparing an XElement.Name with them
    /// checks both the local name and the namespace.
    /// </summary>
    public static readonly XName TtSimpleItem = Tt + "SimpleItem";
    public static readonly XName TtElementItem = Tt + "ElementItem";
    public static readonly XName TtItem = Tt + "Item";
    public static readonly XName TtItems = Tt + "Items";
    public static readonly XName TtMin = Tt + "Min";
    public static readonly XName TtMax = Tt + "Max";
    public static readonly XName TtIntRange = Tt + "IntRange";
    public static readonly XName TtFloatRange = Tt + "FloatRange";
    public static readonly XName TtDurationRange = Tt + "DurationRange";
    public static readonly XName TtIntList = Tt + "IntList";
    public static readonly XName TtStringList = Tt + "StringList";
    public static readonly XName TtStringItems = Tt + "StringItems";

    public static readonly XName TanRule = Tan + "Rule";
    public static readonly XName TanRuleOptions = Tan + "RuleOptions";

    public static readonly XName TavgRuleDescriptionExtension = Tavg + "RuleDescriptionExtension";
    public static readonly XName TavgSimpleItemDefaultValue = Tavg + "SimpleItemDefaultValue";
    public static readonly XName TavgStringListOptions = Tavg + "StringListOptions";

    public static readonly XName PelravelCommonSimpleItemDefaultValue = PelravelCommon + "SimpleItemDefaultValue";
    public static readonly XName PelravelCommonStringListDefaultValue = PelravelCommon + "StringListDefaultValue";
    public static readonly XName PelravelCommonHumanAttributes = PelravelCommon + "HumanAttributes";
    public static readonly XName PelravelCommonPersonalProtectiveEquipment = PelravelCommon + "PersonalProtectiveEquipment";
    public static readonly XName PelravelCommonCarrying = PelravelCommon + "Carrying";
    public static readonly XName PelravelCommonInclude = PelravelCommon + "Include";
    public static readonly XName PelravelCommonExclude = PelravelCommon + "Exclude";
    public static readonly XName PelravelCommonAttributesSelector = PelravelCommon + "AttributesSelector";

    /// <summary>
    /// int and integer, like hexBinary and base64Binary, are distinct names, so each one matches
    /// only itself.
    /// </summary>
    public static readonly XmlQualifiedName XqnXsdString = new("string", XsdNs);
    public static readonly XmlQualifiedName XqnXsdBoolean = new("boolean", XsdNs);
    public static readonly XmlQualifiedName XqnXsdDuration = new("duration", XsdNs);
    public static readonly XmlQualifiedName XqnXsdFloat = new("float", XsdNs);
    public static readonly XmlQualifiedName XqnXsdInt = new("int", XsdNs);
    public static readonly XmlQualifiedName XqnXsdInteger = new("integer", XsdNs);
    public static readonly XmlQualifiedName XqnXsdHexBinary = new("hexBinary", XsdNs);
    public static readonly XmlQualifiedName XqnXsdBase64Binary = new("base64Binary", XsdNs);

    /// <summary>
    /// ONVIF types a parameter can declare, from direction and float values to geometry such as
    /// polygons, polylines and vectors.
    /// </summary>
    public static readonly XmlQualifiedName XqnTtDirection = new("Direction", TtNs);
    public static readonly XmlQualifiedName XqnTtFloat = new("Float", TtNs);
    public static readonly XmlQualifiedName XqnTtReferenceToken = new("ReferenceToken", TtNs);
    public static readonly XmlQualifiedName XqnTtStringList = new("StringList", TtNs);
    public static readonly XmlQualifiedName XqnTtPolygon = new("Polygon", TtNs);
    public static readonly XmlQualifiedName XqnTtPolyline = new("Polyline", TtNs);
    public static readonly XmlQualifiedName XqnTtVector = new("Vector", TtNs);

    /// <summary>
    /// Geometry types declared in Tavg descriptions.
    /// </summary>
    public static readonly XmlQualifiedName XqnTavgRoi = new("Roi", TavgNs);
    public static readonly XmlQualifiedName XqnTavgBeam = new("Beam", TavgNs);

    /// <summary>
    /// Has the same local name and namespace as PelravelCommonHumanAttributes, here as a declared
    /// type and there as an element name.
    /// </summary>
    public static readonly XmlQualifiedName XqnPelravelCommonHumanAttributes = new("HumanAttributes", PelravelCommonNs);

    /// <summary>
    /// The values of tt:Direction: the side of a segment an object crosses from, or any side.
    /// </summary>
    public enum SegmentDirection
    {
        /// <summary>
        /// Member order fixes the underlying values: Left is 0, Right is 1 and Any is 2.
        /// </summary>
        Left,
        Right,
        Any
    }
}
