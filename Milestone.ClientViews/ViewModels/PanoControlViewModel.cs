/*
 * View model for a panoramic video control that draws rectangles for detected objects and
 * field-of-view polygons from live camera metadata, and sends click, selection and tracking
 * commands to the camera over ONVIF. LoadedCmd stores the plugin manager and registers Smart
 * Client message receivers, whose handlers call ReassessOverlays. ReassessOverlays toggles
 * HideDrawingSurface, and the setter's change callback starts or stops overlay drawing under a
 * lock. Starting waits for the pano camera, then subscribes to its live metadata, where each XML
 * message updates PanoShapes or PanoFovs. The commands go through TryConnect, which sets the ONVIF
 * endpoint once per camera and keeps the outcome in _onvifState.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using Broker.Common.Controls.Drawing.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.ConfigInfo;
using Broker.Common.Services.ConfigInfo.Types;
using Broker.Common.Services.MetadataParser;
using Broker.Common.Services.MetadataParser.Types;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone.Services.Mip;
using Broker.Milestone.Services.Mip.Types;
using Milestone.ClientViews.Features.PanoView.Types;
using Prism.Commands;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;

namespace Milestone.ClientViews.Features.PanoView.ViewModels {
    internal sealed class PanoControlViewModel : BaseViewModel {
        /// <summary>
        /// Serializes ReassessOverlays so that overlapping workspace messages cannot interleave
        /// their hide and show steps.
        /// </summary>
        private readonly Broker.Common.Types.AsyncLock _reassessSemaphore;
        /// <summary>
        /// Serializes HideDrawingSurfaceChanged so that a stop and a start of overlay drawing never
        /// run at the same time.
        /// </summary>
        private readonly Broker.Common.Types.AsyncLock _overlaySemaphore;
        private readonly ILogPipeService<PanoPropertiesViewModel> _logger;
        private readonly IMipService _mip;
        private readonly IMetadataParserService _metadataParser;
        private readonly IConfigInfoService _configInfo;
        /// <summary>
        /// Set in OnLoaded; TryConnect and OnStartDrawOverlays dereference it with '!', so they
        /// need OnLoaded to have run first.
        /// </summary>
        private PanoViewPluginManager? _manager;
        private readonly IOnvifService? _onvif;
        private bool _hideDrawingSurface;
        private BrokerSettings _brokerSettings;
        private CompositeDisposable? _overlayDisposables;
        private CompositeDisposable? _disposables;
        /// <summary>
        /// Count of one, taken with a zero timeout in TryConnect, so a second concurrent command is
        /// turned away instead of queued.
        /// </summary>
        private readonly SemaphoreSlim _onvifSemaphore;
        /// <summary>
        /// Records the FQID of the camera whose endpoint was last set and whether that attempt
        /// failed, so repeated commands on the same camera can skip the setup or return at once.
        /// </summary>
        private OnvifState _onvifState;
        /// <summary>
        /// Last normalized polygons drawn, compared by ProcessPtz so PanoFovs is rebuilt only when
        /// the polygons change; reset when the metadata stream completes.
        /// </summary>
        private IReadOnlyList<IReadOnlyList<Point>> _lastFovs = Array.Empty<IReadOnlyList<Point>>();

        /// <summary>
        /// Looked up once for the type and used as the first header image of every new object
        /// rectangle.
        /// </summary>
        private static readonly ImageSource s_targetImage = (ImageSource)Application.Current.TryFindResource("TargetImage");

        public PanoControlViewModel(
            ILogPipeService<PanoPropertiesViewModel> logger,
            IMipService mip,
            IMetadataParserService metadataParser,
            IConfigInfoService configInfo) {
            _logger = logger;
            _mip = mip;
            _metadataParser = metadataParser;
            _configInfo = configInfo;

            // The direct service resolved here is passed to CachedOnvifService as its
            // IOnvifService input, so after the next statement the field holds the
            // CachedOnvifService instance.
            _onvif = Utilities.Resolve<IOnvifService>("DirectOnvifService");
            _onvif = Utilities.ResolveWithParams<CachedOnvifService>(
                inputs: (typeof(IOnvifService), _onvif));
            _onvifSemaphore = new SemaphoreSlim(1, 1);

            _overlaySemaphore = new Broker.Common.Types.AsyncLock(1, 1);
            _reassessSemaphore = new Broker.Common.Types.AsyncLock(1, 1);

            _manager = null;
            // Created here so that OnUnloaded has something to dispose even if OnLoaded never ran;
            // OnLoaded assigns a new one.
            _disposables = new CompositeDisposable();

            LoadedCmd = new DelegateCommand<PanoViewPluginManager>(OnLoaded);
            UnloadedCmd = new DelegateCommand(OnUnloaded);
            TrackItemCmd = new DelegateCommand<string>(OnTrackItem);
            ActivateDptzCmd = new DelegateCommand<ClickPoint>(OnActivateDptz);
            ClickToCenterCmd = new DelegateCommand<ClickPoint>(OnClickToCenter);
            ZoomToSelectionCmd = new DelegateCommand<AreaSelection>(OnZoomToSelection);
            ReassessOverlaysCmd = new DelegateCommand(ReassessOverlays);

            PanoShapes = new SafeObservableCollection<RectShapeItem>();
            PanoFovs = new SafeObservableCollection<PolyShapeItem>();

            // Loads the settings during construction so IsDebugMode can be read at once; the
            // MemberNotNull attribute on UpdateBrokerSettings tells nullable analysis that
            // _brokerSettings is set.
            UpdateBrokerSettings();
        }

        /// <summary>
        /// Command executed when the control is loaded.
        /// </summary>
        public DelegateCommand<PanoViewPluginManager> LoadedCmd { get; }

        /// <summary>
        /// Command executed when the control is unloaded.
        /// </summary>
        public DelegateCommand UnloadedCmd { get; }

        public SafeObservableCollection<RectShapeItem> PanoShapes { get; }
        public SafeObservableCollection<PolyShapeItem> PanoFovs { get; }

        public DelegateCommand<string> TrackItemCmd { get; }
        public DelegateCommand<ClickPoint> ActivateDptzCmd { get; }
        public DelegateCommand<ClickPoint> ClickToCenterCmd { get; }
        public DelegateCommand<AreaSelection> ZoomToSelectionCmd { get; }
        public DelegateCommand ReassessOverlaysCmd { get; }

        public bool IsDebugMode => _brokerSettings.System.EnableDebug;

        /// <summary>
        /// Changes go through SetProperty, which calls HideDrawingSurfaceChanged only when the
        /// value actually changes, so setting the same value again does not start or stop anything.
        /// </summary>
        public bool HideDrawingSurface {
            get => _hideDrawingSurface;
            set => SetProperty(ref _hideDrawingSurface, value, HideDrawingSurfaceChanged);
        }

        private void OnLoaded(PanoViewPluginManager manager) {
            // An invalid manager is logged and rejected before any state changes, leaving _manager
            // and the receivers as they were.
            if (!manager.IsValid()) {
                _logger.LogError("PanoViewPluginManager is null or invalid");
                throw new ArgumentNullException(nameof(manager));
            }

            _disposables = new CompositeDisposable();

            _manager = manager;

            UpdateBrokerSettings();

            // Both receivers are unregistered through _disposables when the control unloads.
            object stateReceiver = EnvironmentManager.Instance.RegisterReceiver(
                OnStateChange,
                new MessageIdFilter(MessageId.SmartClient.WorkSpaceStateChangedIndication));
            _disposables.Add(Disposable.Create(
                () => EnvironmentManager.Instance.UnRegisterReceiver(stateReceiver)));

            object workSpaceReceiver = EnvironmentManager.Instance.RegisterReceiver(
                OnWorkSpaceChange,
                new MessageIdFilter(MessageId.SmartClient.ShownWorkSpaceChangedIndication));
            _disposables.Add(Disposable.Create(
                () => EnvironmentManager.Instance.UnRegisterReceiver(workSpaceReceiver)));

            // Outside operational client mode the overlays stay hidden and no metadata
            // subscription is made.
            if (EnvironmentManager.Instance.Mode == Mode.ClientOperational) {
                ReassessOverlays();
            } else {
                HideDrawingSurface = true;
            }
        }

        /// <summary>
        /// Hiding first stops the metadata subscription through the change callback; disposing
        /// _disposables then unregisters the message receivers.
        /// </summary>
        private void OnUnloaded() {
            HideDrawingSurface = true;
            _disposables!.Dispose();
        }

        /// <summary>
        /// Runs on every change of HideDrawingSurface: true disposes the current overlay
        /// subscription, false builds a new one.
        /// </summary>
        private async void HideDrawingSurfaceChanged() {
            using (await _overlaySemaphore.WaitAsync().IgnoreContext()) {
                if (HideDrawingSurface) {
                    OnStopDrawOverlays();
                } else {
                    await OnStartDrawOverlays().IgnoreContext();
                }
            }
        }

        [MemberNotNull(nameof(_brokerSettings))]
        private void UpdateBrokerSettings() {
            _brokerSettings = _configInfo.Get<BrokerSettings>("broker");
            RaisePropertyChanged(nameof(IsDebugMode));
        }

        /// <summary>
        /// Message content is ignored; any state-change message causes a reassessment, and null is
        /// returned as the reply.
        /// </summary>
        private object? OnStateChange(
            Message message,
            FQID destination,
            FQID sender) {
            ReassessOverlays();

            return null;
        }

        private object? OnWorkSpaceChange(
            Message message,
            FQID destination,
            FQID sender) {
            ReassessOverlays();

            return null;
        }

        /// <summary>
        /// Always sets the surface to hidden first and shows it again only in operational mode with
        /// a Normal workspace. Because of this, a reassessment while overlays are visible causes a
        /// stop and then a fresh start, which resubscribes to metadata.
        /// </summary>
        private async void ReassessOverlays() {
            using (await _reassessSemaphore.WaitAsync().IgnoreContext()) {
                HideDrawingSurface = true;

                WorkSpaceState workSpaceState = ClientControl.Instance.WorkSpaceState;
                if (EnvironmentManager.Instance.Mode == Mode.ClientOperational &&
                    workSpaceState == WorkSpaceState.Normal) {
                    HideDrawingSurface = false;
                }
            }
        }

        private async void OnTrackItem(string objectId) {
            // No tracking command is sent unless TryConnect reports a usable endpoint.
            if (!await TryConnect().IgnoreContext()) {
                return;
            }

            await _onvif!.ExecuteMoveAndTrack(objectId).IgnoreContext();
        }

        private void OnActivateDptz(ClickPoint point) {
            // Activating digital PTZ only hides the overlays; they return at the next
            // reassessment.
            HideDrawingSurface = true;
        }

        private async void OnClickToCenter(ClickPoint point) {
            if (!await TryConnect().IgnoreContext()) {
                return;
            }

            // A zoom value of zero asks only for a move that centers the clicked normalized point.
            await _onvif!.RelativeMoveFov(point.NormalizedPoint, 0).IgnoreContext();
        }

        private async void OnZoomToSelection(AreaSelection selection) {
            if (!await TryConnect().IgnoreContext()) {
                return;
            }

            // Uses the selection's normalized point together with its zoom level.
            await _onvif!.RelativeMoveFov(selection.NormalizedPoint, selection.ZoomLevel).IgnoreContext();
        }

        /// <summary>
        /// Returns true when an ONVIF endpoint for the current pano camera is ready. It returns
        /// false if no camera is set, if another connect is already running, or if the last attempt
        /// for this camera failed. Otherwise it builds endpoint info from the camera's hardware and
        /// sets it.
        /// </summary>
        private async Task<bool> TryConnect() {
            Item? cameraItem = _manager!.PanoCamera;
            if (!cameraItem.IsValid()) {
                _logger.LogWarning("Cannot follow shape because pano camera is not set.");
                return false;
            }

            // With a zero timeout this returns false at once while another call holds the
            // semaphore.
            if (!await _onvifSemaphore.WaitAsync(0)) {
                _logger.LogWarning("ONVIF service is busy, cannot follow shape at this time.");
                return false;
            }

            using IDisposable _ = Disposable.Create(() => _onvifSemaphore.Release());

            // On the same camera, a recorded failure returns false without retrying, and a
            // previously set endpoint returns true without calling SetEndpointInfo again.
            if (Equals(_onvifState.Fqid, cameraItem.FQID)) {
                if (_onvifState.LoginFailed) {
                    return false;
                }

                if (_onvif!.IsEndpointInfoSet) {
                    return true;
                }
            }

            // Recorded before the attempt, so a failure below is tied to this camera; only a
            // change of camera clears the failed state.
            _onvifState.Fqid = cameraItem.FQID;
            _onvifState.LoginFailed = false;

            var manager = new MipCamera(cameraItem);

            var newEndpointInfo = new OnvifEndpointInfo {
                Host = manager.Hardware.EndpointAddress.Host,
                Port = (ushort)manager.Hardware.EndpointAddress.Port,
                Username = manager.Hardware.EndpointUsername,
                Password = manager.Hardware.EndpointPassword,
                ChannelIdx = (ushort)manager.CameraConfigItem.Channel,
                DeviceId = manager.ObjectId.ToString()
            };

            // On failure LoginFailed is set, so later commands on this camera return false
            // immediately.
            if (!await _onvif!.SetEndpointInfo(newEndpointInfo).IgnoreContext()) {
                _logger.LogWarning("Failed to set ONVIF endpoint info for pano camera.");
                _onvifState.LoginFailed = true;
                return false;
            }

            return true;
        }

        private async Task OnStartDrawOverlays() {
            // Waits up to two minutes for the manager to report a valid pano camera; on timeout
            // nothing is subscribed.
            if (!await TskExtensions.WaitForTruth(() => _manager!.PanoCamera.IsValid(), TimeSpan.FromMinutes(2)).IgnoreContext()) {
                _logger.LogWarning("Pano camera not set in time for testing pano shapes.");
                return;
            }
            // Disposes any earlier subscription before the new one is created.
            OnStopDrawOverlays();

            var panoCamera = new MipCamera(_manager!.PanoCamera!);
            // Already false when reached through the change callback, so SetProperty raises no
            // further callback and the overlay lock is not entered again.
            HideDrawingSurface = false;

            // The subscription is placed in a fresh composite so OnStopDrawOverlays can dispose
            // it.
            IDisposable sub = await SubscribeToMetadata(panoCamera);
            _overlayDisposables = new CompositeDisposable();
            _overlayDisposables.Add(sub);

            // attempt to hijack PTZ control regardless of whether the metadata works
            await TryConnect().IgnoreContext();
        }

        private void OnStopDrawOverlays() {
            _overlayDisposables?.Dispose();
        }

        /// <summary>
        /// Each metadata XML string is turned into a deferred task, and Concat runs them one at a
        /// time in arrival order. Each task yields true when handled, false for malformed XML or a
        /// failed frame update, and null for cancellation, other errors or no usable content. Nulls
        /// are filtered out, and a false hides the surface, which disposes this subscription.
        /// </summary>
        private async Task<IDisposable> SubscribeToMetadata(MipCamera camera) {
            IObservable<bool?> observable = _mip.GetMetadataLiveSource(camera)
                .Select(
                    x => Observable.FromAsync<bool?>(
                        async () => {
                            try {
                                var doc = XDocument.Parse(x);

                                IEnumerable<MetadataFrame>? frames = _metadataParser.Parse(doc);
                                // Object frames take precedence; PTZ field-of-view data is parsed
                                // only when the document contains no frames.
                                if (frames.IsValid() && frames.Any()) {
                                    return await ProcessFrames(frames).IgnoreContext();
                                }

                                MetadataPtz? ptz = _metadataParser.ParsePtz(doc);
                                if (ptz.IsValid()) {
                                    return await ProcessPtz(ptz).IgnoreContext();
                                }
                            } catch (OperationCanceledException) {
                                // Ignore cancellations
                                return null;
                            } catch (XmlException ex) {
                                // Malformed XML yields false, which stops drawing for this stream.
                                _logger.ThrottleError("Invalid metadata XML", ex);
                                return false;
                            } catch (Exception ex) {
                                _logger.ThrottleError("Failed to process metadata", ex);
                                return null;
                            }

                            return null;
                        }))
                .Concat()
                .Where(x => x.HasValue);

            return observable.Subscribe(
                x => {
                    if (x is false) {
                        HideDrawingSurface = true;
                    }
                },
                (Exception ex) => {
                    _logger.LogWarning(ex, $"Observable threw exception ({camera.ObjectId})");
                },
                () => {
                    // Clearing the cached polygons makes the next stream redraw them even if they
                    // are unchanged.
                    _lastFovs = Array.Empty<IReadOnlyList<Point>>();
                });
        }

        /// <summary>
        /// Always returns true, so PTZ data never hides the surface. An invalid message, or any
        /// polygon with fewer than three points, leaves the drawn polygons as they were. An empty
        /// polygon list passes the All check, so a non-empty previous set is cleared.
        /// </summary>
        private Task<bool> ProcessPtz(MetadataPtz ptz) {
            if (!ptz.IsValid()) {
                return Task.FromResult(true);
            }

            IReadOnlyList<IReadOnlyList<Point>> fovs =
                ptz.LinkedFovMetadata?.Fovs ?? Array.Empty<IReadOnlyList<Point>>();

            if (!fovs.All(x => x.Count >= 3)) {
                return Task.FromResult(true);
            }

            var adjustedPoints = new List<IReadOnlyList<Point>>();
            adjustedPoints.AddRange(
                fovs.Select(x => x.Select(xx => xx.OnvifToNormalizedPoint()).ToArray()));
            fovs = new ReadOnlyCollection<IReadOnlyList<Point>>(adjustedPoints);

            // A deep comparison avoids clearing and refilling the bound collection when the
            // polygons are the same; each polygon's id is its index, for example "0" and "1".
            if (!Utilities.SequenceEqualDeep(fovs, _lastFovs)) {
                PanoFovs.ClearAndAddRange(
                    fovs.Select(
                        (fovPoints, idx) => new PolyShapeItem(idx.ToString()) {
                            Points = fovPoints
                        }));
            }
            _lastFovs = fovs;

            return Task.FromResult(true);
        }

        /// <summary>
        /// Adds or updates a rectangle for each object with enough class confidence across all
        /// frames. Any exception is logged and returns false, which hides the surface.
        /// </summary>
        private Task<bool> ProcessFrames(IEnumerable<MetadataFrame> frames) {
            if (!frames.IsValid() || !frames.Any()) {
                return Task.FromResult(true);
            }

            try {
                foreach (MetadataFrame frame in frames) {
                    foreach (MetadataObject frameObject in frame.Objects) {
                        // Objects without a class, or with confidence of 0.1 or less, are skipped;
                        // 0.1 is skipped and 0.11 is drawn.
                        if (!frameObject.ClassType.IsValid() || !(frameObject.ClassType!.Confidence > 0.1)) {
                            continue;
                        }

                        // Corners are mapped into normalized coordinates using the frame's own
                        // translate and scale.
                        Point topLeft = frameObject.BoundingBox.TopLeft
                            .OnvifToNormalizedPoint(
                                frameObject.Frame.Translate,
                                frameObject.Frame.Scale);

                        Point bottomRight = frameObject.BoundingBox.BottomRight
                            .OnvifToNormalizedPoint(
                                frameObject.Frame.Translate,
                                frameObject.Frame.Scale);

                        // Only the size of this rectangle is used; the stored position comes from
                        // topLeft.
                        var bounds = new Rect(topLeft, bottomRight);

                        string? objectId = frameObject.ObjectId.ToString();
                        // Shapes are matched by object id, so a new id creates a shape and a
                        // repeated id updates the existing shape.
                        PanoShapes.AddOrUpdate(
                            x => x.Id == objectId,
                            constructor: () => {
                                var item = new RectDrawingItem(objectId) {
                                    TopLeft = topLeft,
                                    Size = bounds.Size,
                                    IsTrackedByPtz = frameObject.IsTrackedByPtz,
                                    HeaderImages = {
                                        new ImageShapeItem(objectId) {
                                            Source = s_targetImage,
                                            Size = new Size(Double.NaN, Double.NaN)
                                        }
                                    }
                                };

                                // In debug mode a second header image is added that shows the
                                // object id as text.
                                if (IsDebugMode) {
                                    CreateObjectIdImage(objectId, out FormattedText text, out ImageSource image);
                                    item.HeaderImages.Add(
                                        new ImageShapeItem(objectId) {
                                            Source = image,
                                            Size = new Size(text.Width, text.Height)
                                        });
                                }

                                // Registers a hide action after 250 ms and an eviction after 5 s
                                // that removes the shape from PanoShapes and disposes it; the
                                // update branch calls DelayEviction on each new sighting.
                                item.SetupHideCallback(x => x.IsVisible = false, TimeSpan.FromMilliseconds(250));
                                item.SetupEvictionCallback(
                                    x => {
                                        PanoShapes.Remove((RectShapeItem)x);
                                        x.Dispose();
                                    },
                                    TimeSpan.FromSeconds(5));

                                return item;
                            },
                            existingItem => {
                                existingItem.DelayEviction();
                                existingItem.TopLeft = topLeft;
                                existingItem.Size = bounds.Size;
                                existingItem.IsVisible = true;
                                // Only an exact RectDrawingItem gets its PTZ tracking flag
                                // refreshed; other shape types keep only the position, size and
                                // visibility updates.
                                if (existingItem.IsExactType<RectDrawingItem>()) {
                                    ((RectDrawingItem)existingItem).IsTrackedByPtz = frameObject.IsTrackedByPtz;
                                }
                            });
                    }
                }

                return Task.FromResult(true);
            } catch (Exception ex) {
                _logger.LogError(ex, "Failed to ProcessFrames");
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Renders the id as 12-unit black Segoe UI text on a white rectangle that fits the text
        /// including trailing whitespace. The formatted text is returned as well so the caller can
        /// size the image to its width and height.
        /// </summary>
        private static void CreateObjectIdImage(
            string? objectId,
            out FormattedText formattedText,
            out ImageSource textImage) {
            formattedText = new FormattedText(
                objectId,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Segoe UI"),
                12,
                System.Windows.Media.Brushes.Black,
                1);
            var background = new RectangleGeometry(
                new Rect(
                    0,
                    0,
                    formattedText.WidthIncludingTrailingWhitespace,
                    formattedText.Height));
            Geometry? textGeometry = formattedText.BuildGeometry(new Point(0, 0));

            var drawingGroup = new DrawingGroup {
                Children = {
                    new GeometryDrawing(System.Windows.Media.Brushes.White, null, background),
                    new GeometryDrawing(System.Windows.Media.Brushes.Black, null, textGeometry)
                }
            };

            textImage = new DrawingImage(drawingGroup);
            // Freezing makes the drawing immutable so it can be used from threads other than the
            // one that created it.
            textImage.Freeze();
        }
    }
}
