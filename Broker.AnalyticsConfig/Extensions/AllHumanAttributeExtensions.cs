/*
 * Converts the attribute selections from a human-attributes control into a HumanAttributes rule.
 * Hard hat and safety vest selections feed the protective-equipment lists, and the bag selection
 * feeds the carrying lists. A disabled attribute adds nothing to either list, and the match logic
 * is attached only when several values are chosen.
 */
using System;
using System.Linq;
using static Broker.AnalyticsConfig.Controls.Custom.HumanAttributesControl;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;

namespace Broker.AnalyticsConfig.Extensions;

public static class AllHumanAttributeExtensions
{
    internal static HumanAttributes ToHumanAttributes(this AllHumanAttributes self)
    {
        // An enabled attribute adds only its selected item, and only when that item's Include flag
        // is set.
        var include = Array.Empty<string>().Concat(self.HardHat.IsEnabled
            ? self.HardHat.Items
                .Where(x => x.Include && x == self.HardHat.SelectedItem)
                .Select(x => x.Value)
            : Array.Empty<string>()).Concat(self.SafetyVest.IsEnabled ? self.SafetyVest.Items
            .Where(x => x.Include && x == self.SafetyVest.SelectedItem)
            .Select(x => x.Value) : Array.Empty<string>());

        // Uses the same selection as the include list, but keeps the selected item only when
        // Include is false, so a selected item never lands in both lists.
        var exclude = Array.Empty<string>().Concat(self.HardHat.IsEnabled ? self.HardHat.Items
                .Where(x => !x.Include && x == self.HardHat.SelectedItem)
                .Select(x => x.Value) : Array.Empty<string>())
            .Concat(self.SafetyVest.IsEnabled
                ? self.SafetyVest.Items
                    .Where(x => !x.Include && x == self.SafetyVest.SelectedItem)
                    .Select(x => x.Value)
                : Array.Empty<string>());
        // The bag attribute is the only source for the carrying lists.
        var carryingInclude = Array.Empty<string>().Concat(self.HasBag.IsEnabled
            ? self.HasBag.Items
                .Where(x => x.Include && x == self.HasBag.SelectedItem)
                .Select(x => x.Value)
            : Array.Empty<string>());

        var carryingExclude = Array.Empty<string>().Concat(self.HasBag.IsEnabled ? self.HasBag.Items
            .Where(x => !x.Include && x == self.HasBag.SelectedItem)
            .Select(x => x.Value) : Array.Empty<string>());

        // Example: hard hat include plus vest exclude gives 1 + 1 = 2, which is above 1, so the
        // selector is used; a single value alone gives 1, so the selector stays null.
        var useAttributesSelector = include.Count() + exclude.Count() + carryingInclude.Count() +
                                    carryingExclude.Count() > 1;

        return new HumanAttributes
        {
            PersonalProtectiveEquipment = new IncludeExcludeElements
            {
                Include = include.Any() ? include.ToArray() : Array.Empty<string>(),
                Exclude = exclude.Any() ? exclude.ToArray() : Array.Empty<string>()
            },
            Carrying = new IncludeExcludeElements
            {
                Include = carryingInclude.Any() ? carryingInclude.ToArray() : Array.Empty<string>(),
                Exclude = carryingExclude.Any() ? carryingExclude.ToArray() : Array.Empty<string>()
            },
            AttributesSelector = useAttributesSelector ? self.MatchLogic.SelectedItem?.Value : null
        };
    }
}
