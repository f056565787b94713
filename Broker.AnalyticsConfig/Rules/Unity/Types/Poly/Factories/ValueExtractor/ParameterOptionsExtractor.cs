/*
 * Reads range, list and attribute-filter values out of an XML element for the IValueExtractor
 * contract, and ignores target and id throughout. The range methods take the first descendant
 * named Const.TtMin and the first named Const.TtMax anywhere under parent and parse both texts.
 * The list methods split parent's whole text on spaces. GetHumanAttributes and GetStringItems
 * collect the values of item elements. Every scalar getter returns its type's default and every
 * geometry or direction getter returns null, so only the range and list members carry data.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Broker.Common.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor;
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
internal class ParameterOptionsExtractor : IValueExtractor
{
    /// <summary>
    /// The scalar getters hold no value here: they return false, zero, TimeSpan.Zero or null
    /// whatever the input.
    /// </summary>
    public bool GetBoolValue(XElement parent, XName target = null, string id = null)
    {
        return false;
    }

    public DurationRange GetDurationRange(XElement parent, XName target = null, string id = null)
    {
        // Returns null rather than an empty range when parent fails IsValid, or when either bound
        // is missing or fails IsValid, so callers must handle null.
        if (!parent.IsValid())
            return null;

        // Descendants searches all depths, so a TtMin nested inside a deeper child still counts,
        // and if several exist only the first in document order is used.
        var minValue = parent.Descendants().FirstOrDefault(x => x.Name == Const.TtMin)?.Value;
        var maxValue = parent.Descendants().FirstOrDefault(x => x.Name == Const.TtMax)?.Value;

        if (!minValue.IsValid() || !maxValue.IsValid())
            return null;

        // XmlConvert.ToTimeSpan expects an xsd:duration string, so "PT1M30S" gives 90 seconds; any
        // other text throws FormatException instead of returning null.
        var minTimeSpan = XmlConvert.ToTimeSpan(minValue);
        var maxTimeSpan = XmlConvert.ToTimeSpan(maxValue);

        return new DurationRange(minTimeSpan, maxTimeSpan);
    }

    public TimeSpan GetDurationValue(XElement parent, XName target = null, string id = null)
    {
        return default;
    }

    public FloatRange GetFloatRange(XElement parent, XName target = null, string id = null)
    {
        if (!parent.IsValid())
            return null;

        var minValue = parent.Descendants().FirstOrDefault(x => x.Name == Const.TtMin)?.Value;
        var maxValue = parent.Descendants().FirstOrDefault(x => x.Name == Const.TtMax)?.Value;

        if (!minValue.IsValid() || !maxValue.IsValid())
            return null;

        // Invariant culture makes "0.75" parse as 0.75 even where the current culture uses a comma
        // as the decimal separator; unparsable text throws.
        var minFloat = float.Parse(minValue, System.Globalization.CultureInfo.InvariantCulture);
        var maxFloat = float.Parse(maxValue, System.Globalization.CultureInfo.InvariantCulture);

        return new FloatRange(minFloat, maxFloat);
    }

    public float GetFloatValue(XElement parent, XName target = null, string id = null)
    {
        return default;
    }

    public IntRange GetIntRange(XElement parent, XName target = null, string id = null)
    {
        if (!parent.IsValid())
            return null;

        var minValue = parent.Descendants().FirstOrDefault(x => x.Name == Const.TtMin)?.Value;
        var maxValue = parent.Descendants().FirstOrDefault(x => x.Name == Const.TtMax)?.Value;

        if (!minValue.IsValid() || !maxValue.IsValid())
            return null;

        // int.Parse uses the current culture and throws FormatException on text such as "2.5" and
        // OverflowException on values outside the Int32 range.
        var minInt = int.Parse(minValue);
        var maxInt = int.Parse(maxValue);

        return new IntRange(minInt, maxInt);
    }

    public int GetIntValue(XElement parent, XName target = null, string id = null)
    {
        return default;
    }

    public IReadOnlyList<int> GetIntList(XElement parent, XName target = null, string id = null)
    {
        List<int> values = [];

        // An invalid parent or blank text yields an empty list, never null.
        if (!parent.IsValid()) return values;

        // Value joins the text of all descendant text nodes with no separator, so numbers held in
        // separate child elements run together.
        var numberList = parent.Value;

        if (!numberList.IsValid()) return values;

        // Only the space character separates entries and RemoveEmptyEntries drops the gaps, so "3
        // 5 8" gives [3, 5, 8]; any token that is not an integer makes int.Parse throw, and no
        // partial list is returned.
        values = numberList.Split([' '], StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x.Trim())).ToList();

        return values;
    }

    public HumanAttributesInfo GetHumanAttributes(XElement parent, XName target = null, string id = null)
    {
        // Null is returned only when parent fails IsValid; otherwise every list is built, and a
        // list is empty when no matching elements exist.
        HumanAttributesInfo info = null;

        if (!parent.IsValid()) return info;

        // Descendants finds the equipment element at any depth, but Include must be its direct
        // child and TtItems a direct child of Include.
        var includePpe = parent
            .Descendants(Const.PelravelCommonPersonalProtectiveEquipment)
            .Elements(Const.PelravelCommonInclude)
            .Elements(Const.TtItems)
            .Select(x => x.Value);

        var excludePpe = parent
            .Descendants(Const.PelravelCommonPersonalProtectiveEquipment)
            .Elements(Const.PelravelCommonExclude)
            .Elements(Const.TtItems)
            .Select(x => x.Value);

        var includeCarrying = parent
            .Descendants(Const.PelravelCommonCarrying)
            .Elements(Const.PelravelCommonInclude)
            .Elements(Const.TtItems)
            .Select(x => x.Value);

        var excludeCarrying = parent
            .Descendants(Const.PelravelCommonCarrying)
            .Elements(Const.PelravelCommonExclude)
            .Elements(Const.TtItems)
            .Select(x => x.Value);

        // Selector items sit directly under the selector element, with no include or exclude
        // level.
        var selectorItems = parent
            .Descendants(Const.PelravelCommonAttributesSelector)
            .Elements(Const.TtItems)
            .Select(x => x.Value);

        // The spreads run each deferred query once here and store the results in new collections.
        info = new HumanAttributesInfo
        {
            CarryingExcludeItems = [.. excludeCarrying],
            CarryingIncludeItems = [.. includeCarrying],
            PpeExcludeItems = [.. excludePpe],
            PpeIncludeItems = [.. includePpe],
            SelectorItems = [.. selectorItems]
        };

        return info;
    }

    public string GetStringValue(XElement parent, XName target = null, string id = null)
    {
        return default;
    }

    public IReadOnlyList<string> GetStringItems(XElement parent, XName target = null, string id = null)
    {
        List<string> values = [];

        if (!parent.IsValid()) return values;

        // Every TtItem at any depth is taken in document order, including items nested inside
        // other items.
        var items = parent
            .Descendants()
            .Where(x => x.Name == Const.TtItem)
            .Select(x => x.Value);

        if (!items.Any()) return values;

        values = [.. items];

        return values;
    }

    public IReadOnlyList<string> GetStringList(XElement parent, XName target = null, string id = null)
    {
        List<string> values = [];

        if (!parent.IsValid()) return values;

        var stringList = parent.Value;

        if (!stringList.IsValid()) return values;

        // Uses the same space-only split as GetIntList but without parsing, so "a  b" gives ["a",
        // "b"] and no token makes it throw.
        values = stringList.Split([' '], StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();

        return values;
    }

    /// <summary>
    /// This extractor supplies no geometry or direction, so these getters return null.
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

    public Const.SegmentDirection? GetDirection(XElement parent, XName target = null, string id = null)
    {
        return default;
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
