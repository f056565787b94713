/*
 * Turns a device's analytics rule descriptions, fetched through IOnvifService, into PolyRule
 * objects: one template per supported rule type, plus one configured rule per installed rule whose
 * type matches a template. Templates are built from the rule descriptions, the device's rule
 * options and default values found in extension XML. Configured rules then copy each template's
 * parameters and fill them from the installed rule's items, read by an extractor chosen by the
 * rule's namespace. Both lists sit in a static MemoryCache keyed by method name and device, and
 * both public entry points hold a shared async lock around cache access.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Const = Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories;

/// <summary>
/// Static factory whose state is the two static fields below, so calls for every device share one
/// cache and one lock.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming")]
internal static class RuleFactory
{
    /// <summary>
    /// Named cache holding up to two lists per device: the supported-rule templates and the
    /// configured rules. Entries are found by the strings from CacheKey, so GetRules and CreateRule
    /// reach the same template entry for the same device.
    /// </summary>
    private static readonly MemoryCache s_cache = new(nameof(RuleFactory));

    /// <summary>
    /// Built with an initial and maximum count of one. GetRules and CreateRule hold it for their
    /// whole body through a using declaration, so their cache lookups, and any device fetches those
    /// lookups start, run one at a time.
    /// </summary>
    private static readonly AsyncLock s_semaphore = new(1, 1);



    /// <summary>
    /// Returns the device's supported-rule templates followed by its configured rules, or only the
    /// templates when includeCurrentRules is false. Both lists are read through the cache, so a
    /// repeat call within the expiry windows need not query the device again.
    /// </summary>
    public static async Task<IReadOnlyList<PolyRule>> GetRules(IOnvifService onvif, Boolean includeCurrentRules = true)
    {
        using IDisposable _ = await s_semaphore.WaitAsync();

        // Templates use a five-minute sliding expiration: each read within five minutes renews the
        // entry, so a device polled steadily keeps the same templates until reads pause for five
        // minutes.
        IReadOnlyList<PolyRule> supportedRules = await s_cache.GetOrCreateEx(CacheKey(onvif, nameof(GetSupportedRules)), () => GetSupportedRules(onvif), () => new CacheItemPolicy
        {
            SlidingExpiration = TimeSpan.FromMinutes(5)
        });

        // Stays empty when includeCurrentRules is false, so the Concat below yields just the
        // templates.
        IReadOnlyList<PolyRule> configuredRules = Array.Empty<PolyRule>();
        if (includeCurrentRules)
        {
            // Configured rules expire 30 seconds after being cached, however often they are read.
            // They are built from supportedRules, so the template entry has to be resolved before
            // this lookup.
            configuredRules = await s_cache.GetOrCreateEx(CacheKey(onvif, nameof(GetConfiguredRules)), () => GetConfiguredRules(onvif, supportedRules), () => new CacheItemPolicy
            {
                AbsoluteExpiration = DateTimeOffset.UtcNow.AddSeconds(30)
            });
        }

        // Builds a new array on each call, holding the same rule objects that the cache entries
        // hold.
        return supportedRules.Concat(configuredRules).ToArray();
    }

    /// <summary>
    /// Builds a single configured rule from one rule description against the cached templates; the
    /// result itself is not cached. Returns null when the description is not a rule, when its FQRTN
    /// matches no template, or when no valid extractor exists for its namespace.
    /// </summary>
    public static async Task<PolyRule?> CreateRule(IOnvifService onvif, RuleInfo ruleInfo)
    {
        if (!ruleInfo.IsRule)
        {
            return null;
        }

        using IDisposable _ = await s_semaphore.WaitAsync();
        // Same key and policy as in GetRules, so this shares and renews the template entry that
        // GetRules uses.
        IReadOnlyList<PolyRule> supportedRules = await s_cache.GetOrCreateEx(CacheKey(onvif, nameof(GetSupportedRules)), () => GetSupportedRules(onvif), () => new CacheItemPolicy
        {
            SlidingExpiration = TimeSpan.FromMinutes(5)
        });

        // Reuses the list overload of GetConfiguredRules with a one-element array, so the list has
        // zero or one rule. A HumanAttributes element added by CreateMissingElements is appended
        // to ruleInfo itself, changing the caller's object.
        return GetConfiguredRules(new[] { ruleInfo }, supportedRules)?.FirstOrDefault();
    }



    /// <summary>
    /// The key is the member name, a dot, then the service's ToString output; for a service
    /// printing as "cam1" the template key is "GetSupportedRules.cam1". Entries for two devices
    /// stay apart only as far as their services print differently. Callers pass the name
    /// explicitly, so the CallerMemberName default is not what sets the key.
    /// </summary>
    private static String CacheKey(IOnvifService onvif, [CallerMemberName] String? name = null)
    {
        return $"{name}.{onvif}";
    }

    /// <summary>
    /// Builds one SupportedPolyRule per rule type the device reports, keeping the device's order.
    /// Returns an empty list when the device reports no rule types, and also when it reports no
    /// rule options.
    /// </summary>
    private static async Task<IReadOnlyList<PolyRule>> GetSupportedRules(IOnvifService onvif)
    {
        var polyRules = new List<PolyRule>();

        IReadOnlyList<RuleInfo> supportedRules = await onvif.GetPelravelSupportedRules();
        if (!supportedRules.Any())
        {
            return polyRules;
        }

        // Rule options are fetched once and passed into every PolyInfo, where
        // ParameterOptionFactory reads them for each parameter.
        IReadOnlyList<RuleOption> ruleOptions = await onvif.GetRuleOptions();
        if (!ruleOptions.Any())
        {
            return polyRules;
        }

        foreach (RuleInfo supportedRule in supportedRules)
        {
            // Defaults used when the description omits these values or carries one that can't be
            // used: 65535 instances and not fixed.
            UInt16 maxInstances = UInt16.MaxValue;
            var fix = false;

            var parameters = new List<PolyParameter>();

            ConfigDescription configDescription = supportedRule.SupportedRule;

            // Default values for parameters come from extension XML in the description; null here
            // means every parameter of this rule takes its type's fallback value in
            // CreateSimpleParameter.
            ExtractorInfo? extractorInfo = FindDefaultExtractorInfo(configDescription);

            // maxInstances arrives as text: "10" gives 10, while "70000", "-1" or null fail to
            // parse as UInt16 and leave 65535.
            if (UInt16.TryParse(configDescription.maxInstances, out UInt16 result))
            {
                maxInstances = result;
            }

            // fixedSpecified follows the XmlSerializer pattern for optional value types; @fixed is
            // read only when it is set, otherwise false is kept.
            if (configDescription.fixedSpecified)
            {
                fix = configDescription.@fixed;
            }

            // Simple items are handled before element items, and that order carries through to
            // Parameters and later to configured rules. Each PolyInfo carries exactly one of the
            // two item descriptions, which decides the branch in CreateParameter.
            IEnumerable<ItemListDescriptionSimpleItemDescription> simpleItems = (supportedRule.SupportedRule.Parameters.SimpleItemDescription).OrEmpty();
            foreach (ItemListDescriptionSimpleItemDescription item in simpleItems)
            {
                PolyParameter? parameter = CreateParameter(new PolyInfo(supportedRule, ruleOptions, extractorInfo, item, null));
                // Items whose XML type has no parameter class yield null and are left out of the
                // template, so they never appear in configured rules either.
                if (parameter.IsValid())
                {
                    parameters.Add(parameter);
                }
            }

            IEnumerable<ItemListDescriptionElementItemDescription> elementItems = (supportedRule.SupportedRule.Parameters.ElementItemDescription).OrEmpty();
            foreach (ItemListDescriptionElementItemDescription item in elementItems)
            {
                PolyParameter? parameter = CreateParameter(new PolyInfo(supportedRule, ruleOptions, extractorInfo, null, item));
                if (parameter.IsValid())
                {
                    parameters.Add(parameter);
                }
            }

            // A template carries no rule name; the name is only set on configured rules built from
            // it.
            var polyRule = new SupportedPolyRule
            {
                FQRTN = supportedRule.FQRTN,
                MaxInstances = maxInstances,
                Parameters = parameters,
                Fixed = fix
            };

            polyRules.Add(polyRule);
        }

        return polyRules;
    }

    /// <summary>
    /// Fetches the rules currently installed on the device and matches them against the templates;
    /// no installed rules gives an empty list.
    /// </summary>
    private static async Task<IReadOnlyList<PolyRule>> GetConfiguredRules(IOnvifService onvif, IReadOnlyList<PolyRule> supportedRules)
    {
        var polyRules = new List<PolyRule>();

        IReadOnlyList<RuleInfo> rules = await onvif.GetPelravelRules();
        if (!rules.Any())
        {
            return polyRules;
        }

        return GetConfiguredRules(rules, supportedRules);
    }

    /// <summary>
    /// For each installed rule, finds the template with the same FQRTN and builds a
    /// ConfiguredPolyRule whose parameters are copies of the template's parameters, filled from the
    /// rule's items. Rules without a template or without a usable extractor are skipped, so the
    /// result can be shorter than rules.
    /// </summary>
    private static IReadOnlyList<PolyRule> GetConfiguredRules(IReadOnlyList<RuleInfo> rules, IReadOnlyList<PolyRule> supportedRules)
    {
        var polyRules = new List<PolyRule>();
        foreach (RuleInfo rule in rules)
        {
            // The first template with a matching FQRTN wins if several share one.
            PolyRule? supportedRule = supportedRules.FirstOrDefault(x => x.FQRTN == rule.FQRTN);
            if (!supportedRule.IsValid())
            {
                continue;
            }

            // The namespace picks how values are read from the rule's items: Tavg and the two
            // Pelravel sub-namespaces have their own parse methods, while plain Pelravel and any
            // other namespace map to Unknown.
            var method = rule.Namespace switch
            {
                RuleInfo.Namespaces.Pelravel => DataExtractorFactory.ParseMethod.Unknown,

                RuleInfo.Namespaces.Tavg => DataExtractorFactory.ParseMethod.TavgItemValue,

                RuleInfo.Namespaces.PelravelSg or
                    RuleInfo.Namespaces.PelravelFd => DataExtractorFactory.ParseMethod.PelravelItemValue,
                _ => DataExtractorFactory.ParseMethod.Unknown
            };

            // The whole rule is dropped when the factory gives no valid extractor for the chosen
            // method.
            IValueExtractor? extractor = DataExtractorFactory.Create(method);
            if (!extractor.IsValid())
            {
                continue;
            }

            var parameters = new List<PolyParameter>();
            // Walks the template's parameters in order, so configured parameters keep template
            // order. A parameter whose type is neither Simple nor Element falls through both
            // branches and is not added.
            foreach (PolyParameter? supportedParameter in supportedRule.Parameters.OrEmpty())
            {
                if (!supportedParameter.IsValid())
                {
                    continue;
                }

                if (supportedParameter.ParameterType == PolyParameter.PolyParameterType.Simple)
                {
                    // Value is set on the object returned by Copy, not on the template parameter
                    // held in the cached supported list.
                    PolyParameter ruleParameter = supportedParameter.Copy<PolyParameter>();
                    // Matches the installed item by name. When the rule lacks it, a new item
                    // carrying the template's default value is built, so the parameter still
                    // appears and holds that default.
                    ItemListSimpleItem? item = rule.Rule.Parameters.SimpleItem.FirstOrDefault(x => x.Name == ruleParameter.Name);
                    if (!item.IsValid())
                    {
                        item = new ItemListSimpleItem
                        {
                            Name = ruleParameter.Name,
                            Value = ruleParameter.GetDefault()
                        };
                    }

                    // The parameter is kept only when SetParameterValue recognises both its FQVTN
                    // and its class; binary parameters, for example, have no branch there and are
                    // dropped.
                    if (SetParameterValue(new ExtractorInfo(extractor, item.WrapItem()), ruleParameter))
                    {
                        parameters.Add(ruleParameter);
                    }

                    continue;
                }

                if (supportedParameter.ParameterType == PolyParameter.PolyParameterType.Element)
                {
                    // Every element item with this name produces its own copy of the parameter, so
                    // a rule with two matching items yields two parameters with the same name.
                    // Where is lazy, so the filter runs again in the foreach after Any.
                    IEnumerable<ItemListElementItem> elementItems = rule.Rule.Parameters.ElementItem.Where(x => x.Name == supportedParameter.Name);
                    // With no matching element, CreateMissingElements supplies one only for
                    // HumanAttributes; for any other name the list is empty and no parameter is
                    // added.
                    if (!elementItems.Any())
                    {
                        elementItems = CreateMissingElements(supportedParameter, rule);
                    }

                    foreach (ItemListElementItem item in elementItems)
                    {
                        PolyParameter ruleParameter = supportedParameter.Copy<PolyParameter>();
                        if (!item.IsValid() ||
                            !SetParameterValue(new ExtractorInfo(extractor, item.WrapItem()), ruleParameter))
                        {
                            continue;
                        }

                        parameters.Add(ruleParameter);
                    }

                    continue;
                }
            }

            // The name comes from the installed rule, while FQRTN, MaxInstances and Fixed come
            // from the template.
            var polyRule = new ConfiguredPolyRule
            {
                Name = rule.Rule.Name,
                FQRTN = supportedRule.FQRTN,
                MaxInstances = supportedRule.MaxInstances,
                Fixed = supportedRule.Fixed,
                Parameters = parameters
            };

            polyRules.Add(polyRule);
        }

        return polyRules;
    }

    /// <summary>
    /// Builds an empty HumanAttributes element so a configured rule still gets that parameter when
    /// the device returned none, and appends it to the rule. Returns an empty list for any other
    /// parameter name.
    /// </summary>
    private static IReadOnlyList<ItemListElementItem> CreateMissingElements(PolyParameter supportedParameter, RuleInfo rule)
    {
        var items = new List<ItemListElementItem>();
        if (supportedParameter.Name == "HumanAttributes")
        {
            var doc = new XmlDocument();

            // Builds <tt:ElementItem Name="HumanAttributes"><tt:HumanAttributes/></tt:ElementItem>
            // in the ONVIF schema namespace, wrapped in an ItemListElementItem through its Any
            // property.
            XmlElement item = doc.CreateElement("tt", "ElementItem", "http://www.onvif.org/ver10/schema");
            item.SetAttribute("Name", "HumanAttributes");

            XmlElement humanAttributes = doc.CreateElement("tt", "HumanAttributes", "http://www.onvif.org/ver10/schema");
            item.AppendChild(humanAttributes);

            var elementItem = new ItemListElementItem
            {
                Name = supportedParameter.Name,
                Any = item
            };

            items = new List<ItemListElementItem>(1) { elementItem };
            // Replaces the rule's ElementItem array with a longer one, so the RuleInfo passed in
            // is changed; a later read of the same RuleInfo sees the element and will not add it
            // again.
            rule.Rule.Parameters.ElementItem = rule.Rule.Parameters.ElementItem
                .Concat(new[] { elementItem })
                .ToArray();
        }
        return items;
    }

    /// <summary>
    /// Reads one value from the extractor's Parent element into the parameter, choosing the reader
    /// by FQVTN. Returns true only when the FQVTN has a branch and the parameter's runtime class
    /// matches it. A class mismatch, an unknown FQVTN or an invalid argument returns false, and the
    /// caller then drops the parameter.
    /// </summary>
    private static Boolean SetParameterValue(ExtractorInfo? extractorInfo, PolyParameter? parameter)
    {
        if (!extractorInfo.IsValid() ||
            !parameter.IsValid())
        {
            return false;
        }

        if (parameter.FQVTN == Const.XqnPelravelCommonHumanAttributes)
        {
            if (parameter is HumanAttributesParameter humanAttributesParameter)
            {
                // If no valid attributes block is found, Value is set to null and true is still
                // returned, so the parameter is kept empty rather than dropped.
                HumanAttributesInfo? humanAttributesItem = extractorInfo.Extractor.GetHumanAttributes(extractorInfo.Parent, null, parameter.Name);
                HumanAttributes? value = null;
                if (humanAttributesItem.IsValid())
                {
                    // Only the first selector item becomes AttributesSelector; any further ones
                    // are ignored.
                    value = new HumanAttributes
                    {
                        AttributesSelector = humanAttributesItem.SelectorItems.FirstOrDefault(),
                        Carrying = new IncludeExcludeElements
                        {
                            Exclude = humanAttributesItem.CarryingExcludeItems.ToArray(),
                            Include = humanAttributesItem.CarryingIncludeItems.ToArray()
                        },
                        PersonalProtectiveEquipment = new IncludeExcludeElements
                        {
                            Exclude = humanAttributesItem.PpeExcludeItems.ToArray(),
                            Include = humanAttributesItem.PpeIncludeItems.ToArray()
                        }
                    };
                }

                humanAttributesParameter.Value = value;
                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnXsdString)
        {
            if (parameter is StringParameter stringParameter)
            {
                
                String? stringValue = extractorInfo.Extractor.GetStringValue(extractorInfo.Parent, null, parameter.Name);
                stringParameter.Value = stringValue;
                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTtReferenceToken)
        {
            if (parameter is ReferenceTokenParameter referenceTokenParameter)
            {
                String? stringValue = extractorInfo.Extractor.GetStringValue(extractorInfo.Parent, null, parameter.Name);
                referenceTokenParameter.Value = stringValue;
                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnXsdDuration)
        {
            if (parameter is DurationParameter durationParameter)
            {
                // The reader's TimeSpan is stored as is; no check for a missing or zero duration
                // is made here.
                TimeSpan timeSpanValue = extractorInfo.Extractor.GetDurationValue(extractorInfo.Parent, null, parameter.Name);
                durationParameter.Value = timeSpanValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnXsdBoolean)
        {
            if (parameter is BooleanParameter booleanParameter)
            {
                Boolean booleanValue = extractorInfo.Extractor.GetBoolValue(extractorInfo.Parent, null, parameter.Name);
                booleanParameter.Value = booleanValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnXsdInt)
        {
            if (parameter is IntParameter xsdIntParameter)
            {
                Int32 intValue = extractorInfo.Extractor.GetIntValue(extractorInfo.Parent, null, parameter.Name);
                xsdIntParameter.Value = intValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTtFloat)
        {
            if (parameter is FloatParameter ttFloatParameter)
            {
                Single ttFloatValue = extractorInfo.Extractor.GetFloatValue(extractorInfo.Parent, null, parameter.Name);
                ttFloatParameter.Value = ttFloatValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnXsdFloat)
        {
            // Same handling as tt:Float above: both type names map to FloatParameter and
            // GetFloatValue.
            if (parameter is FloatParameter xsdFloatParameter)
            {
                Single xsdFloatValue = extractorInfo.Extractor.GetFloatValue(extractorInfo.Parent, null, parameter.Name);
                xsdFloatParameter.Value = xsdFloatValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnXsdInteger)
        {
            if (parameter is IntParameter xsdIntegerParameter)
            {
                // xsd:integer shares IntParameter and the Int32 reader with xsd:int.
                Int32 xsdIntegerValue = extractorInfo.Extractor.GetIntValue(extractorInfo.Parent, null, parameter.Name);
                xsdIntegerParameter.Value = xsdIntegerValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTtStringList)
        {
            if (parameter is StringListParameter stringListParameter)
            {
                IReadOnlyList<String> stringList = extractorInfo.Extractor.GetStringList(extractorInfo.Parent, null, parameter.Name);
                stringListParameter.Value = stringList;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTtPolygon)
        {
            if (parameter is PolygonParameter polygonParameter)
            {
                OnvifPolygon? polygonValue = extractorInfo.Extractor.GetPolygon(extractorInfo.Parent, null, parameter.Name);
                polygonParameter.Value = polygonValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTtVector)
        {
            if (parameter is VectorParameter vectorParameter)
            {
                OnvifPoint? polygonValue = extractorInfo.Extractor.GetVector(extractorInfo.Parent, null, parameter.Name);
                vectorParameter.Value = polygonValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTavgRoi)
        {
            if (parameter is RoiParameter roiParameter)
            {
                OnvifRoi? roiValue = extractorInfo.Extractor.GetRoi(extractorInfo.Parent, null, parameter.Name);
                roiParameter.Value = roiValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTtPolyline)
        {
            if (parameter is PolyLineParameter polyLineParameter)
            {
                OnvifPolyline? polyLineValue = extractorInfo.Extractor.GetPolyline(extractorInfo.Parent, null, parameter.Name);
                polyLineParameter.Value = polyLineValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTavgBeam)
        {
            if (parameter is BeamParameter beamParameter)
            {
                OnvifBeam? beamValue = extractorInfo.Extractor.GetBeam(extractorInfo.Parent, null, parameter.Name);
                beamParameter.Value = beamValue;

                return true;
            }
        }
        else if (parameter.FQVTN == Const.XqnTtDirection)
        {
            if (parameter is DirectionParameter directionParameter)
            {
                Const.SegmentDirection? directionValue = extractorInfo.Extractor.GetDirection(extractorInfo.Parent, null, parameter.Name);
                directionParameter.Value = directionValue;

                return true;
            }
        }


        // Reached for FQVTNs without a branch, such as the hexBinary and base64Binary types that
        // CreateSimpleParameter turns into BinaryParameter.
        return false;
    }

    /// <summary>
    /// Routes by the kind of description in PolyInfo, testing IsSimple first; returns null when
    /// neither kind applies.
    /// </summary>
    private static PolyParameter? CreateParameter(PolyInfo polyInfo)
    {
        if (polyInfo.IsSimple)
        {
            return CreateSimpleParameter(polyInfo);
        }

        if (polyInfo.IsElement)
        {
            return CreateElementParameter(polyInfo);
        }

        return null;
    }

    /// <summary>
    /// Maps a simple item's XML type to a parameter class and fills Default from the extension
    /// extractor when one exists. Otherwise Default keeps the type's fallback: null, a zero
    /// TimeSpan, false, 0 or an empty list. Options come from ParameterOptionFactory. Types without
    /// a branch return null.
    /// </summary>
    private static PolyParameter? CreateSimpleParameter(PolyInfo polyInfo)
    {
        if (!polyInfo.SimpleItemDescription.IsValid())
        {
            return null;
        }

        // The types are tested in a fixed order of equality checks against Const names. A type
        // added here also needs a matching branch in SetParameterValue, or configured rules will
        // drop it.
        if (polyInfo.SimpleItemDescription.Type == Const.XqnTtDirection)
        {
            Const.SegmentDirection? @default = null;
            if (polyInfo.ExtractorInfo.IsValid())
            {
                @default = polyInfo.ExtractorInfo?.Extractor
                    .GetDirection(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription?.Name);
            }

            return new DirectionParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = @default,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnXsdString)
        {
            String? value = null;
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo?.Extractor
                    .GetStringValue(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription?.Name);
            }
            return new StringParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnTtReferenceToken)
        {
            String? value = null;
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo?.Extractor
                    .GetStringValue(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription?.Name);
            }
            return new ReferenceTokenParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnXsdDuration)
        {
            TimeSpan value = new();
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo.Extractor
                    .GetDurationValue(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription.Name);
            }
            return new DurationParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnXsdBoolean)
        {
            Boolean value = false;
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo.Extractor
                    .GetBoolValue(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription.Name);
            }
            return new BooleanParameter 
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnXsdInt)
        {
            Int32 value = 0;
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo.Extractor
                    .GetIntValue(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription.Name);
            }
            return new IntParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnTtFloat)
        {
            Single value = 0;
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo.Extractor
                    .GetFloatValue(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription.Name);
            }
            return new FloatParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        // Binary parameters never get a default, even when an extractor exists.
        if (polyInfo.SimpleItemDescription.Type == Const.XqnXsdHexBinary)
        {
            return new BinaryParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = null,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnXsdFloat)
        {
            Single value = 0;
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo.Extractor
                    .GetFloatValue(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription.Name);
            }
            return new FloatParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnXsdInteger)
        {
            Int32 value = 0;
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo.Extractor
                    .GetIntValue(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription.Name);
            }
            return new IntParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnXsdBase64Binary)
        {
            return new BinaryParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = null,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.SimpleItemDescription.Type == Const.XqnTtStringList)
        {
            IReadOnlyList<String> value = Array.Empty<String>();
            if (polyInfo.ExtractorInfo.IsValid())
            {
                value = polyInfo.ExtractorInfo?.Extractor
                    .GetStringList(polyInfo.ExtractorInfo.Parent, null, polyInfo.SimpleItemDescription?.Name);
            }
            return new StringListParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Simple,
                Name = polyInfo.SimpleItemDescription.Name,
                FQVTN = polyInfo.SimpleItemDescription.Type,
                Default = value,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        return null;
    }

    /// <summary>
    /// Among element types, only string lists read a default from the extractor; regions, polygons,
    /// vectors, beams, polylines and human attributes start with null. Unrecognised types return
    /// null.
    /// </summary>
    private static PolyParameter? CreateElementParameter(PolyInfo polyInfo)
    {
        if (!polyInfo.ElementItemDescription.IsValid())
        {
            return null;
        }

        if (polyInfo.ElementItemDescription.Type == Const.XqnTavgRoi)
        {
            return new RoiParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Element,
                Name = polyInfo.ElementItemDescription.Name,
                FQVTN = polyInfo.ElementItemDescription.Type,
                Default = null,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.ElementItemDescription.Type == Const.XqnTtStringList)
        {
            IReadOnlyList<String> @default = Array.Empty<String>();
            if (polyInfo.ExtractorInfo.IsValid())
            {
                @default = polyInfo.ExtractorInfo?.Extractor
                    .GetStringList(polyInfo.ExtractorInfo.Parent, null, polyInfo.ElementItemDescription?.Name);
            }
            return new StringListParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Element,
                Name = polyInfo.ElementItemDescription.Name,
                FQVTN = polyInfo.ElementItemDescription.Type,
                Default = @default,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.ElementItemDescription.Type == Const.XqnPelravelCommonHumanAttributes)
        {
            return new HumanAttributesParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Element,
                Name = polyInfo.ElementItemDescription.Name,
                FQVTN = polyInfo.ElementItemDescription.Type,
                Default = null,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.ElementItemDescription.Type == Const.XqnTtPolygon)
        {
            return new PolygonParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Element,
                Name = polyInfo.ElementItemDescription.Name,
                FQVTN = polyInfo.ElementItemDescription.Type,
                Default = null,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.ElementItemDescription.Type == Const.XqnTtVector)
        {
            return new VectorParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Element,
                Name = polyInfo.ElementItemDescription.Name,
                FQVTN = polyInfo.ElementItemDescription.Type,
                Default = null,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.ElementItemDescription.Type == Const.XqnTavgBeam)
        {
            return new BeamParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Element,
                Name = polyInfo.ElementItemDescription.Name,
                FQVTN = polyInfo.ElementItemDescription.Type,
                Default = null,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        if (polyInfo.ElementItemDescription.Type == Const.XqnTtPolyline)
        {
            return new PolyLineParameter
            {
                ParameterType = PolyParameter.PolyParameterType.Element,
                Name = polyInfo.ElementItemDescription.Name,
                FQVTN = polyInfo.ElementItemDescription.Type,
                Default = null,
                Option = ParameterOptionFactory.CreateOption(polyInfo)
            };
        }

        return null;
    }

    /// <summary>
    /// Looks for extension XML first in the description's Parameters.Extension, then in its own
    /// Extension, and returns the first one that yields a valid extractor. WrapElements gathers the
    /// Any elements under one XElement, which becomes the extractor's Parent. Returns null when
    /// neither extension exists or neither gives an extractor.
    /// </summary>
    private static ExtractorInfo? FindDefaultExtractorInfo(ConfigDescription supportedRule)
    {
        if (supportedRule.Parameters.Extension.IsValid() && supportedRule.Parameters.Extension.Any.Any())
        {
            XElement extension = Utils.WrapElements(supportedRule.Parameters.Extension.Any);
            IValueExtractor? extractor = DataExtractorFactory.Create(extension);
            if (extractor.IsValid())
            {
                return new ExtractorInfo(extractor, extension);
            }
        }

        // Reached when the parameter-level extension is missing, empty or gives no valid
        // extractor.
        if (supportedRule.Extension.IsValid() && supportedRule.Extension.Any.Any())
        {
            XElement extension = Utils.WrapElements(supportedRule.Extension.Any);
            IValueExtractor? extractor = DataExtractorFactory.Create(extension);
            if (extractor.IsValid())
            {
                return new ExtractorInfo(extractor, extension);
            }
        }

        return null;
    }
}
