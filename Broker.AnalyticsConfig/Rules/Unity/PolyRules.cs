using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;

namespace Broker.AnalyticsConfig.Rules.Unity;

/// <summary>
/// New poly (Tavg, Pelravel) rules of the types a Unity camera supports.
/// </summary>
internal static class PolyRules
{
    /// <summary>
    /// A rule of the given type that is not on the camera yet: its simple parameters start from the
    /// camera's defaults, and its element parameters (zones, lines) from empty values that the
    /// editor fills in. The first save creates it on the camera.
    /// </summary>
    public static async Task<IRule> NewPolyRule(IOnvifService onvif, XmlQualifiedName fqrtn, string name)
    {
        var supported = (await RuleFactory.GetRules(onvif, false)).FirstOrDefault(x => x.FQRTN == fqrtn);
        var config = new Config
        {
            Name = name,
            Type = fqrtn,
            Parameters = new ItemList
            {
                SimpleItem = [],
                ElementItem = supported?.Parameters
                    .Where(x => x.ParameterType == PolyParameter.PolyParameterType.Element)
                    .Select(x => ToElementItem(x.Name, x.GetDefault()))
                    .OfType<ItemListElementItem>()
                    .ToArray() ?? []
            }
        };

        var ruleInfo = new RuleInfo(config);
        var args = new CameraRuleArgs(onvif, ruleInfo, await onvif.GetUnityVideoSourceConfigurationBounds(), true);

        return ruleInfo.Namespace == RuleInfo.Namespaces.Dranetia_Tavg
            ? await Task.Run(() => new TavgPolyRule(args))
            : await Task.Run(() => new PelravelPolyRule(args));
    }

    private static ItemListElementItem? ToElementItem(string name, string? xml)
    {
        if (!xml.IsValid() || !xml!.TrimStart().StartsWith("<"))
            return null;

        var document = new XmlDocument();
        document.LoadXml(xml);
        return new ItemListElementItem { Name = name, Any = document.DocumentElement };
    }
}
