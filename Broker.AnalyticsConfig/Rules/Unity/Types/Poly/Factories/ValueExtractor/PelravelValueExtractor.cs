/*
 * Reads typed rule-argument values out of an XML configuration tree. Each working getter searches
 * every descendant of parent for the first element of one of two Const element kinds whose Name
 * attribute equals id. It then converts either that element's Value attribute or its first child
 * node. A getter falls back to false, zero, TimeSpan.Zero, null or an empty list when parent or id
 * fails IsValid, nothing matches, or conversion fails. The range, int-list, string-items, ROI and
 * beam getters return null or empty without reading the XML, and no method reads target. The class
 * holds no fields, so calls share no state.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor
{
    /// <summary>
    /// Implementátor extrakce hodnot z objektu <see cref="RuleArg"/> s použitím modelu PELRAVEL .
    /// </summary>
    internal class PelravelValueExtractor : IValueExtractor
    {
        /// <summary>
        /// A stored false and any failed lookup or conversion both come back as false, so callers
        /// cannot tell them apart.
        /// </summary>
        public virtual bool GetBoolValue(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return false;
            }

            // Descendants walks the whole subtree at any depth, not only direct children. When
            // several simple items share the same Name, the first in document order wins and the
            // rest are ignored.
            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtSimpleItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item.IsValid())
            {
                return false;
            }

            // When GetAttribute reports that Value is missing or not convertible to bool, the
            // method returns false instead of passing the failure on.
            if (!item.GetAttribute("Value", out bool result))
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// This model has no duration ranges, so callers must expect null here.
        /// </summary>
        public virtual DurationRange GetDurationRange(
            XElement parent,
            XName target = null,
            string id = null)
        {
            return null;
        }

        /// <summary>
        /// TimeSpan.Zero is the result both for a stored zero duration and for every failure path
        /// below.
        /// </summary>
        public virtual TimeSpan GetDurationValue(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return TimeSpan.Zero;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtSimpleItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item.IsValid())
            {
                return TimeSpan.Zero;
            }

            if (!item.GetAttribute("Value", out TimeSpan result))
            {
                return TimeSpan.Zero;
            }

            return result;
        }

        /// <summary>
        /// Like the other range getters, this returns null in this model.
        /// </summary>
        public virtual FloatRange GetFloatRange(
            XElement parent,
            XName target = null,
            string id = null)
        {
            return null;
        }

        /// <summary>
        /// Zero doubles as the failure result, so a stored 0 cannot be told apart from a missing
        /// item.
        /// </summary>
        public virtual float GetFloatValue(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return 0;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtSimpleItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item.IsValid())
            {
                return 0;
            }

            if (!item.GetAttribute("Value", out float result))
            {
                return 0;
            }

            return result;
        }

        /// <summary>
        /// Array.Empty returns a shared, cached empty array rather than a new instance per call.
        /// </summary>
        public virtual IReadOnlyList<int> GetIntList(
            XElement parent,
            XName target = null,
            string id = null)
        {
            return Array.Empty<int>();
        }

        /// <summary>
        /// Unlike the scalar getters, this looks up an element item, and missing sub-blocks yield
        /// empty lists rather than null. Only an invalid parent or id, or no matching item, gives
        /// null.
        /// </summary>
        public virtual HumanAttributesInfo GetHumanAttributes(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return null;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtElementItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item.IsValid())
            {
                return null;
            }

            // The path is followed at any depth below item for the equipment block, then through
            // direct Include children to direct Items children. Each Items element's text Value
            // becomes one entry. For example, two equipment blocks that each hold one Include with
            // one Items give two entries.
            var clothingIncludedItems = item
                .Descendants(Types.Const.PelravelCommonPersonalProtectiveEquipment)
                .Elements(Types.Const.PelravelCommonInclude)
                .Elements(Types.Const.TtItems)
                .Select(x => x.Value);

            var clothingExcludedItems = item
                .Descendants(Types.Const.PelravelCommonPersonalProtectiveEquipment)
                .Elements(Types.Const.PelravelCommonExclude)
                .Elements(Types.Const.TtItems)
                .Select(x => x.Value);

            var carryingIncludedItems = item
                .Descendants(Types.Const.PelravelCommonCarrying)
                .Elements(Types.Const.PelravelCommonInclude)
                .Elements(Types.Const.TtItems)
                .Select(x => x.Value);

            var carryingExcludedItems = item
                .Descendants(Types.Const.PelravelCommonCarrying)
                .Elements(Types.Const.PelravelCommonExclude)
                .Elements(Types.Const.TtItems)
                .Select(x => x.Value);

            // Only the first selector element found is used. With none, the null-conditional makes
            // selectorValue null.
            var selectorValue = item
                .Descendants(Types.Const.PelravelCommonAttributesSelector)
                .FirstOrDefault()
                ?.Value;

            // The spread expressions evaluate the lazy queries above at this point. A selector
            // value failing IsValid gives an empty SelectorItems instead of a list holding null.
            var result = new HumanAttributesInfo()
            {
                CarryingExcludeItems = [.. carryingExcludedItems],
                CarryingIncludeItems = [.. carryingIncludedItems],
                PpeExcludeItems = [.. clothingExcludedItems],
                PpeIncludeItems = [.. clothingIncludedItems],
                SelectorItems = !selectorValue.IsValid() ? [] : [selectorValue],
            };

            return result;
        }

        public virtual IntRange GetIntRange(
            XElement parent,
            XName target = null,
            string id = null)
        {
            return null;
        }

        /// <summary>
        /// Zero is returned on every failure path, the same as for a stored 0.
        /// </summary>
        public virtual int GetIntValue(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return 0;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtSimpleItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item.IsValid())
            {
                return 0;
            }

            if (!item.GetAttribute("Value", out int result))
            {
                return 0;
            }

            return result;
        }

        public virtual IReadOnlyList<string> GetStringItems(
            XElement parent,
            XName target = null,
            string id = null)
        {
            return Array.Empty<string>();
        }

        /// <summary>
        /// The result is never null: every early exit returns the fresh empty list.
        /// </summary>
        public virtual IReadOnlyList<string> GetStringList(
            XElement parent,
            XName target = null,
            string id = null)
        {
            var result = new List<string>();

            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return result;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtSimpleItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item.IsValid())
            {
                return result;
            }

            if (!item.GetAttribute("Value", out string value))
            {
                return result;
            }

            // The value is split only on the space character, and empty pieces are dropped, so "a
            // b c" becomes ["a", "b", "c"]. Trim then strips other surrounding whitespace, such as
            // tabs or newlines, from each piece.
            result = value
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Trim())
                .ToList();

            return result;
        }

        /// <summary>
        /// Null covers every failure. A present but empty Value attribute is returned as whatever
        /// GetAttribute yields.
        /// </summary>
        public virtual string GetStringValue(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return null;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtSimpleItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item.IsValid())
            {
                return null;
            }

            if (!item.GetAttribute("Value", out string result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Geometry is read from an element item's first child node, not from a Value attribute.
        /// </summary>
        public virtual OnvifPolygon GetPolygon(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return null;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtElementItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            // If no item matched, the null-conditional chain yields null and "?? true" turns that
            // into a failed check. Otherwise the first child node itself must pass IsValid.
            if (!item?.FirstNode.IsValid() ?? true)
            {
                return null;
            }

            // Only the first child node is turned into XML text for deserialization, and any
            // sibling nodes are ignored.
            string value = item.FirstNode.ToString();

            // The utilities service is resolved on every call, and deserialization is handed to
            // its FromXml.
            var result = Utilities.Resolve<IUtilitiesService>().FromXml<OnvifPolygon>(value);

            return result;
        }

        /// <summary>
        /// Unlike most getters here, this one is not virtual, so a subclass cannot override it. It
        /// follows the same first-child deserialization path as GetPolygon.
        /// </summary>
        public OnvifPoint GetVector(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return null;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtElementItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item?.FirstNode.IsValid() ?? true)
            {
                return null;
            }

            string value = item.FirstNode.ToString();

            var result = Utilities.Resolve<IUtilitiesService>().FromXml<OnvifPoint>(value);

            return result;
        }

        /// <summary>
        /// Reads the item the same way as GetPolygon, only deserializing to OnvifPolyline.
        /// </summary>
        public virtual OnvifPolyline GetPolyline(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return null;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtElementItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item?.FirstNode.IsValid() ?? true)
            {
                return null;
            }

            string value = item.FirstNode.ToString();

            var result = Utilities.Resolve<IUtilitiesService>().FromXml<OnvifPolyline>(value);

            return result;
        }

        /// <summary>
        /// Also non-virtual. The nullable return lets null stand for "not set or not parsable"
        /// rather than a default enum member.
        /// </summary>
        public SegmentDirection? GetDirection(
            XElement parent,
            XName target = null,
            string id = null)
        {
            if (!parent.IsValid() ||
                !id.IsValid())
            {
                return null;
            }

            var item = parent
                .Descendants()
                .Where(x => x.Name == Types.Const.TtSimpleItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!item.IsValid())
            {
                return null;
            }

            // Enum.TryParse without ignoreCase is case-sensitive. It also accepts numeric strings,
            // so "2" yields the member with value 2, or an unnamed cast value if none is defined.
            if (item.GetAttribute("Value", out string value) &&
                Enum.TryParse(
                    value,
                    out SegmentDirection result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Always returns null, whatever the XML holds.
        /// </summary>
        public virtual OnvifRoi GetRoi(
            XElement parent,
            XName target = null,
            string id = null)
        {
            // Na rozdíl od polygonu, bod a lomené čáry, mají rozdílnou serializaci.
            return null;
        }

        /// <summary>
        /// Beams are not read in this model, so null is returned regardless of input.
        /// </summary>
        public virtual OnvifBeam GetBeam(
            XElement parent,
            XName target = null,
            string id = null)
        {
            return null;
        }
    }
}
