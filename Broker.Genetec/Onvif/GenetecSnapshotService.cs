/*
 * Streams decoded live video frames from one camera as image buffers, at most five per second, for
 * as long as an observer stays subscribed. Each subscription runs on its own task. The task checks
 * the endpoint, parses its DeviceId into the camera Guid, starts a live source filter and waits
 * for a shared cancel flag. That flag is set either by unsubscription or by the filter's
 * unhandled-exception event. Frame and error handlers are closures over the same locals, so
 * throttling state and failure are shared between the event thread and the waiting loop.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.ImageManip;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Snapshots;
using Broker.DaemonLib.Services.LogPipe;
using Genetec.Sdk;
using Genetec.Sdk.Media;

namespace Broker.Genetec.Services.Onvif
{
    internal class GenetecSnapshotService : ISnapshotService
    {
        private readonly IEngine _engine;
        private readonly IImageManipService _imageManip;
        private readonly ILogPipeService<GenetecSnapshotService> _logger;

        public GenetecSnapshotService(ILogPipeService<GenetecSnapshotService> logger, IEngine engine, IImageManipService imageManip)
        {
            _engine = engine;
            _imageManip = imageManip;
            _logger = logger;
        }

        public IObservable<byte[]> GetSnapshots(OnvifEndpointInfo endpointInfo, string snapshotUri)
        {
            return Observable.Create<byte[]>((observer, token) => Task.Run(async () =>
            {
                if (!endpointInfo.IsValid())
                {
                    _logger.LogWarning("Attempted to GetSnapshots, EndpointInfo not set");
                    // Validation failures end the sequence before any filter is created.
                    observer.OnError(new Exception("Attempted to GetSnapshots, endpoint not set"));
                    return;
                }

                if (!Guid.TryParse(endpointInfo.DeviceId, out var cameraId))
                {
                    _logger.LogWarning("Attempted to GetSnapshots, cameraId not set");
                    observer.OnError(new Exception("Attempted to GetSnapshots, cameraId not set"));
                    return;
                }

                try
                {
                    var cancel = false;
                    Exception failure = null;
                    var nextFrameTime = DateTimeOffset.Now;

                    // Disposing the subscription cancels token, which only sets the flag; the loop
                    // below does the teardown.
                    using var registerToken = token.Register(() => { cancel = true; });
                    using var filter = new AudioVideoSourceFilter();
                    // Using declarations dispose in reverse order, so this detaches handlers and
                    // stops the filter before the filter itself is disposed.
                    using var cleanup = Disposable.Create(() =>
                    {
                        filter.UnhandledException -= UnhandledException;
                        filter.FrameDecoded -= FrameDecoded;
                        filter.Stop();
                    });
                    filter.Initialize(_engine, cameraId);
                    filter.PlayLive();
                    // Handlers are attached after PlayLive, so frames decoded before this point
                    // are not observed.
                    filter.UnhandledException += UnhandledException;
                    filter.FrameDecoded += FrameDecoded;
                    while (!cancel) await TimeSpan.FromSeconds(1).ShortcutDelay(token);
                    // Reached once cancel is set; a captured filter failure takes precedence over
                    // normal completion.
                    if (failure != null) observer.OnError(failure);
                    else observer.OnCompleted();
                    return;

                    void UnhandledException(object sender, UnhandledExceptionEventArgs e)
                    {
                        // A null or non-Exception payload still produces an error, so the sequence
                        // never completes silently after a filter fault.
                        failure = e?.ExceptionObject as Exception ?? new Exception("Video source filter raised an unhandled exception");
                        cancel = true;
                    }

                    void FrameDecoded(object sender, FrameDecodedEventArgs e)
                    {
                        if (!e?.DecodedFrameContent.IsValid() ?? true) return;
                        if (e.DecodedFrameContent.IsDisposed) return;
                        // The frame content is disposed even when the frame is skipped for
                        // cancellation or throttling.
                        using (e.DecodedFrameContent)
                        {
                            if (cancel) return;
                            // nextFrameTime starts at subscription time, so the first frame
                            // passes. Example: a frame emitted at t moves it to t+200 ms, so a
                            // frame at t+150 ms is dropped and one at t+210 ms is emitted.
                            if (DateTimeOffset.Now < nextFrameTime) return;
                            using var frame = e.DecodedFrameContent.GetBitmap();
                            var bitmapData = _imageManip.ToBuffer(frame.Bitmap);
                            if (bitmapData.IsValid() && bitmapData.Length != 0)
                            {
                                // The time is advanced only after a non-empty buffer, so a failed
                                // conversion does not delay the next attempt.
                                nextFrameTime = DateTimeOffset.Now.AddMilliseconds(1000 / 5);
                                observer.OnNext(bitmapData);
                            }

                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors from initializing or starting the filter, or from the frame handler
                    // if raised on this path, end the sequence here.
                    observer.OnError(ex);
                }
            }, token));
        }
    }
}
