/*
 * Reads configuration values out of an XML tree. Each method finds the first descendant named
 * Const.TtElementItem whose Name attribute matches id. It then either collects the text of that
 * item's Const.TtItems descendants, or deserializes its first child node as an OnvifRoi or
 * OnvifBeam through the resolved IUtilitiesService. An invalid parent or id, or no matching item,
 * gives an empty list or null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Const = Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor
{
    internal class TavgValueExtractor : PelravelValueExtractor
    {
        public override IReadOnlyList<string> GetStringList(XElement parent, XName? target = default, string? id = default)
        {
            var results = new List<string>();

            if (!parent.IsValid() || !id.IsValid()) return results;

            var em = parent.Descendants()
                .Where(x => x.Name == Const.TtElementItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (!em.IsValid()) return results;

            // Matching descendants at any depth are collected in document order; for example, an
            // item holding two Const.TtItems elements with the text Human and Vehicle yields
            // ["Human", "Vehicle"].
            results = em.Descendants()
                .Where(x => x.Name == Const.TtItems)
                .Select(x => x.Value)
                .ToList();

            return results;
        }

        public override OnvifRoi? GetRoi(XElement parent, XName? target = default, string? id = default)
        {
            if (!parent.IsValid() || !id.IsValid()) return default;

            var em = parent.Descendants()
                .Where(x => x.Name == Const.TtElementItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            // Only the first child node is deserialized: an item with no children returns null,
            // and any nodes after the first are ignored.
            if (em?.FirstNode is not { } first) return default;

            var val = first.ToString();

            var rt = Utilities.Resolve<IUtilitiesService>();
            return rt.FromXml<OnvifRoi>(val);
        }

        public override OnvifBeam? GetBeam(XElement parent, XName? target = default, string? id = default)
        {
            if (!parent.IsValid() || !id.IsValid()) return default;

            var em = parent.Descendants()
                .Where(x => x.Name == Const.TtElementItem)
                .FirstOrDefault(x => x.HasAttributeValue("Name", id));

            if (em?.FirstNode is not { } first) return default;

            var val = first.ToString();

            var rt = Utilities.Resolve<IUtilitiesService>();
            return rt.FromXml<OnvifBeam>(val);
        }
    }
}
