/*
 * Opens an RTSP session that requests only the metadata track, reads its tracks from the session
 * description and then streams raw frames into a pipeline the caller builds. One cancellation
 * source is shared by connect, playback and teardown. Dispose cancels that source, which ends
 * ReceiveAsync and the pipeline's token, and then disposes the client. OpenSessionAsync must
 * finish before StartPlaybackAsync, which otherwise returns at once; GetMimeType reads the tracks
 * parsed at open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Broker.Media.Common;
using Broker.Media.Metadata.Api;
using Broker.Media.RTSP.Client;
using RtspClientSharp;
using RtspClientSharp.RawFrames;

namespace Broker.Media.Metadata
{
    /// <summary>
    /// Plays the metadata stream of an RTSP endpoint: OpenSessionAsync sets the session up,
    /// StartPlaybackAsync hands every frame to a pipeline until CloseSession or Dispose.
    /// </summary>
    public sealed class VxMetadataPlayer : IDisposable
    {
        private readonly PlayerConfiguration _config;
        /// <summary>
        /// Once cancelled, this source stays cancelled, so a closed player cannot connect again.
        /// </summary>
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// Null until OpenSessionAsync runs; StartPlaybackAsync checks it.
        /// </summary>
        private RtspClient? _client;

        public VxMetadataPlayer(PlayerConfiguration config)
        {
            _config = config;
        }

        public bool VerboseLogging => MediaLog.Verbose;

        public IReadOnlyList<MediaTrack> TracksInfo { get; private set; } = Array.Empty<MediaTrack>();

        public async Task OpenSessionAsync()
        {
            // Any session type other than SessionType_UDP, including unknown values, uses TCP; new
            // Uri throws if Endpoint is not an absolute URI.
            var parameters = new ConnectionParameters(new Uri(_config.Endpoint), new NetworkCredential(_config.Username, _config.Password))
            {
                RequiredTracks = RequiredTracks.Metadata,
                RtpTransport = _config.SessionType == PlayerConfiguration.SessionType_UDP ? RtpTransportProtocol.UDP : RtpTransportProtocol.TCP
            };
            _client = new RtspClient(parameters);
            // Linked to the shared source, so Dispose also aborts a pending connect.
            using var timeout = CancellationTokenSource.CreateLinkedTokenSource(_cts.Token);
            // The timeout is at least one second: a setting of 0 or -5 becomes 1 s.
            timeout.CancelAfter(TimeSpan.FromSeconds(Math.Max(1, _config.ConnectTimeoutSeconds)));
            await _client.ConnectAsync(timeout.Token).ConfigureAwait(false);
            // ParseTracks treats a null description as empty, which yields no tracks.
            TracksInfo = ParseTracks(_client.SessionDescription);
            if (VerboseLogging)
                MediaLog.Logger?.LogDebug($"Opened {_config.Endpoint} with {TracksInfo.Count} tracks");
        }

        /// <summary>The type of the session's metadata stream, or null.</summary>
        public Task<MimeType?> GetMimeType(CancellationToken token)
        {
            // Returns the first track whose media is application. The result is null when there is
            // no such track or when that track had no matching rtpmap line. It completes
            // synchronously and ignores the token.
            return Task.FromResult(TracksInfo.FirstOrDefault(x => x.Media == "application")?.MimeType);
        }

        public async Task StartPlaybackAsync(IPipelineFactory? pipelineFactory)
        {
            // Returns without error when the session was never opened or no factory is given.
            if (_client == null || pipelineFactory == null)
                return;

            // The pipeline gets the shared token so it can stop when the session is closed.
            var pipeline = pipelineFactory.CreatePipeline(_cts.Token);
            // The delegate is kept in a local so finally can remove the same instance.
            EventHandler<RawFrame> onFrame = (_, frame) => pipeline(frame.FrameSegment);
            _client.FrameReceived += onFrame;
            try
            {
                await _client.ReceiveAsync(_cts.Token).ConfigureAwait(false);
            }
            catch (Exception e) when (!_cts.IsCancellationRequested)
            {
                // Because of the filter, only errors raised while the player is still open are
                // logged, not those caused by closing it.
                MediaLog.Logger?.LogWarning(e, $"Playback of {_config.Endpoint} ended");
            }
            catch (OperationCanceledException)
            {
                // Closed.
            }
            finally
            {
                // Detaching keeps a later playback on this client from also feeding this pipeline.
                _client.FrameReceived -= onFrame;
            }
        }

        public Task CloseSession()
        {
            Dispose();
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            // Cancelling first lets ReceiveAsync and the pipeline see the token before the client
            // is disposed.
            if (!_cts.IsCancellationRequested)
                _cts.Cancel();
            _client?.Dispose();
        }

        /// <summary>
        /// Builds one MediaTrack per m= line; a=rtpmap and a=control lines update the latest track,
        /// and attribute lines before the first m= line are skipped. Example: "m=application 0
        /// RTP/AVP 107", "a=rtpmap:107 vnd.onvif.metadata/90000" and "a=control:track3" give
        /// application, 107, vnd.onvif.metadata, 90000, track3.
        /// </summary>
        internal static IReadOnlyList<MediaTrack> ParseTracks(string? sdp)
        {
            var tracks = new List<MediaTrack>();
            foreach (var line in (sdp ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.StartsWith("m=", StringComparison.Ordinal))
                {
                    // m=<media> <port> <proto> <payload type>
                    var fields = line.Substring(2).Split(' ');
                    // Only the first payload type listed is kept; a missing or non-numeric one
                    // becomes -1.
                    var payloadType = fields.Length > 3 && int.TryParse(fields[3], out var pt) ? pt : -1;
                    tracks.Add(new MediaTrack(fields[0], payloadType, null, 0, null));
                }
                else if (tracks.Count > 0 && line.StartsWith("a=rtpmap:", StringComparison.Ordinal))
                {
                    // a=rtpmap:<payload type> <encoding name>/<clock rate>
                    var map = line.Substring(9).Split(new[] { ' ' }, 2);
                    // An rtpmap naming any other payload type is ignored. The clock rate is 0 when
                    // it is absent or not a number.
                    var encoding = map.Length > 1 ? map[1].Split('/') : Array.Empty<string>();
                    if (encoding.Length > 0 && map[0] == tracks[^1].PayloadType.ToString(CultureInfo.InvariantCulture))
                        tracks[^1] = tracks[^1] with
                        {
                            EncodingName = encoding[0],
                            ClockRate = encoding.Length > 1 && int.TryParse(encoding[1], out var rate) ? rate : 0
                        };
                }
                else if (tracks.Count > 0 && line.StartsWith("a=control:", StringComparison.Ordinal))
                {
                    // The control value is kept as written, whether relative or absolute.
                    tracks[^1] = tracks[^1] with { Control = line.Substring(10).Trim() };
                }
            }

            return tracks;
        }
    }
}
