/*
 * Reports which parameters and class subtypes a camera supports for one rule type. The constructor
 * starts Init on the thread pool. Init fetches the camera's supported rules, keeps the one whose
 * qualified name equals the rule type and collects its simple and element parameter names. The
 * parameter queries block on that task through IsValid before reading. GetSubTypes parses the
 * supported rule's extension XML, reads the ValidClassFilter2 string list and maps known vehicle
 * entries to localized subtypes, caching them in _subTypes.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Types.Capabilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace Broker.Ui.Rules.Unity.Types.Capabilities
{
    internal class OnvifRuleCapability : IOnvifRuleCapability
    {
        private const string TavgNs = "http://www.galrarel.com/onvif/ver10/galrarel-types";
        private const string TtNs = "http://www.onvif.org/ver10/schema";
        private const string StringListOptions = nameof(StringListOptions);
        private const string ValidClassFilter2 = nameof(ValidClassFilter2);
        private const string Name = nameof(Name);
        private const string Items = nameof(Items);
        /// <summary>
        /// Awaiting it in IsValid rethrows any failure from Init.
        /// </summary>
        private readonly Task _initTask;
        private readonly IOnvifService _onvifService;
        private readonly XmlQualifiedName _ruleName;
        private readonly List<RuleSubType> _subTypes;
        private readonly List<string> _supportedRuleParamNames;
        /// <summary>
        /// Stays null when no supported rule matches the rule type.
        /// </summary>
        private RuleInfo _supportedRule;

        public OnvifRuleCapability(IOnvifService onvifService, XmlQualifiedName ruleName)
        {
            _onvifService = onvifService;
            _ruleName = ruleName;
            _subTypes = new List<RuleSubType>();
            _supportedRuleParamNames = new List<string>();
            ExtraSupportedRuleParamNames = new List<string>();

            _initTask = Task.Run(Init);
        }

        public IList<string> ExtraSupportedRuleParamNames { get; }
        public IEnumerable<string> SupportedRuleParamNames => TskExtensions.RunSync(IsValid) ? _supportedRuleParamNames : [];
        public bool IsReady => _initTask.IsCompleted;

        /// <summary>
        /// Matches exactly and case-sensitively against the camera's names and the extra names.
        /// </summary>
        public bool IsParameterSupported(string parameter)
        {
            var isValid = TskExtensions.RunSync(IsValid);

            if (!isValid)
                return false;

            return SupportedRuleParamNames.Any(x => x == parameter) ||
                   ExtraSupportedRuleParamNames.Any(x => x == parameter);
        }

        /// <summary>
        /// Compares the short literal, so "Car" matches while "Vehicle:Car" does not.
        /// </summary>
        public bool IsSubTypeSupported(string subType)
        {
            return GetSubTypes().Any(x => x.Literal == subType);
        }

        public IEnumerable<RuleSubType> GetSubTypes()
        {
            // A filled list is returned as cached; an empty result is recomputed on the next call.
            if (_subTypes.Any())
                return _subTypes;

            var isValid = TskExtensions.RunSync(IsValid);

            if (!isValid)
                return _subTypes;

            var xmlElements = _supportedRule?.SupportedRule?.Extension?.Any;

            if (!xmlElements.IsValid())
                return _subTypes;

            try
            {
                // The extension elements are joined into one string, which parses only if it forms
                // a single root element; otherwise Parse throws and the catch returns what has
                // been collected.
                var outerXmlStrings = xmlElements!.Select(x => x.OuterXml).ToArray();
                var flattenedXml = string.Join(string.Empty, outerXmlStrings);
                var doc = XDocument.Parse(flattenedXml);

                // Takes the first StringListOptions element in the TavgNs namespace whose Name
                // attribute is ValidClassFilter2; without one, no subtypes are found.
                var classFilters = doc.Descendants(XName.Get(StringListOptions, TavgNs))
                    .FirstOrDefault(x => x.Attribute(XName.Get(Name))?.Value == ValidClassFilter2);

                if (!classFilters.IsValid())
                    return _subTypes;

                // Each Items element in the ONVIF schema namespace holds one class string.
                var ruleTypesListItems = classFilters!.Descendants(XName.Get(Items, TtNs)).Select(x => x.Value);
                foreach (var ruleType in ruleTypesListItems)
                {
                    // Only vehicle subtypes map, for example "Vehicle:Car" to the car title and
                    // "Car"; anything else, such as "Human", maps to empty strings and is skipped
                    // below.
                    var (name, literal) = ruleType switch
                    {
                        "Vehicle:Bicycle" => (Strings.BicycleTitle, "Bicycle"),
                        "Vehicle:Car" => (Strings.CarTitle, "Car"),
                        "Vehicle:Motorcycle" => (Strings.MotorcycleTitle, "Motorcycle"),
                        "Vehicle:Bus" => (Strings.BusTitle, "Bus"),
                        "Vehicle:Truck" => (Strings.TruckTitle, "Truck"),
                        "Vehicle:PickupTruck" => (Strings.PickupTruckTitle, "PickupTruck"),
                        "Vehicle:Van" => (Strings.VanTitle, "Van"),
                        "Vehicle:LargeTruck" => (Strings.LargeTruckTitle, "LargeTruck"),
                        _ => (string.Empty, string.Empty)
                    };

                    if (name.IsValid())
                    {
                        var subtype = new RuleSubType(name, literal, ruleType);
                        _subTypes.Add(subtype);
                    }
                }
            }
            catch
            {
                // ignore
            }

            return _subTypes;
        }

        private async Task Init()
        {
            var supportedRules = await _onvifService.GetPelravelSupportedRules();
            // XmlQualifiedName equality needs both the local name and the namespace to match.
            _supportedRule = supportedRules.FirstOrDefault(x => x.SupportedRule.Name.Equals(_ruleName));

            // Without parameter descriptions the supported names stay empty, so
            // SupportedRuleParamNames returns nothing.
            if (!(_supportedRule?.SupportedRule?.Parameters).IsValid())
                return;

            var names = _supportedRule.SupportedRule.Parameters.SimpleItemDescription.OrEmpty().Select(x => x.Name);
            var names2 = _supportedRule.SupportedRule.Parameters.ElementItemDescription.OrEmpty().Select(x => x.Name);
            _supportedRuleParamNames.AddRange(
                new List<string>(names)
                    .Concat(names2));
        }

        /// <summary>
        /// After the await the task has completed, so this returns true once Init has finished
        /// without throwing.
        /// </summary>
        private async Task<bool> IsValid()
        {
            await _initTask;
            return IsReady;
        }
    }
}
