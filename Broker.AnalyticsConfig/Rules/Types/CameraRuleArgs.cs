/*
 * Immutable record grouping the values passed when one camera rule is edited.
 */
using System.Windows;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;

namespace Broker.AnalyticsConfig.Rules.Types
{
	/// <summary>
	/// An omitted MaxBounds is a zero-size Rect at the origin, not Rect.Empty.
	/// </summary>
	internal record CameraRuleArgs(IOnvifService Onvif, RuleInfo RuleInfo, 
		Rect MaxBounds = default, bool NewRule = false);
}
