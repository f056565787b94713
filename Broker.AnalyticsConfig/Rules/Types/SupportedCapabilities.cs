/*
 * Holds the optional rule capabilities found for a camera. Each Has flag is recomputed on every
 * read by calling IsValid on the current capability object, so reassigning a property changes its
 * flag at once.
 */
using Broker.AnalyticsConfig.Rules.Types.Capabilities;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Rules.Types
{
	/// <summary>
	/// Keeps track of analytic rule capabilities to predict SDK functionality
	/// </summary>
	internal class SupportedCapabilities
    {
        #region Public Properties

        public IOnvifRuleCapability OnvifRuleCapability { get; set; }

        public IDynamicPrivacyMaskCapability DynamicPrivacyMaskCapability { get; set; }

		public IPolyCapability PolyCapability { get; set; }

		public bool HasOnvifRuleCapability => OnvifRuleCapability.IsValid();
        public bool HasDynamicPrivacyMaskCapability => DynamicPrivacyMaskCapability.IsValid();

        public bool HasPolyCapability => PolyCapability.IsValid();

        #endregion
	}
}
