/*
 * Turns a Milestone camera's live feed into an observable stream of encoded image buffers. Each
 * subscription checks the endpoint, parses its DeviceId as the camera guid and looks up the camera
 * item. It then starts a BitmapSource live stream, converts each bitmap through the image
 * manipulation service and pushes the result to the observer, at most one frame per 200 ms. The
 * stream ends with OnError on a failed check or exception, and with OnCompleted once the
 * subscription token is cancelled.
 */
using System;
using System.Drawing;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.ImageManip;
using Broker.Common.Services.Onvif.Types;
using Broker.DaemonLib.Services.LogPipe;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace Broker.Milestone.Services.Onvif;

internal class MilestoneSnapshotService(ILogPipeService<MilestoneSnapshotService> logger,
    IImageManipService imageManip) : Common.Services.Onvif.Types.Snapshots.ISnapshotService
{
    readonly IImageManipService _imageManip = imageManip;
    readonly ILogPipeService<MilestoneSnapshotService> _logger = logger;

    public IObservable<byte[]> GetSnapshots(OnvifEndpointInfo endpointInfo, string snapshotUri)
    {
        // The work runs as a thread-pool task. Disposing the subscription cancels the token that
        // Observable.Create passes in.
        return Observable.Create<byte[]>(async (observer, token) => { await Task.Run(async () =>
            {
                if (!endpointInfo.IsValid())
                {
                    _logger.LogWarning("Attempted to GetSnapshots, EndpointInfo not set");
                    observer.OnError(new Exception("Attempted to GetSnapshots, endpoint not set"));
                    return;
                }

                if (!Guid.TryParse(endpointInfo.DeviceId, out Guid cameraId))
                {
                    _logger.LogWarning("Attempted to GetSnapshots, cameraId not set");
                    observer.OnError(new Exception("Attempted to GetSnapshots, cameraId not set"));
                    return;
                }

                try
                {
                    Item camera = Configuration.Instance.GetItem(cameraId, Kind.Camera);
                    if (!camera.IsValid())
                    {
                        _logger.LogWarning("Attempted to GetSnapshots, unable to find camera by guid");
                        observer.OnError(new Exception("Attempted to GetSnapshots, unable to find camera by guid"));
                        return;
                    }

                    bool cancel = false;
                    DateTimeOffset nextFrameTime = DateTimeOffset.Now;
                    using CancellationTokenRegistration registerToken = token.Register(() => { cancel = true; });
                    BitmapSource bitmapSource = new BitmapSource();
                    // Registered before the handler is attached. When the try scope ends, whether
                    // by completion or by exception, the handler is detached before the source is
                    // stopped and closed.
                    using var _ = Disposable.Create(() =>
                    {
                        bitmapSource.NewBitmapEvent -= NewBitmapHandler;
                        bitmapSource.LiveStop();
                        bitmapSource.Close(false);
                    });

                    bitmapSource.Item = camera;
                    bitmapSource.Selected = true;
                    bitmapSource.Init();
                    bitmapSource.LiveStart();
                    bitmapSource.NewBitmapEvent += NewBitmapHandler;

                    // Keeps the try scope, and with it the live source, alive until cancellation.
                    // The loop checks the flag about once a second.
                    while (!cancel)
                    {
                        await TskExtensions.ShortcutDelay(TimeSpan.FromSeconds(1), token);
                    }

                    observer.OnCompleted();
                    return;

                    void NewBitmapHandler(Bitmap bitmap)
                    {
                        if (!bitmap.IsValid())
                        {
                            return;
                        }

                        // The handler disposes every valid bitmap it receives, including frames it
                        // skips.
                        using (bitmap)
                        {
                            if (cancel)
                            {
                                return;
                            }

                            // Worked example: a frame at 0 ms is sent and sets the next allowed
                            // time to 200 ms. Frames at 50 and 150 ms are dropped, and a frame at
                            // 210 ms is sent.
                            if (DateTimeOffset.Now < nextFrameTime)
                            {
                                return;
                            }

                            var buf = _imageManip.ToBuffer(bitmap);

                            if (buf.IsValid() && buf.Length > 0)
                            {
                                // The throttle only moves forward when a non-empty buffer is
                                // emitted. A failed conversion therefore doesn't delay the next
                                // attempt.
                                nextFrameTime = DateTimeOffset.Now.AddMilliseconds(200);
                                observer.OnNext(buf);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This catches failures in the camera lookup, the source setup and the polling
                    // loop, and ends the stream with that exception.
                    observer.OnError(ex);
                }
            },
                token);
        });
    }
}
