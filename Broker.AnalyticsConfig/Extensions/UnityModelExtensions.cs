/*
 * Replaces an add/edit Unity model's DynamicPrivacyMask with a copy of the rule's model, but only
 * when both objects pass IsValid.
 */
using Broker.AnalyticsConfig.Models;
using Broker.AnalyticsConfig.Models.Unity;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Extensions
{
	internal static class UnityModelExtensions
	{
		public static void UpdateModel(this AddEditUnityModel self, DynamicPrivacyMaskRule rule)
		{
			// If IsValid returns false or null on either side, the existing mask stays unchanged.
			if (self.IsValid() != true || rule.IsValid() != true)
				return;

			self.DynamicPrivacyMask = rule.Model.Copy<DynamicPrivacyMaskModel>();
		}
	}
}
