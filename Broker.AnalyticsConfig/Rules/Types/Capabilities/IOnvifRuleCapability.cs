using System.Collections.Generic;

namespace Broker.AnalyticsConfig.Rules.Types.Capabilities
{
    /// <summary>
    /// Represents an ONVIF rule engine capability.
    ///
    /// Note: This capability is currently not in use.
    /// </summary>
    interface IOnvifRuleCapability
    {
        /// <summary>
        /// Gets a list of supported analytic parameters, which aids in determining
        /// if the 'Options' configuration page should be enabled.
        /// </summary>
        /// <description>
        /// Issues: 'Parameter.TriggerTimeTimeout' in 'Scene metadata publisher' and 'Logical event switch'.
        /// </description>
        IReadOnlyList<string> SupportedRuleParamNames { get; }

        /// <summary>
        /// Determines if 'parameter' (like 'SmartEventAlgorithmType' in ObjectCounting and Perimeter Protection)
        /// is in the list of supported analytic parameters.
        /// </summary>
        bool IsParameterSupported(string parameter);
    }
}
