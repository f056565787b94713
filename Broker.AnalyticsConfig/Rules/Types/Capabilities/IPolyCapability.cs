using System.Collections.Generic;

namespace Broker.AnalyticsConfig.Rules.Types.Capabilities
{
    /// <summary>
    /// Represents a rule-polygon editing capability.
    ///
    /// Note: This capability is currently not in use.
    /// </summary>
    interface IPolyCapability
    {
        /// <summary>
        /// The currently editing rule.
        /// </summary>
        Unity.Types.Poly.PolyRule CurrentRule { get; }

        /// <summary>
        /// All available analytic rules.
        /// </summary>
        IReadOnlyList<Unity.Types.Poly.PolyRule> AllRules { get; }

        /// <summary>
        /// Reverts the current rule to original.
        /// </summary>
        void RevertCurrentRuleToOriginal();

        /// <summary>
        /// Saves current rule as original (after updating it via API).
        /// </summary>
        void SaveCurrentRuleAsOriginal();
    }
}
