/*
 * Start opens a TCP connection and runs the whole receive loop, returning only when the session
 * ends. Stop cancels the token source that Start shares through _cts; this closes the client and
 * ends the loop.
 */
namespace Broker.Common.Services.Annex {
    using System;
    using System.Net.Sockets;
    using System.Threading;
    using System.Threading.Tasks;

    using Broker.Common.Extensions;
    using Broker.Common.Services.Annex.Types;
    using Broker.DaemonLib.Services.LogPipe;

    /// <summary>
    /// Holds a TCP session with the camera's annex endpoint and raises every block of data it
    /// receives as a <see cref="ValData" />, until Stop or the camera closes the session.
    /// </summary>
    internal class AnnexService : IAnnexService {
        private readonly ILogPipeService<AnnexService> _logger;
        private CancellationTokenSource? _cts;

        public AnnexService(ILogPipeService<AnnexService> logger) {
            _logger = logger;
        }

        /// <summary>
        /// A token source exists only while Start is running. It is cleared in Start's finally
        /// block, so a later Start can connect again.
        /// </summary>
        public bool IsStarted => _cts.IsValid();

        public event EventHandler<ValData>? ValDataReceived;

        public async Task Start(AnnexEndpointInfo info) {
            if (IsStarted) {
                _logger.LogDebug("Attempted to Start, already started");
                return;
            }

            var cts = _cts = new CancellationTokenSource();
            try {
                using var client = new TcpClient();
                await client.ConnectAsync(info.Host, info.Port).IgnoreContext();
                using var stream = client.GetStream();
                // Closing the client on cancellation makes a pending read fail, and the silent
                // catch below absorbs that failure.
                using var _ = cts.Token.Register(client.Close);
                var buffer = new byte[64 * 1024];
                int read;
                while (!cts.IsCancellationRequested && (read = await stream.ReadAsync(buffer, 0, buffer.Length, cts.Token).IgnoreContext()) > 0) {
                    // The data is copied into a new array because the buffer is reused by the next
                    // read, so each event needs its own bytes.
                    var data = new byte[read];
                    Buffer.BlockCopy(buffer, 0, data, 0, read);
                    ValDataReceived?.Invoke(this, new ValData(data));
                }
            }
            catch (Exception e) when (!cts.IsCancellationRequested) {
                // Failures are logged only when Stop was not requested; errors caused by
                // cancellation fall through to the catch below.
                _logger.LogError(e, $"Threw while receiving from {info.Host}:{info.Port}");
            }
            catch (Exception) {
                // Stopped.
            }
            finally {
                _cts = null;
                cts.Dispose();
            }
        }

        public Task Stop() {
            // This only signals cancellation and does not wait for the loop to unwind, so
            // IsStarted can briefly remain true afterwards.
            _cts?.Cancel();
            return Task.CompletedTask;
        }
    }
}
