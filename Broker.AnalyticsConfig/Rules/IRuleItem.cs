using Broker.AnalyticsConfig.Rules.Types;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Rules
{
    /// <summary>
    /// Represents an analytic rule item.
    /// </summary>
    interface IRuleItem
    {
        /// <summary>
        /// The <see cref="IRule" /> parent.
        /// </summary>
        IRule ParentRule { get; }

        /// <summary>
        /// Original firmware rule name value.
        /// </summary>
        string AnalyticName { get; }

        /// <summary>
        /// Rule item identifier.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// If true, rule item is in-use.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Determines if a 'parent' rule can be deleted. This will
        /// be true if the rule item is the only rule item for
        /// the parent.
        /// </summary>
        bool CanDeleteRule { get; }

        /// <summary>
        /// Represents the rule item detection rule type.
        /// </summary>
        ClassFilters ClassFilter { get; }

        /// <summary>
        /// The rule item name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// An instances of <see cref="IRuleManager" />.
        /// </summary>
        IRuleManager Manager { get; }

        /// <summary>
        /// Rule capabilities.
        /// </summary>
        SupportedCapabilities Capabilities { get; }
    }
}
