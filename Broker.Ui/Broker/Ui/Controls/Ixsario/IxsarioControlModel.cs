/*
 * View model for a canvas that overlays editable detection shapes (beams, counterflow polygons,
 * regions, exclusion regions and spots) on camera snapshots. Setting an endpoint configures the
 * ONVIF service and subscribes to snapshots. Each decoded snapshot sets the aspect ratio and
 * designer X resolution, and the Y resolution is derived from them. When a rule model is held and
 * the designer size differs from the last build, the overlays are rebuilt. AddOverlays scales
 * model points from IxsarioModel.MaxBounds into designer pixels, and GetCurrentModel maps the
 * edited items back the other way. Visibility flags are remembered so that rebuilt items keep the
 * same hidden state.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Linq;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Ui.Collections;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Events;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Events;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Items;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using Broker.Ui.Types;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Reactive.Disposables;

namespace Broker.Ui.Controls.Ixsario
{
    internal partial class IxsarioControlModel :
        BindableBase,
        IIxsarioControlModel,
        IDisposable
    {
        private readonly IOnvifService                     _onvif;
        
        /// <summary>
        /// Recomputed from Items after overlays are added and after each point drag; an empty Items
        /// gives false.
        /// </summary>
        private bool                                _hasValidShapes;
        private bool                                _showSendToBack;
        private bool                                _showDeleteRegion;
        private ushort                                  _designerXResolution;
        private ushort                                  _designerYResolution;
        private double                                  _scaleFactor;
        private double                                  _aspectRatio;
        private System.Windows.Media.Imaging.BitmapSource? _snapshot;
        /// <summary>
        /// Holds the snapshot subscription together with a cleanup that nulls Snapshot, so
        /// disposing it both stops the images and clears the picture.
        /// </summary>
        private IDisposable?                            _snapshotSub;
        /// <summary>
        /// Incremented on each endpoint change; the async endpoint setup compares against it after
        /// every await and abandons work for a superseded endpoint.
        /// </summary>
        private int                                     _endpointVersion;

        /// <summary>
        /// Last rule model passed to SetRuleModelCmd; it is kept so the overlays can be rebuilt
        /// whenever the snapshot size changes.
        /// </summary>
        private IxsarioModel?                 _currentModel;
        /// <summary>
        /// Applied as each new item's Hide value in AddOverlays, so items rebuilt after a size
        /// change keep the visibility chosen earlier.
        /// </summary>
        private Types.Primitives.OverlayItems _hiddenItems;
        /// <summary>
        /// Designer size the overlays were last built for. Resetting it to default forces the next
        /// valid snapshot to rebuild.
        /// </summary>
        private Size _currentSize;

        public IxsarioControlModel(IOnvifService onvif)
        {
            _onvif                           = onvif;

            SetRuleModelCmd                  = new(OnSetRuleModel);
            SetOnvifEndpointCmd              = new(OnSetOnvifEndpoint);
            DragPointCompletedCmd            = new(OnDragPointCompleted);
            ItemsMovedCmd                    = new(OnItemsMoved);
            SelectionChangedCmd              = new(OnSelectionChanged);
            UpdateScaleFactorCmd             = new(OnUpdateScaleFactor);
            DeletePointCmd                   = new(OnDeletePoint);
            DeleteItemCmd                    = new(OnDeleteItem);

            Items                            = new ();
            // Every add, remove or clear recomputes the context-menu flags and raises
            // ItemsChanged; Dispose removes this handler.
            Items.CollectionChanged += ItemsCollectionChanged;
        }

        #region IIxsarioControlModel Implementation

        public DelegateCommand<IxsarioModel?>                              SetRuleModelCmd { get; }
        public DelegateCommand<OnvifEndpointInfo?>                         SetOnvifEndpointCmd { get; }
        public OnvifEndpointInfo                                           OnvifEndpoint { get; private set; }

        public DelegateCommand<DragPointCompletedRoutedEventArgs>          DragPointCompletedCmd { get; }
        public bool                                                        HasValidShapes { get => _hasValidShapes;
            set => SetProperty(ref _hasValidShapes, value); }
        public ObjectDetectionItemCollection                               Items { get; }
        public DelegateCommand<ItemsListRoutedEventArgs>                   ItemsMovedCmd { get; }
        public DelegateCommand<ItemsListRoutedEventArgs>                   SelectionChangedCmd { get; }
        public DelegateCommand<DependencyPropertyChangedEventArgs?>        UpdateScaleFactorCmd { get; }
        
        public bool                               ShowSendToBack { get => _showSendToBack;
            set => SetProperty(ref _showSendToBack, value); }
        public bool                               ShowDeleteRegion { get => _showDeleteRegion;
            set => SetProperty(ref _showDeleteRegion, value); }
        
        public System.Windows.Media.Imaging.BitmapSource?      Snapshot
        {
            get => _snapshot;
            // Prism's SetProperty runs SnapshotChanged only when the reference actually changes.
            set => SetProperty(ref _snapshot, value, SnapshotChanged);
        }

        public double ScaleFactor
        {
            get => _scaleFactor;
            // The change callback pushes the new scale to every existing item.
            private set => SetProperty(ref _scaleFactor, value, ScaleFactorChanged);
        }

        public DelegateCommand<object>           DeletePointCmd { get; }
        public DelegateCommand<object>           DeleteItemCmd  { get; }
        public ushort                            DesignerXResolution { get => _designerXResolution;
            // Changing X re-derives Y; setting Y directly has no callback.
            set => SetProperty(ref _designerXResolution, value, DesignerXResolutionChanged); }

        public ushort                            DesignerYResolution { get => _designerYResolution;
            set => SetProperty(ref _designerYResolution, value); }
        
        public double                            AspectRatio { get => _aspectRatio;
            set => SetProperty(ref _aspectRatio, value, AspectRatioChanged); }

        /// <summary>
        /// Appends to Items without clearing, so callers clear first, as SnapshotChanged does. It
        /// polls DesignerSizeSpecified for up to 10 seconds because points are scaled with the
        /// designer resolution. On timeout it returns before recomputing HasValidShapes.
        /// </summary>
        public async Task AddOverlays(IxsarioModel? model)
        {
            if (model.IsValid())
            {
                if (!await TskExtensions.WaitForTruth(DesignerSizeSpecified, TimeSpan.FromSeconds(10))) return;

                foreach (var item in model.Counterflows)
                {
                    var wpnts = NewAbsolutePoints(item.Region);
                    var wwItem                  = new WrongWayItem(item.Capabilities, wpnts, GetDetectionType(item.ClassType))
                        {
                            Hide                        = _hiddenItems.HasFlag(OverlayItems.Counterflow),
                            WrongWayAngle               = item.Angle
                        };
                    Items.Add(wwItem);
                }

                foreach (var item in model.Beams)
                {
                    // A beam becomes a two-point list; GetCurrentModel reads it back as elements 0
                    // and 1.
                    var pnts0 = NewAbsolutePoints([item.Start, item.End]);
                    var counterItem     = new CounterItem(item.Capabilities, pnts0, GetDetectionType(item.ClassType))
                    {
                            Hide        = _hiddenItems.HasFlag(OverlayItems.Beam),
                            CounterType = GetCounterType(item.BeamDirection)
                        };

                    Items.Add(counterItem);
                }

                foreach (var item in model.Regions)
                {
                    var points = NewAbsolutePoints(item.Region);
                    var zoneItem = new ZoneItem(item.Capabilities, points,  GetDetectionType(item.ClassType))
                    {
                            Hide        = _hiddenItems.HasFlag(OverlayItems.Region)
                        };
                    Items.Add(zoneItem);
                }
                
                foreach (var item in model.ExRegions)
                {
                    var points = NewAbsolutePoints(item.ExRegion);
                    var exZoneItem = new ExRegionItem(item.Capabilities, points)
                    {
                        Hide        = _hiddenItems.HasFlag(OverlayItems.ExRegion)
                    };
                    Items.Add(exZoneItem);
                }
                
                foreach (var item in model.Spots)
                {
                    // The single spot is wrapped in a one-element sequence so it shares the
                    // scaling path.
                    var point = new[] { item.Spot}.AsEnumerable();
                    var points = NewAbsolutePoints(point);
                    var spotItem = new SpotItem(item.Capabilities, points)
                    {
                        Hide        = _hiddenItems.HasFlag(OverlayItems.Spot)
                    };
                    Items.Add(spotItem);
                }
                
                // New items are constructed with scale 1.0, so the current ScaleFactor is pushed
                // to them here.
                ScaleFactorChanged();
            }

            // Runs even when the model is invalid, so HasValidShapes always reflects whatever
            // Items currently holds.
            ValidateHasValidShapes();
        }

        public Task UpdateBeamDirectionType(BeamDirectionTypes beamDirection)
        {
            foreach (var counterItem in Items.OfType<CounterItem>())
                counterItem.CounterType = GetCounterType(beamDirection);
                
            return Task.CompletedTask;
        }

        /// <summary>
        /// Replaces the hidden set rather than adding to it: everything is first unhidden, then
        /// only the flagged types are hidden. For example, HideOverlayItems(Beam) followed by
        /// HideOverlayItems(Spot) leaves the beams visible again.
        /// </summary>
        public Task HideOverlayItems(Types.Primitives.OverlayItems items)
        {
            _hiddenItems = items;
            
            Items.ToList().ForEach(x => { x.Hide = false; });

            if (items.HasFlag(Types.Primitives.OverlayItems.Beam))
                Items.OfType<CounterItem>().ToList().ForEach(x => { x.Hide = true; });
            
            if (items.HasFlag(Types.Primitives.OverlayItems.Counterflow))
                Items.OfType<WrongWayItem>().ToList().ForEach(x => { x.Hide = true; });
            
            if (items.HasFlag(Types.Primitives.OverlayItems.ExRegion))
                Items.OfType<ExRegionItem>().ToList().ForEach(x => { x.Hide = true; });
            
            if (items.HasFlag(Types.Primitives.OverlayItems.Region))
                Items.OfType<ZoneItem>().ToList().ForEach(x => { x.Hide = true; });
            
            if (items.HasFlag(Types.Primitives.OverlayItems.Spot))
                Items.OfType<SpotItem>().ToList().ForEach(x => { x.Hide = true; });

            return Task.CompletedTask;
        }

        public Task ShowOverlayItems(Types.Primitives.OverlayItems items)
        {
            // Stores the complement of the requested flags, limited to the low five bits, so every
            // type not asked to show is remembered as hidden for later rebuilds.
            _hiddenItems = (Types.Primitives.OverlayItems)(~(int)items & 31);

            // Everything is hidden first, so only the listed types end up visible.
            Items.ToList().ForEach(x => { x.Hide = true; });

            if (items.HasFlag(Types.Primitives.OverlayItems.Beam))
                Items.OfType<CounterItem>().ToList().ForEach(x => { x.Hide = false; });
            
            if (items.HasFlag(Types.Primitives.OverlayItems.Counterflow))
                Items.OfType<WrongWayItem>().ToList().ForEach(x =>       { x.Hide = false; });
            
            if (items.HasFlag(Types.Primitives.OverlayItems.ExRegion))
                Items.OfType<ExRegionItem>().ToList().ForEach(x => { x.Hide = false; });
            
            if (items.HasFlag(Types.Primitives.OverlayItems.Region))
                Items.OfType<ZoneItem>().ToList().ForEach(x => { x.Hide = false; });

            if (items.HasFlag(Types.Primitives.OverlayItems.Spot))
                Items.OfType<SpotItem>().ToList().ForEach(x => { x.Hide = false; });

            return Task.CompletedTask;
        }

        public void ClearOverlays() => Items.Clear();

        /// <summary>
        /// Exports every item, hidden ones included. Points go from relative to unscaled designer
        /// pixels, then back into IxsarioModel.MaxBounds space, and, when maxBounds passes IsValid,
        /// on into that rectangle. Items of other types are skipped.
        /// </summary>
        public IxsarioModel GetCurrentModel(Rect maxBounds = new())
        {
            var model = new IxsarioModel();
            
            foreach (var item in Items)
            {
                if (item is CounterItem counterItem)
                {
                    var transformedPoints = counterItem.RelativeToUnscaledAbsolutePoints();

                    transformedPoints = OriginalAbsolutePoints(transformedPoints);
                    if (maxBounds.IsValid())
                    {
                        var newPoints = Utilities.TransformPoints(transformedPoints, IxsarioModel.MaxBounds, maxBounds);
                        // ClearAndAddRange replaces the list contents in place, so the same list
                        // feeds the overlay below.
                        transformedPoints.ClearAndAddRange(newPoints);
                    }

                    var beamOverlay = new BeamOverlay
                    {
                        BeamDirection   = GetCounterType(counterItem.CounterType),
                        Capabilities    = counterItem.Capabilities,
                        ClassType       = GetDetectionType(counterItem.ObjectDetectionType),
                        Start           = transformedPoints[0],
                        End             = transformedPoints[1]
                    };
                    model.Beams.Add(beamOverlay);
                }
                else if (item is ZoneItem zoneItem)
                {
                    var transformedPoints = zoneItem.RelativeToUnscaledAbsolutePoints();

                    transformedPoints  = OriginalAbsolutePoints(transformedPoints);
                    if (maxBounds.IsValid())
                    {
                        var newPoints = Utilities.TransformPoints(transformedPoints, IxsarioModel.MaxBounds, maxBounds);
                        transformedPoints.ClearAndAddRange(newPoints);
                    }
                    
                    var regionOverlay  = new RegionOverlay
                    {
                        Capabilities    = zoneItem.Capabilities,
                        ClassType       = GetDetectionType(zoneItem.ObjectDetectionType),
                        Region          = [..transformedPoints]
                    };

                    model.Regions.Add(regionOverlay);
                }
                else if (item is ExRegionItem exRegionItem)
                {
                    var transformedPoints = exRegionItem.RelativeToUnscaledAbsolutePoints();

                    transformedPoints    = OriginalAbsolutePoints(transformedPoints);
                    if (maxBounds.IsValid())
                    {
                        var newPoints = Utilities.TransformPoints(transformedPoints, IxsarioModel.MaxBounds, maxBounds);
                        transformedPoints.ClearAndAddRange(newPoints);
                    }

                    var exRegionOverlay  = new ExRegionOverlay
                    {
                        Capabilities    = exRegionItem.Capabilities,
                        ExRegion        = [..transformedPoints]
                    };

                    model.ExRegions.Add(exRegionOverlay);
                }
                else if (item is WrongWayItem wrongWayItem)
                {
                    var transformedPoints = wrongWayItem.RelativeToUnscaledAbsolutePoints();
                    transformedPoints = OriginalAbsolutePoints(transformedPoints);
                    if (maxBounds.IsValid())
                    {
                        var newPoints = Utilities.TransformPoints(transformedPoints, IxsarioModel.MaxBounds, maxBounds);
                        transformedPoints.ClearAndAddRange(newPoints);
                    }

                    var counterflowOverlay = new CounterflowOverlay
                        {
                            Angle                       = wrongWayItem.WrongWayAngle,
                            Capabilities                = wrongWayItem.Capabilities,
                            ClassType                   = GetDetectionType(wrongWayItem.ObjectDetectionType),
                            Region                      = [..transformedPoints]
                        };
                    
                    model.Counterflows.Add(counterflowOverlay);
                }
                else if (item is SpotItem spotItem)
                {
                    var transformedPoints = spotItem.RelativeToUnscaledAbsolutePoints();
                    transformedPoints = OriginalAbsolutePoints(transformedPoints);
                    if (maxBounds.IsValid())
                    {
                        var newPoints = Utilities.TransformPoints(transformedPoints, IxsarioModel.MaxBounds, maxBounds);
                        transformedPoints.ClearAndAddRange(newPoints);
                    }
                    var spotOverlay = new SpotOverlay
                    {
                        Spot            = transformedPoints.FirstOrDefault(),
                        Capabilities    = spotItem.Capabilities,
                    };
                    
                    model.Spots.Add(spotOverlay);
                }
            }

            return model;
        }

        #endregion
        #region IDisposable Implementation

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            // Runs both the managed cleanup and the field resets.
            Dispose(true);
        }

        #endregion

        private void DesignerXResolutionChanged()
        {
            // Invalid widths, such as those set while resetting, do not re-derive Y.
            if (!DesignerXResolution.IsValid()) return;

            UpdateDesignerYResolution();
        }

        private void AspectRatioChanged()
        {
            if (!AspectRatio.IsValid()) return;
            
            UpdateDesignerYResolution();
        }
        
        private void SnapshotChanged()
        {
            // A null Snapshot, set when clearing references or disposing, leaves the designer size
            // untouched.
            if (!Snapshot.IsValid()) return;

            // Aspect ratio is set before X, so Y is derived twice and settles on the new pair. For
            // a 1920x1080 image the ratio is about 1.778, X is 1920, and Y = 1920 / 1.778 rounds
            // to 1080.
            AspectRatio = (double)Snapshot!.PixelWidth / (double)Snapshot!.PixelHeight;
            DesignerXResolution = (ushort)Snapshot!.PixelWidth;
            
            var newSize = new Size(DesignerXResolution, DesignerYResolution);
            // Snapshots of an unchanged size do not rebuild; the rebuild runs without being
            // awaited.
            if (_currentModel.IsValid() && _currentSize != newSize)
            {
                _currentSize = newSize;
                ClearOverlays();
                TskExtensions.RunAsync(AddOverlays(_currentModel));
            }
        }

        private void ScaleFactorChanged()
        {
            // ToList takes a snapshot of the collection before the loop.
            foreach (var item in Items.ToList())
                item.ScaleFactor                =  ScaleFactor;
        }

        private void ItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Uses each item's Hide value at the moment the collection changes.
            ShowSendToBack  = Items.Where(x => x.Hide == false).Count() > 1;
            ShowDeleteRegion = Items.OfType<ZoneItem>().Where(x => x.Hide == false).Count() > 1;
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event System.EventHandler? ItemsChanged;

        /// <summary>
        /// Convert.ToUInt16 rounds to the nearest integer. A ratio of zero or below gives 0 instead
        /// of dividing.
        /// </summary>
        private void    UpdateDesignerYResolution()                 => 
            DesignerYResolution             = AspectRatio > 0 ?
                Convert.ToUInt16(DesignerXResolution / AspectRatio) : 
                (ushort)0;

        /// <summary>
        /// Polled by AddOverlays; all three values must pass IsValid before any points are scaled.
        /// </summary>
        private bool DesignerSizeSpecified() =>
            DesignerXResolution.IsValid() && DesignerYResolution.IsValid() && AspectRatio.IsValid();

        /// <summary>
        /// Only canvas relative points are handled; the owning item removes the point and updates
        /// its own state.
        /// </summary>
        private void OnDeletePoint(object? args)
        {
            if (args is ObjectDetectionRelativePoint point)
                point.Owner.DeletePoint(point);
        }

        private void OnDeleteItem(object? args)
        {
            // Removal raises CollectionChanged, which refreshes the menu flags and ItemsChanged.
            if (args is ObjectDetectionItemModel item)
                Items.Remove(item);
        }

        private void OnUpdateScaleFactor(DependencyPropertyChangedEventArgs? args)
        {
            // NewValue is unboxed as a double, so the bound dependency property must carry a
            // double.
            if (args is not null)
                ScaleFactor                         = (double)args.Value.NewValue;
        }

        private void    OnSelectionChanged(ItemsListRoutedEventArgs args)
        {
        }

        private void    OnItemsMoved(ItemsListRoutedEventArgs args)
        {
        }

        private ObjectDetectionType GetDetectionType(ClassTypes classType)
        {
            // Constant patterns match by exact value: only the Person|Vehicle combination maps to
            // Object, and any unlisted value maps to None.
            return classType switch
            {
                ClassTypes.Person | ClassTypes.Vehicle => ObjectDetectionType.Object,
                ClassTypes.Person => ObjectDetectionType.Person,
                ClassTypes.Vehicle => ObjectDetectionType.Vehicle,
                ClassTypes.Temperature => ObjectDetectionType.Temperature,
                ClassTypes.Package => ObjectDetectionType.Package,
                _ => ObjectDetectionType.None,
            };
        }
        
        private ClassTypes GetDetectionType(ObjectDetectionType classType)
        {
            // The inverse of the mapping above, so Object round-trips to Person|Vehicle and None
            // round-trips to Unknown.
            return classType switch
            {
                ObjectDetectionType.Object => ClassTypes.Person | ClassTypes.Vehicle,
                ObjectDetectionType.None => ClassTypes.Unknown,
                ObjectDetectionType.Person => ClassTypes.Person,
                ObjectDetectionType.Vehicle => ClassTypes.Vehicle,
                ObjectDetectionType.Temperature => ClassTypes.Temperature,
                ObjectDetectionType.Package => ClassTypes.Package,
                _ => ClassTypes.Unknown,
            };
        }
        
        private CounterAnalyticType GetCounterType(BeamDirectionTypes beamDirection)
        {
            // Unrecognised directions fall back to UniDirectional, and the reverse mapping below
            // does the same.
            return beamDirection switch
            {
                BeamDirectionTypes.UniDirectional   => CounterAnalyticType.UniDirectional,
                BeamDirectionTypes.BiDirectional    => CounterAnalyticType.BiDirectional,
                BeamDirectionTypes.OmniDirectional  => CounterAnalyticType.OmniDirectional,
                _                                   => CounterAnalyticType.UniDirectional,
            };
        }

        private BeamDirectionTypes GetCounterType(CounterAnalyticType beamDirection)
        {
            return beamDirection switch
            {
                CounterAnalyticType.UniDirectional  => BeamDirectionTypes.UniDirectional,
                CounterAnalyticType.BiDirectional   => BeamDirectionTypes.BiDirectional,
                CounterAnalyticType.OmniDirectional => BeamDirectionTypes.OmniDirectional,
                _                                   => BeamDirectionTypes.UniDirectional
            };
        }
        
        private void OnSetRuleModel(IxsarioModel? model)
        {
            // Overlays are not drawn here. Clearing _currentSize makes the next snapshot, even one
            // of the same size, rebuild from this model.
            _currentModel = model;
            _currentSize = default;
            ClearOverlays();
        }

        private void ResetDesigner()
        {
            // Clears the designer size until the next snapshot sets it again.
            DesignerXResolution     = 0;
            DesignerYResolution     = 0;
            AspectRatio             = 0;
        }
        
        private async void OnSetOnvifEndpoint(OnvifEndpointInfo? onvifEndpoint)
        {
            // A null argument becomes the default endpoint, which then fails IsValid after the old
            // state has been cleared.
            var endpoint = onvifEndpoint.GetValueOrDefault();
            var version = ++_endpointVersion;
            OnvifEndpoint = endpoint;
            
            ClearOverlays();
            // Disposing the old composite also runs ClearReferences, so Snapshot is nulled before
            // the new endpoint loads.
            _snapshotSub?.Dispose();
            ResetDesigner();
            
            if (!endpoint.IsValid()) return;

            if (!await _onvif.SetEndpointInfo(endpoint)) return;
            // Another endpoint was set while this call was awaiting; that newer call owns the
            // state, so this one stops.
            if (version != _endpointVersion) return;
            
            var imageBufferObs          = await _onvif.GetSnapshots();
            if (version != _endpointVersion) return;
            // A stream error and normal completion both reset the ONVIF service without awaiting
            // it.
            var imageBufferSub          = imageBufferObs.Subscribe(SnapshotImageAvailable, 
                e =>
                {
                    TskExtensions.RunAsync(_onvif.Reset());
                },
                () =>
                {
                    TskExtensions.RunAsync(_onvif.Reset());
                });
            var cleanupSub              = Disposable.Create(ClearReferences);
            // Both parts are disposed together on the next endpoint change or on Dispose.
            _snapshotSub                = new CompositeDisposable(new[] { imageBufferSub, cleanupSub });
        }
        
        private void    SnapshotImageAvailable(byte[] imageBuffer)
        {
            // ImageSourceConverter decodes the encoded image bytes. Assigning Snapshot then
            // triggers SnapshotChanged, which may resize the designer and rebuild overlays.
            var snapshot                = (System.Windows.Media.Imaging.BitmapSource?)new System.Windows.Media.ImageSourceConverter().ConvertFrom(imageBuffer);

            Snapshot                    = snapshot;
        }

        private void    ClearReferences()
        {
            Snapshot                    = null;
        }
        
        /// <summary>
        /// An empty Items gives false, because Any is checked before All.
        /// </summary>
        private void    ValidateHasValidShapes()                    => HasValidShapes = 
            Items.Any() && Items.All(x => x.IsValidShape);
        
        private void OnDragPointCompleted(DragPointCompletedRoutedEventArgs args)
        {
            // A drag either moves an existing relative point or inserts a new one at the drop
            // position. If it does neither, only the validity is refreshed.
            if (args.MovePoint is ObjectDetectionRelativePoint relPoint)
                relPoint.Owner.UpdatePoint(relPoint, args.NewAbsolutePosition, args.NewRelativePosition);
            else
                args.InsertPoint?.Owner.InsertPoint(args.InsertPoint, args.NewAbsolutePosition, args.NewRelativePosition);
            
            ValidateHasValidShapes();
        }

        /// <summary>
        /// Scales only by MaxBounds size, ignoring its origin, using the designer resolution at
        /// call time. For example, x equal to half of MaxBounds width becomes 960 when
        /// DesignerXResolution is 1920.
        /// </summary>
        private List<Point> NewAbsolutePoints(IEnumerable<Point> points)
        {
            var pnts                    = new List<Point>();
            
            var xRatio                  = DesignerXResolution / IxsarioModel.MaxBounds.Size.Width;
            var yRatio                  = DesignerYResolution / IxsarioModel.MaxBounds.Size.Height;

            foreach (var item in points)
            {
                var x      = item.X * xRatio;
                var y      = item.Y * yRatio;
                
                pnts.Add(new Point(x, y));
            }

            return pnts;
        }

        /// <summary>
        /// The inverse of NewAbsolutePoints. This is double division, so a zero resolution gives an
        /// infinite or NaN ratio. It must be called only while the designer size is set.
        /// </summary>
        private List<Point> OriginalAbsolutePoints(IEnumerable<Point> points)
        {
            var pnts                    = new List<Point>();
            
            var xRatio                  = IxsarioModel.MaxBounds.Size.Width / DesignerXResolution;
            var yRatio                  = IxsarioModel.MaxBounds.Size.Height / DesignerYResolution;

            foreach (var item in points)
            {
                var x      = item.X * xRatio;
                var y      = item.Y * yRatio;
                
                pnts.Add(new Point(x, y));
            }

            return pnts;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated calls no-ops.
            if (!IsDisposed)
            {
                // Managed objects are released only on the explicit Dispose path; the field resets
                // below run either way.
                if (disposing)
                {
                    Items.CollectionChanged -= ItemsCollectionChanged;
                    _snapshotSub?.Dispose();
                    ClearOverlays();
                }

                _snapshotSub        = null;
                Snapshot            = null;
                OnvifEndpoint       = default;
                IsDisposed          = true;
            }
        }
    }
}
