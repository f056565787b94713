/*
 * A RuleInfo placeholder with unknown namespace and rule type, no rule or supported-rule config,
 * and both flags false; its Init does nothing.
 */
using Broker.AnalyticsConfig.Onvif.Analytics;

namespace Broker.Common.Services.Onvif.Types {
	public class DummyRuleInfo : RuleInfo {
		public DummyRuleInfo() {
			this.Init();
		}

		public override Namespaces Namespace => Namespaces.Unknown;

		public override RuleTypes RuleType => RuleTypes.Unknown;

		public override ConfigDescription SupportedRule => null;
		public override Config Rule => null;
		public override bool IsSupportedRule => false;
		public override bool IsRule => false;

		protected override void Init() {
		}
	}
}
