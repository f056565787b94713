/*
 * Abstract base for these rules. Its constructor stores CameraRuleArgs before any derived
 * constructor body runs, so derived Init methods can read Args, and each rule must supply its own
 * name, bounds, FQRTN and items.
 */
using Broker.AnalyticsConfig.Rules.Welneria.Types.Capabilities;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.Common.Services.Onvif.Types;
using System.Windows;
using System.Xml;

namespace Broker.AnalyticsConfig.Rules.Welneria.Types
{
    internal abstract class BaseRule : IRule
    {
        public BaseRule(CameraRuleArgs args) => Args = args;

        public CameraRuleArgs Args { get; }

        public virtual string PtzPreset { get; protected set; }

        public abstract string OriginalName { get; protected set; }

        public abstract Rect MaxBounds { get; protected set; }

        public abstract XmlQualifiedName FQRTN { get; protected set; }

        public abstract System.Collections.Generic.IReadOnlyList<IRuleItem> GetItems();
    }
}
