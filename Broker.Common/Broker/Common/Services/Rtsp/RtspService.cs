/*
 * Plays one camera's metadata stream and reports whether data is still arriving. Start opens a
 * player session, picks a frame pipeline from the stream's MIME type and launches a background
 * loop. OnRtpReceived raises IsReceiving true and postpones a delayer that later raises it false.
 * The loop restarts the session through TryReconnect when the flag stays false. GetTracks and
 * GetBounds each open a separate short-lived connection. GetMetadata shares one text stream per
 * endpoint string across all instances through a static, lock-guarded dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Rtsp.Types;
using Broker.Common.Services.Rtsp.Types.Protocol.Rtsp;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Media.Common;
using Broker.Media.Metadata;
using Broker.Media.Metadata.Api;
using Broker.Media.RTSP.Client;
using RtspClientSharp;
using RtspClientSharp.RawFrames;
using RtspClientSharp.RawFrames.Text;

namespace Broker.Common.Services.Rtsp;

internal class RtspService : IRtspService
{
    /// <summary>
    /// Guards s_streams both when GetMetadata inserts an entry and when an entry's Finally callback
    /// removes it, since those run on different threads.
    /// </summary>
    private static readonly object s_streamLock = new();
    /// <summary>
    /// Static, so every RtspService instance shares one live stream per key; the key is the
    /// endpoint info's ToString().
    /// </summary>
    private static readonly Dictionary<string, IObservable<string>> s_streams = new();

    private readonly ILogPipeService<RtspService> _logger;
    /// <summary>
    /// Built with FireIsReceiving(false) and a 5 s delay; OnRtpReceived calls Postpone on every
    /// packet.
    /// </summary>
    private readonly ActionDelayer _rtspReconnect;

    private RtspEndpointInfo _info;

    private bool _isReceiving;
    private VxMetadataPlayer _metaPlayer;
    private MimeType _mimeType;

    private CancellationTokenSource _reconnectCts;
    private Task _reconnectTask;

    public RtspService(ILogPipeService<RtspService> logger)
    {
        _rtspReconnect = new ActionDelayer(() => FireIsReceiving(false), TimeSpan.FromSeconds(5));
        _logger = logger;
    }

    public event EventHandler<RtpData> RtpReceived;

    public event EventHandler<bool> IsReceiving;

    /// <summary>
    /// A true value tells nullable analysis that _reconnectCts and _reconnectTask are non-null,
    /// which Stop relies on.
    /// </summary>
    [MemberNotNullWhen(true, nameof(_reconnectCts), nameof(_reconnectTask))] public bool IsStarted { get; set; }

    /// <summary>
    /// Builds the player on a thread-pool task, opens the session and reads the MIME type before it
    /// marks the service started. Any failure in these awaited steps leaves IsStarted false.
    /// </summary>
    public async Task Start(RtspEndpointInfo info)
    {
        var config = new PlayerConfiguration(info.Endpoint, 5, info.Username, info.Password,
            info.PreferTcp ? PlayerConfiguration.SessionType_TCP : PlayerConfiguration.SessionType_UDP);
        _metaPlayer = await Task.Factory.StartNew(() => new VxMetadataPlayer(config));
        try
        {
            await _metaPlayer.OpenSessionAsync();
        }
        catch
        {
            _metaPlayer.Dispose();
            throw;
        }
        _mimeType = await _metaPlayer.GetMimeType(CancellationToken.None);
        _info = info;
        IsStarted = true;
        // The playback task is discarded, so its faults are not observed here; liveness is judged
        // only from OnRtpReceived and the reconnect loop.
        _ = _metaPlayer.StartPlaybackAsync(GetPipeline(_mimeType));
        _reconnectCts = new CancellationTokenSource();
        _reconnectTask = Task.Run(ReconnectTask, _reconnectCts.Token);
        if (_metaPlayer.VerboseLogging)
            _logger.LogDebug("Started service for " + info);
    }

    public async Task Stop()
    {
        if (!IsStarted)
        {
            _logger.LogDebug("Attempted to Stop, already stopped");
            return;
        }

        await Stop(false);
    }

    /// <summary>
    /// Uses its own player, independent of any session Start opened, and closes it once TracksInfo
    /// has been read.
    /// </summary>
    public async Task<IReadOnlyList<MediaTrack>> GetTracks(RtspEndpointInfo info)
    {
        var config = new PlayerConfiguration(info.Endpoint, 5, info.Username, info.Password,
            info.PreferTcp ? PlayerConfiguration.SessionType_TCP : PlayerConfiguration.SessionType_UDP);
        var metaPlayer = await Task.Factory.StartNew(() => new VxMetadataPlayer(config));
        try
        {
            await metaPlayer.OpenSessionAsync();
            var sdp = metaPlayer.TracksInfo;
            await metaPlayer.CloseSession();

            return sdp;
        }
        finally
        {
            metaPlayer.Dispose();
        }
    }

    /// <summary>
    /// Any exception from the client call is logged and an empty Rect is returned; the token passed
    /// in cancels after 20 s.
    /// </summary>
    public async Task<Rect> GetBounds(RtspEndpointInfo endpointInfo)
    {
        Rect bounds = new();
        
        Types.Protocol.ConnectionParameters connectionParameters = new(new Uri(endpointInfo.Endpoint),
            new NetworkCredential(endpointInfo.Username, endpointInfo.Password));

        using CancellationTokenSource cancellationTokenSource = new(TimeSpan.FromSeconds(20));
        RtspClientInternal client = new(connectionParameters);
        try
        {
            bounds = await client.GetBounds(cancellationTokenSource.Token);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Threw while GetSize");
        }
        return bounds;
    }

    /// <summary>
    /// With force true the IsStarted check is skipped, which lets TryReconnect tear down whatever
    /// state is present. The loop is cancelled and awaited before the player and token source are
    /// disposed.
    /// </summary>
    private async Task Stop(bool force = false)
    {
        if (!force && !IsStarted)
        {
            _logger.LogDebug("Attempted to Stop, already stopped");
            return;
        }

        try
        {
            _rtspReconnect.Dispose();

            if (_reconnectCts.IsValid())
                _reconnectCts.Cancel();

            if (!force && _reconnectTask.IsValid()) await _reconnectTask;
            _metaPlayer?.Dispose();
            _reconnectCts?.Dispose();

            _info = default;
            _metaPlayer = null;
            _isReceiving = default;
            IsStarted = default;
            // Raised after the reset, so subscribers see false even when the flag was already
            // false.
            FireIsReceiving(false);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Threw while Stop");
        }
    }

    private async Task TryReconnect()
    {
        try
        {
            // Captured first because Stop clears _info to default; Start then reconnects to the
            // same endpoint.
            var info = _info;
            await Stop(true);
            var logMessage = $"Reconnecting to  {info}";
            _logger.LogInfo(logMessage);
            await Start(info);
        }
    	catch (Exception e)
    	{
    		_logger.LogError(e, "Threw while attempting to TryReconnect");
    	}
    }

    /// <summary>
    /// An initial 15 s grace period is followed by 1 s polls. When data is missing, the loop waits
    /// a further 15 s and reconnects only if it is still missing. For example, a stream that never
    /// delivers is restarted about 30 s after Start.
    /// </summary>
    private async Task ReconnectTask()
    {
        if (!await TskExtensions.WaitForTruth(() => _reconnectCts.IsValid(), TimeSpan.FromSeconds(5)))
        {
            _logger.LogError("Reconnect task was not started properly, stopping service");
            return;
        }

        await TskExtensions.ShortcutDelay(TimeSpan.FromSeconds(15), _reconnectCts.Token);
        while (!_reconnectCts.IsCancellationRequested)
        {
            if (IsStarted && !_isReceiving)
            {
                await TskExtensions.ShortcutDelay(TimeSpan.FromSeconds(15), _reconnectCts.Token);
                if (IsStarted && !_isReceiving)
                {
                    await TryReconnect();
                    return;
                }
            }
            else
            {
                await TskExtensions.ShortcutDelay(TimeSpan.FromSeconds(1), _reconnectCts.Token);
            }
        }
    }

    private void FireIsReceiving(bool isReceiving)
    {
        _isReceiving = isReceiving;
        IsReceiving?.Invoke(this, _isReceiving);
    }

    /// <summary>
    /// Only the first packet after silence raises IsReceiving true. Subscriber exceptions are
    /// logged so they do not escape into the pipeline's callback.
    /// </summary>
    private void OnRtpReceived(RtpData rtpdata)
    {
        if (!_isReceiving)
            FireIsReceiving(true);

        _rtspReconnect.Postpone();
        try
        {
            RtpReceived?.Invoke(this, rtpdata);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Threw while OnRtpReceived");
        }
    }

    /// <summary>
    /// AVO v7 maps to AnnexPipeline, and ONVIF or generic application types map to MetaPipeline. An
    /// invalid or unmatched type yields null.
    /// </summary>
    private IPipelineFactory GetPipeline(MimeType mimeType)
    {
        IPipelineFactory factory = null;
        if (!mimeType.IsValid())
            return factory;

        if (mimeType.Is(MimeType.AVO_APPLICATIONV7))
            factory = new AnnexPipeline(OnRtpReceived);
        else if (mimeType.Is(MimeType.ONVIF_APPLICATION) || mimeType.Is(MimeType.ANY_APPLICATION))
            factory = new MetaPipeline(OnRtpReceived);
        return factory;
    }

    public IObservable<string> GetMetadata(RtspEndpointInfo info)
    {
        // Bad input is reported as an errored observable rather than a thrown exception, so
        // callers see it on subscribe.
        if (!info.IsValid() || !info.HasCredentials || !info.Endpoint.IsValid())
        {
            _logger.LogWarning("Unable to GetMetadata from RTSP source " + info.Endpoint + ", supplied information is invalid");
            return Observable.Throw<string>(new ArgumentException());
        }

        IObservable<string> stream;
        lock (s_streamLock)
        {
            var key = info.ToString();
            if (!s_streams.TryGetValue(key, out stream))
            {
                // Publish().RefCount() connects on the first subscriber and disconnects when the
                // last one leaves. Finally then drops the entry on completion, error or disposal,
                // so the next call builds a fresh connection.
                s_streams[key] = CreateMetadata(info)
                    .Finally(() =>
                    {
                        lock (s_streamLock)
                        {
                            s_streams.Remove(key);
                        }
                    })
                    .Publish()
                    .RefCount();
            }

            // Read back after any insert so both paths return the single shared instance.
            stream = s_streams[key];
        }

        return stream;
    }

    private IObservable<string> CreateMetadata(RtspEndpointInfo info)
    {

        // Using creates a new RtspClient for each connection of the shared stream and disposes it
        // through Box when that sequence ends.
        return Observable.Using(() =>
            {
                ConnectionParameters connectionParameters = new(new Uri(info.Endpoint),
                    new NetworkCredential(info.Username, info.Password)) { RequiredTracks = RequiredTracks.Metadata, RtpTransport = info.PreferTcp ? RtpTransportProtocol.TCP : RtpTransportProtocol.UDP };
                return new Box(new RtspClient(connectionParameters), Scheduler.Default);
            },
            (Box box) =>
            {
                // Connect and the receive loop run under the subscription's token, so
                // unsubscribing cancels them.
                var connectionTask = Observable.FromAsync(async ct =>
                {
                    await box.Client.ConnectAsync(ct);
                    await box.Client.ReceiveAsync(ct);
                });

                // The connection task contributes no values, only its error or completion; merged
                // results are delivered on Scheduler.Default.
                return Observable.Merge(
                        Observable.FromEventPattern<RawFrame>(x => box.Client.FrameReceived += x,
                                x => box.Client.FrameReceived -= x)
                            .Select(x =>
                            {
                                // Non-metadata and empty frames map to null and are filtered out,
                                // as is text that fails to decode.
                                if (x.EventArgs is not RawMetadataFrame rmf || !rmf.FrameSegment.Any())
                                    return null;
                                try
                                {
                                    var segment = rmf.FrameSegment;
                                    var body = Encoding.UTF8.GetString(segment.Array, segment.Offset, segment.Count);
                                    return body.IsValid() ? body : null;
                                }
                                catch { }
                                return null;
                            })
                            .Where(x => x.IsValid())
                            .Timeout(TimeSpan.FromSeconds(10)),
                        connectionTask.IgnoreElements().Select<Unit, string>(_ => null))
                    .ObserveOn(box.Scheduler);
            });
    }

    /// <summary>
    /// Lets Observable.Using own the client's lifetime. Dispose releases only the client, not the
    /// scheduler.
    /// </summary>
    private record Box(RtspClient Client, IScheduler Scheduler) : IDisposable
    {
        public void Dispose()
        {
            Client.Dispose();
        }
    }
}
