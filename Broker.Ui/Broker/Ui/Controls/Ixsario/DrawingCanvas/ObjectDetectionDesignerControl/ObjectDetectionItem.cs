using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Broker.Common.Extensions;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.DesignerControl;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.DragPoint;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.Ui.Controls.Ixsario.Overlays.Items;
using Broker.Ui.Resources.Languages;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    public class ObjectDetectionItem : DesignerItem
    {
        public static readonly DependencyProperty ShowSendToBackProperty =
            DependencyProperty.RegisterAttached("ShowSendToBack", typeof(bool), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty ShowDeleteRegionProperty =
            DependencyProperty.RegisterAttached("ShowDeleteRegion", typeof(bool), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty DrawPointsProperty =
            DependencyProperty.Register("DrawPoints", typeof(IList<ObjectDetectionRelativePoint>), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));
        public static readonly DependencyProperty IsValidShapeProperty =
            DependencyProperty.Register("IsValidShape", typeof(bool), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(0.0));
        public static readonly DependencyProperty MoveThumbStyleProperty =
            DependencyProperty.Register("MoveThumbStyle", typeof(Style), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty InsertPointChromeStyleProperty =
            DependencyProperty.Register("InsertPointChromeStyle", typeof(Style), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty DragPointsChromeStyleProperty =
            DependencyProperty.Register("DragPointsChromeStyle", typeof(Style), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty OverlayStrokeProperty =
            DependencyProperty.Register("OverlayStroke", typeof(Brush), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty OverlayStrokeThicknessProperty =
            DependencyProperty.Register("OverlayStrokeThickness", typeof(double), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(0.0));
        public static readonly DependencyProperty DeleteItemCommandProperty =
            DependencyProperty.RegisterAttached("DeleteItemCommand", typeof(ICommand), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty DeleteItemTextProperty =
            DependencyProperty.Register("DeleteItemText", typeof(string), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty ObjectShapeTypeProperty =
            DependencyProperty.Register("ObjectShapeType", typeof(ObjectShapeType), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(ObjectShapeType.Zone));
        public static readonly DependencyProperty ObjectDetectionTypeProperty =
            DependencyProperty.Register("ObjectDetectionType", typeof(ObjectDetectionType), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(ObjectDetectionType.Object));
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty SelectedStrokeThicknessProperty =
            DependencyProperty.Register("SelectedStrokeThickness", typeof(double), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(0.0));
        public static readonly DependencyProperty SelectedOverlayStrokeThicknessProperty =
            DependencyProperty.Register("SelectedOverlayStrokeThickness", typeof(double), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(0.0));
        public static readonly DependencyProperty CanInsertPointProperty =
            DependencyProperty.Register("CanInsertPoint", typeof(bool), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty CanDeletePointProperty =
            DependencyProperty.Register("CanDeletePoint", typeof(bool), typeof(ObjectDetectionItem), new PropertyMetadata(true));
        public static readonly DependencyProperty WrongWayAngleProperty =
            DependencyProperty.Register("WrongWayAngle", typeof(double), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(0.0));
        public static readonly DependencyProperty CentroidProperty =
            DependencyProperty.Register("Centroid", typeof(Point), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(default(Point)));
        public static readonly DependencyProperty CounterTypeProperty =
            DependencyProperty.Register("CounterType", typeof(CounterAnalyticType), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(CounterAnalyticType.UniDirectional));
        public static readonly DependencyProperty CellOverlayModeProperty =
            DependencyProperty.Register("CellOverlayMode", typeof(bool), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty CustomContextMenuProperty =
           DependencyProperty.Register("CustomContextMenu", typeof(ContextMenu), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null, CustomContextMenuPropertyChanged));

        public static readonly DependencyProperty CellOverlayModeHeightProperty =
            DependencyProperty.Register("CellOverlayModeHeight", typeof(double), typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Gets the actual width of the item; the size is defined by the draw points.
        /// </summary>
        public override double ItemWidth
        {
            get { return this.ActualWidth; }
            set { throw new NotSupportedException("Use the DrawPoints property instead."); }
        }

        /// <summary>
        /// Gets the actual height of the item; the size is defined by the draw points.
        /// </summary>
        public override double ItemHeight
        {
            get { return this.ActualHeight; }
            set { throw new NotSupportedException("Use the DrawPoints property instead."); }
        }

        /// <summary>
        /// Gets / sets whether or not the "send to back" menu item appears.
        /// </summary>
        public static bool GetShowSendToBack(DependencyObject obj) => (bool)obj.GetValue(ShowSendToBackProperty);

        /// <summary>
        /// Gets / sets whether or not the "send to back" menu item appears.
        /// </summary>
        public static void SetShowSendToBack(DependencyObject obj, bool value) => obj.SetValue(ShowSendToBackProperty, value);

        /// <summary>
        /// Gets / sets whether or not the "delete zone" menu item appears.
        /// </summary>
        public static bool GetShowDeleteRegion(DependencyObject obj) => (bool)obj.GetValue(ShowDeleteRegionProperty);

        /// <summary>
        /// Gets / sets whether or not the "delete region" menu item appears.
        /// </summary>
        public static void SetShowDeleteRegion(DependencyObject obj, bool value) => obj.SetValue(ShowDeleteRegionProperty, value);

        /// <summary>
        /// Gets / sets the relative points that will be used to draw the line geometry.
        /// </summary>
        public IList<ObjectDetectionRelativePoint> DrawPoints
        {
            get { return (IList<ObjectDetectionRelativePoint>)GetValue(DrawPointsProperty); }
            set { SetValue(DrawPointsProperty, value); }
        }

        /// <summary>
        /// Gets / sets whether or not the control is showing a valid shape.
        /// </summary>
        public bool IsValidShape
        {
            get { return (bool)GetValue(IsValidShapeProperty); }
            set { SetValue(IsValidShapeProperty, value); }
        }

        /// <summary>
        /// Gets / sets the thickness of the stroke.
        /// </summary>
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets / sets the style for the drag thumb.
        /// </summary>
        public Style MoveThumbStyle
        {
            get { return (Style)GetValue(MoveThumbStyleProperty); }
            set { SetValue(MoveThumbStyleProperty, value); }
        }

        /// <summary>
        /// Gets / sets the style for the insert point chrome.
        /// </summary>
        public Style InsertPointChromeStyle
        {
            get { return (Style)GetValue(InsertPointChromeStyleProperty); }
            set { SetValue(InsertPointChromeStyleProperty, value); }
        }

        /// <summary>
        /// Gets / sets the style for the drag points chrome.
        /// </summary>
        public Style DragPointsChromeStyle
        {
            get { return (Style)GetValue(DragPointsChromeStyleProperty); }
            set { SetValue(DragPointsChromeStyleProperty, value); }
        }

        /// <summary>
        /// Gets / sets the brush for the line geometry.
        /// </summary>
        public Brush OverlayStroke
        {
            get { return (Brush)GetValue(OverlayStrokeProperty); }
            set { SetValue(OverlayStrokeProperty, value); }
        }

        /// <summary>
        /// Gets / sets the thickness for the line geometry.
        /// </summary>
        public double OverlayStrokeThickness
        {
            get { return (double)GetValue(OverlayStrokeThicknessProperty); }
            set { SetValue(OverlayStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets / sets the command to execute when the delete menu item gets clicked.
        /// </summary>
        public static ICommand GetDeleteItemCommand(DependencyObject obj) => (ICommand)obj.GetValue(DeleteItemCommandProperty);

        /// <summary>
        /// Gets / sets the command to execute when the delete menu item gets clicked.
        /// </summary>
        public static void SetDeleteItemCommand(DependencyObject obj, ICommand value) => obj.SetValue(DeleteItemCommandProperty, value);

        /// <summary>
        /// Gets / sets the text for the delete menu item.
        /// </summary>
        public string DeleteItemText
        {
            get { return (string)GetValue(DeleteItemTextProperty); }
            set { SetValue(DeleteItemTextProperty, value); }
        }

        /// <summary>
        /// Gets the base shape type of the item.
        /// </summary>
        public ObjectShapeType ObjectShapeType
        {
            get { return (ObjectShapeType)GetValue(ObjectShapeTypeProperty); }
            set { SetValue(ObjectShapeTypeProperty, value); }
        }

        /// <summary>
        /// Gets the base detection type of the item.
        /// </summary>
        public ObjectDetectionType ObjectDetectionType
        {
            get { return (ObjectDetectionType)GetValue(ObjectDetectionTypeProperty); }
            set { SetValue(ObjectDetectionTypeProperty, value); }
        }

        /// <summary>
        /// Gets / sets the text that should be used to describe a label.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets / sets whether or not the shape is active or not.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Gets / sets the thickness of the selected stroke.
        /// </summary>
        public double SelectedStrokeThickness
        {
            get { return (double)GetValue(SelectedStrokeThicknessProperty); }
            set { SetValue(SelectedStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets / sets the thickness of the selected overlay stroke.
        /// </summary>
        public double SelectedOverlayStrokeThickness
        {
            get { return (double)GetValue(SelectedOverlayStrokeThicknessProperty); }
            set { SetValue(SelectedOverlayStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets / sets whether or not a shape's insert feature is enabled or not.
        /// </summary>
        public bool CanInsertPoint
        {
            get { return (bool)GetValue(CanInsertPointProperty); }
            set { SetValue(CanInsertPointProperty, value); }
        }

        /// <summary>
        /// Gets / sets whether or not a shape's delete feature is enabled or not.
        /// </summary>
        public bool CanDeletePoint
        {
            get { return (bool)GetValue(CanDeletePointProperty); }
            set { SetValue(CanDeletePointProperty, value); }
        }

        /// <summary>
        /// Gets the angle used when performing analytics for wrong direction vehicles.
        /// </summary>
        public double WrongWayAngle
        {
            get { return (double)GetValue(WrongWayAngleProperty); }
            set { SetValue(WrongWayAngleProperty, value); }
        }

        /// <summary>
        /// Gets / sets the point that represents the center of gravity for the point polygon.
        /// </summary>
        public Point Centroid
        {
            get { return (Point)GetValue(CentroidProperty); }
            set { SetValue(CentroidProperty, value); }
        }

        /// <summary>
        /// Gets the direction type of an object counter.
        /// </summary>
        public CounterAnalyticType CounterType
        {
            get { return (CounterAnalyticType)GetValue(CounterTypeProperty); }
            set { SetValue(CounterTypeProperty, value); }
        }

        /// <summary>
        /// Gets / sets whether or not the item is displayed as a cell overlay.
        /// </summary>
        public bool CellOverlayMode
        {
            get { return (bool)GetValue(CellOverlayModeProperty); }
            set { SetValue(CellOverlayModeProperty, value); }
        }

        /// <summary>
        /// Gets / sets the custom context menu.
        /// </summary>
        public ContextMenu CustomContextMenu
        {
            get { return (ContextMenu)GetValue(CustomContextMenuProperty); }
            set { SetValue(CustomContextMenuProperty, value); }
        }

        /// <summary>
        /// Resets the item's context menu.
        /// </summary>
        private static void CustomContextMenuPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ObjectDetectionItem objectDetectionItem)
            {
                objectDetectionItem.ContextMenu = e.NewValue as ContextMenu;
            }
        }

        /// <summary>
        /// Gets / sets the height of the cell overlay mode.
        /// </summary>
        public double CellOverlayModeHeight
        {
            get { return (double)GetValue(CellOverlayModeHeightProperty); }
            set { SetValue(CellOverlayModeHeightProperty, value); }
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            if (e.Source is ObjectDetectionMoveThumb thumb)
            {
                var item = thumb.TemplatedParent as ObjectDetectionItem;
                var detectionModel = item?.Content as ObjectDetectionItemModel;
                var canDelete = item.IsValid() && detectionModel.IsValid() && detectionModel.CanDeletePoint;

                // for zones, the delete menu item is only shown when ShowDeleteRegion allows it
                if (canDelete && detectionModel is ZoneItem)
                {
                    canDelete = GetShowDeleteRegion(this);
                }

                thumb.ContextMenu = BuildContextMenu(canDelete);

                if (!thumb.ContextMenu.IsValid())
                    e.Handled = true;
            }

            base.OnContextMenuOpening(e);
        }

        private ContextMenu BuildContextMenu(bool canDelete)
        {
            ContextMenu menu = null;

            if (this.IsReadOnly)
                return menu;

            menu = new ContextMenu();

            if (GetShowSendToBack(this))
            {
                MenuItem sendToBackItem = new MenuItem()
                {
                    Header = Strings.SendToBackMsg,
                };
                sendToBackItem.Click += SendToBack_Click;
                menu.Items.Add(sendToBackItem);
            }

            if (canDelete)
            {
                var deleteItem = new MenuItem();
                deleteItem.CreateBindingForProperty(MenuItem.CommandProperty, DeleteItemCommandProperty, this);
                deleteItem.CreateBindingForProperty(MenuItem.CommandParameterProperty, FrameworkElement.DataContextProperty, this);
                deleteItem.CreateBindingForProperty(HeaderedItemsControl.HeaderProperty, DeleteItemTextProperty, this);
                menu.Items.Add(deleteItem);
            }

            if (menu.Items.Count == 0)
                menu = null;

            return menu;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Handle design control events ocurring when control is in read-only mode
            if (this.IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            var source = e.Source;
            if (source is DragPointsChrome || source is InsertPointChrome)
                return;

            base.OnPreviewMouseDown(e);
        }

        private void SendToBack_Click(object sender, RoutedEventArgs e)
        {
            this.DesignerCanvas?.SendToBack(this);
        }
    }
}
