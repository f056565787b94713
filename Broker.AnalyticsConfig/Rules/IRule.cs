using System.Collections.Generic;
using System.Windows;
using System.Xml;

namespace Broker.AnalyticsConfig.Rules
{
    /// <summary>
    /// Represents an analytic rule.
    /// </summary>
    interface IRule
    {
        /// <summary>
        /// The original rule name from firmware.
        /// </summary>
        string OriginalName { get; }

        /// <summary>
        /// The geometry rectangle where the rule can be placed during
        /// editing.
        /// </summary>
        Rect MaxBounds { get; }

        /// <summary>
        /// The rule preset token value.
        /// </summary>
        string PtzPreset { get; }

        /// <summary>
        /// The 't:Name' value.
        /// </summary>
        XmlQualifiedName FQRTN { get; }

        /// <summary>
        /// Returns rule items.
        /// </summary>
        /// <returns>An instance of <see cref="IReadOnlyList{IRuleItem}" /> on success,
        /// otherwise an empty list.</returns>
        IReadOnlyList<IRuleItem> GetItems();
    }
}
