/*
 * Looks up named default values under an XML element. For a requested id, it finds the first
 * descendant named Const.TavgSimpleItemDefaultValue whose Name attribute matches id and converts
 * that element's Value attribute to the requested type. The bool, int, float, TimeSpan and string
 * getters share this path and fall back to their type's default when parent or id fails IsValid,
 * when no element matches, or when GetAttribute reports failure. GetStringList instead reads the
 * items of a named Const.TavgStringListOptions element. The remaining members come back null or
 * empty, and target is ignored throughout.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Broker.Common.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using static Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor;
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

internal class TavgDefaultsExtractor : IValueExtractor
{
    public bool GetBoolValue(XElement parent, XName target = null, string id = null)
    {
        // A false result cannot be told apart from a missing or unreadable entry, so callers see
        // no difference between a stored default and an absent one.
        if (!parent.IsValid() || !id.IsValid()) return default;

        // Only the first matching element in document order is used; later elements with the same
        // Name are ignored.
        var item = parent
            .Descendants()
            .Where(x => x.Name == Const.TavgSimpleItemDefaultValue)
            .FirstOrDefault(x => x.HasAttributeValue("Name", id));

        if (!item.IsValid()) return default;

        // Conversion happens inside GetAttribute; when it returns false, the out value is
        // discarded and the default is returned.
        if (!item.GetAttribute<bool>("Value", out var value)) return default;

        return value;
    }

    public DurationRange GetDurationRange(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public TimeSpan GetDurationValue(XElement parent, XName target = null, string id = null)
    {
        if (!parent.IsValid() || !id.IsValid()) return default;

        var item = parent
         .Descendants()
         .Where(x => x.Name == Const.TavgSimpleItemDefaultValue)
         .FirstOrDefault(x => x.HasAttributeValue("Name", id));

        if (!item.IsValid()) return default;

        // A missing or unconvertible duration yields TimeSpan.Zero.
        if (!item.GetAttribute<TimeSpan>("Value", out var value)) return default;

        return value;
    }

    public FloatRange GetFloatRange(XElement parent, XName target = null, string id = null)
    {
        return null;
    }

    public float GetFloatValue(XElement parent, XName target = null, string id = null)
    {
        if (!parent.IsValid() || !id.IsValid()) return default;

        var item = parent
            .Descendants()
            .Where(x => x.Name == Const.TavgSimpleItemDefaultValue)
            .FirstOrDefault(x => x.HasAttributeValue("Name", id));

        if (!item.IsValid()) return default;

        // A missing or unreadable float gives 0, the same as a stored zero.
        if (!item.GetAttribute<float>("Value", out var value)) return default;

        return value;
    }

    public IReadOnlyList<int> GetIntList(XElement parent, XName target = null, string id = null)
    {
        // Returns empty arrays rather than null, so callers can enumerate the result without a
        // null check.
        return Array.Empty<int>();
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
        if (!parent.IsValid() || !id.IsValid()) return default;

        var item = parent
            .Descendants()
            .Where(x => x.Name == Const.TavgSimpleItemDefaultValue)
            .FirstOrDefault(x => x.HasAttributeValue("Name", id));

        if (!item.IsValid()) return default;

        // A missing or unconvertible int gives 0.
        if (!item.GetAttribute<int>("Value", out var value)) return default;

        return value;
    }

    public IReadOnlyList<string> GetStringItems(XElement parent, XName target = null, string id = null)
    {
        return Array.Empty<string>();
    }

    public IReadOnlyList<string> GetStringList(XElement parent, XName target = null, string id = null)
    {
        List<string> values = [];

        if (!parent.IsValid() || !id.IsValid()) return values;

        var options = parent
            .Descendants()
            .Where(x => x.Name == Const.TavgStringListOptions)
            .FirstOrDefault(x => x.HasAttributeValue("Name", id));

        // When no options element carries id itself, the lookup retries with "Default" prefixed,
        // so id "Zones" becomes "DefaultZones"; if that also misses, an empty list is returned.
        if (!options.IsValid())
        {
            // id is reassigned before the second query, so that query's lambda captures and
            // compares the prefixed name.
            id = "Default" + id;

            options = parent
           .Descendants()
           .Where(x => x.Name == Const.TavgStringListOptions)
           .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!options.IsValid()) return values;
        }

        // Every TtItems element at any depth under the found element is taken in document order,
        // and its text is used whole without splitting.
        values = options.Descendants().Where(x => x.Name == Const.TtItems).Select(x => x.Value).ToList();

        return values;
    }

    public string GetStringValue(XElement parent, XName target = null, string id = null)
    {
        if (!parent.IsValid() || !id.IsValid()) return default;

        var item = parent
            .Descendants()
            .Where(x => x.Name == Const.TavgSimpleItemDefaultValue)
            .FirstOrDefault(x => x.HasAttributeValue("Name", id));

        if (!item.IsValid()) return default;

        // A missing or unconvertible string returns null.
        if (!item.GetAttribute<string>("Value", out var value)) return default;

        return value;
    }

    /// <summary>
    /// This extractor provides no geometry or direction, so these getters return null.
    /// </summary>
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
        return default;
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
