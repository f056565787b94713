/*
 * Turns one named rule option into a typed parameter option that describes the allowed values for
 * that parameter. CreateOption finds the option by rule type and name and gets a parameter-options
 * extractor. It then dispatches on the option's value type name to one extractor method and copies
 * the result into the matching option class. Every lookup, validation or extraction failure, and
 * any unrecognised type name, makes it return null. GetTitle supplies display titles for the
 * human-attribute items.
 */
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.ParameterOptions;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Broker.AnalyticsConfig.Resources.Languages;
using Broker.Common.Extensions;
using System.Linq;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories
{
    internal static class ParameterOptionFactory
    {
        /// <summary>
        /// Callers must handle a null result: it is the only failure signal, and no exception is
        /// raised here for a missing or unsupported option.
        /// </summary>
        public static PolyParameterOption CreateOption(PolyInfo polyInfo)
        {
            // Filters by rule type before matching the name, so an option with the same name under
            // another rule type is never picked; among duplicates only the first is used.
            var ruleOption = polyInfo.AllRuleOptions
                .Where(x => x.RuleType == polyInfo.FQRTN)
                .FirstOrDefault(x => x.Name == polyInfo.Name);

            if (!ruleOption.IsValid() || !polyInfo.FQVTN.IsValid())
            {
                return null;
            }

            // The extractor is created fresh on each call; every branch below uses this one
            // instance with the option's value.
            var extractor = DataExtractorFactory.Create(DataExtractorFactory.ParseMethod.ParameterOptions);
            if (!extractor.IsValid())
            {
                return null;
            }

            // The branches compare the value type name in sequence, and the first equal constant
            // wins; a name matching none of them falls through to the final null.
            if (ruleOption.Value.Name == Const.TtStringItems)
            {
                var options = extractor.GetStringItems(ruleOption.Value);
                // String items are rejected only when empty, through Any(), rather than through
                // IsValid as the range and int-list branches are.
                if (!options.Any())
                {
                    return null;
                }

                return new StringItemsOption
                {
                    FQRTN = ruleOption.RuleType,
                    FQVTN = polyInfo.FQVTN,
                    Name = ruleOption.Name,
                    Options = options,
                };
            }
            if (ruleOption.Value.Name == Const.TtDurationRange)
            {
                var range = extractor.GetDurationRange(ruleOption.Value);
                if (!range.IsValid())
                {
                    return null;
                }

                return new DurationRangeOption
                {
                    FQRTN = ruleOption.RuleType,
                    FQVTN = polyInfo.FQVTN,
                    Name = ruleOption.Name,
                    Min = range.Min,
                    Max = range.Max,
                };
            }
            if (ruleOption.Value.Name == Const.TtIntList)
            {
                var options = extractor.GetIntList(ruleOption.Value);
                if (!options.IsValid())
                {
                    return null;
                }

                return new IntListOption
                {
                    FQRTN = ruleOption.RuleType,
                    FQVTN = polyInfo.FQVTN,
                    Name = ruleOption.Name,
                    Options = options,
                };
            }
            // Include lists pass true to GetTitle, while exclude and selector lists use the
            // default false. So "HardHat" in CarryingIncludeItems gets the when-present title, and
            // in CarryingExcludeItems the when-absent title.
            if (ruleOption.Value.Name == Const.PelravelCommonHumanAttributes)
            {
                var attributes = extractor.GetHumanAttributes(ruleOption.Value);
                if (!attributes.IsValid())
                {
                    return null;
                }

                return new HumanAttributesOption
                {
                    FQRTN = ruleOption.RuleType,
                    FQVTN = polyInfo.FQVTN,
                    Name = ruleOption.Name,
                    CarryingExcludeItems = [.. attributes.CarryingExcludeItems.Select(x => new AttributeItem(x, GetTitle(x)))],
                    CarryingIncludeItems = [.. attributes.CarryingIncludeItems.Select(x => new AttributeItem(x, GetTitle(x, true)))],
                    PpeExcludeItems = [.. attributes.PpeExcludeItems.Select(x => new AttributeItem(x, GetTitle(x)))],
                    PpeIncludeItems = [.. attributes.PpeIncludeItems.Select(x => new AttributeItem(x, GetTitle(x, true)))],
                    SelectorItems = [.. attributes.SelectorItems.Select(x => new AttributeItem(x, GetTitle(x)))],
                };
            }
            if (ruleOption.Value.Name == Const.TtIntRange)
            {
                var range = extractor.GetIntRange(ruleOption.Value);
                if (!range.IsValid())
                {
                    return null;
                }

                return new IntRangeOption
                {
                    FQRTN = ruleOption.RuleType,
                    FQVTN = polyInfo.FQVTN,
                    Name = ruleOption.Name,
                    Min = range.Min,
                    Max = range.Max,
                };
            }
            if (ruleOption.Value.Name == Const.TtStringList)
            {
                var options = extractor.GetStringList(ruleOption.Value);
                // An empty string list yields null, so no option is offered without choices.
                if (!options.Any())
                {
                    return null;
                }

                return new StringListOption
                {
                    FQRTN = ruleOption.RuleType,
                    FQVTN = polyInfo.FQVTN,
                    Name = ruleOption.Name,
                    Options = options,
                };
            }
            if (ruleOption.Value.Name == Const.TtFloatRange)
            {
                var range = extractor.GetFloatRange(ruleOption.Value);
                if (!range.IsValid())
                {
                    return null;
                }

                return new FloatRangeOption
                {
                    FQRTN = ruleOption.RuleType,
                    FQVTN = polyInfo.FQVTN,
                    Name = ruleOption.Name,
                    Min = range.Min,
                    Max = range.Max,
                };
            }
            
            // Reached when the value type name matches no supported kind.
            return null;
        }

        /// <summary>
        /// The key itself comes back when it is not one of the listed names; for example, "Helmet"
        /// returns "Helmet" unchanged.
        /// </summary>
        internal static string GetTitle(string key, bool include = false)
        {
            // The guarded arms must stay above the unguarded ones. For example, with "HardHat" and
            // include false, the first arm gives WhenAbsentTitle; with include true, the guard
            // fails and the later "HardHat" arm gives WhenPresentTitle. "And" and "Or" ignore
            // include entirely.
            var itemName = key switch
                {
                    "HardHat" when include == false => Strings.WhenAbsentTitle,
                    "SafetyVest" when include == false => Strings.WhenAbsentTitle,
                    "HasBag" when include == false => Strings.WhenAbsentTitle,
                    "HardHat" => Strings.WhenPresentTitle,
                    "SafetyVest" => Strings.WhenPresentTitle,
                    "HasBag" => Strings.WhenPresentTitle,
                    "And" => Strings.AllOfThemTitle,
                    "Or" => Strings.AnyOfThemTitle,
                    _ => key,
                };

            return itemName;
        }
    }
}
