/*
 * Connects to a camera's RTSP endpoint with its credentials and asks the client for the video
 * frame bounds, allowing twenty seconds. Exceptions thrown while awaiting the client are logged
 * and turned into the default Rect.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using Broker.Ui.Extensions;
using Broker.Ui.Services.Rtsp.Types;
using Broker.Ui.Services.Rtsp.Types.Protocol;
using Broker.Ui.Services.Rtsp.Types.Protocol.Rtsp;

using Microsoft.Extensions.Logging;

using ConnectionParameters = Broker.Ui.Services.Rtsp.Types.Protocol.ConnectionParameters;

namespace Broker.Ui.Services.Rtsp {
    internal class RtspService : IRtspService {
        private readonly ILogger<RtspService> _logger;

        public RtspService(ILogger<RtspService> logger) {
            _logger = logger;
        }

        public async Task<Rect> GetBounds(RtspEndpointInfo endpointInfo) {
            // default(Rect) has zero position and zero size, which differs from Rect.Empty;
            // callers can spot a failure by its zero width and height.
            var bounds = default(Rect);

            var parameters = new ConnectionParameters(new(endpointInfo.Endpoint),
                                                      new NetworkCredential(endpointInfo.Username, endpointInfo.Password));
            // The token cancels twenty seconds after creation, which bounds the whole request.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20));
            var client = new RtspClientInternal(parameters);
            try {
                bounds = await client.GetBounds(cts.Token);
            } catch (Exception exception) {
                _logger.LogError(exception, "Threw while GetSize");
            }
            return bounds;
        }
    }
}
