using Broker.Ui.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;

namespace Broker.Ui.Rules.Types
{
    internal class CameraBrandArgs
    {
        /// <summary>
        /// Get the <see cref="IOnvifService"/>
        /// </summary>
        public IOnvifService Onvif { get; }

        /// <summary>
        /// Get the <see cref="RuleInfo"/>
        /// </summary>
        public RuleInfo RuleInfo { get; }

        /// <summary>
        /// Get the <see cref="System.Windows.Rect"/> maximum bounds
        /// </summary>
        public System.Windows.Rect MaxBounds { get; }

        /// <summary>
        /// Initializes a new <see cref="CameraBrandArgs"/>
        /// </summary>
        public CameraBrandArgs(IOnvifService onvif, RuleInfo ruleInfo, System.Windows.Rect maxBounds = default(System.Windows.Rect))
        {
            if (!onvif.IsValid() || !ruleInfo.IsValid())
            {
                var ex = new System.ArgumentNullException($"{nameof(onvif)}, {nameof(ruleInfo)}");
                Utilities.CreateLogger<CameraBrandArgs>().LogError(ex, "A ctor arg is null");
                throw ex;
            }
            this.Onvif = onvif;
            this.RuleInfo = ruleInfo;
            this.MaxBounds = maxBounds;
        }
    }
}
