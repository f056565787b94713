/*
 * Exposes a camera's dynamic privacy mask limits, fetched once in the background through
 * _args.Onvif. The constructor starts Init on the thread pool, and each getter blocks on the _init
 * event until that fetch has finished, then reads the cached options. If the fetch returns null or
 * throws, the event is still set in the finally block and every limit reads as 0.
 */
using System.Threading;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Types.Capabilities;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Capabilities
{
    internal class DynamicPrivacyMaskCapability : IDynamicPrivacyMaskCapability
    {
        private readonly CameraRuleArgs _args;
        private DynamicObjectMaskOptions? _options;
        /// <summary>
        /// The event starts unsignaled and Init sets it once. As a manual-reset event it then stays
        /// signaled, so only reads made before the fetch completes have to wait.
        /// </summary>
        private readonly ManualResetEvent _init = new(false);

        public DynamicPrivacyMaskCapability(CameraRuleArgs args)
        {
            _args = args;
            _ = Task.Run(Init);
        }

        public ushort MaxMasks
        {
            get
            {
                // The wait has no timeout, so the calling thread is held for as long as the fetch
                // takes.
                _init.WaitOne();

                return _options?.MaxMasks ?? 0;
            }
        }

        public ushort MaxInclusionZones
        {
            get
            {
                _init.WaitOne();

                return _options?.MaxInclusionZones ?? 0;
            }
        }

        public ushort MaxExclusionZones
        {
            get
            {
                _init.WaitOne();

                return _options?.MaxExclusionZones ?? 0;
            }
        }

        public ushort VertexLimit
        {
            get
            {
                _init.WaitOne();

                return _options?.VertexLimit ?? 0; 
            }
        }

        public ushort BlurRadiusMin
        {
            get
            {
                _init.WaitOne();

                return _options?.BlurRadiusMin ?? 0;

            }
        }

        public ushort BlurRadiusMax
        {
            get
            {
                _init.WaitOne();

                return _options?.BlurRadiusMax ?? 0;

            }
        }

        private async Task Init()
        {
            try
            {
                _options = await _args.Onvif.GetRemovableDynamicObjectMaskOptions();
            }
            finally
            {
                _init.Set();
            }
        }
    }
}
