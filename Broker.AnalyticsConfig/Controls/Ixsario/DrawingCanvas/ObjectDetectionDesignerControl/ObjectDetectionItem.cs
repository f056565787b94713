/*
 * Defines the container for one detection shape: dependency properties that templates and bindings
 * use for the shape's points, styles, strokes and type, plus the rules for its context menu and
 * mouse input. When a context menu opens on the shape's move thumb, OnContextMenuOpening decides
 * whether deletion is allowed, and BuildContextMenuItems rebuilds the thumb's menu from scratch
 * each time. The menu uses the inherited ShowSendToBack, ShowDeleteRegion and DeleteItemCommand
 * values. OnPreviewMouseDown blocks all mouse input in read-only mode and lets presses on the
 * point chromes bypass the base handling. Width and height follow the rendered size and cannot be
 * assigned.
 */
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.DragPoint;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Items;
using Broker.AnalyticsConfig.Resources.Languages;
using Broker.Common.Extensions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    /// <summary>
    /// Derives from DesignerItem and uses its IsReadOnly and DesignerCanvas members.
    /// ObjectDetectionDesigner creates one of these per data item unless the item already is one.
    /// </summary>
    public class ObjectDetectionItem : DesignerItem
    {

        #region Attached DependencyProperties

        /// <summary>
        /// Using a DependencyProperty as the backing store for ShowSendToBack.
        /// </summary>
        public static readonly DependencyProperty ShowSendToBackProperty =
            DependencyProperty.RegisterAttached("ShowSendToBack", typeof(bool), typeof(ObjectDetectionItem),
                                                               new FrameworkPropertyMetadata((bool)false, FrameworkPropertyMetadataOptions.Inherits));
        

        /// <summary>
        /// Using a DependencyProperty as the backing store for ShowDeleteRegion.
        /// </summary>
        public static readonly DependencyProperty ShowDeleteRegionProperty =
            DependencyProperty.RegisterAttached("ShowDeleteRegion", typeof(bool), typeof(ObjectDetectionItem),
                                                               new FrameworkPropertyMetadata((bool)false, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        #region Public Properties

        /// <summary>
        /// Using a DependencyProperty as the backing store for DrawPoints.
        /// </summary>
        public static readonly DependencyProperty DrawPointsProperty =
                           DependencyProperty.Register("DrawPoints", typeof(IList<ObjectDetectionRelativePoint>), typeof(ObjectDetectionItem),
                                                       new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));
        /// <summary>
        /// Registered with AffectsMeasure, so assigning a different list makes the item measure
        /// again. Changing entries inside the same list leaves the property value unchanged and so
        /// does not by itself trigger a new measure. Null by default.
        /// </summary>
        public IList<ObjectDetectionRelativePoint> DrawPoints
        {
            get { return (IList<ObjectDetectionRelativePoint>)GetValue(DrawPointsProperty); }
            set { SetValue(DrawPointsProperty, value); }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for IsValidShape.
        /// </summary>
        public static readonly DependencyProperty IsValidShapeProperty =
            DependencyProperty.Register("IsValidShape", typeof(bool), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Defaults to false, and nothing in this class sets it, so its value comes only from
        /// outside assignments or bindings.
        /// </summary>
        public bool IsValidShape
        {
            get
            {
                return (bool)GetValue(IsValidShapeProperty);
            }
            set
            {
                SetValue(IsValidShapeProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for StrokeThickness.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(0d));
        /// <summary>
        /// Defaults to 0, as do the overlay and selected thicknesses below; none has a change
        /// callback, so any visual effect comes from whatever binds to them.
        /// </summary>
        public double StrokeThickness
        {
            get
            {
                return (double)GetValue(StrokeThicknessProperty);
            }
            set
            {
                SetValue(StrokeThicknessProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for MoveThumbStyle.
        /// </summary>
        public static readonly DependencyProperty MoveThumbStyleProperty =
            DependencyProperty.Register("MoveThumbStyle", typeof(Style), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(null));
        /// <summary>
        /// This and the two chrome style properties below default to null and are not read anywhere
        /// in this class.
        /// </summary>
        public Style MoveThumbStyle
        {
            get
            {
                return (Style)GetValue(MoveThumbStyleProperty);
            }
            set
            {
                SetValue(MoveThumbStyleProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for InsertPointChromeStyle.
        /// </summary>
        public static readonly DependencyProperty InsertPointChromeStyleProperty =
            DependencyProperty.Register("InsertPointChromeStyle", typeof(Style), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(null));
        public Style InsertPointChromeStyle
        {
            get
            {
                return (Style)GetValue(InsertPointChromeStyleProperty);
            }
            set
            {
                SetValue(InsertPointChromeStyleProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for DragPointsChromeStyle.
        /// </summary>
        public static readonly DependencyProperty DragPointsChromeStyleProperty =
            DependencyProperty.Register("DragPointsChromeStyle", typeof(Style), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(null));
        public Style DragPointsChromeStyle
        {
            get
            {
                return (Style)GetValue(DragPointsChromeStyleProperty);
            }
            set
            {
                SetValue(DragPointsChromeStyleProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for OverlayStroke.
        /// </summary>
        public static readonly DependencyProperty OverlayStrokeProperty =
            DependencyProperty.Register("OverlayStroke", typeof(Brush), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Defaults to null, so with no value set the overlay has no stroke brush.
        /// </summary>
        public Brush OverlayStroke
        {
            get
            {
                return (Brush)GetValue(OverlayStrokeProperty);
            }
            set
            {
                SetValue(OverlayStrokeProperty, value);
            }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for OverlayStrokeThickness.
        /// </summary>
        public static readonly DependencyProperty OverlayStrokeThicknessProperty =
            DependencyProperty.Register("OverlayStrokeThickness", typeof(double), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(0d));
        public double OverlayStrokeThickness
        {
            get
            {
                return (double)GetValue(OverlayStrokeThicknessProperty);
            }
            set
            {
                SetValue(OverlayStrokeThicknessProperty, value);
            }
        }



        /// <summary>
        /// Using a DependencyProperty as the backing store for DeleteItemCommandProperty.
        /// </summary>
        public static readonly DependencyProperty DeleteItemCommandProperty =
            DependencyProperty.RegisterAttached("DeleteItemCommand", typeof(ICommand), typeof(ObjectDetectionItem),
                                                               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Because the property inherits, one value set on an ancestor reaches every item beneath
        /// it. BuildContextMenuItems reads it from this item for the delete menu entry.
        /// </summary>
        public static ICommand GetDeleteItemCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(DeleteItemCommandProperty);
        }
        public static void SetDeleteItemCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(DeleteItemCommandProperty, value);
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for DeleteItemTextProperty.
        /// </summary>
        public static readonly DependencyProperty DeleteItemTextProperty =
            DependencyProperty.Register("DeleteItemText", typeof(string), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Header text for the delete menu entry. It is a plain property, not inherited, so each
        /// item needs its own value; it is null by default.
        /// </summary>
        public string DeleteItemText
        {
            get
            {
                return (string)GetValue(DeleteItemTextProperty);
            }
          set
          {
            SetValue(DeleteItemTextProperty, value);
          }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for ObjectShapeType.
        /// </summary>
        public static readonly DependencyProperty ObjectShapeTypeProperty =
                DependencyProperty.Register("ObjectShapeType", typeof(ObjectShapeType), typeof(ObjectDetectionItem),
                                            new FrameworkPropertyMetadata(ObjectShapeType.Zone));
        /// <summary>
        /// Defaults to Zone, so an item without a set value counts as a zone shape.
        /// </summary>
        public ObjectShapeType ObjectShapeType
        {
            get
            {
                return (ObjectShapeType)GetValue(ObjectShapeTypeProperty);
            }
            set
            {
                SetValue(ObjectShapeTypeProperty, value);
            }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for ObjectDetectionType.
        /// </summary>
        public static readonly DependencyProperty ObjectDetectionTypeProperty =
                DependencyProperty.Register("ObjectDetectionType", typeof(ObjectDetectionType), typeof(ObjectDetectionItem),
                                            new FrameworkPropertyMetadata(ObjectDetectionType.Object));
        /// <summary>
        /// Defaults to Object.
        /// </summary>
        public ObjectDetectionType ObjectDetectionType
        {
            get
            {
                return (ObjectDetectionType)GetValue(ObjectDetectionTypeProperty);
            }
            set
            {
                SetValue(ObjectDetectionTypeProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for Text.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(null));
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for IsActive.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(true));
        /// <summary>
        /// Defaults to true, unlike most flags here.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return (bool)GetValue(IsActiveProperty);
            }
            set
            {
                SetValue(IsActiveProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for SelectedStrokeThickness.
        /// </summary>
        public static readonly DependencyProperty SelectedStrokeThicknessProperty =
            DependencyProperty.Register("SelectedStrokeThickness", typeof(double), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(0d));
        public double SelectedStrokeThickness
        {
            get
            {
                return (double)GetValue(SelectedStrokeThicknessProperty);
            }
            set
            {
                SetValue(SelectedStrokeThicknessProperty, value);
            }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for SelectedOverlayStrokeThickness.
        /// </summary>
        public static readonly DependencyProperty SelectedOverlayStrokeThicknessProperty =
            DependencyProperty.Register("SelectedOverlayStrokeThickness", typeof(double), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(0d));
        public double SelectedOverlayStrokeThickness
        {
            get
            {
                return (double)GetValue(SelectedOverlayStrokeThicknessProperty);
            }
            set
            {
                SetValue(SelectedOverlayStrokeThicknessProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for CanInsertPoint.
        /// </summary>
        public static readonly DependencyProperty CanInsertPointProperty =
            DependencyProperty.Register("CanInsertPoint", typeof(bool), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(true));
        /// <summary>
        /// Defaults to true, so point insertion is on unless turned off.
        /// </summary>
        public bool CanInsertPoint
        {
            get
            {
                return (bool)GetValue(CanInsertPointProperty);
            }
            set
            {
                SetValue(CanInsertPointProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for CanDeletePoint.
        /// </summary>
        public static readonly DependencyProperty CanDeletePointProperty =
            DependencyProperty.Register("CanDeletePoint", typeof(bool), typeof(ObjectDetectionItem),
                                        new PropertyMetadata(true));
        /// <summary>
        /// Uses plain PropertyMetadata rather than FrameworkPropertyMetadata like its neighbours;
        /// with no options or callback the behaviour is the same. Defaults to true.
        /// </summary>
        public bool CanDeletePoint
        {
            get
            {
                return (bool)GetValue(CanDeletePointProperty);
            }
            set
            {
                SetValue(CanDeletePointProperty, value);
            }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for WrongWayAngle.
        /// </summary>
        public static readonly DependencyProperty WrongWayAngleProperty =
            DependencyProperty.Register("WrongWayAngle", typeof(double), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(0d));
        /// <summary>
        /// Defaults to 0 and has no change callback.
        /// </summary>
        public double WrongWayAngle
        {
            get
            {
                return (double)GetValue(WrongWayAngleProperty);
            }
            set
            {
                SetValue(WrongWayAngleProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for Centroid.
        /// </summary>
        public static readonly DependencyProperty CentroidProperty =
            DependencyProperty.Register("Centroid", typeof(Point), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(new Point()));
        /// <summary>
        /// Defaults to (0,0); nothing in this class computes it from DrawPoints.
        /// </summary>
        public Point Centroid
        {
            get
            {
                return (Point)GetValue(CentroidProperty);
            }
            set
            {
                SetValue(CentroidProperty, value);
            }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for CounterType.
        /// </summary>
        public static readonly DependencyProperty CounterTypeProperty =
                DependencyProperty.Register("CounterType", typeof(CounterAnalyticType), typeof(ObjectDetectionItem),
                                            new FrameworkPropertyMetadata(CounterAnalyticType.UniDirectional));
        /// <summary>
        /// Defaults to UniDirectional.
        /// </summary>
        public CounterAnalyticType CounterType
        {
            get
            {
                return (CounterAnalyticType)GetValue(CounterTypeProperty);
            }

            set
            {
                SetValue(CounterTypeProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for CellOverlayMode.
        /// </summary>
        public static readonly DependencyProperty CellOverlayModeProperty =
                DependencyProperty.Register("CellOverlayMode", typeof(bool), typeof(ObjectDetectionItem),
                                            new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Defaults to false; CellOverlayModeHeight below defaults to 0 alongside it.
        /// </summary>
        public bool CellOverlayMode
        {
            get
            {
                return (bool)GetValue(CellOverlayModeProperty);
            }
            set
            {
                SetValue(CellOverlayModeProperty, value);
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for CustomContextMenu.
        /// </summary>
        public static readonly DependencyProperty CustomContextMenuProperty =
                DependencyProperty.Register("CustomContextMenu", typeof(ContextMenu), typeof(ObjectDetectionItem),
                                            new FrameworkPropertyMetadata(null, CustomContextMenuPropertyChanged));
        /// <summary>
        /// Every change is copied into the item's ContextMenu by CustomContextMenuPropertyChanged,
        /// so a binding or style can set the item's own menu through this property. The menu that
        /// OnContextMenuOpening builds belongs to the move thumb, not to the item.
        /// </summary>
        public ContextMenu CustomContextMenu
        {
            get
            {
                return (ContextMenu)GetValue(CustomContextMenuProperty);
            }
            set
            {
                SetValue(CustomContextMenuProperty, value);
            }
        }

        private static void CustomContextMenuPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ObjectDetectionItem item)
            {
                // The property is typed ContextMenu, so the new value is either a menu or null.
                // Setting null clears the item's ContextMenu.
                item.ContextMenu = e.NewValue as ContextMenu;
            }
        }


        /// <summary>
        /// Using a DependencyProperty as the backing store for CellOverlayModeHeight.
        /// </summary>
        public static readonly DependencyProperty CellOverlayModeHeightProperty =
            DependencyProperty.Register("CellOverlayModeHeight", typeof(double), typeof(ObjectDetectionItem),
                                        new FrameworkPropertyMetadata(0d));
        public double CellOverlayModeHeight
        {
            get
            {
                return (double)GetValue(CellOverlayModeHeightProperty);
            }
            set
            {
                SetValue(CellOverlayModeHeightProperty, value);
            }
        }

        /// <summary>
        ///     The ItemWidth property defines the width of the ObjectShape.
        ///     can't use this property in zone.
        /// </summary>
        public override double ItemWidth
        {
            // ActualWidth is 0 until the first layout pass, so a read before then returns 0.
            get { return ActualWidth; }
            // The item's size follows its points, so a write throws instead of being ignored;
            // callers must change DrawPoints instead. ItemHeight below behaves the same way.
            set { throw new System.NotSupportedException("Use the DrawPoints property instead."); }
        }

        /// <summary>
        ///     The ItemHeight property defines the height of the ObjectShape.
        ///     can't use this property in zone.
        /// </summary>
        public override double ItemHeight
        {
            get { return ActualHeight; }
            set { throw new System.NotSupportedException("Use the DrawPoints property instead."); }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Invoked whenever an unhandled <see cref="E:System.Windows.FrameworkElement.ContextMenuOpening" /> routed event reaches this class in its route. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Controls.ContextMenuEventArgs" /> that contains the event data.</param>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // Only menus raised from the shape's move thumb are rebuilt; openings from any other
            // source go straight to the base handler.
            if (e.Source is ObjectDetectionMoveThumb designerItem)
            {
                // The thumb's TemplatedParent is taken as the owning item and its Content as the
                // shape model; either can come out null at this point.
                var owner = designerItem.TemplatedParent as ObjectDetectionItem;
                var itemModel = owner?.Content as ShapesModels.ObjectDetectionItemModel;

                // Deletion needs a valid owner, a valid model and the model's own CanDeleteOverlay
                // flag.
                var showDelete = owner.IsValid() && itemModel.IsValid() && itemModel.CanDeleteOverlay;
                //for zone we use the show delete region attached property
                if (showDelete && itemModel is ZoneItem)
                {
                    // Zones add one more gate, read only after the first checks pass, so it can
                    // turn deletion off but never on. Example: with CanDeleteOverlay true but
                    // ShowDeleteRegion false on this item or an ancestor, showDelete ends up
                    // false.
                    showDelete = GetShowDeleteRegion(this);
                }

                // A thumb without a menu gets a fresh one, so BuildContextMenuItems always has a
                // menu to fill.
                if (!designerItem.ContextMenu.IsValid())
                {
                    designerItem.ContextMenu = new ContextMenu();
                }
                // Rebuilt on every opening, so the entries follow the current IsReadOnly,
                // ShowSendToBack and delete state rather than the state at the first opening.
                BuildContextMenuItems(designerItem.ContextMenu, showDelete);

                // The rebuilt menu can be empty, for example when the item is read-only, or when
                // ShowSendToBack is false and deletion is refused. When the IsValid check on the
                // item count fails, the event is marked handled so no empty menu pops up.
                if (!designerItem.ContextMenu.Items.Count.IsValid())
                {
                    e.Handled = true;
                }
            }

            // The base handler runs in every case, including after the event was marked handled
            // above.
            base.OnContextMenuOpening(e);
        }

        private void BuildContextMenuItems(ContextMenu contextMenu, bool canDelete)
        {
            // Clearing first drops the entries and Click handlers from earlier openings, so
            // repeated right-clicks never pile up duplicate items.
            contextMenu.Items.Clear();
            // Read-only items keep the empty menu, which OnContextMenuOpening then suppresses.
            if (IsReadOnly)
            {
                return;
            }

            // Reads the inherited attached value from this item, so a value set on an ancestor
            // applies. Send to back is always added before Delete, so it appears first.
            if (GetShowSendToBack(this))
            {
                var item = new MenuItem() { Header = Strings.SendToBackMsg };
                // The handler is an instance method, so the entry always acts on the item that
                // built the menu.
                item.Click += SendToBack_Click;
                contextMenu.Items.Add(item);
            }

            if (canDelete)
            {
                var item = new MenuItem();
                // The command comes from the inherited DeleteItemCommand, and its parameter is
                // this item's DataContext, so the command receives the shape's data object rather
                // than the control.
                item.CreateBindingForProperty(MenuItem.CommandProperty, DeleteItemCommandProperty, this);
                item.CreateBindingForProperty(MenuItem.CommandParameterProperty, DataContextProperty, this);
                // The header comes from DeleteItemText on this item, so a null value leaves the
                // entry without text.
                item.CreateBindingForProperty(HeaderedItemsControl.HeaderProperty, DeleteItemTextProperty, this);
                contextMenu.Items.Add(item);
            }
        }

        /// <summary>
        /// Invoked before an unhandled <see cref="E:System.Windows.Input.Mouse.PreviewMouseDown" />
        /// routed event reaches an element in its route that is derived from this class.
        /// if PART_InsertPointChrome or PART_DragPointsChrome - do not process that routed event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseButtonEventArgs" /> that contains the event data.</param>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // In read-only mode every mouse-down on the item, including presses on its point
            // chromes, is marked handled at the tunnelling stage. The paired bubbling MouseDown
            // shares the same event data, so it arrives already handled as well.
            if (IsReadOnly)
            {
                e.Handled = true; return;
            }

            // Presses on the drag-point and insert-point chromes skip the base preview handling
            // and are left for the chromes. This check comes after the read-only check, so
            // read-only mode still blocks the chromes.
            if (e.Source is DragPointsChrome ||
                e.Source is InsertPointChrome)
            {
                return; //do not process that routed events - these events handles in another class
            }

            base.OnPreviewMouseDown(e);
        }

        private void SendToBack_Click(object sender, RoutedEventArgs e)
        {
            // DesignerCanvas may be null when the item is not hosted on a canvas; the call is then
            // skipped and the click does nothing.
            DesignerCanvas?.SendToBack(this);
        }

        #endregion

        #region Get/Set Attached DependencyProperties

        /// <summary>
        /// Defaults to false, so no Send to back entry is shown unless this item or an ancestor
        /// turns it on.
        /// </summary>
        public static bool GetShowSendToBack(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowSendToBackProperty);
        }

        public static void SetShowSendToBack(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowSendToBackProperty, value);
        }

        /// <summary>
        /// Read only for zone models in OnContextMenuOpening. It defaults to false, so zones offer
        /// no delete entry unless this item or an ancestor turns it on.
        /// </summary>
        public static bool GetShowDeleteRegion(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowDeleteRegionProperty);
        }

        public static void SetShowDeleteRegion(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowDeleteRegionProperty, value);
        }
        #endregion
    }
}
