/*
 * Keeps the overlay shapes drawn over a camera snapshot in step with an IxsarioModel rule and an
 * ONVIF endpoint. Setting an endpoint resets the designer size and subscribes to the service's
 * snapshot stream. Each decoded frame sets Snapshot, which derives AspectRatio and the designer X
 * and Y resolution. When a rule model is set and the frame size differs from the last build, the
 * overlays are cleared and rebuilt by AddOverlays, which scales each model point from
 * IxsarioModel.MaxBounds into designer pixels; GetCurrentModel runs the reverse path to turn the
 * shape items back into overlay records. Collection changes refresh ShowSendToBack,
 * ShowDeleteRegion and HasValidShapes and raise ItemsChanged, and the hidden-type mask applies
 * both to existing items and to items added later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prism.Commands;
using Prism.Mvvm;
using Broker.AnalyticsConfig.Collections;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Events;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Events;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Items;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;

namespace Broker.AnalyticsConfig.Controls.Ixsario
{
    internal class IxsarioControlModel : BindableBase, Types.IIxsarioControlModel, IDisposable
    {
        private readonly IOnvifService _onvif;
        private double _aspectRatio;
        /// <summary>
        /// Rule model from the last SetRuleModelCmd; SnapshotChanged rebuilds the overlays from it
        /// whenever the snapshot size changes.
        /// </summary>
        private IxsarioModel _currentModel;
        /// <summary>
        /// Designer size the overlays were last built for; it is reset to default when a new rule
        /// model arrives, so the next valid snapshot triggers a rebuild.
        /// </summary>
        private Size _currentSize;
        private ushort _designerXResolution;
        private ushort _designerYResolution;
        private bool _hasValidShapes;
        /// <summary>
        /// Overlay types to hide; AddOverlays reads it so newly built items start hidden, and
        /// HideOverlayItems and ShowOverlayItems rewrite it.
        /// </summary>
        private OverlayItems _hiddenItems;
        private double _scaleFactor;
        private bool _showDeleteRegion;
        private bool _showSendToBack;
        private BitmapSource _snapshot;
        /// <summary>
        /// Snapshot stream subscription for the current endpoint; it is disposed before switching
        /// endpoints and on Dispose.
        /// </summary>
        private IDisposable _snapshotSub;
        /// <summary>
        /// Incremented on each endpoint change, so OnSetOnvifEndpoint can drop results from an
        /// endpoint that was replaced while it was awaiting.
        /// </summary>
        private int _endpointVersion;

        public IxsarioControlModel(IOnvifService onvif)
        {
            _onvif = onvif;

            SetRuleModelCmd = new DelegateCommand<IxsarioModel>(OnSetRuleModel);
            SetOnvifEndpointCmd = new DelegateCommand<OnvifEndpointInfo?>(OnSetOnvifEndpoint);
            DragPointCompletedCmd = new DelegateCommand<DragPointCompletedRoutedEventArgs>(OnDragPointCompleted);
            ItemsMovedCmd = new DelegateCommand<ItemsListRoutedEventArgs>(OnItemsMoved);
            SelectionChangedCmd = new DelegateCommand<ItemsListRoutedEventArgs>(OnSelectionChanged);
            UpdateScaleFactorCmd = new DelegateCommand<DependencyPropertyChangedEventArgs?>(OnUpdateScaleFactor);
            DeletePointCmd = new DelegateCommand<object>(OnDeletePoint);
            DeleteItemCmd = new DelegateCommand<object>(OnDeleteItem);

            // Stays subscribed until Dispose(bool); each add, remove or clear recomputes
            // ShowSendToBack, ShowDeleteRegion and HasValidShapes.
            Items = new ObjectDetectionItemCollection();
            Items.CollectionChanged += ItemsCollectionChanged;
        }

        #region Commands

        /// <summary>
        /// Each command passes its parameter to the private handler wired in the constructor, and
        /// none sets a CanExecute condition.
        /// </summary>
        public DelegateCommand<IxsarioModel> SetRuleModelCmd { get; }
        public DelegateCommand<OnvifEndpointInfo?> SetOnvifEndpointCmd { get; }
        public DelegateCommand<DragPointCompletedRoutedEventArgs> DragPointCompletedCmd { get; }
        public DelegateCommand<ItemsListRoutedEventArgs> ItemsMovedCmd { get; }
        public DelegateCommand<ItemsListRoutedEventArgs> SelectionChangedCmd { get; }
        public DelegateCommand<DependencyPropertyChangedEventArgs?> UpdateScaleFactorCmd { get; }
        public DelegateCommand<object> DeletePointCmd { get; }
        public DelegateCommand<object> DeleteItemCmd { get; }

        #endregion

        #region Properties

        public OnvifEndpointInfo OnvifEndpoint { get; private set; }

        /// <summary>
        /// Recomputed on every read, keeping only items that pass IsValid(); methods that use it
        /// more than once copy it to a local first.
        /// </summary>
        private ObjectDetectionItemModel[] CurrentItems => Items.Where(x => x.IsValid()).ToArray();

        #endregion

        #region BindableBase Properties

        public ObjectDetectionItemCollection Items { get; }

        public bool IsDisposed { get; private set; }

        public bool ShowSendToBack
        {
            get => _showSendToBack;
            set => SetProperty(ref _showSendToBack, value);
        }

        public bool ShowDeleteRegion
        {
            get => _showDeleteRegion;
            set => SetProperty(ref _showDeleteRegion, value);
        }

        public ushort DesignerXResolution
        {
            get => _designerXResolution;
            // A change of X recomputes Y from AspectRatio; Y has no callback, so writing it does
            // not loop back.
            set => SetProperty(ref _designerXResolution, value, DesignerXResolutionChanged);
        }

        public ushort DesignerYResolution
        {
            get => _designerYResolution;
            set => SetProperty(ref _designerYResolution, value);
        }

        public double AspectRatio
        {
            get => _aspectRatio;
            set => SetProperty(ref _aspectRatio, value, AspectRatioChanged);
        }

        public BitmapSource Snapshot
        {
            get => _snapshot;
            // Each new frame goes through SnapshotChanged, which sets AspectRatio and X and may
            // rebuild the overlays.
            set => SetProperty(ref _snapshot, value, SnapshotChanged);
        }

        public double ScaleFactor
        {
            get => _scaleFactor;
            // Only OnUpdateScaleFactor writes this; ScaleFactorChanged then pushes the value to
            // every valid item.
            private set => SetProperty(ref _scaleFactor, value, ScaleFactorChanged);
        }

        public event EventHandler ItemsChanged;

        public bool HasValidShapes
        {
            get => _hasValidShapes;
            set => SetProperty(ref _hasValidShapes, value);
        }

        #endregion

        /// <summary>
        /// Builds one shape item per overlay record in the model and scales its points into
        /// designer pixels; an invalid model adds nothing but still refreshes HasValidShapes.
        /// </summary>
        public async Task AddOverlays(IxsarioModel model)
        {
            if (model.IsValid())
            {
                // Waits through TskExtensions.WaitForTruth, for up to 10 seconds, until X, Y and
                // AspectRatio are usable; with X and Y still 0, NewAbsolutePoints would map every
                // point to (0,0).
                var designerSizeSpecified = await TskExtensions.WaitForTruth(DesignerSizeSpecified, TimeSpan.FromSeconds(10));
                if (!designerSizeSpecified)
                {
                    // Gives up without adding items or refreshing HasValidShapes.
                    return;
                }

                // All five kinds are added under one hold of the collection lock, in this order:
                // counterflows, beams, regions, exclusion regions, spots.
                lock (Items.Lock)
                {
                    foreach (var counterflow in model.Counterflows)
                    {
                        var region = NewAbsolutePoints(counterflow.Region);
                        var overlay = new WrongWayItem(counterflow.Capabilities, region, GetDetectionType(counterflow.ClassType))
                        {
                            Hide = _hiddenItems.HasFlag(OverlayItems.Counterflow),
                            WrongWayAngle = counterflow.Angle
                        };

                        Items.Add(overlay);
                    }

                    foreach (var beam in model.Beams)
                    {
                        // A beam record stores only its two endpoints, so they become a two-point
                        // shape; GetCurrentModel reads them back as points[0] and points[1].
                        var region = NewAbsolutePoints(new[] { beam.Start, beam.End });
                        var beamItem = new CounterItem(beam.Capabilities, region, GetDetectionType(beam.ClassType))
                        {
                            Hide = _hiddenItems.HasFlag(OverlayItems.Beam),
                            CounterType = GetCounterType(beam.BeamDirection)
                        };

                        Items.Add(beamItem);
                    }

                    foreach (var region in model.Regions)
                    {
                        var regionPoints = NewAbsolutePoints(region.Region);
                        var zoneOverlay = new ZoneItem(region.Capabilities, regionPoints, GetDetectionType(region.ClassType))
                        {
                            Hide = _hiddenItems.HasFlag(OverlayItems.Region)
                        };

                        Items.Add(zoneOverlay);
                    }

                    foreach (var region in model.ExRegions)
                    {
                        var regionPoints = NewAbsolutePoints(region.ExRegion);
                        var zoneOverlay = new ExRegionItem(region.Capabilities, regionPoints)
                        {
                            Hide = _hiddenItems.HasFlag(OverlayItems.ExRegion)
                        };

                        Items.Add(zoneOverlay);
                    }

                    foreach (var spotOverlay in model.Spots)
                    {
                        var points = NewAbsolutePoints(new[] { spotOverlay.Spot });
                        var spotItem = new SpotItem(spotOverlay.Capabilities, points)
                        {
                            Hide = _hiddenItems.HasFlag(OverlayItems.Spot)
                        };

                        Items.Add(spotItem);
                    }
                }

                // New items do not yet carry the current scale, so it is pushed to every valid
                // item after the batch.
                ScaleFactorChanged();
            }

            ValidateHasValidShapes();
        }

        public Task UpdateBeamDirectionType(BeamDirectionTypes beamDirection)
        {
            // Applies the same direction to every valid counter item; the work is synchronous, so
            // the returned task is already completed.
            foreach (var counterItem in CurrentItems.OfType<CounterItem>())
            {
                counterItem.CounterType = GetCounterType(beamDirection);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Replaces the hidden set rather than adding to it: every valid item is made visible
        /// first, then each type named in the flags is hidden, and the mask is kept for items added
        /// later.
        /// </summary>
        public Task HideOverlayItems(OverlayItems items)
        {
            _hiddenItems = items;

            var currentItems = CurrentItems;
            currentItems.ForEach(x => x.Hide = false);

            if (items.HasFlag(OverlayItems.Beam))
            {
                currentItems.OfType<CounterItem>().ForEach(x => x.Hide = true);
            }

            if (items.HasFlag(OverlayItems.Counterflow))
            {
                currentItems.OfType<WrongWayItem>().ForEach(x => x.Hide = true);
            }

            if (items.HasFlag(OverlayItems.ExRegion))
            {
                currentItems.OfType<ExRegionItem>().ForEach(x => x.Hide = true);
            }

            if (items.HasFlag(OverlayItems.Region))
            {
                currentItems.OfType<ZoneItem>().ForEach(x => x.Hide = true);
            }

            if (items.HasFlag(OverlayItems.Spot))
            {
                currentItems.OfType<SpotItem>().ForEach(x => x.Hide = true);
            }

            return Task.CompletedTask;
        }

        public Task ShowOverlayItems(OverlayItems items)
        {
            // Stores the complement within the five known types; for example, showing Beam | Spot
            // leaves Counterflow | ExRegion | Region hidden for later AddOverlays calls.
            _hiddenItems = ~items & (OverlayItems.Beam | OverlayItems.Counterflow | OverlayItems.ExRegion |
                                     OverlayItems.Region | OverlayItems.Spot);

            var currentItems = CurrentItems;
            // Everything starts hidden, so any type not named in the flags ends up hidden.
            currentItems.ForEach(x => x.Hide = true);

            if (items.HasFlag(OverlayItems.Beam))
            {
                currentItems.OfType<CounterItem>().ForEach(x => x.Hide = false);
            }

            if (items.HasFlag(OverlayItems.Counterflow))
            {
                currentItems.OfType<WrongWayItem>().ForEach(x => x.Hide = false);
            }

            if (items.HasFlag(OverlayItems.ExRegion))
            {
                currentItems.OfType<ExRegionItem>().ForEach(x => x.Hide = false);
            }

            if (items.HasFlag(OverlayItems.Region))
            {
                currentItems.OfType<ZoneItem>().ForEach(x => x.Hide = false);
            }

            if (items.HasFlag(OverlayItems.Spot))
            {
                currentItems.OfType<SpotItem>().ForEach(x => x.Hide = false);
            }

            return Task.CompletedTask;
        }

        public void ClearOverlays()
        {
            // Uses the same lock as AddOverlays and OnDeleteItem.
            lock (Items.Lock)
            {
                Items.Clear();
            }
        }

        /// <summary>
        /// Points go from the item's scaled form to designer pixels, then back to MaxBounds space,
        /// then into maxBounds when that rectangle passes IsValid; otherwise they stay in MaxBounds
        /// space and the model uses MaxBounds.
        /// </summary>
        public IxsarioModel GetCurrentModel(Rect maxBounds = default)
        {
            IList<Point> transformPoints(IxsarioControlModel self, ObjectDetectionItemModel itemModel, Rect rect)
            {
                var points = itemModel.RelativeToUnscaledAbsolutePoints();
                points = self.OriginalAbsolutePoints(points);

                if (rect.IsValid())
                {
                    var transformed = Utilities.TransformPoints(points.ToArray(), IxsarioModel.MaxBounds,
                        rect);
                    points.ClearAndAddRange(transformed);
                }
                
                return points;
            }

            var model = new IxsarioModel(maxBounds.IsValid() ? maxBounds : IxsarioModel.MaxBounds);
            foreach (var currentItem in CurrentItems)
            {
                // Items of any type not matched below are skipped.
                if (currentItem is CounterItem c)
                {
                    // The counter shape must hold at least two points at this step; only the first
                    // two become Start and End.
                    var points = transformPoints(this, c, maxBounds);
                    var counts = new BeamOverlay
                    {
                        BeamDirection = GetCounterType(c.CounterType),
                        Capabilities = c.Capabilities,
                        ClassType = GetDetectionType(c.ObjectDetectionType),
                        Start = points[0],
                        End = points[1]
                    };

                    model.Beams.Add(counts);
                }
                else if (currentItem is ZoneItem z)
                {
                    var points = transformPoints(this, z, maxBounds);
                    var counts = new RegionOverlay
                    {
                        Capabilities = z.Capabilities,
                        ClassType = GetDetectionType(z.ObjectDetectionType),
                        Region = points.ToArray()
                    };

                    model.Regions.Add(counts);
                }
                else if (currentItem is ExRegionItem e)
                {
                    var points = transformPoints(this, e, maxBounds);
                    var counts = new ExRegionOverlay
                    {
                        Capabilities = e.Capabilities,
                        ExRegion = points.ToArray()
                    };

                    model.ExRegions.Add(counts);
                }
                else if (currentItem is WrongWayItem w)
                {
                    var points = transformPoints(this, w, maxBounds);
                    var counts = new CounterflowOverlay
                    {
                        Angle = w.WrongWayAngle,
                        Capabilities = w.Capabilities,
                        ClassType = GetDetectionType(w.ObjectDetectionType),
                        Region = points.ToArray()
                    };

                    model.Counterflows.Add(counts);
                }
                else if (currentItem is SpotItem s)
                {
                    // An empty spot yields the default Point (0,0) through FirstOrDefault.
                    var points = transformPoints(this, s, maxBounds);
                    var counts = new SpotOverlay
                    {
                        Spot = points.FirstOrDefault(),
                        Capabilities = s.Capabilities
                    };

                    model.Spots.Add(counts);
                }
            }

            return model;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Both this callback and AspectRatioChanged feed UpdateDesignerYResolution, so Y follows
        /// whichever of the two changed last.
        /// </summary>
        private void DesignerXResolutionChanged()
        {
            if (!DesignerXResolution.IsValid())
            {
                return;
            }

            UpdateDesignerYResolution();
        }

        private void AspectRatioChanged()
        {
            if (!AspectRatio.IsValid())
            {
                return;
            }

            UpdateDesignerYResolution();
        }

        private void SnapshotChanged()
        {
            if (!Snapshot.IsValid())
            {
                return;
            }

            // AspectRatio is set before X, so Y is first computed from the old X and then again
            // from the new one; if X is unchanged, SetProperty skips its callback and the first
            // result already used the right X. Example: a 1920x1080 frame gives a ratio of 1.777…,
            // X 1920 and Y 1080.
            AspectRatio = (double)Snapshot.PixelWidth / Snapshot.PixelHeight;
            DesignerXResolution = (ushort)Snapshot.PixelWidth;

            var newSize = new Size(DesignerXResolution, DesignerYResolution);
            // Frames the same size as the last build skip this step. A rebuild happens on the
            // first valid frame after a new rule model, because _currentSize was reset, and
            // whenever the frame size changes.
            if (_currentModel.IsValid() && _currentSize != newSize)
            {
                // Resolution has changed so we need to recalculate the points.
                _currentSize = newSize;
                ClearOverlays();

                // Runs fire-and-forget; AddOverlays still waits for the designer size, which has
                // just been set.
                AddOverlays(_currentModel).RunAsync();
            }
        }

        private void ScaleFactorChanged()
        {
            foreach (var item in CurrentItems)
            {
                item.ScaleFactor = ScaleFactor;
            }
        }

        private void ItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var currentItems = CurrentItems;
            // Take(2) stops counting at two, so the flag means that at least two visible valid
            // items exist.
            ShowSendToBack = currentItems
                .Where(x => !x.Hide)
                .Take(2)
                .Count() > 1;

            // The same test, limited to visible ZoneItem instances.
            ShowDeleteRegion = currentItems
                .OfType<ZoneItem>()
                .Where(x => !x.Hide)
                .Take(2)
                .Count() > 1;

            ValidateHasValidShapes();

            // Raised after the flags are refreshed, so handlers see current values.
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }
        private void UpdateDesignerYResolution()
        {
            // Convert.ToUInt16 rounds to the nearest whole number, with ties to even, and throws
            // OverflowException above 65535; a ratio that is not positive gives 0. Example: X 1280
            // with a ratio of 4/3 gives 960.
            DesignerYResolution = AspectRatio > 0 ? System.Convert.ToUInt16(DesignerXResolution / AspectRatio) : (ushort)0;
        }

        /// <summary>
        /// The predicate passed to WaitForTruth in AddOverlays; X, Y and AspectRatio must each pass
        /// IsValid.
        /// </summary>
        private bool DesignerSizeSpecified()
        {
            return DesignerXResolution.IsValid() &&
                   DesignerYResolution.IsValid() &&
                   AspectRatio.IsValid();
        }

        private void OnDeletePoint(object args)
        {
            // Handles only relative points; the owning shape removes the point itself.
            if (args is ObjectDetectionRelativePoint relative)
            {
                relative.Owner.DeletePoint(relative);
            }
        }

        private void OnDeleteItem(object args)
        {
            if (args is ObjectDetectionItemModel item)
            {
                // Removing the item raises CollectionChanged, which refreshes the flags and
                // HasValidShapes.
                lock (Items.Lock)
                {
                    Items.Remove(item);
                }
            }
        }

        private void OnUpdateScaleFactor(DependencyPropertyChangedEventArgs? args)
        {
            if (args != null)
            {
                // NewValue must be a boxed double, or the cast throws InvalidCastException; null
                // args are ignored.
                ScaleFactor = (double)args.Value.NewValue;
            }
        }

        private void OnSelectionChanged(ItemsListRoutedEventArgs args)
        {
        }

        private void OnItemsMoved(ItemsListRoutedEventArgs args)
        {
        }

        private ObjectDetectionType GetDetectionType(ClassTypes classType)
        {
            // The Person | Vehicle combination is tested first and maps to Object; any other flag
            // combination matches no single case and becomes None.
            return classType switch
            {
                _ when classType == (ClassTypes.Person | ClassTypes.Vehicle) => ObjectDetectionType.Object,
                ClassTypes.Person => ObjectDetectionType.Person,
                ClassTypes.Vehicle => ObjectDetectionType.Vehicle,
                ClassTypes.Temperature => ObjectDetectionType.Temperature,
                ClassTypes.Package => ObjectDetectionType.Package,
                ClassTypes.Tamper => ObjectDetectionType.Tamper,
                _ => ObjectDetectionType.None
            };
        }

        private ClassTypes GetDetectionType(ObjectDetectionType classType)
        {
            // The inverse of the mapping above, so Object round-trips to Person | Vehicle; None
            // and unlisted values become ClassTypes.Unknown.
            return classType switch
            {
                ObjectDetectionType.Object => ClassTypes.Person | ClassTypes.Vehicle,
                ObjectDetectionType.None => ClassTypes.Unknown,
                ObjectDetectionType.Person => ClassTypes.Person,
                ObjectDetectionType.Vehicle => ClassTypes.Vehicle,
                ObjectDetectionType.Temperature => ClassTypes.Temperature,
                ObjectDetectionType.Package => ClassTypes.Package,
                ObjectDetectionType.Tamper => ClassTypes.Tamper,
                _ => ClassTypes.Unknown
            };
        }

        private CounterAnalyticType GetCounterType(BeamDirectionTypes beamDirection)
        {
            // Unlisted values fall back to UniDirectional, here and in the inverse below.
            return beamDirection switch
            {
                BeamDirectionTypes.UniDirectional => CounterAnalyticType.UniDirectional,
                BeamDirectionTypes.BiDirectional => CounterAnalyticType.BiDirectional,
                BeamDirectionTypes.OmniDirectional => CounterAnalyticType.OmniDirectional,
                _ => CounterAnalyticType.UniDirectional
            };
        }

        private BeamDirectionTypes GetCounterType(CounterAnalyticType beamDirection)
        {
            return beamDirection switch
            {
                CounterAnalyticType.UniDirectional => BeamDirectionTypes.UniDirectional,
                CounterAnalyticType.BiDirectional => BeamDirectionTypes.BiDirectional,
                CounterAnalyticType.OmniDirectional => BeamDirectionTypes.OmniDirectional,
                _ => BeamDirectionTypes.UniDirectional
            };
        }

        private void OnSetRuleModel(IxsarioModel model)
        {
            // The overlays are cleared but not rebuilt here; the reset _currentSize makes the next
            // valid snapshot call AddOverlays with this model.
            _currentModel = model;
            _currentSize = default;
            ClearOverlays();
        }

        private void ResetDesigner()
        {
            // Zeroes X, Y and AspectRatio so the next endpoint's snapshots derive them afresh.
            DesignerXResolution = 0;
            DesignerYResolution = 0;
            AspectRatio = 0;
        }

        private async void OnSetOnvifEndpoint(OnvifEndpointInfo? onvifEndpoint)
        {
            var endpoint = onvifEndpoint ?? default;
            // The version is taken before any await. Example: calls A then B take versions 1 and
            // 2, so when A's await finishes, 1 != 2 and A stops.
            var version = ++_endpointVersion;
            OnvifEndpoint = endpoint;
            // Old overlays and the old stream are dropped even when the new endpoint is invalid,
            // which leaves the designer empty.
            ClearOverlays();

            _snapshotSub?.Dispose();
            ResetDesigner();

            if (!endpoint.IsValid())
            {
                return;
            }

            var result = await _onvif.SetEndpointInfo(endpoint);
            // Stops when the service rejects the endpoint or a newer call has taken over.
            if (!result || version != _endpointVersion)
            {
                return;
            }

            var observable = await _onvif.GetSnapshots();
            if (version != _endpointVersion)
            {
                return;
            }

            // Each frame goes to SnapshotImageAvailable; on a stream error or completion the
            // service is reset fire-and-forget, and no new subscription is made here.
            var subscription = observable
                .Subscribe(SnapshotImageAvailable, _ =>
                {
                    _onvif.Reset().RunAsync();
                }, () =>
                {
                    _onvif.Reset().RunAsync();
                });

            var disposable = Disposable.Create(() =>
            {
            });

            // Disposing _snapshotSub also disposes the subscription.
            _snapshotSub = new CompositeDisposable(subscription, disposable);
        }

        private void SnapshotImageAvailable(byte[] imageBuffer)
        {
            // Decodes the raw bytes with ImageSourceConverter, and the cast requires the result to
            // be a BitmapSource; setting Snapshot then runs SnapshotChanged.
            var image = new ImageSourceConverter().ConvertFrom(imageBuffer);
            var src = (BitmapSource)image;
            Snapshot = src;
        }

        private void ValidateHasValidShapes()
        {
            var currentItems = CurrentItems;
            // An empty set counts as invalid: there must be at least one valid item, and every one
            // must report IsValidShape.
            HasValidShapes = currentItems.Any() && currentItems.All(x => x.IsValidShape);
        }

        private void OnDragPointCompleted(DragPointCompletedRoutedEventArgs args)
        {
            var movePoint = args.MovePoint;
            var insertPoint = args.InsertPoint;

            // A move takes precedence over an insert, and each owning shape updates itself;
            // validity is rechecked even when both are null.
            if (movePoint != null)
            {
                movePoint.Owner.UpdatePoint(movePoint, args.NewAbsolutePosition, args.NewRelativePosition);
            }
            else
            {
                insertPoint?.Owner.InsertPoint(insertPoint, args.NewAbsolutePosition, args.NewRelativePosition);
            }

            ValidateHasValidShapes();
        }

        /// <summary>
        /// Scales each axis from MaxBounds space to designer pixels. Example: with a bounds width
        /// of 1000 and an X resolution of 1920, x 500 becomes 960.
        /// </summary>
        private List<Point> NewAbsolutePoints(IEnumerable<Point> points)
        {
            var ret = new List<Point>();
            var xRatio = (double)DesignerXResolution / IxsarioModel.MaxBounds.Size.Width;
            var yRatio = (double)DesignerYResolution / IxsarioModel.MaxBounds.Size.Height;
            foreach (var p in points)
            {
                var x = p.X * xRatio;
                var y = p.Y * yRatio;
                ret.Add(new Point(x, y));
            }

            return ret;
        }

        /// <summary>
        /// The inverse of NewAbsolutePoints; the division is done in double, so a zero resolution
        /// gives an infinite ratio instead of an exception.
        /// </summary>
        private List<Point> OriginalAbsolutePoints(IEnumerable<Point> points)
        {
            var ret = new List<Point>();
            var xRatio = IxsarioModel.MaxBounds.Size.Width / DesignerXResolution;
            var yRatio = IxsarioModel.MaxBounds.Size.Height / DesignerYResolution;
            foreach (var p in points)
            {
                var x = p.X * xRatio;
                var y = p.Y * yRatio;
                ret.Add(new Point(x, y));
            }

            return ret;
        }

        protected virtual void Dispose(bool disposing)
        {
            // IsDisposed makes repeat calls do nothing.
            if (!IsDisposed)
            {
                if (disposing)
                {
                    // Unsubscribing first keeps the ClearOverlays below from recomputing flags and
                    // raising ItemsChanged during teardown.
                    Items.CollectionChanged -= ItemsCollectionChanged;
                    _snapshotSub?.Dispose();
                    ClearOverlays();
                }

                _snapshotSub = null;
                Snapshot = null;
                OnvifEndpoint = default;

                IsDisposed = true;
            }
        }
    }
}
