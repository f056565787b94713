/*
 * Reads default values from an XML tree. For a given id, the scalar getters and GetStringList
 * search every descendant of the parent for the first element whose name matches a defaults
 * constant and whose "Name" attribute equals the id, then read its "Value" attribute or, for
 * string lists, its text. The target argument is ignored by every method. Any failed step returns
 * the type's default or an empty list. Getters for ranges, geometry, direction, human attributes,
 * int lists, string items and single strings return null or empty without reading the XML.
 */
using System.Linq;
using System.Xml.Linq;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using static Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor;

// ReSharper disable once InconsistentNaming
internal class PelravelDefaultsExtractor : IValueExtractor
{
    public bool GetBoolValue(XElement parent, XName target = null, string id = null)
    {
        // A failed guard returns false, the same as a missing, unparsable or stored false value,
        // so callers cannot tell these cases apart.
        if (!parent.IsValid() || !id.IsValid())
        {
            return false;
        }

        // Descendants walks the whole subtree in document order, so nested items are found, and if
        // several share the id, the first one wins.
        var item = parent
            .Descendants()
            .Where(x => x.Name == PelravelCommonSimpleItemDefaultValue)
            .FirstOrDefault(x => x.HasAttributeValue("Name", id));
        if (!item.IsValid())
        {
            return false;
        }

        // The parsed result is returned only when GetAttribute reports success.
        if (!item.GetAttribute("Value", out bool result))
        {
            return false;
        }

        return result;
    }
    /// <summary>
    /// Returns null without reading the XML.
    /// </summary>
    public DurationRange GetDurationRange(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public System.TimeSpan GetDurationValue(XElement parent, XName target = null, string id = null)
    {
        if (!parent.IsValid() || !id.IsValid())
        {
            // default(TimeSpan) is TimeSpan.Zero, so a failure looks like a stored zero duration.
            return default(System.TimeSpan);
        }

        var item = parent
            .Descendants()
            .Where(x => x.Name == PelravelCommonSimpleItemDefaultValue)
            .FirstOrDefault(x => x.HasAttributeValue("Name", id));
        if (!item.IsValid())
        {
            return default(System.TimeSpan);
        }

        // Converting the "Value" text to a TimeSpan is left to the GetAttribute extension.
        if (!item.GetAttribute("Value", out System.TimeSpan result))
        {
            return default(System.TimeSpan);
        }

        return result;
    }

    public FloatRange GetFloatRange(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public float GetFloatValue(XElement parent, XName target = null, string id = null)
    {
        if (!parent.IsValid() || !id.IsValid())
        {
            // Failure yields 0f, indistinguishable from a stored zero.
            return default;
        }

        var item = parent
                   .Descendants()
                   .Where(x => x.Name == PelravelCommonSimpleItemDefaultValue)
                   .FirstOrDefault(x => x.HasAttributeValue("Name", id))
        ;
        if (!item.IsValid())
        {
            return default;
        }

        if (!item.GetAttribute("Value", out float result))
        {
            return default;
        }

        return result;
    }

    public System.Collections.Generic.IReadOnlyList<int> GetIntList(XElement parent, XName target = null, string id = null)
    {
        // Returns an empty array rather than null, so callers can enumerate the result without a
        // null check.
        return System.Array.Empty<int>();
    }

    public HumanAttributesInfo GetHumanAttributes(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public IntRange GetIntRange(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public int GetIntValue(XElement parent, XName target = null, string id = null)
    {
        if (!parent.IsValid() || !id.IsValid())
        {
            // Failure yields 0, indistinguishable from a stored zero.
            return default;
        }

        var item = parent
                   .Descendants()
                   .Where(x => x.Name == PelravelCommonSimpleItemDefaultValue)
                   .FirstOrDefault(x => x.HasAttributeValue("Name", id))
            ;
        if (!item.IsValid())
        {
            return default;
        }

        if (!item.GetAttribute("Value", out int result))
        {
            return default;
        }

        return result;
    }

    public System.Collections.Generic.IReadOnlyList<string> GetStringItems(XElement parent, XName target = null, string id = null)
    {
        return System.Array.Empty<string>();
    }

    public System.Collections.Generic.IReadOnlyList<string> GetStringList(XElement parent, XName target = null, string id = null)
    {
        // Created up front so every early return hands back an empty list rather than null.
        var result = new System.Collections.Generic.List<string>();
        if (!parent.IsValid() || !id.IsValid())
        {
            return result;
        }

        var item = parent
                   .Descendants()
                   .Where(x => x.Name == PelravelCommonStringListDefaultValue)
                   .FirstOrDefault(x => x.HasAttributeValue("Name", id))
            ;
        if (!item.IsValid())
        {
            return result;
        }

        // XElement.Value joins all text inside the element, including text in nested children.
        var text = item.Value;
        if (!text.IsValid())
        {
            return result;
        }

        // Splits on spaces only and drops empty pieces, then trims each piece; for example "a  b\n
        // c" gives "b\n" trimmed to "b", yielding ["a","b","c"], while "a\tb" stays one entry.
        result = text.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
        return result;
    }

    public string GetStringValue(XElement parent, XName target = null, string id = null)
    {
        // Returns null even though string lists are read above.
        return null;
    }

    public OnvifPolygon GetPolygon(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public OnvifPoint GetVector(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public OnvifRoi GetRoi(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public OnvifPolyline GetPolyline(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public OnvifBeam GetBeam(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public SegmentDirection? GetDirection(XElement parent, XName target = null, string id = null)
    {
        // Null here means no direction, not a parsed value.
        return null;
    }
}
