/*
 * Bundles the ONVIF service, rule description and optional drawing bounds that camera rules are
 * built from, and throws at construction if either required argument fails its IsValid check.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using System;
using System.Windows;

namespace Broker.Ui.Rules.Types
{
    internal class CameraRuleArgs
    {
        public CameraRuleArgs(IOnvifService onvif, RuleInfo ruleInfo, Rect maxBounds = default)
        {
            if (!onvif.IsValid() || !ruleInfo.IsValid())
            {
                var error = new ArgumentNullException(nameof(onvif) + ", " + nameof(ruleInfo));
                Utilities.CreateLogger<CameraRuleArgs>().LogError(error, "A ctor arg is null");
                throw error;
            }

            Onvif = onvif;
            RuleInfo = ruleInfo;
            // When no bounds are passed, MaxBounds is default(Rect), which is a zero-sized rect at
            // the origin and not Rect.Empty.
            MaxBounds = maxBounds;
        }

        public IOnvifService Onvif { get; }
        public RuleInfo RuleInfo { get; }
        public Rect MaxBounds { get; }
    }
}
